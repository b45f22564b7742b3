using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The meteors of a shower, made once and handed out again: a meteor that is switched off is free.
/// The type says what it leaves when it lands (0 nothing, 1 a rock, 2 a rock that explodes when
/// the player comes near). At most maxMeteors fly at once; asking for more answers null.
/// </summary>
public class MeteorPool : MonoBehaviorSingleton<MeteorPool>
{
	public int maxMeteors = 12;

	private List<Meteor> meteors = new List<Meteor>();

	public GameObject GetMeteor(int meteorType)
	{
		Meteor meteor = null;
		int flying = 0;
		for (int i = 0; i < meteors.Count; i++)
		{
			if (meteors[i].gameObject.activeSelf)
			{
				flying++;
			}
			else if (meteor == null && meteors[i].meteorType == meteorType)
			{
				meteor = meteors[i];
			}
		}
		if (flying >= maxMeteors)
		{
			return null;
		}
		if (meteor == null)
		{
			GameObject go = new GameObject("Meteor" + meteorType);
			go.transform.parent = transform;
			// On the damaging layer 15, so a meteor that reaches the avatar hits it.
			go.layer = 15;
			go.AddComponent<Collider>();
			meteor = go.AddComponent<Meteor>();
			meteor.meteorType = meteorType;
			meteors.Add(meteor);
		}
		meteor.gameObject.SetActive(true);
		return meteor.gameObject;
	}
}
