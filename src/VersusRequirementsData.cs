using UnityEngine;
using System;

/// <summary>
/// Serializable so it can be edited in the inspector as one requirement with its value.
/// </summary>
[System.Serializable]
public class	VersusRequirementsData
{
	public VersusRequirementType 	requirement;	//type of the requirement
	public int	value;								//value of the requirement
}
