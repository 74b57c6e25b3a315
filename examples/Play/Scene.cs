// Does the engine's part that a scene file would: builds the objects that the scripts find by name or are given.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
	/// <summary>Builds the scene; the game's main script wakes on the main camera.</summary>
	public static void Build()
	{
		GameObject cameraObject = new GameObject("Main Camera", typeof(Camera), typeof(AudioSource));
		cameraObject.tag = "MainCamera";
		// AddComponent sends Awake at once, so the game's Awake runs before any of the fields
		// below are set; only Start, run on the first frame, sees them all.
		NuclideGame game = cameraObject.AddComponent<NuclideGame>();

		GameObject menu = new GameObject("MenuCanvas");
		game.menuCanvas = menu;
		AddButton(menu, "NewGame", () => game.SetGameType(1));
		AddButton(menu, "LoadGame", () => game.SetGameType(2));
		AddButton(menu, "ExistingGame", () => game.SetGameType(0));
		game.backButton = AddButton(menu, "Back", game.BackButtonPressed);
		AddButton(menu, "DropDown", () => game.StartCoroutine(game.DropDownButtonIsPushed()));
		for (int i = 0; i < 118; i++)
		{
			// Copied on each pass so that each button keeps its own number: element_2 calls
			// SetElementToPlay(2), where capturing i itself would give every button 118.
			int element = i;
			AddButton(menu, "element_" + i, () => game.SetElementToPlay(element));
		}
		game.title = AddAnimated(menu, "Title");
		game.menuDropDown = AddAnimated(menu, "MenuDropDown");

		GameObject canvas = new GameObject("GameCanvas");
		game.gameCanvas = canvas;
		game.leftText = AddText(canvas, "LeftText");
		game.currentLayerText = AddText(canvas, "CurrentLayer");
		game.timerText = AddText(canvas, "Timer");
		game.scoreText = AddText(canvas, "Score");
		// Listing RectTransform makes the constructor give this object a RectTransform as its
		// transform, so it has a sizeDelta.
		GameObject brushes = new GameObject("Buttons", typeof(RectTransform), typeof(Scaler));
		brushes.transform.parent = canvas.transform;
		foreach (string name in new[] { "neutron+", "neutron-", "proton+", "proton-", "change_symbol", "empty" })
			AddButton(brushes, name, null);
		GameObject hud = new GameObject("Hud", typeof(ActivateThem));
		hud.transform.parent = canvas.transform;
		foreach (string name in new[] { "Home", "Save", "Left", "Right", "Origin", "Hide", "ShowAll", "AllLayers", "Splite", "Merge" })
			AddButton(hud, name, null);
		foreach (string name in new[] { "Target", "Proton", "Neutron", "Spin", "Configuration", "C_Target", "C_Proton", "C_Neutron", "C_Spin" })
			AddText(hud, name);
		AddText(hud, "Success").GetComponent<Text>().text = "Success";
		// Deactivated only after its children are built; while it is off, GameObject.Find and
		// FindObjectsOfType skip everything under it.
		canvas.SetActive(false);

		game.getOutNow = new GameObject("GetOutNow");
		AddButton(game.getOutNow, "Yes", game.YesButtonClicked);
		AddButton(game.getOutNow, "No", game.NoButtonClicked);
		game.getOutNow.SetActive(false);

		foreach (string name in new[] { "neutrion_plus", "neutrion_minus", "proton_plus", "proton_minus" })
		{
			// CreatePrimitive marks each cube hittable; the cubes stay active but far below the
			// board, at y = -1000.
			GameObject template = GameObject.CreatePrimitive(PrimitiveType.Cube);
			template.name = name;
			template.transform.position = new Vector3(0, -1000, 0);
		}
		new GameObject("License", typeof(License));
	}

	static GameObject AddButton(GameObject parent, string name, Action onClick)
	{
		GameObject button = new GameObject(name, typeof(Button));
		button.transform.parent = parent.transform;
		// The Action is wrapped in a lambda of the listener's own delegate type; a null onClick
		// leaves the button with no listener.
		if (onClick != null)
			button.GetComponent<Button>().onClick.AddListener(() => onClick());
		return button;
	}

	static GameObject AddText(GameObject parent, string name)
	{
		GameObject text = new GameObject(name, typeof(Text));
		text.transform.parent = parent.transform;
		return text;
	}

	static GameObject AddAnimated(GameObject parent, string name)
	{
		GameObject animated = new GameObject(name, typeof(Animation));
		animated.transform.parent = parent.transform;
		// The clip is named after its object, such as TitleClip for Title, a name the tests look
		// for in the log.
		animated.animation.clip = new AnimationClip { name = name + "Clip" };
		return animated;
	}
}
