/*
 * Runs a puzzle in which the player fills the cells of a layered grid with neutron and proton
 * cubes of either spin sign until the counts and total spin match a target taken from
 * NuclideGame's static selection. Start finds every scene button by name and wires it, either to
 * HandleClick or to the kind selectors that set chosenKind, then lays the layers out through
 * OnChangeMergeState. Update turns a mouse click into AllocateCubePRO, which replaces the selected
 * cell's object, keeps NuclideGame.cube_data and the neutron, proton and spin tallies in step, and
 * calls CheckSuccess. OnGUI rebuilds button visibility and the target and current readouts on
 * every GUI event from shared NuclideGame statics such as cur_layer, layer_count, merged_state and
 * hide_cell, so those statics decide what the player sees.
 */
using UnityEngine;
using UnityEngine.UI;
[System.Serializable]
[RequireComponent(typeof(AudioSource))]
public class nuclear_cube : MonoBehaviour
{
	public GameObject canvas_buttons;
	/// <summary>
	/// Static, so every instance shares it; CheckSuccess sets it to 10 whenever the built nucleus
	/// matches the target.
	/// </summary>
	[System.NonSerializedAttribute] public static int score=0;
	public Text targetText;
	public Text protonText;
	public Text neutronText;
	public Text spinText;
	public Text configurationText;
	public GameObject successBuiltText;
	public bool inOrigin=true;
	public Text c_targetText;
	public Text c_protonText;
	public Text c_neutronText;
	public Text c_spinText;
	public Text c_configurationText;
	public Button homeButton;
	public Button hideCellButton;
	public Button showAllButton;
	public Button allLayersButton;
	public Button leftButton;
	public Button rightButton;
	public Button originButton;
	public Button spliteButton;
	public Button saveButton;
	public Button mergeButton;
	public bool emptyState;
	[System.NonSerializedAttribute] public static int sceneState2=-1;
	[System.NonSerializedAttribute] public static int camera_FOV = 60;
	/// <summary>
	/// The puzzle target, filled in Start from NuclideGame's selection and static, so every
	/// instance reads the same values; target_spin is in half units like spin.
	/// </summary>
	[System.NonSerializedAttribute] public static string target;
	[System.NonSerializedAttribute] public static int target_proton_count;
	[System.NonSerializedAttribute] public static int target_neutron_count;
	[System.NonSerializedAttribute] public static int target_spin;
	
	public bool isLefting=false;
	public string cur_nuclide_id = string.Empty;
	public string cur_symbol = string.Empty;
	public string nuclide_id = string.Empty;
	public int nuclideIndex;
	/// <summary>
	/// Degrees per Left or Right press. Update adds 2 to cur_angle each frame while rotate_speed is
	/// nonzero, so a 90-degree turn takes 45 frames of 2-degree steps.
	/// </summary>
	public int rotate_delta = 90;
	public float rotate_speed = 0;
	public float cur_angle = 0;
	public NuclideGame mainScript;
	public GUISkin guiSkin;
	public Material mat_virtual_cube;
	
	/// <summary>
	/// Running tallies kept by the allocate methods. spin is in half units: each kind 1 or 3 cell
	/// adds 1 and each kind 2 or 4 cell subtracts 1.
	/// </summary>
	public int neutron_count = 0;
	public int proton_count = 0;
	public int spin = 0;
	
	public AudioClip sound_rotate;
	public AudioClip sound_alloc;
	public AudioClip sound_arrow;
	
	/// <summary>
	/// Set only by CheckSuccess. It gates the success banner, the Save button and the Left, Right
	/// and Origin rotation controls.
	/// </summary>
	public bool showSuccessDialog = false;

	public Vector2 scrollVector_1 = Vector2.zero;
	public Vector2 scrollVector_2 = Vector2.zero;
	
	public bool save_as_dialog = false;
	
	public string selected_symbol1 = string.Empty;
	public int selected_1 = -1;
	public int selected_2 = -1;
	public bool addSuccess = false;
	
	/// <summary>
	/// Vertical offset that OnChangeMergeState adds to every layer. It is an int, so the float
	/// presets assigned to it are truncated toward zero.
	/// </summary>
	public int positiony=0;	
	public int iconxposition=10;
	public int scoreyposition=20;
	public int timeryposition = 20;
	public int icondistance=50;

	/// <summary>
	/// OnGUI clears it while the middle layer of a 5-layer grid (layer 2) or a 7-layer grid (layer
	/// 3) is open.
	/// </summary>
	public bool holdtrue=true;
	/// <summary>
	/// Update recomputes change_symbol each frame from button_change or a held left Control key.
	/// While it is true, a click places nothing and CheckSuccess keeps its previous result.
	/// </summary>
	public bool change_symbol = false;
	public bool button_change = false;
	/// <summary>
	/// Kind placed by the next click: 0 empty, 1 neutron+, 2 neutron-, 3 proton+, 4 proton-. After
	/// change() it is -1, which the allocate methods reject before touching the grid.
	/// </summary>
	int chosenKind;
	/// <summary>
	/// Base unit for both the camera's orthographic size and the gap between layers in
	/// OnChangeMergeState.
	/// </summary>
	public float orthographicUnit=5.5f;

