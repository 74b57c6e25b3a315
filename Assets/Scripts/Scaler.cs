/*
 * Resizes this UI rect every frame to fit its active direct children.
 */
using UnityEngine;
public partial class Scaler : MonoBehaviour
{
	RectTransform thisRect;

	void Start()
	{
		thisRect = GetComponent<RectTransform>();
	}

	void Update()
	{
		int activeChildren = 0;

		for (int i = 0; i < transform.childCount; ++i)
		{
			if (transform.GetChild(i).gameObject.activeSelf)
				++activeChildren;
		}

		// Three active children give a 100 by 300 size.
		thisRect.sizeDelta = new Vector2(100, 100 * activeChildren);
	}
};
