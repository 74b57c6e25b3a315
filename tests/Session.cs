/*
 * Builds a fresh game run for each test and drives it with text commands. The constructor gives
 * the run its own PlayerPrefs folder, returns every writable static of the game and engine
 * assemblies to its default, and reruns each type initializer. It then builds the Player that
 * executes commands and takes the NuclideGame on the main camera. The static helpers read the live
 * scene by object name.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh run of the start: the statics of the scripts and the stand-in set anew by their initializers, a new scene, its own PlayerPrefs folder.</summary>
public class Session
{
	public readonly string folder;
	public readonly StringWriter screen = new StringWriter();
	public readonly StringWriter log = new StringWriter();
	public readonly NuclideGame main;
	readonly Player player;

	public Session(string folder = null)
	{
		this.folder = folder ?? Directory.CreateTempSubdirectory().FullName;
		// Set before the statics are reset and the initializers rerun, so the run stores its prefs
		// in this folder.
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", this.folder);
		foreach (Assembly assembly in new[] { typeof(NuclideGame).Assembly, typeof(GameObject).Assembly })
			foreach (Type type in assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
			{
				// Constants and readonly statics are skipped because they cannot be assigned. Open
				// generic types are skipped earlier because their statics cannot be set.
				foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if (!field.IsLiteral && !field.IsInitOnly)
						field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
				if (type.TypeInitializer == null)
					continue;
				// A type initializer cannot be invoked directly, so a dynamic method that skips
				// visibility checks calls it.
				DynamicMethod initializer = new DynamicMethod("Initialize", null, null, type.Module, true);
				initializer.GetILGenerator().Emit(OpCodes.Call, type.TypeInitializer);
				initializer.GetILGenerator().Emit(OpCodes.Ret);
				initializer.Invoke(null, null);
			}
		// Error output is captured in log instead of the console.
		Console.SetError(log);
		player = new Player(screen);
		main = Camera.main.GetComponent<NuclideGame>();
		Do("frames 1");
	}

	/// <summary>The same saved PlayerPrefs, after the program was started again.</summary>
	public Session Restart() { return new Session(folder); }

	public Session Do(params string[] commands)
	{
		foreach (string command in commands)
			player.Run(command);
		return this;
	}

	public static string[] Lithium(string mode)
	{
		// Builds lithium: three proton- cells on layer 0, two neutron- cells on layer 1 and two
		// neutron+ cells on layer 2. That gives 3 protons, 4 neutrons and a spin of -3-2+2 = -3,
		// so 3.4.-3. The click before each brush opens its layer, and AllLayers returns to the
		// overview.
		return new[] { "button " + mode, "button element_2", "frames 1",
			"click layer_0/vcube_3_3", "button proton-", "click layer_0/vcube_0_0", "click layer_0/vcube_0_1", "click layer_0/vcube_0_2", "button AllLayers",
			"click layer_1/vcube_0_0", "button neutron-", "click layer_1/vcube_0_0", "click layer_1/vcube_0_1", "button AllLayers",
			"click layer_2/vcube_0_0", "button neutron+", "click layer_2/vcube_0_0", "click layer_2/vcube_0_1", "button AllLayers" };
	}

	/// <summary>
	/// Looked up on every access, so a test can compare the board before and after a load.
	/// </summary>
	public nuclear_cube cube { get { return GameObject.Find("nuclear_cube").GetComponent<nuclear_cube>(); } }

	public static string Text(string name) { return GameObject.Find(name).GetComponent<Text>().text; }

	/// <summary>
	/// GameObject.Find returns only active objects, so a hidden button counts as not shown.
	/// </summary>
	public static bool Shown(string name) { return GameObject.Find(name) != null; }

	public static string[] Brushes() { return new[] { "neutron+", "neutron-", "proton+", "proton-", "change_symbol", "empty" }.Where(Shown).ToArray(); }

	public static GameObject Cell(int layer, int w, int h) { return GameObject.Find("layer_" + layer + "/vcube_" + w + "_" + h); }

	/// <summary>The tags of one layer's cells, by w then h.</summary>
	public static string Tags(int layer)
	{
		// Includes empty cells, so two layers compare equal only when every cell matches.
		return string.Concat(from w in Enumerable.Range(0, NuclideGame.width) from h in Enumerable.Range(0, NuclideGame.height) select Cell(layer, w, h).tag);
	}
}
