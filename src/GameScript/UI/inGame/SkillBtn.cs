/*
 * Holds the skill type for a skill button, set in the inspector.
 */
using UnityEngine;

public class SkillBtn : MonoBehaviour 
{
	public SKILLTYPE _type;
}
