/*
 * Shows a text label at a given local position. ResetUI rewinds the alpha, position and scale
 * tweens before passing the object to MapPoolManager.Remove.
 */
using UnityEngine;

public class NumericalValue : MonoBehaviour {
	public UILabel	_Label;
	private Transform _trans;

	public TweenAlpha _tweenAlpha;
	public TweenPosition _tweenPosition;
	public TweenScale _tweenScale;
	// Use this for initialization
	void Start () {
		_trans = gameObject.transform;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ShowUI(Vector3 kpos,string text)
	{
		_Label.text = text;
		// This uses the transform cached in Start.
		_trans.transform.localPosition = kpos;

	}
	public void ResetUI()
	{
		_tweenAlpha.ResetToBeginning ();
		_tweenPosition.ResetToBeginning ();
		_tweenScale.ResetToBeginning ();
		MonoSingleton<MapPoolManager>.instance.Remove (gameObject, this.gameObject.name);
	}
}