	// Use this for initialization

	
	public virtual void Start ()
	{
	// Spacing scales with the screen, for example 0.1 of a 1080-pixel height gives 108.
	icondistance = (int)(0.1f * Screen.height);

		// GameObject.Find returns null when no active object has the name, so a missing or
		// inactive button or label makes its line throw and stops Start.
		mainScript=Camera.mainCamera.GetComponent("NuclideGame") as NuclideGame;
		homeButton=GameObject.Find("Home").GetComponent("Button") as Button;
		// Each main button reaches HandleClick with the string given here as its switch key.
		addListenerToButton(homeButton,"Menu");
		saveButton=GameObject.Find("Save").GetComponent("Button") as Button;
		addListenerToButton(saveButton,"Save");
		leftButton=GameObject.Find("Left").GetComponent("Button") as Button;
		addListenerToButton(leftButton,"Left");
		rightButton=GameObject.Find("Right").GetComponent("Button") as Button;
		addListenerToButton(rightButton,"Right");
		originButton=GameObject.Find("Origin").GetComponent("Button") as Button;
		addListenerToButton(originButton,"Origin");
		hideCellButton=GameObject.Find("Hide").GetComponent("Button") as Button;
		addListenerToButton(hideCellButton,"Hide");
		showAllButton=GameObject.Find("ShowAll").GetComponent("Button") as Button;
		addListenerToButton(showAllButton,"ShowAll");
		allLayersButton=GameObject.Find("AllLayers").GetComponent("Button") as Button;
		addListenerToButton(allLayersButton,"AllLayers");

		spliteButton=GameObject.Find("Splite").GetComponent("Button") as Button;
		addListenerToButton(spliteButton,"Splite");
		mergeButton=GameObject.Find("Merge").GetComponent("Button") as Button;
		addListenerToButton(mergeButton,"Merge");
		targetText=GameObject.Find("Target").GetComponent("Text") as Text;
		protonText=GameObject.Find("Proton").GetComponent("Text") as Text;
		neutronText=GameObject.Find("Neutron").GetComponent("Text") as Text;
		spinText=GameObject.Find("Spin").GetComponent("Text") as Text;
		configurationText=GameObject.Find("Configuration").GetComponent("Text") as Text;
		successBuiltText=GameObject.Find("Success");
		// The success banner stays hidden until OnGUI sees a match.
		successBuiltText.SetActive(false);
		canvas_buttons=GameObject.Find("Buttons");

		c_targetText=GameObject.Find("C_Target").GetComponent("Text") as Text;
		c_protonText=GameObject.Find("C_Proton").GetComponent("Text") as Text;
		c_neutronText=GameObject.Find("C_Neutron").GetComponent("Text") as Text;
		c_spinText=GameObject.Find("C_Spin").GetComponent("Text") as Text;
		
	
		// Resources.Load returns null when an asset is absent. The three sounds are tested before
		// every play, so a missing clip only means silence.
		guiSkin = Resources.Load("guiSkin") as GUISkin;
		mat_virtual_cube = Resources.Load("mat_virtual_cube") as Material;
		
		sound_rotate=Resources.Load("rotate") as AudioClip;
		sound_alloc=Resources.Load("allocate") as AudioClip;
		sound_arrow=Resources.Load("arrow") as AudioClip;
		// Copies the player's selection from NuclideGame. int.Parse throws FormatException on text
		// that is not a plain integer, which would stop Start before the canvas buttons are wired.
		target = NuclideGame.selected_symbol2;
		nuclide_id = NuclideGame.selected_nuclide_id;
		nuclideIndex = NuclideGame.selected_nuclideIndex;
		target_proton_count=int.Parse(NuclideGame.selected_proton);
		target_neutron_count=int.Parse(NuclideGame.selected_neutron);
		target_spin=int.Parse(NuclideGame.selected_spin);
		AudioSource audioSource=this.gameObject.GetComponent("AudioSource") as AudioSource;
		// A panLevel of 0 makes the source play as plain 2D sound.
		audioSource.panLevel=0;
		
		// Only direct children of the Buttons object are wired. Each recognised name maps to one
		// kind selector, and children with other names get no listener.
		foreach (Transform button_child in canvas_buttons.transform)
		{
		Button button = button_child.gameObject.GetComponent("Button") as Button;
			if (button_child.name=="neutron+")
			{  button.onClick.AddListener(() => neutron_plus());
				emptyState=false;
			}
			else if (button_child.name=="neutron-")
			{button.onClick.AddListener(() => neutron_minus());
				emptyState=false;
			}
			else if (button_child.name=="proton+")
			{button.onClick.AddListener(() => proton_plus());
				emptyState=false;
			}
			else if (button_child.name=="proton-")
			{button.onClick.AddListener(() => proton_minus());
				emptyState=false;
			}
			else if (button_child.name=="change_symbol")
			{button.onClick.AddListener(() => change());
				emptyState=false;
			}
			else if (button_child.name=="empty")
			{button.onClick.AddListener(() => empty());
			}
		}
		// Places the layers and sets the camera for the current merged_state before the first
		// frame.
		OnChangeMergeState();
	}
public virtual void addListenerToButton(Button button,string name)
	{
		// Listeners added earlier from script are removed first, so calling this again on the same
		// button does not stack HandleClick calls.
		button.onClick.RemoveAllListeners();
		// The lambda captures name, so each button keeps its own key.
		button.onClick.AddListener(()=>HandleClick(name));
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		// While the game is paused, nothing turns, no cell is placed and the GUI logic in OnGUI is
		// skipped as well.
		if (mainScript.isPaused)
			return;
		print (change_symbol);
		if (button_change || Input.GetKey(KeyCode.LeftControl))
			change_symbol = true;
		else
			change_symbol = false;
		
		// The cube is pinned to x = 0 every frame, whatever moved it.
		Vector3 position = transform.position;
		position.x=0;
		transform.position = position;
	// Any yaw within 1 degree of zero snaps to a rotation of exactly (0,0,0), which also clears x
	// and z. The split, merge and origin checks test for an exactly zero rotation, so they pass
	// after this snap.
	if (transform.eulerAngles.y<1 || transform.eulerAngles.y>359)
		transform.eulerAngles=new Vector3(0,0,0);

		// A turn runs while cur_angle is below rotate_delta. With speed 2 and delta 90, the cube
		// turns 2 degrees for 45 frames. cur_angle grows by 2 for either direction, because only
		// rotate_speed carries the sign.
		if (rotate_speed!=0 && cur_angle<rotate_delta)
		{
			transform.Rotate(Vector3.up,rotate_speed);
			cur_angle+=2;
		}
		else
		{
			// A finished or idle turn resets both values, which lets RotateLeft and RotateRight
			// start a new turn.
			cur_angle=0;
			rotate_speed=0;
		}

		// A click places chosenKind only outside change-symbol mode.
		if (!change_symbol && Input.GetMouseButtonDown(0)) {
	   		RaycastHit hit = new RaycastHit();
	        	Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			
		        // The ray only has to hit some collider within 100 units. The cell that changes is
		        // the one stored in NuclideGame.cur_layer, cur_item_w and cur_item_h, not the
		        // object that was hit.
		        if (Physics.Raycast(ray, out hit, 100))
				AllocateCubePRO(chosenKind);		
		}	
	}
	
	/// <summary>
	/// Shows the split button, but a press is ignored while a turn is still running (cur_angle
	/// above 0). Otherwise Update turns the cube by +2 degrees per frame. OnGUI disables the split
	/// button whenever the rotation is not exactly zero.
	/// </summary>
	public virtual void RotateLeft()
	{ 	
		isLefting=true;
		spliteButton.gameObject.SetActive(true);
		
		if (cur_angle>0)
			return;
		cur_angle=0;
		rotate_speed = 2;
		if (sound_rotate)
			audio.PlayOneShot(sound_rotate,1/NuclideGame.volume_music*NuclideGame.volume_sound);
		
	}
	
	/// <summary>
	/// The mirror of RotateLeft with a negative speed. It also disables the split button at once
	/// and clears inOrigin.
	/// </summary>
	public virtual void RotateRight()
	{
		inOrigin=false;
		spliteButton.gameObject.SetActive(true);
		
			spliteButton.interactable=false;
		
		if (cur_angle>0)
			return;
		cur_angle=0;
		rotate_speed = -2;
		if (sound_rotate)
			audio.PlayOneShot(sound_rotate,1/NuclideGame.volume_music*NuclideGame.volume_sound);
	}
	
	/// <summary>
	/// Snaps straight back to zero rotation with no animation and re-enables splitting. If a turn
	/// is still running, Update keeps applying it after the snap until cur_angle reaches
	/// rotate_delta.
	/// </summary>
	public virtual void RotateOrigin()
	{
		
			spliteButton.interactable=true;
		transform.eulerAngles=new Vector3(0,0,0);
		if (sound_rotate)
			audio.PlayOneShot(sound_rotate,1/NuclideGame.volume_music*NuclideGame.volume_sound);
	}
	
