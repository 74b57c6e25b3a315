// Does the engine's part for input: turns typed commands into clicks, keys and frames, and prints the screen as text.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Player
{
	TextWriter output;
	/// <summary>
	/// Path last given to hover or click, or null for none; Frame looks it up anew each frame, so
	/// the pointer lands on whatever active object bears that path then.
	/// </summary>
	string pointerPath;

	public Player(TextWriter output)
	{
		this.output = output;
		// AddComponent inside Scene.Build sends the game's Awake at once; its Start waits for the
		// first Frame.
		Scene.Build();
	}

	public static void Main()
	{
		Player player = new Player(Console.Out);
		string line;
		while ((line = Console.ReadLine()) != null && player.Run(line)) {}
	}

	/// <summary>Echoes and runs one command; false once the game quits.</summary>
	public bool Run(string line)
	{
		output.WriteLine("> " + line);
		// Splits at the first space only: "click layer_1/vcube_3_3" gives "click" and
		// "layer_1/vcube_3_3"; a line with no space leaves the argument empty.
		string[] words = line.Trim().Split(' ', 2);
		string argument = words.Length > 1 ? words[1].Trim() : "";
		KeyCode key;
		int count;
		// A guarded case whose parse fails drops to default, so "frames x" or an unlisted key name
		// is reported as an unknown command.
		switch (words[0])
		{
			case "button": Press(argument); break;
			// The press is set before the frame so that this frame sends OnMouseDown to the object
			// under the pointer; it is cleared when the frame ends.
			case "click": Point(argument); Input.PressMouseButton(); Frame(); break;
			case "hover": Point(argument == "none" ? null : argument); Frame(); break;
			case "key" when Enum.TryParse(argument, out key): Input.PressKey(key); Frame(); break;
			case "hold" when Enum.TryParse(argument, out key): Input.HoldKey(key, true); break;
			case "release" when Enum.TryParse(argument, out key): Input.HoldKey(key, false); break;
			case "frames" when int.TryParse(argument, out count): for (int i = 0; i < count; i++) Frame(); break;
			case "show": Show(); break;
			case "quit": return false;
			case "": break;
			default: output.WriteLine("unknown command: " + line); break;
		}
		return !Application.quitRequested;
	}

	void Press(string name)
	{
		Button button = GameObject.Find(name)?.GetComponent<Button>();
		// GameObject.Find skips inactive objects, so a button under a hidden canvas is reported as
		// not clickable.
		if (button == null || !button.interactable)
			output.WriteLine(name + " cannot be clicked");
		else
			button.onClick.Invoke();
		Frame();
	}

	void Point(string path)
	{
		pointerPath = path;
		if (path != null && GameObject.Find(path) == null)
			output.WriteLine("nothing at " + path);
	}

	void Frame()
	{
		Input.pointer = pointerPath == null ? null : GameObject.Find(pointerPath);
		Application.RunFrame();
	}

	void Show()
	{
		foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
			output.WriteLine(text.name + ": " + text.text.Replace("\n", " "));
		output.WriteLine("buttons: " + string.Join(" ", UnityEngine.Object.FindObjectsOfType<Button>().Select(b => b.name)));
		GameObject board = GameObject.Find("nuclear_cube");
		if (board)
			foreach (Transform layer in board.transform)
			{
				output.WriteLine(layer.name + " y=" + layer.position.y.ToString("0.##"));
				var cells = layer.Cast<Transform>().ToDictionary(c => c.name);
				for (int w = 0; w < NuclideGame.width; w++)
					output.WriteLine("  " + string.Concat(Enumerable.Range(0, NuclideGame.height).Select(h => cells.TryGetValue("vcube_" + w + "_" + h, out Transform cell) && cell.renderer.enabled ? cell.tag : ".")));
			}
		// Each line is two vertices; the list is swapped at each frame's end, so this counts the
		// last finished frame.
		output.WriteLine("grid lines: " + GL.drawnLastFrame.Count / 2);
	}
}
