/*
 * Plays the game through a Session with the same commands Player takes, then checks the scene,
 * texts and saved PlayerPrefs that result. Each test starts from a new Session and reads state
 * back through static fields of NuclideGame, GameObject.Find and Resources.Load. Frame counts
 * become game time at the stub's fixed 1/60 s per frame, so 60 frames are one second on the timer.
 * Most tests play lithium, the element_2 button, saved under the key "3.4.-3".
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Session;

/// <summary>One test a job of JOBS.md, played through the start as a player would.</summary>
public class JobTests
{
	/// <summary>
	/// One layer with nothing placed: 49 cells, a 7×7 layer as the "4x7x7" save header puts it,
	/// each tagged 0.
	/// </summary>
	static readonly string EmptyLayer = new string('0', 49);

	[Fact]
	public void StartWakesTheGameAtTheMenu()
	{
		Session game = new Session();
		// For lithium the key reads 3 and 4, matching the Proton and Neutron texts, then -3, which
		// is shown as Spin: -3/2.
		Assert.Equal("3.4.-3", NuclideGame.elementArray[2]);
		Assert.Equal("Li.Lithium.[He] s1", NuclideGame.myArray[2]);
		Assert.Contains("Sam Porter", game.log.ToString());
		Assert.Equal("Score: 0pts", game.main.scoreText.GetComponent<UnityEngine.UI.Text>().text);
		Assert.True(Shown("NewGame"));
		Assert.False(Shown("GameCanvas"));
	}

	[Fact]
	public void NewGameBuildsAnEmptyBoardAndShowsTheTarget()
	{
		// 70 frames are 70/60 ≈ 1.17 s, so the timer shows 00:01.
		new Session().Do("button NewGame", "button element_2", "frames 70");
		Assert.Equal(4, GameObject.Find("nuclear_cube").transform.childCount);
		Assert.All(Enumerable.Range(0, 4), layer => Assert.Equal(EmptyLayer, Tags(layer)));
		Assert.Equal("Target: Lithium", Text("Target"));
		Assert.Equal("Proton: 3", Text("Proton"));
		Assert.Equal("Neutron: 4", Text("Neutron"));
		Assert.Equal("Spin: -3/2", Text("Spin"));
		Assert.Equal("Proton Configuration:\n[He] s1", Text("Configuration"));
		Assert.Equal("Time: 00:01", Text("Timer"));
	}

	[Fact]
	public void ExistingNucleusIsLoadedAsItStandsAndNotSaved()
	{
		Session game = new Session().Do("button ExistingGame", "button element_2", "frames 1");
		// Three cells tagged 4 in the first row of layer 0 already give Proton: 3 and show Success
		// without a move.
		Assert.Equal("4440000" + new string('0', 42), Tags(0));
		Assert.Equal("Proton: 3", Text("C_Proton"));
		Assert.Equal("Spin: -3/2", Text("C_Spin"));
		Assert.True(Shown("Success"));
		game.Do("button Home", "frames 1");
		Assert.False(PlayerPrefs.HasKey("3.4.-3"));
	}

	[Fact]
	public void LoadGameBringsTheSavedBoardBackAfterARestart()
	{
		Session game = new Session().Do(Lithium("NewGame")).Do("button Home");
		// The board saved by Home comes back after Restart; element_3 has no save, so its board
		// loads empty.
		game.Restart().Do("button LoadGame", "button element_2", "frames 1");
		Assert.Equal("4440000" + new string('0', 42), Tags(0));
		Assert.Equal("2200000" + new string('0', 42), Tags(1));
		Assert.True(Shown("Success"));
		game.Restart().Do("button LoadGame", "button element_3", "frames 1");
		Assert.Equal(EmptyLayer, Tags(0));
	}

	[Fact]
	public void ClickingACellOpensItsLayer()
	{
		new Session().Do("button NewGame", "button element_2", "frames 1", "click layer_1/vcube_3_3", "frames 1");
		// Opening layer 1 hides layer 0, drops layer 2 to y = -100 and turns the camera 90 degrees
		// about x.
		Assert.Equal(1, NuclideGame.cur_layer);
		Assert.All(GameObject.Find("layer_0").transform.Cast<Transform>(), cell => Assert.False(cell.renderer.enabled));
		Assert.True(Cell(1, 3, 3).renderer.enabled);
		Assert.Equal(-100, GameObject.Find("layer_2").transform.position.y);
		Assert.Equal(new Vector3(90, 0, 0), Camera.main.transform.eulerAngles);
		Assert.Equal(new[] { "neutron-", "change_symbol", "empty" }, Brushes());
		// The grid counts 49 × 12 = 588 lines, that is 1176 vertices.
		Assert.Equal(49 * 12, GL.drawnLastFrame.Count / 2);
		// cur_layer 1 is shown counting from one, as 2.
		Assert.Equal("Current layer (bottom up): 2", Text("CurrentLayer"));
	}

	[Fact]
	public void ABrushAndAClickPlaceAParticleAndEmptyClearsIt()
	{
		Session game = new Session().Do("button NewGame", "button element_2", "frames 1", "click layer_0/vcube_3_3", "button proton-", "click layer_0/vcube_1_2", "frames 1");
		// With layer 0 open, the proton- brush puts tag 4 at cell 1,2: one proton, so hydrogen
		// with spin -1/2.
		Assert.Equal("4", Cell(0, 1, 2).tag);
		Assert.Equal("Current: Hydrogen", Text("C_Target"));
		Assert.Equal("Proton: 1", Text("C_Proton"));
		Assert.Equal("Spin: -1/2", Text("C_Spin"));
		game.Do("button empty", "click layer_0/vcube_1_2", "frames 1");
		Assert.Equal("0", Cell(0, 1, 2).tag);
		Assert.Equal("Proton: 0", Text("C_Proton"));
		Assert.Equal("Spin: 0", Text("C_Spin"));
	}

	[Fact]
	public void ChangeModePutsTheFlippedParticleInTheCentre()
	{
		string[] open = { "button NewGame", "button element_2", "frames 1" };
		new Session().Do(open).Do("click layer_0/vcube_3_3", "button change_symbol", "click layer_0/vcube_3_3", "frames 1");
		// A change click on the centre cell 3,3 gives tags 3, 1, 2 and 4 on layers 0 to 3; layer 1
		// is played with LeftControl held instead of the change_symbol brush.
		Assert.Equal("3", Cell(0, 3, 3).tag);
		new Session().Do(open).Do("click layer_1/vcube_3_3", "hold LeftControl", "click layer_1/vcube_3_3", "release LeftControl", "frames 1");
		Assert.Equal("1", Cell(1, 3, 3).tag);
		new Session().Do(open).Do("click layer_2/vcube_3_3", "button change_symbol", "click layer_2/vcube_3_3", "frames 1");
		Assert.Equal("2", Cell(2, 3, 3).tag);
		new Session().Do(open).Do("click layer_3/vcube_3_3", "button change_symbol", "click layer_3/vcube_3_3", "frames 1");
		Assert.Equal("4", Cell(3, 3, 3).tag);
	}

	[Fact]
	public void SuccessScoresStopsTheTimeShowsSaveAndSaves()
	{
		Session game = new Session().Do(Lithium("NewGame"));
		// The timer read right after solving must be unchanged 120 frames (2 s) later; the save
		// begins with the key, the size and the three 4s of layer 0's first row.
		string time = Text("Timer");
		game.Do("frames 120");
		Assert.True(Shown("Success"));
		Assert.Equal("Score: 10pts", Text("Score"));
		Assert.Equal(time, Text("Timer"));
		Assert.True(Shown("Save"));
		Assert.StartsWith("3.4.-3\n4x7x7\n4,4,4,0", PlayerPrefs.GetString("3.4.-3"));
	}

	[Fact]
	public void SaveButtonAfterSuccessSavesTheBoard()
	{
		Session game = new Session().Do(Lithium("LoadGame")).Do("button Splite");
		// Solved from LoadGame, the board is not saved on success, only by the Save button.
		Assert.True(Shown("Success"));
		Assert.False(PlayerPrefs.HasKey("3.4.-3"));
		game.Do("button Save");
		Assert.StartsWith("3.4.-3\n4x7x7\n4,4,4,0", PlayerPrefs.GetString("3.4.-3"));
	}

	[Fact]
	public void AllLayersGoesBackToTheWholeView()
	{
		new Session().Do("button NewGame", "button element_2", "frames 1", "click layer_1/vcube_3_3", "button AllLayers");
		Assert.Equal(-1, NuclideGame.cur_layer);
		Assert.Equal(new[] { -0.5f, 0.5f, 1.5f, 2.5f }, Enumerable.Range(0, 4).Select(i => GameObject.Find("layer_" + i).transform.position.y));
		Assert.True(Cell(0, 0, 0).renderer.enabled);
		Assert.Empty(Brushes());
	}

	[Fact]
	public void HideAndShowAllTurnTheEmptyCellsOffAndOn()
	{
		Session game = new Session().Do("button NewGame", "button element_2", "frames 1", "button Hide");
		Assert.False(Cell(0, 0, 0).renderer.enabled);
		game.Do("button ShowAll");
		Assert.True(Cell(0, 0, 0).renderer.enabled);
	}

	[Fact]
	public void SplitAndMergeSpreadTheLayersAndBringThemBack()
	{
		Session game = new Session().Do("button NewGame", "button element_2", "frames 1", "button Splite");
		Assert.Equal(1, NuclideGame.merged_state);
		// Split spreads the layers (6.95 - (-1.45)) / 3 = 2.8 apart, against 1 apart when merged.
		Assert.Equal(-1.45f, GameObject.Find("layer_0").transform.position.y, 3);
		Assert.Equal(6.95f, GameObject.Find("layer_3").transform.position.y, 3);
		Assert.Equal(6.05f, Camera.main.orthographicSize, 3);
		game.Do("button Merge");
		Assert.Equal(0, NuclideGame.merged_state);
		Assert.Equal(2.5f, GameObject.Find("layer_3").transform.position.y, 3);
		// After Merge the camera size is 6.3525, which is 1.05 times the split size 6.05.
		Assert.Equal(6.3525f, Camera.main.orthographicSize, 3);
	}

	[Fact]
	public void RotateTurnsTheSolvedBoardAndOriginSetsItStraight()
	{
		Session game = new Session().Do(Lithium("NewGame")).Do("button Left", "frames 44");
		Transform board = GameObject.Find("nuclear_cube").transform;
		// 44 frames of Left bring the board to 90 degrees; while it is turned, a cell click opens
		// no layer and Splite cannot be used.
		Assert.Equal(90, board.eulerAngles.y);
		game.Do("frames 5", "click layer_3/vcube_3_3");
		Assert.Equal(90, board.eulerAngles.y);
		Assert.Equal(-1, NuclideGame.cur_layer);
		Assert.False(GameObject.Find("Splite").GetComponent<UnityEngine.UI.Button>().interactable);
		game.Do("button Origin", "button Right", "frames 45");
		// Right ends at -90 degrees, which the stub's angle wrap reports as 270: -90 -
		// floor(-90/360) × 360 = -90 + 360.
		Assert.Equal(270, board.eulerAngles.y);
		game.Do("button Origin");
		Assert.Equal(0, board.eulerAngles.y);
		Assert.True(GameObject.Find("Splite").GetComponent<UnityEngine.UI.Button>().interactable);
	}

	[Fact]
	public void HomeSavesRemovesTheBoardAndASecondGameStartsAsTheFirst()
	{
		Session game = new Session().Do("button NewGame", "button element_2", "frames 1", "button Hide", "button Home");
		Assert.False(Shown("nuclear_cube"));
		Assert.True(Shown("element_2"));
		Assert.False(Shown("GameCanvas"));
		// The save holds 4 × 7 × 7 = 196 cells, all 0 since nothing was placed.
		Assert.Equal("3.4.-3\n4x7x7\n" + string.Join(",", Enumerable.Repeat(0, 196)), PlayerPrefs.GetString("3.4.-3"));
		// The Hide of the first game does not carry over: the Hide button and the cells show
		// again.
		game.Do("button NewGame", "button element_5", "frames 1");
		Assert.Equal("Target: Carbon", Text("Target"));
		Assert.True(Shown("Hide"));
		Assert.True(Cell(0, 0, 0).renderer.enabled);
	}

	[Fact]
	public void BackPlaysTheLastChosenElementAgain()
	{
		Session game = new Session().Do("button NewGame", "button element_5", "frames 1", "button Home");
		game.Restart().Do("button Back", "frames 1");
		Assert.Equal("Target: Carbon", Text("Target"));
	}

	[Fact]
	public void EscapePausesNoResumesYesQuits()
	{
		Session game = new Session().Do("button NewGame", "button element_2", "frames 1", "key Escape", "frames 120");
		// Escape stops the clock: 120 frames (2 s) later the timer still reads 00:00, and after
		// No, 60 frames make 00:01.
		Assert.True(Shown("GetOutNow"));
		Assert.Equal("Time: 00:00", Text("Timer"));
		game.Do("button No", "frames 60");
		Assert.False(Shown("GetOutNow"));
		Assert.Equal("Time: 00:01", Text("Timer"));
		game.Do("key Escape", "button Yes");
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void TimerAndScoreAreShown()
	{
		new Session().Do("button NewGame", "button element_2", "frames 3670");
		// 3670 frames are 3670/60 ≈ 61.2 s, shown as 01:01.
		Assert.Equal("Time: 01:01", Text("Timer"));
		Assert.Equal("Score: 0pts", Text("Score"));
	}

	[Fact]
	public void HoverHighlightsTheEmptyCells()
	{
		Session game = new Session().Do("button NewGame", "button element_2", "frames 1", "hover layer_1/vcube_0_0");
		// Resources.Load caches by path, so Assert.Same compares against the very instances the
		// renderers hold.
		Material highlight = (Material)Resources.Load("mat_virtual_layer"), plain = (Material)Resources.Load("mat_virtual_cube");
		// Hovering a cell of layer 1 highlights that layer's empty cells, such as 6,6, and leaves
		// layer 0 plain.
		Assert.Same(highlight, Cell(1, 6, 6).renderer.sharedMaterial);
		Assert.Same(plain, Cell(0, 6, 6).renderer.sharedMaterial);
		game.Do("hover none");
		Assert.Same(plain, Cell(1, 6, 6).renderer.sharedMaterial);
		// With layer 1 open, the hovered cell 2,2 is highlighted while 6,6 stays plain.
		game.Do("click layer_1/vcube_0_0", "hover layer_1/vcube_2_2");
		Assert.Same(highlight, Cell(1, 2, 2).renderer.sharedMaterial);
		Assert.Same(plain, Cell(1, 6, 6).renderer.sharedMaterial);
	}

	[Fact]
	public void BrushPanelIsSizedByItsActiveButtons()
	{
		new Session().Do("button NewGame", "button element_2", "frames 1", "click layer_0/vcube_3_3", "frames 1");
		Assert.Equal(new Vector2(100, 300), GameObject.Find("Buttons").GetComponent<RectTransform>().sizeDelta);
	}

	[Fact]
	public void OwnLayoutFileIsRead()
	{
		Session game = new Session();
		Directory.CreateDirectory(Path.Combine(game.folder, "own"));
		// A file under own, named by nuclearID with .txt, is what readFile2 returns whole.
		File.WriteAllText(Path.Combine(game.folder, "own", "3.4.-3.txt"), "3.4.-3\n4x7x7\n0");
		NuclideGame.nuclearID = "3.4.-3";
		Assert.Equal("3.4.-3\n4x7x7\n0", game.main.readFile2());
	}

	[Fact]
	public void DropDownPlaysTheTitleAfterTwoSeconds()
	{
		Session game = new Session().Do("button DropDown", "frames 100");
		// 100 frames are about 1.67 s, too soon; 200 frames, about 3.33 s, find the title playing.
		Assert.False(game.main.title.animation.isPlaying);
		game.Do("frames 100");
		Assert.True(game.main.title.animation.isPlaying);
		Assert.Contains("MenuDropDownClip", game.log.ToString());
		Assert.Contains("TitleClip", game.log.ToString());
	}
}
