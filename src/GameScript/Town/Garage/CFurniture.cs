/*
 * Records that a garage furniture piece has been shown for the first time. The flag is chosen by
 * the piece's enum type and then saved.
 */
using UnityEngine;
using System.Collections;

public class CFurniture : MonoBehaviour 
{
	public GARAGE_FURNITURE _furnitureType;

	public void OnFirstShow()
	{
		StartCoroutine(ShowCreate());
	}

	/// <summary>
	/// Waits one frame and does nothing else.
	/// </summary>
	IEnumerator ShowCreate()
	{
		yield return null;
	}

	public void SetFirstShowFurniture()
	{
		// Each case sets only the flag for its own type. A type without a case leaves every flag
		// unchanged.
		switch(_furnitureType)
		{
		case GARAGE_FURNITURE.DOOR :
			MonoSingleton<UserDataManager>.instance._UserInfo._IsShowDoor = true;
			break;
		case GARAGE_FURNITURE.CHAR :
			MonoSingleton<UserDataManager>.instance._UserInfo._IsShowChar = true;
			break;
		case GARAGE_FURNITURE.ARCADE :
			MonoSingleton<UserDataManager>.instance._UserInfo._IsShowArcade = true;
			break;
		case GARAGE_FURNITURE.FLOWER :
			MonoSingleton<UserDataManager>.instance._UserInfo._IsShowFlower = true;
			break;
		case GARAGE_FURNITURE.RCONE :
			MonoSingleton<UserDataManager>.instance._UserInfo._IsShowRcone = true;
			break;
		case GARAGE_FURNITURE.LADDER :
			MonoSingleton<UserDataManager>.instance._UserInfo._IsShowLadder = true;
			break;
		case GARAGE_FURNITURE.SCOOTER :
			MonoSingleton<UserDataManager>.instance._UserInfo._IsShowScooter = true;
			break;
		case GARAGE_FURNITURE.CLOCK :
			MonoSingleton<UserDataManager>.instance._UserInfo._IsShowClock = true;
			break;
		case GARAGE_FURNITURE.CHAIR :
			MonoSingleton<UserDataManager>.instance._UserInfo._IsShowChair = true;
			break;
		case GARAGE_FURNITURE.POSTER :
			MonoSingleton<UserDataManager>.instance._UserInfo._IsShowPoster = true;
			break;
		case GARAGE_FURNITURE.TOOLS :
			MonoSingleton<UserDataManager>.instance._UserInfo._IsShowTools = true;
			break;
		}
		// Saves on every call, including when no flag changed.
		MonoSingleton<LocalDatabase>.instance.SetUserData();
	}
}