	/// <summary>
	/// Called by OnGUI's change-symbol placement. It works like AllocateCubePRO, without the
	/// logging.
	/// </summary>
	public virtual void AllocateCube(int kind)
	{
		// Nothing happens unless a layer is open and a cell is selected.
		if (NuclideGame.cur_item_w<0 || NuclideGame.cur_item_h<0 || NuclideGame.cur_layer<0)
			return;
		GameObject layer = GameObject.Find("layer_"+NuclideGame.cur_layer);
		// Cells are found by the hierarchy path layer_N/vcube_W_H. Each replacement takes over the
		// old name below, so the same path still finds the cell later.
		GameObject item = GameObject.Find("layer_"+NuclideGame.cur_layer+"/vcube_"+NuclideGame.cur_item_w+"_"+NuclideGame.cur_item_h);
		
		GameObject child = null;
		// The templates are found as scene objects and cloned, so an object with each of those
		// four names must exist.
		if (kind==1)
			child = (GameObject)Instantiate(GameObject.Find("neutrion_plus"));
		else if (kind==2)
			child = (GameObject)Instantiate(GameObject.Find("neutrion_minus"));
		else if (kind==3)
			child = (GameObject)Instantiate(GameObject.Find("proton_plus"));
		else if (kind==4)
			child = (GameObject)Instantiate(GameObject.Find("proton_minus"));
		else if (kind==0)
		{
			child = GameObject.CreatePrimitive(PrimitiveType.Cube);
			child.renderer.material = mat_virtual_cube;
			child.transform.localScale = new Vector3(NuclideGame.cell_size,NuclideGame.cell_size,NuclideGame.cell_size);
		}
		else
			return;
		
		string itemName = item.name;
		// Destroy only takes effect at the end of the frame, so item's position can still be read
		// below.
		Destroy(item);
		if (child)
		{
			child.transform.parent = layer.transform;
			child.transform.position = item.transform.position;
			child.name = itemName;
			child.AddComponent("nuclear_cube_item");
			
			// Flat index = layer*width*height + w*height + h. For example, width = height = 5 with
			// layer 2, w 1 and h 3 gives 50 + 5 + 3 = 58.
			int current_index = NuclideGame.cur_layer*NuclideGame.width*NuclideGame.height;
			current_index+=NuclideGame.cur_item_w*NuclideGame.height;
			current_index+=NuclideGame.cur_item_h;
			// The old kind's tally is reduced before the new one is added, so placing a proton
			// over a proton leaves proton_count unchanged.
			if (object.Equals(NuclideGame.cube_data[current_index],1) || object.Equals(NuclideGame.cube_data[current_index],2))
				neutron_count-=1;
			if (object.Equals(NuclideGame.cube_data[current_index],3) || object.Equals(NuclideGame.cube_data[current_index],4))
				proton_count-=1;
			if (kind==1 || kind==2)
				neutron_count+=1;
			if (kind==3 || kind==4)
				proton_count+=1;
			NuclideGame.cube_data[current_index]=kind;
			// The tag becomes the kind as text, such as "3", and SetVisibleCells looks for "0".
			// Unity only accepts tags defined in the project, so tags "0" to "4" must exist.
			child.tag = string.Empty+kind;
		}
		
		// Clearing the selection makes any further allocate call in the same frame return at the
		// guard.
		NuclideGame.mouse_x_select_cube = -1;
		NuclideGame.mouse_y_select_cube = -1;
		NuclideGame.cur_item_w = -1;
		NuclideGame.cur_item_h = -1;
		// Spin is recounted over the whole grid instead of adjusted. Two kind-1 cells and one
		// kind-4 cell give 2 - 1 = 1, shown as "1/2".
		spin=0;
		for (int i=0; i<NuclideGame.cube_data.length; i++)
		{
			if (object.Equals(NuclideGame.cube_data[i],1) || object.Equals(NuclideGame.cube_data[i],3))
				spin+=1;
			if (object.Equals(NuclideGame.cube_data[i],2) || object.Equals(NuclideGame.cube_data[i],4))
				spin-=1;
		}
		
		if (sound_alloc)
			audio.PlayOneShot(sound_alloc,1/NuclideGame.volume_music*NuclideGame.volume_sound);
		CheckSuccess();
	}
	
