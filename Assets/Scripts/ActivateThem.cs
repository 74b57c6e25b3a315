/*
 * Each frame, once no active object named nuclear_cube is found, switches on every inactive direct
 * child of this object.
 */
using System;
using UnityEngine;

[Serializable]
public class ActivateThem : MonoBehaviour
{
	public ActivateThem() {}
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		// GameObject.Find skips inactive objects, so a disabled nuclear_cube also triggers
		// activation.
		if (GameObject.Find("nuclear_cube") == null)
		{
			for (int i = 0; i < transform.childCount; i++)
			{
				if(!transform.GetChild(i).gameObject.active)
					transform.GetChild(i).gameObject.SetActive(true);
			}
		}
	}

	public virtual void Main() {}
}
