/*
 * Fills one skill button's level, title and price labels through SetBtnInfo or Init, and
 * SetSkillRank turns the level into a row of coloured blocks. SetBtnInfo also picks the upgrade
 * icon from the user's key money and shows the max frame at level 10.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;

public class SkillItem : MonoBehaviour {


	public UILabel _level;
	public UILabel _SkillTitle;
	public UILabel _Price;
	public UILabel _LockTxt;
	public GameObject _CoverObj;
	public GameObject _NoLockObj;
	public UISprite _UpTex;
	public GameObject _MaxTitle;
	public GameObject _MaxLevelObj;
	public UISprite _BackSprite;
	public SkillItemType _ItemType;
	
	
	public GameObject _RankPhaseThree;
	public List<UISprite> _ListStickThree;
	
	public GameObject _RankPhaseTwo;
	public List<UISprite> _ListStickTwo;
	/// <summary>
	/// Reused for every label; each use first sets Length to 0 so earlier text is dropped.
	/// </summary>
	StringBuilder _sb = new StringBuilder();
	
	public SKILL_INFO _SkillInfo {
		get; private set;
	}
	/// <summary>
	/// lv drives the max state and rank blocks, while ulevel is only the number printed on the
	/// level label.
	/// </summary>
	public void SetBtnInfo(int lv, string title, int price , string tname, int ulevel){
		// The max marker and title are cleared before the level check, so they show only when lv
		// is 10.
		_MaxLevelObj.SetActive(false);

		// A price equal to the key money counts as affordable.
		if(price <= MonoSingleton<UserDataManager>.instance._UserInfo._KeyMoney){
			_UpTex.spriteName = "icon_skillup_able";
		}
		else{
			_UpTex.spriteName = "icon_skillup";
		}
		
		MonoSingleton<GameDataManager>.instance.SetTextLanguage(_LockTxt , 131);
		_MaxTitle.SetActive(false);
		if(lv == 10){
			_NoLockObj.SetActive(false);
			_MaxTitle.SetActive(true);
			_level.gameObject.SetActive(false);
			_MaxLevelObj.SetActive(true);
			if(_ItemType == SkillItemType.ACTIVE){
				_BackSprite.spriteName = "bg_frame_max_a";
			}
			else if(_ItemType == SkillItemType.PASSIVE){
				_BackSprite.spriteName = "bg_frame_max_p";
			}
		}

		_sb.Length = 0;
		// The format adds group separators, so 12345 prints as "Lv 12,345" where the culture uses
		// commas.
		_sb.AppendFormat("Lv {0:#,##0}", ulevel);
		_level.text = _sb.ToString();

		_sb.Length = 0;
		_sb.AppendFormat("{0}", title);
		MonoSingleton<GameDataManager>.instance.SetTextLanguage(_SkillTitle , title);

		_sb.Length = 0;
		_sb.AppendFormat("{0:#,##0}", price);
		_Price.text = _sb.ToString();

		SetSkillRank(_ItemType, lv);
	}
	public void Init(SKILL_INFO info){
		MonoSingleton<GameDataManager>.instance.SetTextLanguage(_LockTxt , 132);
		
		_SkillInfo = info;
		
		
		_sb.Length = 0;
		_sb.AppendFormat("Lv {0:#,##0}", _SkillInfo.level);
		_level.text = _sb.ToString();

		_sb.Length = 0;
		_sb.AppendFormat("{0}", _SkillInfo.skilltitle);
		_SkillTitle.text = _sb.ToString();

		_sb.Length = 0;
		_sb.AppendFormat("{0:#,##0}", _SkillInfo.price);
		_Price.text = _sb.ToString();

	}
	/// <summary>
	/// Levels up to 3 use the three-block bar, 4 to 9 the two-block bar, and 10 hides both. Blocks
	/// are set grey first, then coloured by the item's own _ItemType, not the type argument.
	/// </summary>
	public void SetSkillRank(SkillItemType type, int level){

		List<UISprite> _ListStick  = null;

		
		if(level <= 3){ //3단계
			
			_RankPhaseThree.SetActive(true);
			_RankPhaseTwo.SetActive(false);
			
			_ListStick = _ListStickThree;
			for (int i = 0 ; i < _ListStick.Count ; i++)
			{
				_ListStick[i].spriteName = "level_block_3gay";
			}		
		}
		else{ //2단계
			
			// Returning here keeps the colouring below from indexing a null list.
			if(level == 10){
				
				_RankPhaseThree.SetActive(false);
				_RankPhaseTwo.SetActive(false);
				
				_ListStick = null;
				return;
			}
			
			_RankPhaseThree.SetActive(false);
			_RankPhaseTwo.SetActive(true);
			
			_ListStick = _ListStickTwo;
			
			for (int i = 0 ; i < _ListStick.Count ; i++)
			{
				_ListStick[i].spriteName = "level_block_2gay";
			}		
		}
		
		string red = string.Empty; //3단계 red
		string b_red = string.Empty; //2단계 red
		switch(_ItemType){
		case SkillItemType.NONE:
			break;
		case SkillItemType.ACTIVE:
			red = "level_block_3red";
			b_red = "level_block_2red";
			break;
		case SkillItemType.PASSIVE:
			red = "level_block_3green";
			b_red = "level_block_2green";
			break;
		default:
			break;
		}
		
		
		// Even levels 4, 6 and 8 colour one block, and odd levels 5, 7 and 9 colour two. A level
		// of 0 or below matches no case and leaves the three-block bar grey.
		switch(level){
		case 1:
			
			_ListStick[0].spriteName = red;
			break;
		case 2:
			
			_ListStick[0].spriteName = red;
			_ListStick[1].spriteName = red;
			
			break;
		case 3:
			
			_ListStick[0].spriteName = red;
			_ListStick[1].spriteName = red;
			_ListStick[2].spriteName = red;
			break;
		case 4:
			_ListStick[0].spriteName = b_red;
			break;
		case 5:
			_ListStick[0].spriteName = b_red;
			_ListStick[1].spriteName = b_red;
			break;
		case 6:
			_ListStick[0].spriteName = b_red;
			break;
		case 7:
			_ListStick[0].spriteName = b_red;
			_ListStick[1].spriteName = b_red;
			break;
		case 8:
			_ListStick[0].spriteName = b_red;
			break;
		case 9:
			_ListStick[0].spriteName = b_red;
			_ListStick[1].spriteName = b_red;
			break;
			
			
		}
		
	}
}