	/// <summary>
	/// Unity can call OnGUI more than once per frame, once per GUI event, so the automatic
	/// placement and the state writes below may repeat within a frame.
	/// </summary>
	public virtual void OnGUI ()
	{
		if (mainScript.isPaused)
			return;

		print (NuclideGame.cur_layer);
		// In change-symbol mode, selecting the centre cell places a fixed kind chosen by layer.
		// The centre is ((width-1)/2, (height-1)/2), for example (2,2) on a 5-wide grid.
		if (change_symbol && NuclideGame.cur_layer >= 0 && NuclideGame.cur_item_w == ((NuclideGame.width-1)/2) && NuclideGame.cur_item_h ==((NuclideGame.height-1)/2) ) {
						// Only the first matching branch places anything, because AllocateCube
						// clears cur_item_w and later calls return at its guard. With 4 layers,
						// layer 0 gets kind 3, layer 1 kind 1, layer 2 (count-2) kind 2 and layer
						// 3 kind 4. With 7 layers, layer 3 gets nothing.
						if (NuclideGame.layer_count > 3 && NuclideGame.cur_layer == 0) {
							AllocateCube (3);
							button_change=false;
								}
						if (NuclideGame.layer_count > 3 && NuclideGame.cur_layer == 1) {
							AllocateCube (1);
							button_change=false;
								}
						if (NuclideGame.layer_count > 3 && NuclideGame.cur_layer == NuclideGame.layer_count - 1) {
							AllocateCube (4);
							button_change=false;
								} 
						if (NuclideGame.layer_count > 3 && NuclideGame.cur_layer == NuclideGame.layer_count - 2) {
							AllocateCube (2);
							button_change=false;
								} 
						if (NuclideGame.layer_count == 7 && NuclideGame.cur_layer == 4) {
							AllocateCube (2);
							button_change=false;
								} 
						if (NuclideGame.layer_count == 7 && NuclideGame.cur_layer == 2) {
							AllocateCube (1);
							button_change=false;
								} 
				}
		// With a layer open, all canvas buttons are hidden here and the blocks below re-enable the
		// ones that layer allows. With no layer open they stay hidden, and empty() resets the
		// selection to kind 0.
		if (NuclideGame.cur_layer>= 0 )
		{
			mainScript.currentLayerText.gameObject.SetActive(true);
			
			foreach (Transform button_child in canvas_buttons.transform)
			{
				button_child.gameObject.active = false;
			}
			
		}
		else
		{
			
			mainScript.currentLayerText.gameObject.SetActive(false);
			
				foreach (Transform button_child in canvas_buttons.transform)
			{
				button_child.gameObject.active = false;
			}
				empty();
		}
		print ("Cur Layer: "+NuclideGame.cur_layer);
		print ("Layer count: "+NuclideGame.layer_count);
		// The single-layer block. The load-game and new-game branches each force the other mode
		// flag off, so at most one mode stays set.
		if ( NuclideGame.cur_layer>=0 && NuclideGame.layer_count==1 )
		{
			hideCellButton.gameObject.SetActive(false);
			if (mainScript.loadGameMode)
			{
				mainScript.newGameMode=false;
				allLayersButton.gameObject.SetActive(true);
				saveButton.gameObject.SetActive(false);
				showAllButton.gameObject.SetActive(false);
				homeButton.gameObject.SetActive(false);
			}
			
			
			if (mainScript.newGameMode)
			{
				mainScript.loadGameMode=false;
				allLayersButton.gameObject.SetActive(true);
				hideCellButton.gameObject.SetActive(false);
				homeButton.gameObject.SetActive(false);
			}
			
			mainScript.currentLayerText.gameObject.SetActive(true);
		}
// For a 7-layer grid, the allowed kinds run from proton- on layer 0 and neutron- on layer 1,
// through all four on layer 3, to neutron+ on layer 5 and proton+ on layer 6. empty and
// change_symbol are enabled on every layer.
if (NuclideGame.cur_layer >=0 && NuclideGame.layer_count==7)
	{
		hideCellButton.gameObject.SetActive(false);
		if (mainScript.loadGameMode)
		{ 
			mainScript.newGameMode=false;
			allLayersButton.gameObject.SetActive(true);
			saveButton.gameObject.SetActive(false);
			showAllButton.gameObject.SetActive(false);
			homeButton.gameObject.SetActive(false);
		}
		
		if (mainScript.newGameMode)
{
	mainScript.loadGameMode=false;
	allLayersButton.gameObject.SetActive(true);
	hideCellButton.gameObject.SetActive(false);
	homeButton.gameObject.SetActive(false);
}
mainScript.currentLayerText.gameObject.SetActive(true);
	if (NuclideGame.cur_layer == 0 ) {
	foreach (Transform button_child in canvas_buttons.transform) {
		if (button_child.transform.name == "proton-" ||button_child.transform.name=="empty" ||button_child.transform.name=="change_symbol" )
			button_child.gameObject.active = true;
	}
} 
	if (NuclideGame.cur_layer == 1) {
	foreach (Transform button_child in canvas_buttons.transform) {
		if (button_child.transform.name == "neutron-" || button_child.transform.name=="empty" ||button_child.transform.name=="change_symbol" )
			button_child.gameObject.active = true;
	}
}
	if (NuclideGame.cur_layer == 2) {
	foreach (Transform button_child in canvas_buttons.transform) {
		if (button_child.transform.name == "neutron-" || button_child.transform.name=="proton+" || button_child.transform.name=="proton-" || button_child.transform.name=="empty" || button_child.transform.name=="change_symbol")
			button_child.gameObject.active = true;
	}
}
	if (NuclideGame.cur_layer == 3) {
	foreach (Transform button_child in canvas_buttons.transform) {
		if (button_child.transform.name == "neutron+" || button_child.transform.name=="neutron-" || button_child.transform.name == "proton+" || button_child.transform.name=="proton-" || button_child.transform.name=="empty" ||button_child.transform.name=="change_symbol" )
			button_child.gameObject.active = true;
	}
}
	if (NuclideGame.cur_layer == 4) {
	foreach (Transform button_child in canvas_buttons.transform) {
		if (button_child.transform.name == "neutron+" || button_child.transform.name=="proton+" || button_child.transform.name == "proton-" || button_child.transform.name=="empty" || button_child.transform.name=="change_symbol" )
			button_child.gameObject.active = true;
	}
}
	if (NuclideGame.cur_layer == 5) {
	foreach (Transform button_child in canvas_buttons.transform) {
		if (button_child.transform.name == "neutron+" ||button_child.transform.name=="empty" ||button_child.transform.name=="change_symbol" )
			button_child.gameObject.active = true;
	}
}
	if (NuclideGame.cur_layer == 6 ) {
	foreach (Transform button_child in canvas_buttons.transform) {
		if (button_child.transform.name == "proton+" ||button_child.transform.name=="empty" ||button_child.transform.name=="change_symbol" )
			button_child.gameObject.active = true;
	}
}
}		
		// The 5-layer grid follows the same pattern. Layers 1 and 3 also depend on
		// mainScript.chosenElement and on the current proton_count.
		if ( NuclideGame.cur_layer>=0 && NuclideGame.layer_count==5)
		{
			hideCellButton.gameObject.SetActive(false);
			if (mainScript.loadGameMode)
			{
				mainScript.newGameMode=false;
				allLayersButton.gameObject.SetActive(true);
				saveButton.gameObject.SetActive(false);
				showAllButton.gameObject.SetActive(false);
				homeButton.gameObject.SetActive(false);
			}
			
			if (mainScript.newGameMode)
			{
				mainScript.loadGameMode=false;
				allLayersButton.gameObject.SetActive(true);
				hideCellButton.gameObject.SetActive(false);
				homeButton.gameObject.SetActive(false);
			}
			
			if (NuclideGame.cur_layer == 0 ) {
	foreach (Transform button_child in canvas_buttons.transform) {
		if (button_child.transform.name == "proton-" ||button_child.transform.name=="empty"||button_child.transform.name=="change_symbol")
			button_child.gameObject.active = true;
	}
}
	if (NuclideGame.cur_layer == 1) {
	foreach (Transform button_child in canvas_buttons.transform) {
		// On layer 1, proton+ and proton- appear when chosenElement is 23 to 28. The next test can
		// also enable them when proton_count is 23 to 30.
		if (button_child.transform.name == "proton+" || button_child.transform.name=="proton-")
			if (mainScript.chosenElement == 23 || mainScript.chosenElement == 24 || mainScript.chosenElement == 25 || mainScript.chosenElement == 26 || mainScript.chosenElement == 27 || mainScript.chosenElement == 28)
				{
			button_child.gameObject.active = true;
				}
	} 
				if (proton_count == 23 || proton_count ==  24 ||proton_count == 25 ||proton_count == 26 ||proton_count ==  27 ||proton_count ==  28 ||proton_count ==  29 ||proton_count == 30 )
					{
						foreach (Transform button_child in canvas_buttons.transform) {
							if (button_child.transform.name == "neutron-" || button_child.transform.name=="proton+" ||button_child.transform.name == "proton-" || button_child.transform.name =="empty"||button_child.transform.name=="change_symbol")
								button_child.gameObject.active = true;
						}
					} 
						else
					{
						foreach (Transform button_child in canvas_buttons.transform) {
							if (button_child.transform.name == "neutron-" ||button_child.transform.name =="empty" ||button_child.transform.name=="change_symbol")
								button_child.gameObject.active = true;
						}
					}		
		}
	// On the middle layer of a 5-layer grid, every canvas button is enabled.
	if (NuclideGame.cur_layer == 2) {
	foreach (Transform button_child in canvas_buttons.transform) {
			button_child.gameObject.active = true;
	}
}
	if (NuclideGame.cur_layer == 3) {
	foreach (Transform button_child in canvas_buttons.transform) {
		// Layer 3 uses the same rule as layer 1, with neutron+ in place of neutron-.
		if (button_child.transform.name == "proton+" ||  button_child.transform.name =="proton-")
			if (mainScript.chosenElement == 23 || mainScript.chosenElement == 24 || mainScript.chosenElement == 25 || mainScript.chosenElement == 26 || mainScript.chosenElement == 27 || mainScript.chosenElement == 28)
			{
			button_child.gameObject.active = true;
			}	
		}
		
		if (proton_count == 23 || proton_count ==  24 ||proton_count == 25 ||proton_count == 26 ||proton_count ==  27 ||proton_count ==  28 ||proton_count ==  29 ||proton_count == 30 )
		{
			foreach (Transform button_child in canvas_buttons.transform) {
				if (button_child.transform.name == "neutron+" || button_child.transform.name=="proton+" ||button_child.transform.name == "proton-" || button_child.transform.name =="empty"||button_child.transform.name=="change_symbol")
					button_child.gameObject.active = true;
			}
		} 
		else
		{
			foreach (Transform button_child in canvas_buttons.transform) {
				if (button_child.transform.name == "neutron+" ||button_child.transform.name =="empty"||button_child.transform.name=="change_symbol")
					button_child.gameObject.active = true;
			}
		}
}
	if (NuclideGame.cur_layer == 4) {
	foreach (Transform button_child in canvas_buttons.transform) {
		if (button_child.transform.name == "proton+" || button_child.transform.name=="empty" ||button_child.transform.name=="change_symbol" )
			button_child.gameObject.active = true;
	}
}
		
}
		
		
		if ( NuclideGame.cur_layer>=0 && NuclideGame.layer_count==4)
		{
			hideCellButton.gameObject.SetActive(false);
			if (mainScript.loadGameMode)
			{
				mainScript.newGameMode=false;
				allLayersButton.gameObject.SetActive(true);
				saveButton.gameObject.SetActive(false);
				showAllButton.gameObject.SetActive(false);
				homeButton.gameObject.SetActive(false);
			}
			
			if (mainScript.newGameMode)
			{
				mainScript.loadGameMode=false;
				allLayersButton.gameObject.SetActive(true);
				hideCellButton.gameObject.SetActive(false);
				homeButton.gameObject.SetActive(false);
			}
			
			mainScript.currentLayerText.gameObject.SetActive(true);
			// After both loops, proton-, empty and change_symbol are active on layer 0 of a
			// 4-layer grid.
			if (NuclideGame.cur_layer == 0 ) {
	foreach (Transform button_child in canvas_buttons.transform) {
		if (button_child.transform.name == "proton-" ||button_child.transform.name=="empty"||button_child.transform.name=="change_symbol")
			if (mainScript.chosenElement >= 2 && mainScript.chosenElement <= 20)
			{
				button_child.gameObject.active = true;
			}
	}
	foreach (Transform button_child in canvas_buttons.transform) {
		if (button_child.transform.name == "proton-" ||button_child.transform.name=="empty"||button_child.transform.name=="change_symbol")
			button_child.gameObject.active = true;
	}
}
	if (NuclideGame.cur_layer == 1) {
	foreach (Transform button_child in canvas_buttons.transform) {
		if (button_child.transform.name == "neutron-" || button_child.transform.name=="empty"||button_child.transform.name=="change_symbol")
			button_child.gameObject.active = true;
	}
}
	if (NuclideGame.cur_layer == 2) {
	foreach (Transform button_child in canvas_buttons.transform) {
		if (button_child.transform.name == "neutron+" || button_child.transform.name=="empty"||button_child.transform.name=="change_symbol" )
			button_child.gameObject.active = true;
	}
}
	if (NuclideGame.cur_layer == 3) {
	foreach (Transform button_child in canvas_buttons.transform) {
		if (button_child.transform.name == "proton+" || button_child.transform.name=="empty"||button_child.transform.name=="change_symbol" )
			button_child.gameObject.active = true;
	}
}
		

			
			

}
		
		// Grids of up to 3 layers enable every canvas button on any open layer. Only new-game mode
		// adjusts the other buttons here.
		if (NuclideGame.cur_layer >=0 && NuclideGame.layer_count<=3)
		{
			if (mainScript.newGameMode)
			{
				allLayersButton.gameObject.SetActive(true);
				hideCellButton.gameObject.SetActive(false);
				homeButton.gameObject.SetActive(false);
			}
			mainScript.currentLayerText.gameObject.SetActive(true);
			foreach (Transform button_child in canvas_buttons.transform)
			{
				button_child.gameObject.active = true;
			}
		}
		
		
			if (NuclideGame.cur_layer>=0)
			{
			if ((NuclideGame.layer_count==5 && NuclideGame.cur_layer==2) || (NuclideGame.layer_count==7 && NuclideGame.cur_layer==3) )		
				holdtrue=false;
			else
				holdtrue=true;
			
			}
		
		GUI.skin = guiSkin;

		// Each myArray entry is a dot-separated record found at index proton count minus 1. Field
		// 1 is shown as the element and field 2 as the proton configuration. A target_proton_count
		// of 0 would give index -1 and throw.
		string[] element_info = NuclideGame.myArray[target_proton_count-1].Split('.');
		targetText.text="Target: " + element_info[1];
		protonText.text="Proton: " + target_proton_count;
		neutronText.text="Neutron: " + target_neutron_count;
		// Spin is in half units. Even 4 shows as "Spin: 2" and odd 3 as "Spin: 3/2".
		if (target_spin%2==0)
			spinText.text="Spin: " + target_spin/2;
		else
			spinText.text="Spin: " + target_spin + "/2";
		configurationText.text = "Proton Configuration:\n" + element_info[2];
		
		CheckSuccess();
		if (showSuccessDialog)
			successBuiltText.SetActive(true);
			
		

		// With no protons there is no element to name, so the Current label keeps its last text.
		if (proton_count>0)
		{
			string[] c_element_info = NuclideGame.myArray[proton_count-1].Split('.');
			c_targetText.text = "Current: " + c_element_info[1];
		}
		c_protonText.text = "Proton: " + proton_count;
		c_neutronText.text = "Neutron: " + neutron_count;
		if (spin%2==0)
			c_spinText.text = "Spin: " + spin/2;
		else
			c_spinText.text = "Spin: " + spin + "/2";
			
		// Left, Right and Origin appear only with no layer open, the target matched and the layers
		// stacked (merged_state 0).
		if (NuclideGame.cur_layer<0 && showSuccessDialog && NuclideGame.merged_state == 0){
			if (!leftButton.gameObject.active)
				leftButton.gameObject.SetActive(true);
		}else
		{
			leftButton.gameObject.SetActive(false);
		}
		
		if (NuclideGame.cur_layer<0 && showSuccessDialog && NuclideGame.merged_state == 0){
			if (!rightButton.gameObject.active)
				rightButton.gameObject.SetActive(true);
		}else
		{
			rightButton.gameObject.SetActive(false);
		}
		if (NuclideGame.cur_layer<0 && showSuccessDialog && NuclideGame.merged_state == 0){
			if (!originButton.gameObject.active)
				originButton.gameObject.SetActive(true);
		}else
		{
			originButton.gameObject.SetActive(false);
		}
		
		if(NuclideGame.cur_layer<0)
		{
			// Hide and ShowAll stand in for one toggle: only the one matching the present
			// hide_cell state is shown.
			if(!NuclideGame.hide_cell)
			{	
				hideCellButton.gameObject.SetActive(true);
				showAllButton.gameObject.SetActive(false);
			} else {
				print ("showCell");
				hideCellButton.gameObject.SetActive(false);
				showAllButton.gameObject.SetActive(true);
			}
			
			// When merged the Merge button shows. Otherwise a single-layer grid hides Splite and
			// other grids show it.
			if (1==NuclideGame.merged_state){
				mergeButton.gameObject.SetActive(true);
			}
			else if(NuclideGame.layer_count==1)
				spliteButton.gameObject.SetActive(false);
			else
				spliteButton.gameObject.SetActive(true);
			
			// Splitting is allowed only at an exactly zero rotation. A turned cube shows a
			// disabled Splite and no Merge.
			if (transform.eulerAngles.x==0&&transform.eulerAngles.y==0&&transform.eulerAngles.z==0)
				spliteButton.interactable=true;
			else
			{
				mergeButton.gameObject.SetActive(false);
				spliteButton.gameObject.SetActive(true);
				spliteButton.interactable=false;
			}
			
		}
		else
		{
			mergeButton.gameObject.SetActive(false);
			spliteButton.gameObject.SetActive(false);
		}
		
		
		
		CheckSuccess();
		if (showSuccessDialog)
		{ if(mainScript.loadGameMode)
				return;
			saveButton.gameObject.SetActive(true);
			// The result is saved as "protons.neutrons.spin", for example "6.6.0", and sceneState
			// is set to 777.
			NuclideGame.nucleusfile=proton_count.ToString()+"."+neutron_count.ToString()+"."+spin.ToString();
			NuclideGame.sceneState=777;		
			
		}
		
		else{
			saveButton.gameObject.SetActive(false);
		}
		// All Layers is hidden once no layer is open.
		if (NuclideGame.cur_layer<0)
			{
			allLayersButton.gameObject.SetActive(false);
			}
		
	}
	
