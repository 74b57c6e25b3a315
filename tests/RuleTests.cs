/*
 * Checks game rules by driving a fresh Session with button, click and frame commands, then reading
 * the scene's texts, visible objects, cell tags and the game's statics. A cell's tag gives its
 * particle: tags 3 and 4 are protons and 1 and 2 are neutrons, while 1 and 3 add one to the spin
 * count and 2 and 4 subtract one.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Session;

/// <summary>The rules that the jobs rest on.</summary>
public class RuleTests
{
	[Fact]
	public void EveryElementLoadsAsItsIdSays()
	{
		Session game = new Session();
		for (int i = 0; i < 118; i++)
		{
			game.Do("button ExistingGame", "button element_" + i, "frames 1");
			// Cells are grandchildren of nuclear_cube, under one child object per layer, so both
			// levels are flattened before the tags are read.
			string[] tags = GameObject.Find("nuclear_cube").transform.Cast<Transform>().SelectMany(l => l.Cast<Transform>()).Select(c => c.tag).ToArray();
			int protons = tags.Count(t => t == "3" || t == "4"), neutrons = tags.Count(t => t == "1" || t == "2");
			int spin = tags.Count(t => t == "1" || t == "3") - tags.Count(t => t == "2" || t == "4");
			// The element string is protons, neutrons and the raw spin difference joined by dots,
			// so every element's loaded board must reproduce it exactly.
			Assert.Equal(NuclideGame.elementArray[i], protons + "." + neutrons + "." + spin);
			Assert.True(Shown("Success"), NuclideGame.elementArray[i]);
			game.Do("button Home");
		}
	}

	[Fact]
	public void CountsAndSpinFollowOverwrittenAndEmptiedCells()
	{
		// The first click opens layer 0. Clicking vcube_0_0 twice overwrites one cell, so only two
		// protons remain.
		Session game = new Session().Do("button NewGame", "button element_2", "frames 1", "click layer_0/vcube_3_3", "button proton-",
			"click layer_0/vcube_0_0", "click layer_0/vcube_0_0", "click layer_0/vcube_0_1", "frames 1");
		Assert.Equal("Proton: 2", Text("C_Proton"));
		// The displayed spin is half the tag difference: two proton- cells give -2, shown as -1.
		Assert.Equal("Spin: -1", Text("C_Spin"));
		game.Do("button empty", "click layer_0/vcube_0_0", "button proton-", "click layer_0/vcube_3_3", "frames 1");
		Assert.Equal("Proton: 2", Text("C_Proton"));
		Assert.Equal("Spin: -1", Text("C_Spin"));
		game.Do("button change_symbol", "click layer_0/vcube_3_3", "frames 1");
		Assert.Equal("3", Cell(0, 3, 3).tag);
		Assert.Equal("Proton: 2", Text("C_Proton"));
		// change_symbol turns vcube_3_3 from tag 4 into tag 3, so its +1 cancels the -1 of
		// vcube_0_1.
		Assert.Equal("Spin: 0", Text("C_Spin"));
		game.Do("button empty", "click layer_0/vcube_0_1", "frames 1");
		Assert.Equal("Proton: 1", Text("C_Proton"));
		// Only the tag-3 cell is left, so its +1 is shown as 1/2.
		Assert.Equal("Spin: 1/2", Text("C_Spin"));
	}

	[Theory]
	[InlineData(21, "proton-,neutron-,all,neutron+,proton+")]
	[InlineData(94, "proton-,neutron-,neutron- proton+ proton-,all,neutron+ proton+ proton-,neutron+,proton+")]
	public void EachLayerShowsItsOwnBrushes(int element, string brushes)
	{
		Session game = new Session().Do("button NewGame", "button element_" + element, "frames 1");
		string[] layers = brushes.Split(',');
		for (int layer = 0; layer < layers.Length; layer++)
		{
			game.Do("click layer_" + layer + "/vcube_0_0", "frames 1");
			// "all" stands for all four particle brushes. Every layer also shows change_symbol and
			// empty, which Brushes lists last.
			string expected = layers[layer] == "all" ? "neutron+ neutron- proton+ proton-" : layers[layer];
			Assert.Equal(expected + " change_symbol empty", string.Join(" ", Brushes()));
			game.Do("button AllLayers");
		}
	}

	[Fact]
	public void LoadKeepsTheBoardWhenTheSavedMatrixHasTheWrongSize()
	{
		Session game = new Session().Do("button ExistingGame", "button element_5", "frames 1");
		string carbon = Tags(0);
		nuclear_cube board = game.cube;
		// The saved entry claims a 4x7x7 matrix but holds only three values. The board, target,
		// data size and tags must all stay as they were for element_5.
		PlayerPrefs.SetString("3.4.-3", "3.4.-3\n4x7x7\n0,0,0");
		game.main.SetGameType(2);
		game.main.SetElementToPlay(2);
		game.Do("frames 2");
		Assert.Same(board, game.cube);
		Assert.Equal("Target: Carbon", Text("Target"));
		Assert.Equal(4 * 49, NuclideGame.cube_data.Count);
		Assert.Equal(carbon, Tags(0));
	}

	[Fact]
	public void ANewGameAfterALoadGameIsSavedAtSuccess()
	{
		new Session().Do("button LoadGame", "button element_2", "frames 1", "button Home").Do(Lithium("NewGame"));
		Assert.True(Shown("Save"));
		// Lithium's three proton- cells come first in the saved matrix as tag 4.
		Assert.StartsWith("3.4.-3\n4x7x7\n4,4,4,0", PlayerPrefs.GetString("3.4.-3"));
	}

	[Fact]
	public void SplitIsAlwaysMergedForAOneProtonTarget()
	{
		Session game = new Session().Do("button NewGame", "button element_0", "frames 1");
		// With a one-proton target the Splite button is hidden, yet clicking it twice still leaves
		// merged_state at 1.
		Assert.False(Shown("Splite"));
		game.cube.HandleClick("Splite");
		game.cube.HandleClick("Splite");
		Assert.Equal(1, NuclideGame.merged_state);
	}
}
