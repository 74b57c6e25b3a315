/*
 * Builds and runs a layered grid of cubes for a nuclide chosen from a table: it reads the
 * nuclide's text description and turns it into a scene of cube objects. The description has three
 * lines: a dotted ID, an "LxWxH" size and a comma list of cell codes 0–4. The same layout is
 * written back to PlayerPrefs when saving. Control passes through sceneState: button handlers set
 * it to 120, and the next OnGUI call reads and parses the text and calls newGame or loadGame,
 * which set it to 1; a value of 777 makes OnGUI save and go back to 8. Update runs the timer,
 * pause prompt, HUD texts and camera, and OnPostRender outlines the current layer's empty cells,
 * all sharing the static flat array cube_data.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
	
/// <summary>
/// RequireComponent makes Unity add an AudioSource alongside this component, so the audio property
/// that Update sets every frame has a target.
/// </summary>
[System.Serializable]
[RequireComponent(typeof(AudioSource))]
public class NuclideGame : MonoBehaviour {

	public static bool SelectionGrid = true;
	public static bool hide_cell = false;

	/// <summary>
	/// State switch read by OnGUI: 120 asks it to read and build a nuclide, 777 asks it to save the
	/// current grid, and 8 is the idle value both return to; newGame and loadGame set it to 1.
	/// </summary>
	public static int sceneState = 8;

	public static float volume_music = 0.5f;
	public static float volume_sound = 0.5f;

	/// <summary>
	/// Grid size defaults; OnGUI overwrites layer_count, width and height from the "LxWxH" line of
	/// the nuclide text before building.
	/// </summary>
	public static int layer_count = 5;
	public static int width = 7;
	public static int height= 7;
	public static float cube_offset = 1.5f;
	public static float cell_size = 1;
	/// <summary>
	/// Index of the layer being edited; -1 means none, which keeps the angled default camera in
	/// Update and skips outline drawing in DrawCubeEdges.
	/// </summary>
	public static int cur_layer = -1; 
	public static int cur_layer_hightlight = -1;
	public static int cur_item_w = -1;
	public static int cur_item_h = -1;
	public static int mouse_x_select_cube = -1;
	public static int mouse_y_select_cube = -1;
	/// <summary>
	/// Layer spacing mode read by loadGame: 0 stacks layers one cell apart, while 1 and 2 add 0.3
	/// and 0.5 of the larger grid side between them; newGame resets it to 0.
	/// </summary>
	public static int merged_state = 0;

	/// <summary>
	/// One code per cell, 0 for an empty cube and 1–4 for the four particle kinds, stored layer by
	/// layer, then by width column, then by height row; in a 7x7 grid, cell (layer 2, w 3, h 4) is
	/// at 2*49+3*7+4 = 123.
	/// </summary>
	public static UnityScript.Lang.Array cube_data = new UnityScript.Lang.Array();
	public static bool hide_grid = true;

	/// <summary>
	/// Both tables have 118 slots, one per element, filled in Awake; elementArray is indexed by the
	/// element index passed to SetElementToPlay.
	/// </summary>
	public static string[] myArray=new string[118];
	public static string[] elementArray=new string[118];
	
	public static int selected_1 = -1;
	public static int selected_2 = -1;

	public static string selected_nuclide_id = "";
	public static string selected_nuclide_id1 = "";
	public static string selected_symbol1 = "";
	public static string selected_symbol2 = "";
	public static string selected_proton = "0";
	public static string selected_configuration = "";
	public static string selected_neutron = "0";
	public static string selected_spin = "0"; 
	public static string selected_element = "";
	public static string selected_size = "0";
	public static string selected_size2 = "0";
	public static string selected_energe_state = "";
	public static string selected_abundance = "";
	public static string valString = "";

	public float timer = 0;
	static public int scoreyposition = 50;

	 
	public static int proton_num = 0;
	public static int proton_Index = 0;
	public AudioClip music;
	public GUISkin guiSkin;

	static public string nucleusfile = "";

	public string help_text = "";
	public Texture2D startScreen;
	static public AudioClip sound_arrow;

	public Texture2D backgroundTex;
	

	public nuclear_cube nuclearScript;

	public GameObject menuCanvas;

	public GameObject gameCanvas;

	public GameObject getOutNow;

	public bool noButton = false;
	public bool yesButton = false;
	public GameObject leftText;
	public GameObject currentLayerText;
	public GameObject timerText;
	public GameObject scoreText;
	public bool isDone = false;
	public bool isPaused = false;
	public float timerPaused = 0;
	public nuclear_cube cubeIn;
	public bool isCounting = true;
	public int chosenElement = 0; //set in selection screen
	public static bool nuclearfile = false;

	public bool upButton = false;
	public bool downButton = false;
	public float offsetPlm = 0;
	
	/// <summary>
	/// Record which builder made the current grid; OnGUI clears both before each build and then
	/// sets one of them.
	/// </summary>
	public bool loadGameMode = false;
	public bool newGameMode = false;
	
	/// <summary>
	/// Created in Awake and used only by OnPostRender; its hide flags keep it out of the hierarchy
	/// and out of saved scenes.
	/// </summary>
	private Material lineMaterial;
	public Vector2 MenuScrollPosition = new Vector2(0,0);
	public Vector2 NuclideScrollPosition = new Vector2(0,0);
	public Vector2 scrollVector_A = new Vector2(0,0);
	public Vector2 scrollVector_B = new Vector2(0,0);
	
	public static string selectedButton = "";
	
	public static string cubeDataStr = "";
	private UnityScript.Lang.Array ary_nuclide = new UnityScript.Lang.Array();
	public static int selected_nuclideIndex = -1;
	public static int matrix_data_index = 0;
	public static int game_mode = 0;

	/// <summary>
	/// Third line of the nuclide text, the comma list that loadGame parses into cube_data.
	/// </summary>
	public static string matrix_data = "";
	public static int  number = 0;
	public static int  valInt = 0;
	public static string readFileTest = "";
	public static ArrayList myArrayList = new ArrayList();
	public static int  protonArraySize = 0;
	/// <summary>
	/// Key of the selected nuclide, taken from elementArray; it names the resource file, the
	/// PlayerPrefs save slot and the first line written when saving.
	/// </summary>
	public static string nuclearID = "";
	
	
	/// <summary>
	/// Game type from SetGameType: 0 loads the stored layout as given and never saves, 1 starts
	/// with every cell cleared, 2 resumes a PlayerPrefs save if one exists for this ID and
	/// otherwise starts cleared.
	/// </summary>
	public static int newgame = 1; 
	
	// Boolean button values
	public static bool allOptions = true;
	public static bool built1 = true;
	public static bool built2 = false;
	public static bool built3 = false;
	
	public static bool toggleTxt1 = true;
	public static bool toggleTxt2 = false;
	public static bool toggleTxt3 = false;

	public static bool floper = false;
	
	public static bool period1 = false;
	public static bool period2 = false;
	public static bool period3 = false;
	public static bool period4 = false;
	public static bool period5 = false;
	public static bool period6 = false;
	public static bool period7 = false;
	
	public GameObject menuDropDown;
	public GameObject title;
	
	public int clickCount = 0;
	
	public bool menuDropped = false;
	
	public int titlePosition = 0;
	
	public int timeDown = 4;
	
	public int menuPositionY = 0;
	
	public int menuDropValue = 0;
	
	public GameObject backButton;
	
	public Sprite newGameX;
	
	public Sprite LoadGameX;
	
	public Sprite ExistingGameX;
	
	public void Awake () {
        // Builds the line material from inline shader source; lines use their vertex color with
        // alpha blending, write no depth and are not culled.
        lineMaterial = new Material( "Shader \"Lines/Colored Blended\" {" +
            "SubShader { Pass {" +
            "   BindChannels { Bind \"Color\",color }" +
            "   Blend SrcAlpha OneMinusSrcAlpha" +
            "   ZWrite Off Cull Off Fog { Mode Off }" +
            "} } }" );
        lineMaterial.hideFlags = HideFlags.HideAndDontSave;
        lineMaterial.shader.hideFlags = HideFlags.HideAndDontSave;
        // The tables are filled here in Awake, so they exist before any button handler or OnGUI
        // call indexes elementArray.
        myArrayData();
        myElementData();
    }

	/// <summary>
	/// Coroutine that waits two seconds, plays the title animation and logs both clip names with a
	/// one-second wait between them; it only runs when passed to StartCoroutine.
	/// </summary>
	public IEnumerator DropDownButtonIsPushed()
	{	
		yield return new WaitForSeconds(2);
		title.gameObject.animation.Play();
		print(menuDropDown.gameObject.animation.clip.name);
		yield return new WaitForSeconds(1);
		print(title.gameObject.animation.clip.name);
	}
	
	public void ActivateXOnFirst()
	{
		
	}
	
	public void DropDownButtonDefault()
	{
	
	}

	
	/// <summary>
	/// Closes the exit prompt and restarts the clock; both flags must be reset because Update
	/// returns early while isPaused is true and isCounting is false.
	/// </summary>
	public void NoButtonClicked()
	{
		getOutNow.gameObject.SetActive(false);
		isPaused = false;
		isCounting = true;
	}
	
	/// <summary>
	/// Application.Quit has no effect inside the editor.
	/// </summary>
	public void YesButtonClicked()
	{
			Application.Quit();

	}
	
	/// <summary>
	/// Returns to the nuclide last chosen in SetElementToPlay, using the same canvas swap and build
	/// request.
	/// </summary>
	public void BackButtonPressed()
	{
		if(PlayerPrefs.HasKey("LastSelected"))
			chosenElement = PlayerPrefs.GetInt("LastSelected");
		print(PlayerPrefs.GetInt("LastSelected"));
		// PlayerPrefs.GetInt returns 0 for a missing key, so with no saved choice this loads
		// elementArray[0].
		nuclearID = elementArray[PlayerPrefs.GetInt("LastSelected")];
		// Setting 120 makes the next OnGUI call read and build this nuclide.
		sceneState = 120;
		menuCanvas.SetActive(false);
		gameCanvas.SetActive(true);
	}
	
	public string minutes;
	public string seconds;
	/// <summary>
	/// Splits the timer's seconds into zero-padded parts: 125.7 gives floor(2.095) = 2 and
	/// floor(5.7) = 5, shown as "02:05".
	/// </summary>
	public void TimerConvert()
	{
		minutes = Mathf.Floor(timer/60).ToString("00");
		seconds = Mathf.Floor(timer %60).ToString("00");
	}
	public void Update () 
	{
		TimerConvert();
		leftText.gameObject.SetActive(true);
		if(isCounting)
			timer += Time.deltaTime;
		// While the exit prompt is open, the rest of Update is skipped, including the Escape
		// check, so only NoButtonClicked closes it.
		if(isPaused && !isCounting)
			return;

		// The timer text is refreshed only after newGame has set isDone; loadGame hides the timer
		// and score texts.
		if(isDone)
			timerText.GetComponent<UnityEngine.UI.Text>().text = "Time: "+minutes+":"+seconds;
		scoreText.GetComponent<UnityEngine.UI.Text>().text = "Score: " + nuclear_cube.score + "pts";
		currentLayerText.GetComponent<UnityEngine.UI.Text>().text = "Current layer (bottom up): "+(cur_layer+1);

		// Pausing game using ESC from keyboard
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			isPaused = true;
			isCounting = false;
			// Toggles the prompt from its current state; on the first press it opens.
			getOutNow.gameObject.SetActive(!getOutNow.active);
		}
		// Returning here keeps the camera from moving on the frame the pause starts.
		if(isPaused)
			return;
		
		// With a layer selected, the camera looks straight down from 40 units above that layer's
		// index, so layer 2 puts it at y 42.
		if (cur_layer >= 0) {
			transform.position = new Vector3(0, cur_layer + 40, 0);
			transform.eulerAngles = new Vector3(90, 0, 0);
			camera.orthographic = true;
		} else {
			SetDefaultCameraPosition();
		}
		// Music volume follows the static setting every frame, so a change made anywhere applies
		// without a reference to this component.
		audio.volume = volume_music;
		

	}
	
	public void SetDefaultCameraPosition()
	{
		Vector3 cameraPos = transform.position;
		cameraPos.x = -6.7f;
		if(layer_count > 5)
			cameraPos.y = 7.7f;
		else 
			cameraPos.y = 7.7f;
		cameraPos.z = -10;
		transform.position = cameraPos;
		transform.eulerAngles = new Vector3(22.4f, 34.4f, 0);
		camera.orthographic = true;

	}
	
	/// <summary>
	/// Resets the selection to nothing chosen: indices go back to -1 and the text fields to empty
	/// strings rather than the "0" some start with.
	/// </summary>
	public void InitSelectionState () {
			selected_1 = -1;
			selected_2 = -1;
			selected_nuclide_id = "";
			selected_symbol1 = "";
			selected_symbol2 = "";
			selected_proton = "";
			selected_neutron = "";
			selected_spin = "";
			selected_element = "";
			selected_size = "";
			selected_size2 = "";
			selected_energe_state = "";
	}
	

			
	/// <summary>
	/// Each branch changes sceneState when it finishes, so a request is handled once; a loadGame
	/// that finds the wrong cell count returns before changing it, leaving 120, and the read is
	/// repeated on the next call.
	/// </summary>
	public void OnGUI () 
	{
		if(isPaused)
			return;
		if(120 == sceneState)
		{
				// readFile returns the resource text, or the save for game type 2; an empty result
				// sends the state back to 8 without building.
				readFileTest = readFile();
				print("Ceva: "+readFileTest);
				if(readFileTest != "")
				nuclearfile = true;
				else
				{
					print("ceva nu e bine");
					nuclearfile = false;
				}
					if(string.IsNullOrEmpty(readFileTest))
				{
					sceneState = 8;
					return;
				}
				// The text must have at least three lines: ID, size and cell list.
				string[] lines = readFileTest.Split('\n'); //split into lines
				// Every digit 1–4 in the cell list becomes 0, so "0,3,4,1" becomes "0,0,0,0" with
				// the same cell count, giving an empty grid of the right size.
				if(newgame == 1)
				{
					lines[2] = lines[2].Replace("1","0");
					lines[2] = lines[2].Replace("2","0");
					lines[2] = lines[2].Replace("3","0");
					lines[2] = lines[2].Replace("4","0");
				}
				else if(newgame == 2)
				{
					// For type 2 the grid is cleared only when no save exists under the ID on the
					// first line.
					if(!PlayerPrefs.HasKey(lines[0]))
					{
						lines[2] = lines[2].Replace("1","0");
						lines[2] = lines[2].Replace("2","0");
						lines[2] = lines[2].Replace("3","0");
						lines[2] = lines[2].Replace("4","0");
					}
				}
				matrix_data = lines[2]; //matrix data string on line 3
				selected_nuclide_id = lines[0];
				selected_size = lines[1];

				// An ID such as "8.8.0" splits into proton "8", neutron "8" and spin "0"; fewer
				// than three parts makes the indexing throw.
				string[] id_parts = selected_nuclide_id.Split('.');
				
				selected_proton= id_parts[0];
				selected_neutron = id_parts[1];
				selected_spin = id_parts[2];
				

				
				// A size of "5x7x7" gives 5 layers, width 7 and height 7; the cell list must have
				// layer_count*width*height entries or loadGame stops early.
				string[] size_parts = selected_size.Split('x');
				layer_count= int.Parse(size_parts[0]);

				width= int.Parse(size_parts[1]);
				height= int.Parse(size_parts[2]);
				
				// Load game or start new game; the mode of an earlier game is cleared first
				loadGameMode = newGameMode = false;
				// Types 0 and 2 rebuild from the parsed cells; type 1 goes to newGame, which
				// ignores matrix_data and fills the grid with zeros.
				if(newgame == 0)
				{	
					loadGameMode = true;
					loadGame();
				}
				
				if(newgame == 1)
				{
					newGameMode = true;
					newGame();
				}
				if(newgame == 2)
				{
					loadGameMode = true;
					loadGame();
				}
		}
		
		// Save request: writes the same three-line layout that OnGUI parses, under the key
		// nuclearID.
		if(777 == sceneState) {
			
			string this_cube_data_string = cubeDataString();

			string text = nuclearID+"\n"+selected_size+"\n"+this_cube_data_string;
			
			// Type 0 games are never saved, so the stored layout stays as it was loaded.
			if(newgame != 0)
			{
			print ("Setting: "+nuclearID +" string: "+text);
			PlayerPrefs.SetString(nuclearID,text);
			}
	
			sceneState = 8;
		}
		
	}
	/// <summary>
	/// Accumulates a frame-rate-independent offset: direction 1 at 60 frames per second adds about
	/// 0.083 per call.
	/// </summary>
	public void moveOffset(int direction)
	{
		offsetPlm += direction * 5 * Time.deltaTime;
	}
	
	public void backToMain()
	{
		menuCanvas.gameObject.SetActive(false);
	}
	/// <summary>
	/// Builds a fresh empty grid: destroys the previous root found by name, then creates
	/// layer_count layers of width by height cubes, each tagged "0" with one 0 appended to
	/// cube_data.
	/// </summary>
	public void newGame() {
		scoreText.gameObject.SetActive(true);
		timerText.gameObject.SetActive(true);
		timer = 0;
		isDone = true;
		nuclear_cube.score = 0;
		sceneState = 1;
		merged_state = 0;
		Debug.Log ("selected_nuclide_id:"+selected_nuclide_id);
		GameObject maskTexObj = GameObject.Find ("background_GUITexture");
		
		if(maskTexObj) 
		 	maskTexObj.guiTexture.texture = backgroundTex;
		
		Material v=Resources.Load("mat_virtual_cube") as Material;
		Destroy(GameObject.Find("nuclear_cube"));
		GameObject cubeRoot = new GameObject();
		cubeRoot.name = "nuclear_cube";
			
 
		// cube_data is cleared and refilled in the same layer, width, height order that loadGame
		// and DrawCubeEdges use for indexing.
		cube_data.Clear();
		
		
		
		for (var i = 0; i < layer_count; ++i) {
			GameObject layer = new GameObject();
			layer.name = "layer_" + i;
			layer.transform.parent = cubeRoot.transform;
			Vector3 layerPos = layer.transform.position;
		 	// Layers sit one cell apart above cube_offset; with the defaults, layer 0 is at y 1.5
		 	// and layer 4 at 5.5.
		 	layerPos.y = i * cell_size + cube_offset;
			layerPos.x = cell_size / 2f;
			layerPos.z = cell_size / 2f;
			layer.transform.position = layerPos;
			var w_ext = width * cell_size / 2f;
			var h_ext = height * cell_size / 2f;
			
			for(var w_n = 0; w_n < width; ++w_n) {
				for(var h_n = 0; h_n < height; ++h_n) {
					GameObject cur_cube = GameObject.CreatePrimitive(PrimitiveType.Cube);
					cur_cube.renderer.material = v;
					cur_cube.transform.localScale=new Vector3(cell_size, cell_size, cell_size);
					cur_cube.tag = "0";
					cur_cube.name = "vcube_" + w_n + "_"+ h_n;
					cur_cube.transform.parent = layer.transform;
					Vector3 cubePos = cur_cube.transform.localPosition;
					// Cells are laid out around the layer: width 7 and cell size 1 give w_ext 3.5,
					// so local x runs from -3.5 to 2.5, and the layer's own x of 0.5 shifts that
					// to -3 through 3.
					cubePos.x = -w_ext + w_n * cell_size;
					cubePos.y = 0; //fixed each dim=0
					cubePos.z = -h_ext + h_n * cell_size;
					cur_cube.transform.localPosition = cubePos;
					cur_cube.AddComponent("nuclear_cube_item");
					cube_data.Add(0);
				}
			}
	

		}
		// The nuclear_cube component is added last, after every layer and cube exists under the
		// root.
		cubeRoot.AddComponent("nuclear_cube");
		SetDefaultCameraPosition();
		hide_cell = false;

			
	}
	
	/// <summary>
	/// Loads the built-in text for nuclearID from Resources under Nucleus/Standard; for type 2 a
	/// PlayerPrefs save under the same key replaces it. If the resource does not exist, fileText is
	/// null and reading its text throws.
	/// </summary>
	public String readFile () {
		
		

		TextAsset fileText = Resources.Load("Nucleus/Standard/"+nuclearID) as TextAsset;
		var str = fileText.text;
		print("Newgame: "+newgame);
		
		if(newgame == 2)
		{
			print("Nuclear id: "+nuclearID);
			if(PlayerPrefs.HasKey (nuclearID))
			{
				str = PlayerPrefs.GetString (nuclearID);
					print ("File contents: "+str);
			}
		}
		readFileTest = str;
		return str;
	}
	
	/// <summary>
	/// Reads a text file named by nuclearID from the own folder under persistentDataPath;
	/// StreamReader throws if the file is missing.
	/// </summary>
	public String readFile2 () {
		
		StreamReader theReader = new StreamReader(Application.persistentDataPath + "/own/" + nuclearID + ".txt");
		//Read the entire file and display it.
		var contents = theReader.ReadToEnd();
		theReader.Close();
		
		readFileTest = contents;
		return contents;
	}
	
	public void loadGame() {
		scoreText.gameObject.SetActive(false);
		timerText.gameObject.SetActive(false);
		string matrix_data_str = matrix_data;
		// An empty cell list keeps the current cube_data; a list whose length differs from
		// layer_count*width*height returns here before any object is destroyed.
		if(matrix_data_str != "") {
			var cells = matrix_data_str.Split(',');
			if(cells.Length == layer_count*width*height) {
				cube_data.Clear();
				for (int i = 0; i < layer_count*width*height; i++) {
					cube_data.Add(  int.Parse(cells[i]) );
					
				}
			} else {
				return;
			}
		}
		
		sceneState = 1;
		
				GameObject maskTexObj = GameObject.Find ("background_GUITexture");
		
		if(maskTexObj) 
		 	maskTexObj.guiTexture.texture = backgroundTex;
		
		Material v=Resources.Load("mat_virtual_cube") as Material;
		Destroy(GameObject.Find("nuclear_cube"));
		GameObject cubeRoot = new GameObject();
		cubeRoot.name = "nuclear_cube";
			
		// merged_state
		float max_width = height;
		if(width > height)
			max_width = width;
		float dist = 0;
		if(1 == merged_state) {
			dist = 0.3f * max_width;
		} else if(2 == merged_state) {
			dist = 0.5f * max_width;
		}
		var layer_dist = dist * layer_count;
		

		var nuc_count = 0;
		var prot_count = 0;
		var spin_offset = 0;
		
		
		for (int i = 0; i < layer_count; ++i) {
			var layer = new GameObject();
			layer.name = "layer_" + i;
			layer.transform.parent = cubeRoot.transform;
			Vector3 layerPos = layer.transform.position;
		 	layerPos.y = i * (cell_size + dist) - layer_dist / 2 + cube_offset;
			layerPos.x = cell_size / 2f;
			layerPos.z = cell_size / 2f;
			layer.transform.position = layerPos;
			var w_ext = width * cell_size / 2f;
			var h_ext = height * cell_size / 2f;
			
			for(var w_n = 0; w_n < width; ++w_n) {
				for(var h_n = 0; h_n < height; ++h_n) {
					GameObject cur_cube = null;
					// Codes 1–4 clone the scene objects named neutrion_plus, neutrion_minus,
					// proton_plus and proton_minus; plus kinds add 1 to spin_offset and minus
					// kinds subtract 1. If an object is absent, Find returns null and Instantiate
					// throws.
					if(object.Equals(cube_data[i * width*height + w_n * height + h_n], 1)) {
						cur_cube = GameObject.Instantiate(GameObject.Find ("neutrion_plus")) as GameObject;
						nuc_count++;
						spin_offset++;
					} else if(object.Equals(cube_data[i * width*height + w_n * height + h_n], 2)) {
						cur_cube = GameObject.Instantiate(GameObject.Find ("neutrion_minus")) as GameObject;
						nuc_count++;
						spin_offset--;
					} else if(object.Equals(cube_data[i * width*height + w_n * height + h_n], 3)) {
						cur_cube = GameObject.Instantiate(GameObject.Find ("proton_plus")) as GameObject;
						prot_count++;
						spin_offset++;
					} else if(object.Equals(cube_data[i * width*height + w_n * height + h_n], 4)) {
						cur_cube = GameObject.Instantiate(GameObject.Find ("proton_minus")) as GameObject;
						prot_count++;
						spin_offset--;
					} else if(object.Equals(cube_data[i * width*height + w_n * height + h_n], 0)) {
					    cur_cube = GameObject.CreatePrimitive(PrimitiveType.Cube);
						cur_cube.renderer.material = v;
						cur_cube.transform.localScale=new Vector3(cell_size, cell_size, cell_size);
					} else 
						cur_cube = null;
					
					if(cur_cube) {
						// The tag holds the cell code as text, matching the "0" tag that newGame
						// uses.
						cur_cube.tag = ""+ cube_data[i * width*height + w_n * height + h_n];
						cur_cube.name = "vcube_" + w_n + "_"+ h_n;
						cur_cube.transform.parent = layer.transform;
						Vector3 cubePos = cur_cube.transform.localPosition;
						cubePos.x = -w_ext + w_n * cell_size;
						cubePos.y = 0; //fixed each dim=0
						cubePos.z = -h_ext + h_n * cell_size;
						cur_cube.transform.localPosition = cubePos;
						cur_cube.AddComponent("nuclear_cube_item");
					}
				}
			}
	

		}
		cubeRoot.AddComponent("nuclear_cube");
		// The counts gathered while building are handed to the new component; for example, two
		// proton_plus and one neutrion_minus give proton_count 2, neutron_count 1 and spin 1.
		var scriptattached = cubeRoot.GetComponent("nuclear_cube") as nuclear_cube;
		scriptattached.proton_count = prot_count;
		scriptattached.neutron_count = nuc_count;
		scriptattached.spin = spin_offset; 
		
		scriptattached.cur_nuclide_id = "";
		scriptattached.cur_symbol = "";
		SetDefaultCameraPosition();
		hide_cell = true;


		
	}
	
	
	/// <summary>
	/// Joins cube_data with commas, for example "0,3,0", and drops the trailing comma; cube_data
	/// needs at least one cell, because an empty string makes Remove(-1) throw.
	/// </summary>
	public String cubeDataString () {
		cubeDataStr = "";
		for(var i = 0; i < cube_data.Count; i++) {
			cubeDataStr = cubeDataStr + cube_data[i] + ",";
	        
		}
		cubeDataStr = cubeDataStr.Remove(cubeDataStr.Length-1);
		return cubeDataStr;
	}
	

    /// <summary>
    /// Unity calls this after this object's camera renders, so the lines are drawn over the
    /// finished frame.
    /// </summary>
    public void OnPostRender () {

        if(hide_grid)
            return;
            
        

        // SetPass must come before GL.Begin so the lines use the blended material.
        lineMaterial.SetPass (0);
        GL.Begin(GL.LINES);
        GL.Color( new Color(0.5f, 0.1f, 0.8f, 0.5f) );
        
        DrawCubeEdges();

        GL.End();
    
    }
	
	public int returnValue()
	{
			return proton_Index;
	}

	public void myElementData()
	{
		// Each ID is three dotted numbers, the same form as the first line of a nuclide text that
		// OnGUI splits into proton, neutron and spin; the position in the list is the element
		// index.
		string[] nuclideIds = {
			"1.0.1", "2.2.0", "3.4.-3", "4.5.-3", "5.6.-3", "6.6.0", "7.7.2", "8.8.0", "9.10.1", "10.10.0",
			"11.12.3", "12.12.0", "13.14.5", "14.14.0", "15.16.1", "16.16.0", "17.18.3", "18.22.0", "19.20.3", "20.20.0",
			"21.24.-7", "22.26.0", "23.28.-7", "24.28.0", "25.30.-5", "26.30.0", "27.32.-7", "28.30.0", "29.34.-3", "30.34.0",
			"31.38.-3", "32.42.0", "33.42.-3", "34.46.0", "35.44.-3", "36.48.0", "37.48.-5", "38.50.0", "39.50.9", "40.50.0",
			"41.52.9", "42.56.0", "43.55.12", "44.58.0", "45.58.-1", "46.60.0", "47.60.-1", "48.66.0", "49.64.9", "50.70.0",
			"51.70.5", "52.74.0", "53.74.5", "54.78.0", "55.78.7", "56.82.0", "57.82.7", "58.82.0", "59.82.5", "60.82.0",
			"61.84.5", "62.90.0", "63.90.5", "64.94.0", "65.94.3", "66.98.0", "67.98.-7", "68.98.0", "69.100.1", "70.104.0",
			"71.104.7", "72.108.0", "73.108.7", "74.110.0", "75.110.5", "76.116.0", "77.116.3", "78.117.-1", "79.118.3", "80.122.0",
			"81.124.1", "82.126.0", "83.126.-9", "84.126.0", "85.125.10", "86.136.0", "87.136.-3", "88.138.0", "89.138.-3", "90.142.0",
			"91.140.-3", "92.146.0", "93.144.5", "94.150.0", "95.148.-5", "96.151.-9", "97.150.-3", "98.153.1", "99.153.-10", "100.157.9",
			"101.157.-16", "102.157.9", "103.163.0", "104.162.0", "105.163.8", "106.163.7", "107.163.4", "108.169.3", "109.169.0", "110.171.3",
			"111.171.0", "112.173.5", "113.173.4", "114.175.5", "115.174.3", "116.177.5", "117.177.4", "118.176.0"
		};
		// Copies by index, so the list must not exceed the 118 slots of elementArray.
		for(int i = 0; i < nuclideIds.Length; i++)
			elementArray[i] = nuclideIds[i];
	}
	
	// Lookup table: symbol.name.electron configuration
	public void myArrayData()
	{
		//0
		myArray[0] = "H.Hydrogen.s1";
		//1
		myArray[1] = "He.Helium.s2";
		//2
		myArray[2] = "Li.Lithium.[He] s1";
		//3   
		myArray[3] = "Be.Beryllium.[He] s2";
		//4
		myArray[4] = "B.Boron.[He] s2 p1";
		//5
		myArray[5] = "C.Carbon.[He] s2 p2";
	    //6
		myArray[6] = "N.Nitrogen.[He] s2 p3";
		//7
		myArray[7] = "O.Oxygen.[He] s2 p4";
		//8
		myArray[8] = "F.Fluorine.[He] s2 p5";
	    //9
		myArray[9] = "Ne.Neon.[He] s2 p6";
		//10
		myArray[10] = "Na.Sodium.[Ne] s1";
	    //11
		myArray[11] = "Mg.Magnesium.[Ne] s2";
		//12
		myArray[12] = "Al.Aluminum.[Ne] s2 p1";
		//13
		myArray[13] = "Si.Silicon.[Ne] s2 p2";
		//14
		myArray[14] = "P.Phosphorus.[Ne] s2 p3";
		//15
		myArray[15] = "S.Sulfur.[Ne] s2 p4";
		//16
		myArray[16] = "Cl.Chlorine.[Ne] s2 p5";
		//17
		myArray[17] = "Ar.Argon.[Ne] s2 p6";
	//18
		myArray[18] = "K.Potassium.[Ar] s1";
		//19	
		myArray[19] = "Ca.Calcium.[Ar] s2";
		//20
		myArray[20] = "Sc.Scandium.[Ar] s2 d1";
		//21
		myArray[21] = "Ti.Titanium.[Ar] s2 d2";
		//22
		myArray[22] = "V.Vanadium.[Ar] s2 d3";
		//23
		myArray[23] = "Cr.Chromium.[Ar] s1 d5";
		//24
		myArray[24] = "Mn.Manganese.[Ar] s2 d5";
		//25
		myArray[25] = "Fe.Iron.[Ar] s2 d6";
	//26
		myArray[26] = "Co.Cobalt.[Ar] s2 d7";
		//27
		myArray[27] = "Ni.Nickel.[Ar] s1 d9";
		//28
		myArray[28] = "Cu.Copper.[Ar] s1 d10";
		//29
		myArray[29] = "Zn.Zinc.[Ar] s2 d10";
		//30
		myArray[30] = "Ga.Gallium.[Ar] s2 d10 p1";
		//31
		myArray[31] = "Ge.Germanium.[Ar] s2 d10 p2";
		//32
		myArray[32] = "As.Arsenic.[Ar] s2 d10 p3";
		//33
		myArray[33] = "Se.Selenium.[Ar] s2 d10 p4";
		//34
		myArray[34] = "Br.Bromine.[Ar] s2 d10 p5";
		//35
		myArray[35] = "Kr.Krypton.[Ar] s2 d10 p6";
		//36
		myArray[36] = "Rb.Rubidium.[Kr] s1";
		//37
		myArray[37] = "Sr.Strontium.[Kr] s2";
		//38
		myArray[38] = "Y.Yttrium.[Kr] s2 d1";
		//39
		myArray[39] = "Zr.Zirconium.[Kr] s2 d2";
		//40
		myArray[40] = "Nb.Niobium.[Kr] s1 d4";
		//41
		myArray[41] = "Mo.Molybdenum.[Kr] s1 d5";
		//42
		myArray[42] = "Tc.Technetium.[Kr] s2 d5";
		//43
		myArray[43] = "Ru.Ruthenium.[Kr] s1 d7";
		//44
		myArray[44] = "Rh.Rhodium.[Kr] s1 d8";
		//45
		myArray[45] = "Pd.Palladium.[Kr] d10";
		//46
		myArray[46] = "Ag.Silver.[Kr] s1 d10";
		//47
		myArray[47] = "Cd.Cadmium.[Kr] s2 d10";
		//48
		myArray[48] = "In.Indium.[Kr] s2 d10 p1";
		//49
		myArray[49] = "Sn.Tin.[Kr] s2 d10 p2";
		//50
		myArray[50] = "Sb.Antimony.[Kr] s2 d10 p3";
		//51
		myArray[51] = "Te.Tellurium.[Kr] s2 d10 p4";
		//52
		myArray[52] = "I.Iodine.[Kr] s2 d10 p5";
		//53
		myArray[53] = "Xe.Xenon.[Kr] s2 d10 p6";
		//54
		myArray[54] = "Cs.Cesium.[Xe] s1";
		//55
		myArray[55] = "Ba.Barium.[Xe] s2";
		//56
		myArray[56] = "La.Lanthanum.[Xe] s2 d1";
		//57
		myArray[57] = "Ce.Cerium.[Xe] s2 f1 d1";
		//58
		myArray[58] = "Pr.Praseodymium.[Xe] s2 f3";
		//59
		myArray[59] = "Nd.Neodymium.[Xe] s2 f4";
		//60
		myArray[60] = "Pm.Promethium.[Xe] s2 f4 d1";
		//61
		myArray[61] = "Sm.Samarium.[Xe] s2 f4 d2";
		//62
		myArray[62] = "Eu.Europium.[Xe] s2 f4 d3";
		//63
		myArray[63] = "Gd.Gadolinium.[Xe] s2 f4 d4";
		//64
		myArray[64] = "Tb.Terbium.[Xe] s2 f4 d5";
		//65
		myArray[65] = "Dy.Dysprosium.[Xe] s2 f4 d6";
		//66
		myArray[66] = "Ho.Holmium.[Xe] s2 f4 d7";
		//67								   
		myArray[67] = "Er.Erbium.[Xe] s2 f4 d8";
		//68
		myArray[68] = "Tm.Thulium.[Xe] s2 f4 d9";
		//69
		myArray[69] = "Yb.Ytterbium.[Xe] s2 f4 d10";
		//70
		myArray[70] = "Lu.Lutetium.[Xe] s2 f4 d10 d1";
		//71
		myArray[71] = "Hf.Hafnium.[Xe] s2 f4 d10 d2";
		//72
		myArray[72] = "Ta.Tantalum.[Xe] s2 f4 d10 d3";
		//73
		myArray[73] = "W.Tungsten.[Xe] s2 f4 d10 d4";
		//74
		myArray[74] = "Re.Rhenium.[Xe] s2 f4 d10 d5";
		//75
		myArray[75] = "Os.Osmium.[Xe] s2 f4 d10 d6";
		//76
		myArray[76] = "Ir.Iridium.[Xe] s2 f4 d10 d7";
		//77
		myArray[77] = "Pt.Platinum.[Xe] s1 f4 d10 d9";
		//78
		myArray[78] = "Au.Gold.[Xe] s1 f4 d10 d10";
		//79
		myArray[79] = "Hg.Mercury.[Xe] s2 f4 d10 d10";
		//80
		myArray[80] = "Tl.Thallium.[Xe] s2 f4 d10 d10 p1";
		//81
		myArray[81] = "Pb.Lead.[Xe] s2 f4 d10 d10 p2";
		//82
		myArray[82] = "Bi.Bismuth.[Xe] s2 f4 d10 d10 p3";
		//83
		myArray[83] = "Po.Polonium.[Xe] s2 f4 d10 d10 p4";
		//84
		myArray[84] = "At.Astatine.[Xe] s2 f4 d10 d10 p5";
		//85
		myArray[85] = "Rn.Radon.[Xe] s2 f4 d10 d10 p6";
		//86
		myArray[86] = "Fr.Francium.[Rn] s1";
		//87  
		myArray[87] = "Ra.Radium.[Rn] s2";
		//88
		myArray[88] = "Ac.Actinium.[Rn] s2 f1";
		//89
		myArray[89] = "Th.Thorium.[Rn] s2 f2";
		//90
		myArray[90] = "Pa.Protactinium.[Rn] s2 f3";
		//91
		myArray[91] = "U.Uranium.[Rn] s2 f4";
		//92
		myArray[92] = "Np.Neptunium.[Rn] s2 f4 d1";
		//93
		myArray[93] = "Pu.Plutonium.[Rn] s2 f4 d2";
		//94
		myArray[94] = "Am.Americium.[Rn] s2 f4 d3";
		//95
		myArray[95] = "Cm.Curium.[Rn] s2 f4 d4";
		//96
		myArray[96] = "Bk.Berkelium.[Rn] s2 f4 d5";
		//97
		myArray[97] = "Cf.Californium.[Rn] s2 f4 d6";
		//98
		myArray[98] = "Es.Einsteinium.[Rn] s2 f4 d7";
		//99
		myArray[99] = "Fm.Fermium.[Rn] s2 f4 d8";
		//100
		myArray[100] = "Md.Mendelevium.[Rn] s2 f4 d9";
		//101
		myArray[101] = "No.Nobelium.[Rn] s2 f4 d10";
		//102
		myArray[102] = "Lr.Lawrencium.[Rn] s2 f4 d10 p1";
		//103
		myArray[103] = "Rf.Rutherfordium.[Rn] s2 f4 d10 d2";
		//104
		myArray[104] = "Db.Dubnium.[Rn] s2 f4 d10 d3";
		//105
		myArray[105] = "Sg.Seaborgium.[Rn] s2 f4 d10 d4";
		//106
		myArray[106] = "Bh.Bohrium.[Rn] s2 f4 d10 d5";
		//107
		myArray[107] = "Hs.Hassium.[Rn] s2 f4 d10 d6";
		//108
		myArray[108] = "Mt.Meitnerium.[Rn] s2 f4 d10 d7";
		//109
		myArray[109] = "Ds.Darmstadtium.[Rn] s2 f4 d10 d8";
		//110
		myArray[110] = "Rg.Roentgenium.[Rn] s2 f4 d10 d9";
		//111
		myArray[111] = "Cn.Copernicium.[Rn] s2 f4 d10 d10";
		//112
		myArray[112] = "Uut.Ununtrium.[Rn] s2 f4 d10 d10 p1";
		//113
		myArray[113] = "Fl.Flerovium.[Rn] s2 f4 d10 d10 p2";
		//114
		myArray[114] = "Uup.Ununpentium.[Rn] s2 f4 d10 d10 p3";
		//115
		myArray[115] = "Lv.livermorium.[Rn] s2 f4 d10 d10 p4";
		//116
		myArray[116] = "Uus.Ununseptium.[Rn] s2 f4 d10 d10 p5";
		//117
		myArray[117] = "Uuo.Ununoctium.[Rn] s2 f4 d10 d10 p6";
		
	}
	
	/// <summary>
	/// Takes a table index, stores it as LastSelected for BackButtonPressed, sets nuclearID and
	/// requests a build, then swaps the menu canvas for the game canvas.
	/// </summary>
	public void SetElementToPlay(int element)
	{
		
		PlayerPrefs.SetInt("LastSelected", element);
		chosenElement = element;
		Debug.Log("Selected from click: " + element + " element: " + elementArray[element]);
		nuclearID = elementArray[element];
		sceneState = 120;
		menuCanvas.SetActive(false);
		gameCanvas.SetActive(true);
	}
	
	/// <summary>
	/// Must be called before the build request is handled, because OnGUI and readFile read newgame
	/// at that point.
	/// </summary>
	public void SetGameType(int type)
	{
		newgame = type; 
	}

	
	/// <summary>
	/// Adds line vertices for the current layer's empty cells; it must be called between GL.Begin
	/// and GL.End, as OnPostRender does.
	/// </summary>
	public void DrawCubeEdges () {
        if(cube_data.length == 0)
            return;
        int layer_index = cur_layer;
        if(layer_index < 0)
            return;
        
        var layer_name = "layer_" + layer_index;

        for (var w_n = 0; w_n < width; w_n++) {
            for (var h_n = 0; h_n < height; h_n++) {
                var cube_index = layer_index * width * height + w_n * height + h_n;
                // Only cells with code 0 are outlined; filled cells are skipped.
                if(!object.Equals(cube_data[cube_index], 0)) {
                    continue;
                }
                
                // cube
                var cube_name = "vcube_" + w_n + "_"+ h_n;
                // Looks the cube up by the layer and cube names that newGame and loadGame give; a
                // cube that is not found is skipped.
                var obj_cube = GameObject.Find (layer_name + "/" + cube_name);
                if(obj_cube) {
                    // front
                    Vector3 pA1 = obj_cube.transform.TransformPoint(new Vector3(0.5f, 0.5f, -0.5f)); //topRight  
                    Vector3 pB1 = obj_cube.transform.TransformPoint(new Vector3(0.5f, -0.5f, -0.5f));
                    Vector3 pC1 = obj_cube.transform.TransformPoint(new Vector3(-0.5f, -0.5f, -0.5f));//bottomLeft
                    Vector3 pD1 = obj_cube.transform.TransformPoint(new Vector3(-0.5f, 0.5f, -0.5f));//topLeft
                    
                    // GL.LINES takes vertices in pairs, so each edge lists both ends; the four
                    // front edges come first.
                    GL.Vertex3(pA1.x, pA1.y, pA1.z);
                    GL.Vertex3(pB1.x, pB1.y, pB1.z);
                    
                    GL.Vertex3(pB1.x, pB1.y, pB1.z);
                    GL.Vertex3(pC1.x, pC1.y, pC1.z);
                    
                    GL.Vertex3(pC1.x, pC1.y, pC1.z);
                    GL.Vertex3(pD1.x, pD1.y, pD1.z);
                    
                    GL.Vertex3(pD1.x, pD1.y, pD1.z);
                    GL.Vertex3(pA1.x, pA1.y, pA1.z);
                    // back
                    Vector3 pA2 = obj_cube.transform.TransformPoint(new Vector3(0.5f, 0.5f, 0.5f));
                    Vector3 pB2 = obj_cube.transform.TransformPoint(new Vector3(0.5f, -0.5f, 0.5f));
                    Vector3 pC2 = obj_cube.transform.TransformPoint(new Vector3(-0.5f, -0.5f, 0.5f));
                    Vector3 pD2 = obj_cube.transform.TransformPoint(new Vector3(-0.5f, 0.5f, 0.5f));
                    GL.Vertex3(pA2.x, pA2.y, pA2.z);
                    GL.Vertex3(pB2.x, pB2.y, pB2.z);
                    
                    GL.Vertex3(pB2.x, pB2.y, pB2.z);
                    GL.Vertex3(pC2.x, pC2.y, pC2.z);
                    
                    GL.Vertex3(pC2.x, pC2.y, pC2.z);
                    GL.Vertex3(pD2.x, pD2.y, pD2.z);
                    
                    GL.Vertex3(pD2.x, pD2.y, pD2.z);
                    GL.Vertex3(pA2.x, pA2.y, pA2.z);
                    
                    
                    // The last four pairs join each front corner to the matching back corner,
                    // completing all 12 edges of the cube.
                    GL.Vertex3(pA1.x, pA1.y, pA1.z);
                    GL.Vertex3(pA2.x, pA2.y, pA2.z);
                    
                    GL.Vertex3(pB1.x, pB1.y, pB1.z);
                    GL.Vertex3(pB2.x, pB2.y, pB2.z);
                    
                    GL.Vertex3(pC1.x, pC1.y, pC1.z);
                    GL.Vertex3(pC2.x, pC2.y, pC2.z);
                    
                    GL.Vertex3(pD1.x, pD1.y, pD1.z);
                    GL.Vertex3(pD2.x, pD2.y, pD2.z);
                    
                    
                }
                
            }
        } // for
        
	}
	
	
}