	/// <summary>
	/// Handles every main-canvas button. The key is the string passed to addListenerToButton in
	/// Start.
	/// </summary>
	public virtual void HandleClick(string button )
	{
		switch(button)
		{
		case "Menu":
			// Menu runs the Save case first, so a matched nucleus sets nucleusfile before the
			// scene is left.
			HandleClick("Save");
			mainScript.title.gameObject.SetActive(false);
			mainScript.menuDropDown.animation.Play();
			// Destroy is deferred to the end of the frame, so the rest of this case still runs.
			Destroy(GameObject.Find("nuclear_cube"));
			NuclideGame.sceneState=8;
			NuclideGame.cur_layer=-1;
			NuclideGame mainCameraScript = Camera.main.GetComponent("NuclideGame") as NuclideGame;

			// The grid text is read from mainScript before the canvases switch.
			string newDetected = mainScript.cubeDataString();
			
			
			mainCameraScript.menuCanvas.SetActive(true);
			
			
			mainCameraScript.gameCanvas.SetActive(false);
			
			

			
			PlayerPrefs.SetInt("SaveState",1);
			
			NuclideGame.nucleusfile=proton_count.ToString()+"."+neutron_count.ToString()+"."+spin.ToString();
			NuclideGame.sceneState=777;
			// The save record is three lines: nuclearID, selected_size and the grid text. It is
			// stored under the key nuclearID, and only when newgame is nonzero.
			string newSave = NuclideGame.nuclearID + "\n" + NuclideGame.selected_size + "\n" +newDetected;
			if (NuclideGame.newgame!=0){
				print ("Setting: "+ NuclideGame.nuclearID + " string: "+newSave);
				PlayerPrefs.SetString(NuclideGame.nuclearID , newSave);
			
			}	
			break;
		
		case "Hide":
			// Hide and ShowAll both flip hide_cell. OnGUI then swaps which of the two is visible.
			NuclideGame.hide_cell=!NuclideGame.hide_cell;
			if (sound_arrow)
				audio.PlayOneShot(sound_arrow,1/NuclideGame.volume_music*NuclideGame.volume_sound);
			break;
		case "ShowAll":

			NuclideGame.hide_cell = !NuclideGame.hide_cell;
			if (sound_arrow)
				audio.PlayOneShot(sound_arrow,1/NuclideGame.volume_music*NuclideGame.volume_sound);
			break;
		// Returns from a single open layer to the full stack, then selects kind 0.
		case "AllLayers":
			ShowAllLayers();
			empty();
			if (sound_arrow)
				audio.PlayOneShot(sound_arrow,1/NuclideGame.volume_music*NuclideGame.volume_sound);
			break;
		case "Left":
			// Uses the same conditions that make Left, Right and Origin visible in OnGUI, so a
			// stale click does nothing.
			if (NuclideGame.cur_layer<0 && showSuccessDialog && NuclideGame.merged_state == 0)
			{
				isLefting=true;
				RotateLeft();
			}
			break;
		case "Right":
			if (NuclideGame.cur_layer<0 && showSuccessDialog && NuclideGame.merged_state == 0)
				RotateRight();
			break;
		case "Origin":
			if (NuclideGame.cur_layer<0 && showSuccessDialog && NuclideGame.merged_state == 0)
				RotateOrigin();
			break;
		case "Splite":
			{
				GL.Clear(true, true, Color.black,1f);
				// Splitting only happens at an exactly zero rotation. With more than one target
				// proton, merged_state flips between 0 and 1, so 0 becomes 1 and 1 becomes 0. A
				// single-proton target is always set to 1.
				if (transform.eulerAngles.x==0&&transform.eulerAngles.y==0&&transform.eulerAngles.z==0)
				{
				if (target_proton_count>1)
				{
					NuclideGame.cur_layer=-1;
					NuclideGame.merged_state++;
					NuclideGame.merged_state%=2;
					
					NuclideGame.hide_grid = true;
					if (sound_arrow)
						audio.PlayOneShot(sound_arrow,1/NuclideGame.volume_music*NuclideGame.volume_sound);
				}
				else if(target_proton_count==1)
				{
					NuclideGame.cur_layer=-1;
					NuclideGame.merged_state=1;
					NuclideGame.hide_grid = true;
				}
				
				OnChangeMergeState();
				
				}
				break;
			}
		// Applies the same rules as Splite. Both keys toggle between the stacked and spread-out
		// layouts.
		case "Merge":
				GL.Clear(true, true, Color.black,1f);
				if (transform.eulerAngles.x==0&&transform.eulerAngles.y==0&&transform.eulerAngles.z==0)
				{
				if (target_proton_count>1)
				{
					NuclideGame.cur_layer=-1;
					NuclideGame.merged_state++;
					NuclideGame.merged_state%=2;
					NuclideGame.hide_grid = true;
					
					OnChangeMergeState();
					
					if (sound_arrow)
						audio.PlayOneShot(sound_arrow,1/NuclideGame.volume_music*NuclideGame.volume_sound);
				}
				else if(target_proton_count==1)
				{
					NuclideGame.cur_layer=-1;
					NuclideGame.merged_state=1;
					NuclideGame.hide_grid = true;
					
					OnChangeMergeState();
				}
				}
				break;
			case "Save":
			// Saving only records a matched nucleus. Before a match nothing is written.
			if(showSuccessDialog)
				{
					NuclideGame.nucleusfile=proton_count.ToString()+"."+neutron_count.ToString()+"."+spin.ToString();
					Debug.Log (NuclideGame.nucleusfile);
				
					NuclideGame.sceneState=777;
				}
				break;

			default:
				break;
		}
	}
	
