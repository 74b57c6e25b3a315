using System;
using UnityEngine;
using UnityEngine.UI;
using Boo.Lang;

[Serializable]
public class ActivateThem : MonoBehaviour
{
	public ActivateThem() {}
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		// Find ignores inactive objects, so a disabled cube also counts as removed.
		if (GameObject.Find("nuclear_cube") == null)
		{
			// Direct children only.
			for (int _ = 0; _ < transform.childCount; _++)
			{
				if(!transform.GetChild(_).gameObject.active)
					transform.GetChild(_).gameObject.SetActive(true);
			}
		}
	}

	public virtual void Main() {}
}
