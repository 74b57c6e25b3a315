using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class nuclear_cube_item : MonoBehaviour
{
	public Material mat_highlight_cube;
	public Material mat_virtual_cube;
	public Array vertexList;
	public NuclideGame mainScript;
	public nuclear_cube nuclearScript;

	public nuclear_cube_item()
	{
		vertexList = new Array();
	}

	public virtual void Start()
	{
		mat_virtual_cube = (((Material)Resources.Load("mat_virtual_cube")) as Material);
		mat_highlight_cube = (((Material)Resources.Load("mat_virtual_layer")) as Material);
		mainScript = ((Camera.main.GetComponent("NuclideGame")) as NuclideGame);
	}

	public virtual void Update()
	{
		bool flag = true;
		if (mainScript.isPaused == flag)
		{
			return;
		}
		// A negative cur_layer means no layer is picked yet. Only then do the hide_cell rules
		// apply to tag "0" cells.
		if (0 > NuclideGame.cur_layer)
		{
			if (NuclideGame.hide_cell && "0" == base.tag)
			{
				base.renderer.enabled = false;
			}
			else
			{
				base.renderer.enabled = true;
			}
		}
		base.gameObject.layer = 9;
	}

	public virtual void OnGUI()
	{
		bool flag = true;
		if (mainScript.isPaused == flag)
		{
		}
	}

	/// <summary>
	/// Reads N from a parent named like "layer_3", giving 3; throws if the parent name has no "_"
	/// or its second part is not an integer.
	/// </summary>
	public virtual int GetParentLayerNumber()
	{
		string name = base.transform.parent.name;
		string[] array = name.Split('_');
		name = array[1];
		return int.Parse(name);
	}

	public virtual void OnMouseOver()
	{
		bool flag = true;
		if (mainScript.isPaused == flag)
		{
			return;
		}
		if (0 <= NuclideGame.cur_layer)
		{
			// Single-cell hover only applies while no cell is selected, and only to tag "0" cells.
			if ((0 > NuclideGame.cur_item_h) && (0 > NuclideGame.cur_item_w) && "0" == base.tag)
			{
				base.renderer.material = mat_highlight_cube;
			}
		}
		else
		{
			int num = GetParentLayerNumber();
			NuclideGame.cur_layer_hightlight = num;
			GameObject gameObject = GameObject.Find(RuntimeServices.op_Addition("layer_", num));
			if ((bool)gameObject)
			{
				Transform transform;
				IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(gameObject.transform);
				while (enumerator.MoveNext())
				{
					transform = ((Transform)RuntimeServices.Coerce(enumerator.Current, typeof(Transform)));
					if ("0" == transform.tag)
					{
						transform.gameObject.renderer.material = mat_highlight_cube;
						UnityRuntimeServices.Update(enumerator, transform);
					}
					else
					{
						transform.gameObject.renderer.material.color = Color.white;
						UnityRuntimeServices.Update(enumerator, transform);
					}
				}
			}
		}
	}

	public virtual void OnMouseDown()
	{
		bool flag = true;
		// Clicks are ignored while paused and on any cell with a nonzero rotation on any axis.
		if (mainScript.isPaused == flag || 0 != base.transform.eulerAngles.x || 0 != base.transform.eulerAngles.y || 0 != base.transform.eulerAngles.z)
		{
			return;
		}
		if (0 <= NuclideGame.cur_layer)
		{
			// Once a cell is selected, further clicks do nothing until cur_item_h or cur_item_w
			// goes negative again.
			if (0 <= NuclideGame.cur_item_h && 0 <= NuclideGame.cur_item_w)
			{
				return;
			}
			// The cell name carries its grid position: "x_2_5" gives w=2, h=5.
			string[] array = name.Split('_');
			NuclideGame.cur_item_w = int.Parse(array[1]);
			NuclideGame.cur_item_h = int.Parse(array[2]);
			NuclideGame.mouse_x_select_cube = (int)Input.mousePosition.x;
			// Stored with a top-left origin: on a 600 pixel screen, mouse y 100 becomes 500.
			NuclideGame.mouse_y_select_cube = (int)(Screen.height - Input.mousePosition.y);
		}
		else
		{
			// The zoom matches the layer count, capped at 5: 3 layers give size 3, 8 layers give
			// 5.
			if (NuclideGame.layer_count < 6)
			{
				Camera.main.orthographicSize = 1 * NuclideGame.layer_count;
			}
			else
			{
				Camera.main.orthographicSize = 5;
			}
			NuclideGame.cur_layer = GetParentLayerNumber();
			NuclideGame.hide_grid = false;
			for (int i = 0; i < NuclideGame.layer_count; i++)
			{
				GameObject gameObject = GameObject.Find(RuntimeServices.op_Addition("layer_", i));
				if ((bool)gameObject)
				{
					if (i == NuclideGame.cur_layer)
					{
						Transform transform;
						IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(gameObject.transform);
						while (enumerator.MoveNext())
						{
							transform = ((Transform)RuntimeServices.Coerce(enumerator.Current, typeof(Transform)));
							if ("0" == transform.tag)
							{
								transform.gameObject.renderer.sharedMaterial = mat_virtual_cube;
								UnityRuntimeServices.Update(enumerator, transform);
							}
							else
							{
								transform.gameObject.renderer.material.color = Color.white;
								UnityRuntimeServices.Update(enumerator, transform);
							}
						}
					}
					else
					{
						if (i > NuclideGame.cur_layer)
						{
							Vector3 position = gameObject.transform.position;
							// Layers above the picked one are moved far below the grid, and every
							// unpicked layer has its cells' renderers turned off.
							position.y = -100;
							gameObject.transform.position = position;
						}
						Transform transform2;
						IEnumerator enumerator2 = UnityRuntimeServices.GetEnumerator(gameObject.transform);
						while (enumerator2.MoveNext())
						{
							transform2 = ((Transform)RuntimeServices.Coerce(enumerator2.Current, typeof(Transform)));
							transform2.gameObject.renderer.enabled = false;
							UnityRuntimeServices.Update(enumerator2, transform2);
						}
					}
				}
			}
		}
	}

	public virtual void OnMouseExit()
	{
		if (0 <= NuclideGame.cur_layer)
		{
			if ((0 > NuclideGame.cur_item_h) && (0 > NuclideGame.cur_item_w))
			{
				if ("0" == base.tag)
				{
					base.renderer.material = mat_virtual_cube;
				}
				else
				{
					base.renderer.material.color = Color.white;
				}
			}
		}
		else
		{
			// Unlike the other handlers, this runs even while paused, and it clears the layer
			// highlight.
			int num = GetParentLayerNumber();
			GameObject gameObject = GameObject.Find(RuntimeServices.op_Addition("layer_", num));
			if ((bool)gameObject)
			{
				Transform transform;
				IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(gameObject.transform);
				while (enumerator.MoveNext())
				{
					transform = ((Transform)RuntimeServices.Coerce(enumerator.Current, typeof(Transform)));
					if ("0" == transform.tag)
					{
						transform.gameObject.renderer.sharedMaterial = mat_virtual_cube;
						UnityRuntimeServices.Update(enumerator, transform);
					}
					else
					{
						transform.gameObject.renderer.material.color = Color.white;
						UnityRuntimeServices.Update(enumerator, transform);
					}
				}
			}
			NuclideGame.cur_layer_hightlight = -1;
		}
	}

	public virtual void Main()
	{
	}
}