	public virtual void ShowAllLayers()
	{
		// Canvas buttons are hidden even when no layer is open and the rest of the method is
		// skipped.
		foreach (Transform button_child in canvas_buttons.transform) {
			button_child.gameObject.active = false;
		}
		// This runs only when a layer is open. It restacks the layers one cell apart and
		// re-enables every renderer, including hidden empty cells, before OnChangeMergeState
		// applies the merge-state spacing.
		if (NuclideGame.cur_layer >= 0) {
			NuclideGame.cur_layer = -1;
			for (int i = 0; i < NuclideGame.layer_count; i++) {
				GameObject layer_object = GameObject.Find ("layer_" + i);
				if (layer_object) {
					float posY = i * NuclideGame.cell_size;
					Vector3 layerPosition = layer_object.transform.position;
					layerPosition.y = posY;
					layer_object.transform.position = layerPosition;

					foreach (Transform t_obj in layer_object.transform) {
						t_obj.gameObject.renderer.enabled = true;
					}
				}
			}
			NuclideGame.hide_grid = true;
			
			OnChangeMergeState();
			// After the layers are placed, the camera returns to mainScript's default position.
			mainScript.SetDefaultCameraPosition();
			
			
		}// endif (NuclideGame.cur_layer>=0)
		
	}
	
