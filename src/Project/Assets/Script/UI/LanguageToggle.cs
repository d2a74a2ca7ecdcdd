/*
 * Holds a LANGUAGE value on a component so that other code can read it.
 */
using UnityEngine;

public class LanguageToggle : MonoBehaviour {
	public LANGUAGE _language;
}
