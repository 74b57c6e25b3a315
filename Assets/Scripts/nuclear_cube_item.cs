/*
 * Handles mouse and per-frame behaviour for one cube cell whose parent object is named "layer_N".
 * It coordinates with the rest of the game only through static fields on NuclideGame. While
 * cur_layer is negative, hovering highlights the cell's whole layer, and a click selects that
 * layer, hides the other layers and sizes the camera. Once a layer is chosen, hovering highlights
 * one "0"-tagged cell, and a click records that cell's indices and the mouse position. Start must
 * run before any mouse event, because it loads the materials and finds mainScript.
 */
using System;
using UnityEngine;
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
		mat_virtual_cube = Resources.Load("mat_virtual_cube") as Material;
		mat_highlight_cube = Resources.Load("mat_virtual_layer") as Material;
		mainScript = Camera.main.GetComponent("NuclideGame") as NuclideGame;
	}

	public virtual void Update()
	{
		if (mainScript.isPaused)
		{
			return;
		}
		// When no layer is chosen, "0"-tagged cells follow hide_cell. Inside a chosen layer,
		// visibility is left as OnMouseDown set it.
		if (0 > NuclideGame.cur_layer)
		{
			if (NuclideGame.hide_cell && "0" == tag)
			{
				renderer.enabled = false;
			}
			else
			{
				renderer.enabled = true;
			}
		}
		gameObject.layer = 9;
	}

	public virtual void OnGUI()
	{
		if (mainScript.isPaused)
		{
		}
	}

	public virtual int GetParentLayerNumber()
	{
		// Expects a parent name like "layer_3", which splits to "layer" and "3" and returns 3; a
		// name without an underscore-separated number throws.
		string[] array = transform.parent.name.Split('_');
		return int.Parse(array[1]);
	}

	public virtual void OnMouseOver()
	{
		if (mainScript.isPaused)
		{
			return;
		}
		if (0 <= NuclideGame.cur_layer)
		{
			if ((0 > NuclideGame.cur_item_h) && (0 > NuclideGame.cur_item_w) && "0" == tag)
			{
				renderer.material = mat_highlight_cube;
			}
		}
		else
		{
			int layerNumber = GetParentLayerNumber();
			NuclideGame.cur_layer_hightlight = layerNumber;
			GameObject layer = GameObject.Find("layer_" + layerNumber);
			if (layer)
			{
				foreach (Transform cell in layer.transform)
				{
					if ("0" == cell.tag)
					{
						cell.gameObject.renderer.material = mat_highlight_cube;
					}
					else
					{
						cell.gameObject.renderer.material.color = Color.white;
					}
				}
			}
		}
	}

	public virtual void OnMouseDown()
	{
		// Clicks on a cube with any nonzero rotation are ignored.
		if (mainScript.isPaused || 0 != transform.eulerAngles.x || 0 != transform.eulerAngles.y || 0 != transform.eulerAngles.z)
		{
			return;
		}
		if (0 <= NuclideGame.cur_layer)
		{
			// Once both indices are zero or more, further clicks do nothing until they are
			// negative again.
			if (0 <= NuclideGame.cur_item_h && 0 <= NuclideGame.cur_item_w)
			{
				return;
			}
			// The cell name must look like "cube_2_4", which sets cur_item_w to 2 and cur_item_h
			// to 4.
			string[] array = name.Split('_');
			NuclideGame.cur_item_w = int.Parse(array[1]);
			NuclideGame.cur_item_h = int.Parse(array[2]);
			NuclideGame.mouse_x_select_cube = (int)Input.mousePosition.x;
			// Flips y from Input's bottom-left origin to the top-left origin used by GUI code.
			NuclideGame.mouse_y_select_cube = (int)(Screen.height - Input.mousePosition.y);
		}
		else
		{
			// With 3 layers the size is 3; with 6 or more it is capped at 5.
			if (NuclideGame.layer_count < 6)
			{
				Camera.main.orthographicSize = NuclideGame.layer_count;
			}
			else
			{
				Camera.main.orthographicSize = 5;
			}
			NuclideGame.cur_layer = GetParentLayerNumber();
			NuclideGame.hide_grid = false;
			for (int i = 0; i < NuclideGame.layer_count; i++)
			{
				GameObject layer = GameObject.Find("layer_" + i);
				if (layer)
				{
					if (i == NuclideGame.cur_layer)
					{
						foreach (Transform cell in layer.transform)
						{
							if ("0" == cell.tag)
							{
								// Assigning sharedMaterial replaces the per-instance copy that
								// hovering created.
								cell.gameObject.renderer.sharedMaterial = mat_virtual_cube;
							}
							else
							{
								cell.gameObject.renderer.material.color = Color.white;
							}
						}
					}
					else
					{
						// Layers above the chosen one are also moved down to y -100; lower layers
						// are only hidden.
						if (i > NuclideGame.cur_layer)
						{
							Vector3 position = layer.transform.position;
							position.y = -100;
							layer.transform.position = position;
						}
						foreach (Transform cell in layer.transform)
						{
							cell.gameObject.renderer.enabled = false;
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
			// Skipped while a cell is picked, so the picked cell keeps its highlight.
			if ((0 > NuclideGame.cur_item_h) && (0 > NuclideGame.cur_item_w))
			{
				if ("0" == tag)
				{
					renderer.material = mat_virtual_cube;
				}
				else
				{
					renderer.material.color = Color.white;
				}
			}
		}
		else
		{
			int layerNumber = GetParentLayerNumber();
			GameObject layer = GameObject.Find("layer_" + layerNumber);
			if (layer)
			{
				foreach (Transform cell in layer.transform)
				{
					if ("0" == cell.tag)
					{
						cell.gameObject.renderer.sharedMaterial = mat_virtual_cube;
					}
					else
					{
						cell.gameObject.renderer.material.color = Color.white;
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