	/// <summary>
	/// Places every layer_i vertically and sets the camera's orthographic size for the current
	/// merged_state. With merged_state 1 the layers spread apart by a per-grid gap, alpha. With 0
	/// they pack one cell apart. It also sets button visibility for the current game mode.
	/// </summary>
	public virtual void OnChangeMergeState (  )
		
	{
		// Preset offsets that become ints when assigned to positiony: 0.4 gives 0, -2.6 gives -2
		// and -2 stays -2.
		float bP=0.4f;

		float tP=-2.6f;

		float uaP=-2f;
		
		// maxCount is the larger of the grid's width and height.
		float maxCount = NuclideGame.height;
		
		if (NuclideGame.width>NuclideGame.height)
			maxCount = NuclideGame.width;
		
		float alpha = 0;
		if (1==NuclideGame.merged_state) {
			
			if (mainScript.loadGameMode)
		{
				mainScript.newGameMode=false;
				mergeButton.gameObject.SetActive(true);
				spliteButton.gameObject.SetActive(false);
				showAllButton.gameObject.SetActive(true);
				saveButton.gameObject.SetActive(true);
				homeButton.gameObject.SetActive(false);
				allLayersButton.gameObject.SetActive(false);
			
				if (NuclideGame.cur_layer>=0)
				{
					saveButton.gameObject.SetActive(false);
					allLayersButton.gameObject.SetActive(true);
					showAllButton.gameObject.SetActive(false);
				}
		}
			
			if (mainScript.newGameMode)
		{
				mainScript.loadGameMode=false;
				mergeButton.gameObject.SetActive(true);
				spliteButton.gameObject.SetActive(false);
				showAllButton.gameObject.SetActive(true);
				saveButton.gameObject.SetActive(true);
				homeButton.gameObject.SetActive(false);
				allLayersButton.gameObject.SetActive(false);
				
				if (NuclideGame.cur_layer>=0)
				{
				saveButton.gameObject.SetActive(false);
				allLayersButton.gameObject.SetActive(true);
				showAllButton.gameObject.SetActive(false);
				}
		}
			
			// Single layer: alpha is half of maxCount and positiony is 0. The size is 0.2*5.5 +
			// 1*5.5*0.45 = 1.1 + 2.475 = 3.575, and both split and merge are hidden and disabled.
			if(NuclideGame.layer_count==1)
			{
				alpha=0.5f*maxCount;
				positiony=(int)bP;
				Camera.main.orthographicSize=0.2f*orthographicUnit+NuclideGame.merged_state*orthographicUnit*0.45f;
				spliteButton.gameObject.SetActive(false);
				mergeButton.gameObject.SetActive(false);
				spliteButton.interactable=false;
				mergeButton.interactable=false;
			}
			if(NuclideGame.layer_count==4)
			{
				alpha=1.8f;
				positiony = 2;
				// With orthographicUnit 5.5 this gives 0.65*5.5 + 1*5.5*0.45 = 3.575 + 2.475 = 6.05.
				Camera.main.orthographicSize=0.65f*orthographicUnit+NuclideGame.merged_state*orthographicUnit*0.45f;
				
				spliteButton.interactable=true;
			}
			// Five layers: alpha 2.5 and positiony 1. The size is 1.15*5.5 + 2.475 = 6.325 + 2.475
			// = 8.8.
			if(NuclideGame.layer_count==5)
			{ 
				alpha=2.5f;
				positiony = 1;
				Camera.main.orthographicSize=1.15f*orthographicUnit+NuclideGame.merged_state*orthographicUnit*0.45f;
				
				spliteButton.interactable=true;
				
				print ("Eu sunt: " + NuclideGame.merged_state);
				}
			// Seven layers: alpha is 0.58 of maxCount, for example 4.06 for 7. The size is
			// 2.65*5.5 + 2.475 = 14.575 + 2.475 = 17.05.
			if(NuclideGame.layer_count==7)
			{
				
				alpha=0.58f*maxCount;
				positiony = (int)tP;
				Camera.main.orthographicSize=2.65f*orthographicUnit+NuclideGame.merged_state*orthographicUnit*0.45f;
				spliteButton.interactable=true;
				
			}
			// This runs after the 5-layer case, so it overrides it for chosenElement 69 to 93.
			// alpha is 3.5, positiony 2, and the size is 1.55*5.5 + 2.475 = 11.
			if(NuclideGame.layer_count==5 && mainScript.chosenElement >= 69 && mainScript.chosenElement <= 93)
			{
				alpha=3.5f;
				positiony = 2;
				Camera.main.orthographicSize=1.55f*orthographicUnit+NuclideGame.merged_state*orthographicUnit*0.45f;
			}
		}
		// In the stacked state alpha stays 0, so layers sit exactly one cell_size apart, shifted
		// by positiony -2.
		if (NuclideGame.merged_state == 0 ) {
			if (mainScript.loadGameMode)
			{
				if (NuclideGame.layer_count==1 && mainScript.loadGameMode)
					spliteButton.gameObject.SetActive(false);
				mainScript.newGameMode=false;
				mergeButton.gameObject.SetActive(false);
				spliteButton.gameObject.SetActive(true);
				showAllButton.gameObject.SetActive(true);
				leftButton.gameObject.SetActive(true);
				rightButton.gameObject.SetActive(true);
				originButton.gameObject.SetActive(true);	
				homeButton.gameObject.SetActive(true);
				saveButton.gameObject.SetActive(false);
				allLayersButton.gameObject.SetActive(false);
			}
			
			if (mainScript.newGameMode)
			{
				mainScript.loadGameMode=false;
				if (NuclideGame.layer_count==1 && mainScript.newGameMode)
					spliteButton.gameObject.SetActive(false);
				mergeButton.gameObject.SetActive(false);
				spliteButton.gameObject.SetActive(true);
				showAllButton.gameObject.SetActive(true);
				leftButton.gameObject.SetActive(true);
				rightButton.gameObject.SetActive(true);
				originButton.gameObject.SetActive(true);	
				homeButton.gameObject.SetActive(true);
				saveButton.gameObject.SetActive(false);
				allLayersButton.gameObject.SetActive(false);
			}
			positiony = (int)uaP;
			// With orthographicUnit 5.5 the split view uses 1.05*5.5*1.1 = 6.3525.
			Camera.main.orthographicSize=1.05f*orthographicUnit*1.1f;
			
		}
		
		// diff is half the spread-out height used to centre the stack. It is 0 when stacked.
		float diff = alpha*orthographicUnit;
		for (int i=0; i<NuclideGame.layer_count; i++)
		{
			GameObject layerObject = GameObject.Find("layer_"+i);			
			
			if (layerObject)
			{
				
				// posY = i*(cell_size+alpha) - alpha*orthographicUnit/2 + cube_offset + positiony. With
				// cell_size 1, cube_offset 0, 4 layers, alpha 1.8 and positiony 2, layer 0 sits at
				// -4.95 + 2 = -2.95 and layer 1 at 2.8 - 4.95 + 2 = -0.15.
				float posY = i*(NuclideGame.cell_size+alpha)-diff/2+NuclideGame.cube_offset+positiony;
				Vector3 layerPosition = layerObject.transform.position;
				layerPosition.y=posY;
				layerObject.transform.position = layerPosition;
				if (mainScript.loadGameMode)
			{
					// In load-game mode with a layer open, the buttons reset to the single-layer
					// set. This repeats for each layer found, with the same result.
					if ( NuclideGame.cur_layer==0 || NuclideGame.cur_layer == 1|| NuclideGame.cur_layer == 2||NuclideGame.cur_layer == 3 || NuclideGame.cur_layer == 4||NuclideGame.cur_layer == 5|| NuclideGame.cur_layer == 6 || NuclideGame.cur_layer == 7)
					{
						mainScript.newGameMode=false;
						allLayersButton.gameObject.SetActive(true);
						homeButton.gameObject.SetActive(false);
						showAllButton.gameObject.SetActive(false);
						saveButton.gameObject.SetActive(false);
						
						
					}
			}
			}
		}
		
		
	}

	/// <summary>
	/// Called from Update with the kind chosen by the canvas buttons. It works like AllocateCube
	/// and also logs the kind.
	/// </summary>
	public virtual void AllocateCubePRO(int kind)
	{
		if (NuclideGame.cur_item_w<0 || NuclideGame.cur_item_h<0 || NuclideGame.cur_layer<0)
			return;
		GameObject layer = GameObject.Find("layer_"+NuclideGame.cur_layer);
		GameObject item = GameObject.Find("layer_"+NuclideGame.cur_layer+"/vcube_"+NuclideGame.cur_item_w+"_"+NuclideGame.cur_item_h);
		
		GameObject child = null;
		// A kind outside 0 to 4, such as -1 after change(), returns at the else below. The grid
		// and the selection are left as they were.
		print (kind);
		if (kind==1)
		{
			Debug.Log("neutrion_plus");
			child = (GameObject)Instantiate(GameObject.Find("neutrion_plus"));
		}
		else if (kind==2)
		{Debug.Log("neutrion_minus");
			child = (GameObject)Instantiate(GameObject.Find("neutrion_minus"));
		}
		else if (kind==3)
		{Debug.Log("proton_plus");
			child = (GameObject)Instantiate(GameObject.Find("proton_plus"));
			 
		}
		else if (kind==4)
		{Debug.Log("proton_minus");
			child = (GameObject)Instantiate(GameObject.Find("proton_minus"));
		}
		else if (kind==0)
		{Debug.Log("empty");
			child = GameObject.CreatePrimitive(PrimitiveType.Cube);
			child.renderer.material = mat_virtual_cube;
			child.transform.localScale = new Vector3(NuclideGame.cell_size,NuclideGame.cell_size,NuclideGame.cell_size);
		}
		else
			return;
		
		string itemName = item.name;
		Destroy(item);
		if (child)
		{
			child.transform.parent = layer.transform;
			child.transform.position = item.transform.position;
			child.name = itemName;
			child.AddComponent("nuclear_cube_item");
			
			int current_index = NuclideGame.cur_layer*NuclideGame.width*NuclideGame.height;
			current_index+=NuclideGame.cur_item_w*NuclideGame.height;
			current_index+=NuclideGame.cur_item_h;
			if (object.Equals(NuclideGame.cube_data[current_index],1) || object.Equals(NuclideGame.cube_data[current_index],2))
				neutron_count-=1;
			if (object.Equals(NuclideGame.cube_data[current_index],3) || object.Equals(NuclideGame.cube_data[current_index],4))
				proton_count-=1;
			if (kind==1 || kind==2)
				neutron_count+=1;
			if (kind==3 || kind==4)
				proton_count+=1;
			NuclideGame.cube_data[current_index]=kind;
			child.tag = string.Empty+kind;
		}
		
		NuclideGame.mouse_x_select_cube = -1;
		NuclideGame.mouse_y_select_cube = -1;
		NuclideGame.cur_item_w = -1;
		NuclideGame.cur_item_h = -1;
		spin=0;
		for (int i=0; i<NuclideGame.cube_data.length; i++)
		{
			if (object.Equals(NuclideGame.cube_data[i],1) || object.Equals(NuclideGame.cube_data[i],3))
				spin+=1;
			if (object.Equals(NuclideGame.cube_data[i],2) || object.Equals(NuclideGame.cube_data[i],4))
				spin-=1;
		}
		
		if (sound_alloc)
			audio.PlayOneShot(sound_alloc,1/NuclideGame.volume_music*NuclideGame.volume_sound);
		CheckSuccess();
	}

	/// <summary>
	/// A match needs all three target values equal. For example, target 2 protons, 2 neutrons and
	/// spin 0 is met by one of each signed kind.
	/// </summary>
	public virtual void CheckSuccess ()
	{
		
		//Check for the success
		if(!change_symbol)
		{
		if(target_proton_count== proton_count
		   &&  target_neutron_count==neutron_count
		   &&  target_spin==spin)
		{
			showSuccessDialog = true; 
			score = 10;
			mainScript.isDone = false;
		}
		else
			showSuccessDialog = false;
		}
	}
	
	/// <summary>
	/// Walks two levels of children, layers and then their cells. It shows or hides only cells
	/// tagged "0", the tag the allocate methods give to kind-0 cells.
	/// </summary>
	public virtual void SetVisibleCells(bool visible)
	{
		for (int i=0; i<this.transform.childCount; i++)
		{
			Transform t1 = this.transform.GetChild(i);
			for (int j=0; j<t1.transform.childCount; j++)
			{
				Transform t2 = t1.transform.GetChild(j);
				if (t2.tag=="0")
					t2.gameObject.renderer.enabled = visible;
			}
		}
	}

	/// <summary>
	/// Each selector sets the kind for the next click and clears button_change, which ends
	/// change-symbol mode unless left Control is held.
	/// </summary>
	public virtual void neutron_plus(){
		chosenKind = 1;
		button_change = false;
	}
	public virtual void neutron_minus(){
		chosenKind = 2;
		button_change = false;
	}
	public virtual void proton_plus(){
		chosenKind = 3;
		button_change = false;
	}
	public virtual void proton_minus(){
		chosenKind = 4;
		button_change = false;
	}
	public virtual void empty(){
		chosenKind = 0;
		button_change = false;
	}
	/// <summary>
	/// Enters change-symbol mode. Setting chosenKind to -1 makes a plain click place nothing.
	/// </summary>
	public virtual void change(){
		button_change = true;
		chosenKind = -1;
	}
}
