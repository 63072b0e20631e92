/*
 * Runs one Unity scene controller for an annotatable 3D skull model. The user draws pen strokes as
 * chains of short line segments on the model, drops coloured pins with typed labels, shows
 * built-in labelled pins and feature materials for the current model view, and saves or loads all
 * of it in PlayerPrefs slots. Update sends mouse input through CheckForMouseDown, which makes
 * segments or pins depending on the static init.mode, and LateUpdate re-anchors every pin's popups
 * each frame. Custom pins live in parallel lists where a pin's 1-based ID is its list position, so
 * a deleted entry is nulled rather than removed. Undo relies on undoSteps, a stack of line counts
 * pushed at the start of each stroke, and slot -1 is written on pause or quit and read back in
 * Awake.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every scene reference is a public field set in the Inspector. Most are used without null checks,
/// so an unassigned field fails at its first use rather than at startup.
/// </summary>
[Serializable]
public class masterScript : MonoBehaviour
{
	/// <summary>
	/// Each frame of a pen stroke moves sphereTarget to the ray hit point. The segment end points
	/// are read from sphere.position, not from the hit point itself.
	/// </summary>
	public GameObject sphereTarget;
	public Transform sphere;
	public Vector3 skull;
	/// <summary>
	/// The point the next pen segment starts from. It is reset at each press and after every
	/// segment, and also after any jump longer than 0.5 units.
	/// </summary>
	public Vector3 oldPoint;
	public Material lineMatRed;
	public Material lineMatGreen;
	public Material lineMatBlue;
	public Material lineMatBlack;
	public int lineBreaks;
	/// <summary>
	/// Reset to the single starting point at each stroke start and only logged. Segments are built
	/// from oldPoint and sphere.position instead.
	/// </summary>
	public Vector3[] linePoints;

	/// <summary>
	/// Every pen segment is its own two-point VectorLine, in drawing order. Undo and clear remove
	/// entries from the end of this list.
	/// </summary>
	public List<VectorLine> lines = new List<VectorLine>();
	/// <summary>
	/// Custom pins in placement order. Index + 1 is the ID given to each pin's clickOnPinObject and
	/// delete button. Deleting one pin sets its entry and the matching entries of the four overlay
	/// lists below to null, so the other IDs stay valid.
	/// </summary>
	public List<GameObject> pins = new List<GameObject>();
	public List<GUITexture> popupsLeft = new List<GUITexture>();
	public List<GUITexture> popupsRight = new List<GUITexture>();
	public List<GUIText> labels = new List<GUIText>();
	public List<GUITexture> deleteBtns = new List<GUITexture>();
	/// <summary>
	/// Stack of lines.Count values, one pushed when each stroke starts and one per loaded line.
	/// Start and DestroyLines seed it with a single base entry of 1, which undo never pops because
	/// undo needs lines to exist.
	/// </summary>
	public List<int> undoSteps = new List<int>();

	/// <summary>
	/// Overlays for the built-in pins, kept at the same indices as defaultPins. These pins have no
	/// delete buttons.
	/// </summary>
	public List<GUITexture> popupsLeftDefault = new List<GUITexture>();
	public List<GUITexture> popupsRightDefault = new List<GUITexture>();
	public List<GUIText> labelsDefault = new List<GUIText>();
	public List<GameObject> defaultPins = new List<GameObject>();

	public GameObject defaultPinObj;
	/// <summary>
	/// Holds one of the four line materials as an object and is cast to Material when a line is
	/// built. When a loaded line has an unrecognised colour string, it keeps whatever material it
	/// last held.
	/// </summary>
	public System.Object currentLineMat;
	public GameObject defaultPinsMaster;
	public GameObject pinsComplete;
	public GameObject pinsLeft;
	public GameObject pinsRight;
	public GameObject pinsTrans;
	public GameObject pin;
	public Texture2D pinRedTex;
	public Texture2D pinGreenTex;
	public Texture2D pinPurpleTex;
	public Texture2D pinOrangeTex;
	public Texture2D pinTealTex;
	public GameObject btnPenSel;
	public GameObject btnPinSel;
	public GameObject btnLabelSel;
	public GameObject btnUndo;
	public GameObject btnClear;
	public GameObject btnClearPins;
	public VectorLine line;
	public GUITexture btnPenSelGUITex;
	public GUITexture btnPinSelGUITex;
	public GUITexture penChipRed;
	public GUITexture penChipGreen;
	public GUITexture penChipBlue;
	public GUITexture penChipBlack;
	public GUITexture pinChipRed;
	public GUITexture pinChipGreen;
	public GUITexture pinChipPurple;
	public Texture2D btnPenSelRedTex;
	public Texture2D btnPenSelGreenTex;
	public Texture2D btnPenSelBlueTex;
	public Texture2D btnPenSelBlackTex;
	public Texture2D btnPinSelPurpleTex;
	public Texture2D btnPinSelOrangeTex;
	public Texture2D btnPinSelTealTex;

	//Retina Objects
	public GameObject btnPenSelRetina;
	public GameObject btnPinSelRetina;
	public GameObject btnLabelSelRetina;
	public GameObject btnUndoRetina;
	public GameObject btnClearRetina;
	public GameObject btnClearPinsRetina;
	public GUITexture btnPenSelGUITexRetina;
	public GUITexture btnPinSelGUITexRetina;
	public GUITexture penChipRedRetina;
	public GUITexture penChipGreenRetina;
	public GUITexture penChipBlueRetina;
	public GUITexture penChipBlackRetina;
	public GUITexture pinChipRedRetina;
	public GUITexture pinChipGreenRetina;
	public GUITexture pinChipPurpleRetina;
	public Texture2D btnPenSelRedTexRetina;
	public Texture2D btnPenSelGreenTexRetina;
	public Texture2D btnPenSelBlueTexRetina;
	public Texture2D btnPenSelBlackTexRetina;
	public Texture2D btnPinSelPurpleTexRetina;
	public Texture2D btnPinSelOrangeTexRetina;
	public Texture2D btnPinSelTealTexRetina;
	public GameObject popupObjLeftRetina;
	public GameObject popupObjRightRetina;
	public GUITexture popupLeftGUITextureRetina;
	public GUITexture popupRightGUITextureRetina;
	public GUITexture deleteBtnGUITextureRetina;
	public GUIText labelTextRetina;
	/// <summary>
	/// Matched as literal strings in CheckForMouseDown and DropPin. ClickedOnColorChip sets these,
	/// and Start sets the defaults red and purple.
	/// </summary>
	public String currentPenColor;
	public String currentPinColor;
	public Vector3 screenPosition;
	public Vector3 screenPosition1;
	public GameObject popupObjLeft;
	public GameObject popupObjRight;
	public GUITexture popupLeftGUITexture;
	public GUITexture popupRightGUITexture;
	public GUITexture deleteBtnGUITexture;
	public GUIText labelText;
	public GUIText currentLabel;
	/// <summary>
	/// Non-null only after NameSlot or DropPin opens it (Start sets it back to null). Update copies
	/// its text into the slot name or pin label being edited.
	/// </summary>
	public iPhoneKeyboard keyboard;
	public int currentPinNum;
	public GameObject viewPopup;
	public GameObject settingsPopup;
	public GameObject isoPopup;
	public GameObject deletePop;
	public GameObject deletePopPins;

	//Retina Objects
	public GameObject viewPopupRetina;
	public GameObject settingsPopupRetina;
	public GameObject isoPopupRetina;
	public GameObject deletePopRetina;
	public GameObject deletePopPinsRetina;

	public GameObject skullFull;
	public GameObject skullLeft;
	public GameObject skullRight;
	public GameObject skullTrans;
	public GameObject skullMeshFullUpperObj;
	public GameObject skullMeshFullLowerObj;
	public GameObject skullMeshFullTeethObj;
	public GameObject skullMeshLeftUpperObj;
	public GameObject skullMeshLeftLowerObj;
	public GameObject skullMeshLeftTeethObj;
	public GameObject skullMeshRightUpperObj;
	public GameObject skullMeshRightLowerObj;
	public GameObject skullMeshRightTeethObj;
	public GameObject skullMeshTransUpperObj;
	public GameObject skullMeshTransLowerObj;
	public GameObject skullMeshTransTeethObj;
	public Mesh skullMeshFullUpper;
	public Mesh skullMeshFullLower;
	public Mesh skullMeshFullTeeth;
	public Mesh skullMeshLeftUpper;
	public Mesh skullMeshLeftLower;
	public Mesh skullMeshLeftTeeth;
	public Mesh skullMeshRightUpper;
	public Mesh skullMeshRightLower;
	public Mesh skullMeshRightTeeth;
	public Mesh skullMeshTransUpper;
	public GameObject loadingText;

	//Retina Objects
	public GameObject loadingTextRetina;

	public static String viewMode;
	/// <summary>
	/// Model view number 1 to 8, in pairs per mesh group: 1-2 full, 3-4 left, 5-6 right, 7-8
	/// transverse. Odd views use the plain material and even views the Color variant. It is saved
	/// per slot and drives updateDefalutMatArrays and UpdatePins.
	/// </summary>
	public static int currentModelView;
	/// <summary>
	/// True while the built-in pins and feature materials are shown. While it is set, pen drawing
	/// shrinks the pin colliders.
	/// </summary>
	public bool labelFlag;
	/// <summary>
	/// True while pin colliders are at full size. It makes DisablePinColliders and
	/// EnablePinColliders resize only once per change instead of every frame.
	/// </summary>
	public bool pinColliderFlag = true;
	public string labelString;
	public string slotString;
	public int loadMeshNum;
	/// <summary>
	/// While true, any mouse button press in Update confirms text entry through enterBtn.
	/// </summary>
	public bool showTextArea;
	public GameObject GUI1024;
	public GameObject GUI2048;

    //Selection Screen and Justomics Objects
	public GUITexture enterButton;
	public GUITexture botTexture;
	public Font largefont;
	/// <summary>
	/// Makes sure the screen resolution is logged only once per run.
	/// </summary>
	public bool loggedRes = false;
	/// <summary>
	/// Set by DropPin. While it is set, Update writes keyboard text into the new pin's label until
	/// the keyboard reports done.
	/// </summary>
	private bool namingPinFlag;

	//Save and Load Objects
	public GUITexture saveBtn;
	public GUITexture loadBtn;
	public GUITexture saveDropDownLeft;
	public GUITexture saveDropDownRight;
	public GameObject secondHalfSaveMenu;
	/// <summary>
	/// Flipped only at the end of ClickedOnSaveMenu, so it always says which branch that method
	/// takes on its next call.
	/// </summary>
	public bool showingSaveMenu;
	public GUIText selectSlotText;
	public GUIText slotText1;
	public GUIText slotText2;
	public GUIText slotText3;
	public GUIText slotText4;
	public GUITexture saveBlocker;
	/// <summary>
	/// isSaving and isLoading select what ClickedOnSaveSlot does. That method clears both when it
	/// finishes, so they are set just before each call.
	/// </summary>
	public bool isSaving;
	public bool isLoading;
	/// <summary>
	/// Set by NameSlot while a slot name is being typed. Update and enterBtn clear it.
	/// </summary>
	public bool editSlotNameFlag;
	public GUIText slotNameToEdit;
	public bool showingTextEdit;
	public GUITexture saveMenuBlocker;

	public GameObject viewsInstanceObj;
	/// <summary>
	/// Resolved in Awake. Loading calls LoadModel on it, or on the retina copy when the screen is
	/// wider than 1024 pixels.
	/// </summary>
	selectView viewsInstance;
	public GameObject viewsInstanceObjRetina;
	selectView viewsInstanceRetina;
	public Texture lightTexture;
	public Texture darkTexture;
	public GUITexture penDot;
	public GUITexture penDotRetina;
	public GUITexture pinDot;
	public GUITexture pinDotRetina;
	public GUITexture bkndSelOrngDot;
	public GUITexture bkndSelOrngDotRetina;
	public Material backMaterial;
	public Justomics justomic;
	/// <summary>
	/// 0 after the dark texture is applied and 1 after the light one. It is persisted on pause or
	/// quit, and Start reads it back to restore the same background.
	/// </summary>
	public int isDark;
	
	//Retina Objects
	public GUITexture saveBtnRetina;
	public GUITexture loadBtnRetina;
	public GUITexture saveDropDownLeftRetina;
	public GUITexture saveDropDownRightRetina;
	public GameObject secondHalfSaveMenuRetina;
	public GUIText selectSlotTextRetina;
	public GUIText slotText1Retina;
	public GUIText slotText2Retina;
	public GUIText slotText3Retina;
	public GUIText slotText4Retina;
	public GUITexture saveBlockerRetina;

	/// <summary>
	/// The Feat arrays are each renderer's full materials array. The Default arrays hold only its
	/// first material. featureMatsOn and featureMatsOff swap renderers between the two.
	/// </summary>
	public Material[] skullMeshFullUpperFeatArray;
	public Material[] skullMeshFullUpperDefaultArray;
	public Material[] skullMeshFullLowerFeatArray;
	public Material[] skullMeshFullLowerDefaultArray;
	public Material[] skullMeshLeftUpperFeatArray;
	public Material[] skullMeshLeftUpperDefaultArray;
	public Material[] skullMeshLeftLowerFeatArray;
	public Material[] skullMeshLeftLowerDefaultArray;
	public Material[] skullMeshRightUpperFeatArray;
	public Material[] skullMeshRightUpperDefaultArray;
	public Material[] skullMeshRightLowerFeatArray;
	public Material[] skullMeshRightLowerDefaultArray;
	public Material[] skullMeshTransUpperFeatArray;
	public Material[] skullMeshTransUpperDefaultArray;
	public Material skullCompUpColor;
	public Material skullCompUp;
	public Material skullCompLowColor;
	public Material skullCompLow;
	public Material skullHemiRightUpColor;
	public Material skullHemiRightUp;
	public Material skullHemiRightLowColor;
	public Material skullHemiRightLow;
	public Material skullHemiLeftUpColor;
	public Material skullHemiLeftUp;
	public Material skullHemiLeftLowColor;
	public Material skullHemiLeftLow;
	public Material skullTransverseColor;
	public Material skullTransverse;
	public string stringToEdit = "Click here ";
	
	public GameObject arrows;
	/// <summary>
	/// 1 normally and 2 when Awake finds a screen wider than 1024 pixels. It scales loaded line
	/// widths and the save menu sizes.
	/// </summary>
	public int retinaScale = 1;

    /// <summary>
    /// Runs after Awake. It starts analytics, fixes the frame rate, seeds undo, captures the
    /// material arrays, then hides every popup and selection control in whichever GUI set
    /// init.retinaDisplay picks.
    /// </summary>
    public virtual void Start()
	{
		justomic = Justomics.Initialize ("YOUR_APP_ID", "YOUR_ACCOUNT_ID", "http://analytics.example/PHP/justomic.php?");
		justomic.View ();
		
		Application.targetFrameRate = 60;
		
		keyboard = iPhoneKeyboard.Open (string.Empty, iPhoneKeyboardType.Default, false, false, false, true);
		keyboard.active = false;
		
		//LineBreaks
		undoSteps.Add (1);
		
		//fill material arrays
		setupFeatureMatArrays ();
		
		// featureMatsOff assigns the Default arrays that setupFeatureMatArrays fills just before
		// it, so these two calls must stay in this order.
		featureMatsOff ();
		ActivateModels ();
		showTextArea = false;
		this.enterButton.enabled = false;
		botTexture.enabled = false;
		showingTextEdit = false;
		saveMenuBlocker.gameObject.SetActiveRecursively(false);
		
		// Only the GUI root for the active resolution stays on. The other whole set is switched
		// off, and the hides below apply to the visible set only.
		if (init.retinaDisplay)
		{
			GUI2048.SetActiveRecursively (true);
			GUI1024.SetActiveRecursively (false);
			popupLeftGUITextureRetina.enabled = false;
			popupRightGUITextureRetina.enabled = false;
			deleteBtnGUITextureRetina.enabled = false;
			labelTextRetina.enabled = false;
			btnPenSelRetina.SetActiveRecursively (false);
			btnPinSelRetina.SetActiveRecursively (false);
			btnLabelSelRetina.SetActiveRecursively (false);
	
			// Parks every pen and pin chip at x = 76, the same start x SlideChip uses for retina
			// chips. Show and hide animations therefore begin from the stacked, retracted
			// position.
			Rect pixelInset = penChipRedRetina.pixelInset;
			pixelInset.x = 76;
			penChipRedRetina.pixelInset = pixelInset;
			Rect rect1 = penChipGreenRetina.pixelInset;
			rect1.x = 76;
			penChipGreenRetina.pixelInset = rect1;
			Rect rect3 = penChipBlueRetina.pixelInset;
			rect3.x = 76;
			penChipBlueRetina.pixelInset = rect3;
			Rect rect5 = penChipBlackRetina.pixelInset;
			rect5.x = 76;
			penChipBlackRetina.pixelInset = rect5;
			Rect rect7 = pinChipRedRetina.pixelInset;
			rect7.x = 76;
			pinChipRedRetina.pixelInset = rect7;
			Rect rect9 = pinChipGreenRetina.pixelInset;
			rect9.x = 76;
			pinChipGreenRetina.pixelInset = rect9;
			Rect rect11 = pinChipPurpleRetina.pixelInset;
			rect11.x = 76;
			pinChipPurpleRetina.pixelInset = rect11;
			btnUndoRetina.SetActiveRecursively (false);
			viewPopupRetina.SetActiveRecursively (false);
			settingsPopupRetina.SetActiveRecursively (false);
			isoPopupRetina.SetActiveRecursively (false);
			deletePopRetina.SetActiveRecursively (false);
			deletePopPinsRetina.SetActiveRecursively (false);
			btnClearPinsRetina.SetActiveRecursively (false);
		}
		else
		{
			GUI1024.SetActiveRecursively (true);
			GUI2048.SetActiveRecursively (false);
			popupLeftGUITexture.enabled = false;
			popupRightGUITexture.enabled = false;
			deleteBtnGUITexture.enabled = false;
			labelText.enabled = false;
			btnPenSel.SetActiveRecursively (false);
			btnPinSel.SetActiveRecursively (false);
			btnLabelSel.SetActiveRecursively (false);
	
			// Same parking as the retina branch, at the non-retina start x of 38 used by
			// SlideChip.
			Rect pixelInset1 = penChipRed.pixelInset;
			pixelInset1.x = 38;
			penChipRed.pixelInset = pixelInset1;
			Rect rect14 = penChipGreen.pixelInset;
			rect14.x = 38;
			penChipGreen.pixelInset = rect14;
			Rect rect16 = penChipBlue.pixelInset;
			rect16.x = 38;
			penChipBlue.pixelInset = rect16;
			Rect rect18 = penChipBlack.pixelInset;
			rect18.x = 38;
			penChipBlack.pixelInset = rect18;
			Rect rect20 = pinChipRed.pixelInset;
			rect20.x = 38;
			pinChipRed.pixelInset = rect20;
			Rect rect22 = pinChipGreen.pixelInset;
			rect22.x = 38;
			pinChipGreen.pixelInset = rect22;
			Rect rect24 = pinChipPurple.pixelInset;
			rect24.x = 38;
			pinChipPurple.pixelInset = rect24;
			btnUndo.SetActiveRecursively (false);
			viewPopup.SetActiveRecursively (false);
			settingsPopup.SetActiveRecursively (false);
			isoPopup.SetActiveRecursively (false);
			deletePop.SetActiveRecursively (false);
			deletePopPins.SetActiveRecursively (false);
			btnClearPins.SetActiveRecursively (false);
		}
		
		loadMeshNum = 0;
		// The default pin root is activated first because GameObject.FindGameObjectsWithTag
		// returns only active objects. getDefaultPins needs them found, and defaultPinsMaster is
		// switched off again a few lines later.
		defaultPinObj.SetActiveRecursively (true);
		getDefaultPins ();
		// pin is the template that DropPin and loading clone, so the template itself is hidden, as
		// is the pen's hit marker.
		pin.SetActiveRecursively (false);
		sphereTarget.SetActiveRecursively (false);
		// These defaults must match the strings CheckForMouseDown and DropPin compare against; red
		// selects lineMatRed and purple selects pinPurpleTex.
		currentPenColor = "red";
		currentPinColor = "purple";
		keyboard = null;
		defaultPinsMaster.SetActiveRecursively (false);
		labelFlag = false;
		
		saveBtn.enabled = false;
		loadBtn.enabled = false;
		saveDropDownLeft.enabled = false;
		saveDropDownRight.enabled = false;
		secondHalfSaveMenu.SetActiveRecursively (false);
		
		// A saved value of 1 means the light texture was last chosen, and SelectBackColor(false)
		// restores it. A missing key reads 0 and gives the dark texture.
		if (PlayerPrefs.GetInt ("isDark") == 1)
			SelectBackColor (false);
		else
			SelectBackColor (true);
    }
	
	/// <summary>
	/// Runs before Start. When the screen is wider than 1024 pixels, it points the save-menu fields
	/// at their retina copies so every save and load method works on one set of references, and it
	/// sets retinaScale to 2.
	/// </summary>
	public virtual void Awake()
	{
		if (Screen.width > 1024)
		{
			saveBtn = saveBtnRetina;
			loadBtn = loadBtnRetina;
			saveDropDownLeft = saveDropDownLeftRetina;
			saveDropDownRight = saveDropDownRightRetina;
			secondHalfSaveMenu = secondHalfSaveMenuRetina;
			selectSlotText = selectSlotTextRetina;
			slotText1 = slotText1Retina;
			slotText2 = slotText2Retina;
			slotText3 = slotText3Retina;
			slotText4 = slotText4Retina;
			bkndSelOrngDot = bkndSelOrngDotRetina;
			retinaScale = 2;
		}
   
   
		// Both selectView instances are fetched, because loading chooses between them by screen
		// width.
		viewsInstance = viewsInstanceObj.GetComponent<selectView>();
		viewsInstanceRetina = viewsInstanceObjRetina.GetComponent<selectView>();
		
		// Loads slot -1, the autosave written by OnApplicationPause and OnApplicationQuit, before
		// the slot names are read. isLoading must be set first or ClickedOnSaveSlot does nothing.
		isLoading = true;
		isSaving = false;
		
		ClickedOnSaveSlot (-1);
		
		// Each slot label shows its stored name, or a placeholder such as empty slot 1 when
		// nothing is stored under that key.
		if (PlayerPrefs.GetString ("Slot 1 Name").Length > 0)
			slotText1.text = PlayerPrefs.GetString ("Slot 1 Name");
		else
			slotText1.text = "empty slot 1";
		
		if (PlayerPrefs.GetString ("Slot 2 Name").Length > 0)
			slotText2.text = PlayerPrefs.GetString ("Slot 2 Name");
		else
			slotText2.text = "empty slot 2";
		
		if (PlayerPrefs.GetString ("Slot 3 Name").Length > 0)
			slotText3.text = PlayerPrefs.GetString ("Slot 3 Name");
		else
			slotText3.text = "empty slot 3";
		
		if (PlayerPrefs.GetString ("Slot 4 Name").Length > 0)
			slotText4.text = PlayerPrefs.GetString ("Slot 4 Name");
		else
			slotText4.text = "empty slot 4";
	}
	
	/// <summary>
	/// When the app goes to the background, it stores the background choice and the four slot
	/// names, then autosaves the scene to slot -1 through ClickedOnSaveSlot.
	/// </summary>
	public virtual void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus)
		{
			isSaving = true;
			isLoading = false;
			PlayerPrefs.SetInt ("isDark", isDark);
			PlayerPrefs.SetString ("Slot 1 Name", slotText1.text);
			PlayerPrefs.SetString ("Slot 2 Name", slotText2.text);
			PlayerPrefs.SetString ("Slot 3 Name", slotText3.text);
			PlayerPrefs.SetString ("Slot 4 Name", slotText4.text);
			Debug.Log ("Quiting");
			// The save path ends in NameSlot, which opens the on-screen keyboard. The block right
			// after this call deactivates it again.
			ClickedOnSaveSlot (-1);
			
			if (keyboard != null)
			{
				Debug.Log ("Has Focus");
				keyboard.active = false;
			}
		}
		else
		{
			// On resume, an open keyboard is deactivated as well.
			if (keyboard != null)
			{
				Debug.Log ("Has Focus");
				keyboard.active = false;
			}
		}
	}
	
	/// <summary>
	/// Writes the same data as the pause path and autosaves to slot -1, without touching the
	/// keyboard.
	/// </summary>
	public virtual void OnApplicationQuit()
	{
		isSaving = true;
		isLoading = false;
		PlayerPrefs.SetInt ("isDark", isDark);
		PlayerPrefs.SetString ("Slot 1 Name", slotText1.text);
		PlayerPrefs.SetString ("Slot 2 Name", slotText2.text);
		PlayerPrefs.SetString ("Slot 3 Name", slotText3.text);
		PlayerPrefs.SetString ("Slot 4 Name", slotText4.text);
		Debug.Log ("Quiting");
		
		ClickedOnSaveSlot (-1);
	}
	
	/// <summary>
	/// Puts the slot list into save mode and stretches both drop-down halves downward to show the
	/// slots. With retinaScale 1 the non-retina branch gives y -420 and height 375. With
	/// retinaScale 2 but no init.retinaDisplay it gives -840 and 750.
	/// </summary>
	public virtual void ClickedOnSave()
	{
		isSaving = true;
		isLoading = false;
		selectSlotText.text = "select a slot to save:";
		secondHalfSaveMenu.SetActiveRecursively (true);
	
		if (init.retinaDisplay)
		{
			saveDropDownLeft.pixelInset = new Rect (saveDropDownLeft.pixelInset.x, -862, saveDropDownLeft.pixelInset.width, (float)787);
			saveDropDownRight.pixelInset = new Rect (saveDropDownRight.pixelInset.x, -862, saveDropDownRight.pixelInset.width, (float)787);
		}
		else
		{
			saveDropDownLeft.pixelInset = new Rect (saveDropDownLeft.pixelInset.x, -420 * retinaScale, saveDropDownLeft.pixelInset.width, (float)(375 * retinaScale));
			saveDropDownRight.pixelInset = new Rect (saveDropDownRight.pixelInset.x, -420 * retinaScale, saveDropDownRight.pixelInset.width, (float)(375 * retinaScale));
		}
	}
	
	/// <summary>
	/// Toggles the save and load drop-down. Any open view, settings or about popup is closed first.
	/// Closing shrinks both halves back to the short size and hides the buttons, slot list and
	/// blocker. Opening only reveals the save and load buttons, and the slot list waits for
	/// ClickedOnSave or ClickedOnLoad.
	/// </summary>
	public virtual void ClickedOnSaveMenu()
	{
		if (viewPopup.active)
			ClickedOnViewBtn ();
		if (settingsPopup.active)
			ClickedOnSettingsBtn ();
		if (isoPopup.active)
			ClickedOnLogoBtn ();
		
		if (showingSaveMenu)
		{
			if (init.retinaDisplay)
			{
				// Short size: y -345 and height 270 on retina, or -180 and 135 otherwise.
				saveDropDownLeft.pixelInset = new Rect (saveDropDownLeft.pixelInset.x, -345, saveDropDownLeft.pixelInset.width, (float)270);
				saveDropDownRight.pixelInset = new Rect (saveDropDownRight.pixelInset.x, -345, saveDropDownRight.pixelInset.width, (float)270);
			}
			else
			{
				saveDropDownLeft.pixelInset = new Rect (saveDropDownLeft.pixelInset.x, -180, saveDropDownLeft.pixelInset.width, (float)135);
				saveDropDownRight.pixelInset = new Rect (saveDropDownRight.pixelInset.x, -180, saveDropDownRight.pixelInset.width, (float)135);
			}
			saveBtn.enabled = false;
			loadBtn.enabled = false;
			saveDropDownLeft.enabled = false;
			saveDropDownRight.enabled = false;
			saveMenuBlocker.gameObject.SetActiveRecursively(false);
			secondHalfSaveMenu.SetActiveRecursively (false);
		}
		else
		{
			saveBtn.enabled = true;
			loadBtn.enabled = true;
			saveDropDownLeft.enabled = true;
			saveDropDownRight.enabled = true;
			saveBlocker.gameObject.SetActiveRecursively (true);
		}
		
		showingSaveMenu = !showingSaveMenu;
	}
	
	/// <summary>
	/// Puts the slot list into load mode and opens the drop-down as ClickedOnSave does. In the
	/// non-retina branch only the height is multiplied by retinaScale; y stays at -420.
	/// </summary>
	public virtual void ClickedOnLoad()
	{
		isSaving = false;
		isLoading = true;
		selectSlotText.text = "select a slot to load:";
		secondHalfSaveMenu.SetActiveRecursively (true);
		
		if (init.retinaDisplay)
		{
			saveDropDownLeft.pixelInset = new Rect (saveDropDownLeft.pixelInset.x, -862, saveDropDownLeft.pixelInset.width, (float)787);
			saveDropDownRight.pixelInset = new Rect (saveDropDownRight.pixelInset.x, -862, saveDropDownRight.pixelInset.width, (float)787);
		}
		else
		{
			saveDropDownLeft.pixelInset = new Rect (saveDropDownLeft.pixelInset.x, -420, saveDropDownLeft.pixelInset.width, (float)(375 * retinaScale));
			saveDropDownRight.pixelInset = new Rect (saveDropDownRight.pixelInset.x, -420, saveDropDownRight.pixelInset.width, (float)(375 * retinaScale));
		}
	}
	
	/// <summary>
	/// true applies the dark background and false the light one. It moves the orange selection dot
	/// to the matching button (x -490 or -238 for dark, -242 or -115 for light) and records isDark
	/// for saving.
	/// </summary>
	public virtual void SelectBackColor(bool arg)
	{
		
		if (arg)
		{
			backMaterial.mainTexture = darkTexture;
			if (init.retinaDisplay)
			{
				Rect pixelInset = bkndSelOrngDot.pixelInset;
				pixelInset.x = -490;
				bkndSelOrngDot.pixelInset = pixelInset;
			}
			else
			{
				Rect rect1 = bkndSelOrngDot.pixelInset;
				rect1.x = -238;
				bkndSelOrngDot.pixelInset = rect1;
			}
			isDark = 0;
		}
		else
		{
			backMaterial.mainTexture = lightTexture;
			if (init.retinaDisplay)
			{
				Rect rect3 = bkndSelOrngDot.pixelInset;
				rect3.x = -242;
				bkndSelOrngDot.pixelInset = rect3;
			}
			else
			{
				Rect rect5 = bkndSelOrngDot.pixelInset;
				rect5.x = -115;
				bkndSelOrngDot.pixelInset = rect5;
			}
			isDark = 1;
		}
	}
	
	/// <summary>
	/// Sets only the y of both drop-down halves to val, keeping x, width and height. Both branches
	/// assign the same values, so the save or load mode makes no difference.
	/// </summary>
	public virtual void ResizeSaveH(float val)
	{
		if (isLoading || isSaving)
		{
			saveDropDownLeft.pixelInset = new Rect (saveDropDownLeft.pixelInset.x, val, saveDropDownLeft.pixelInset.width, saveDropDownLeft.pixelInset.height);
			saveDropDownRight.pixelInset = new Rect (saveDropDownRight.pixelInset.x, val, saveDropDownRight.pixelInset.width, saveDropDownRight.pixelInset.height);
		}
		else
		{
			saveDropDownLeft.pixelInset = new Rect (saveDropDownLeft.pixelInset.x, val, saveDropDownLeft.pixelInset.width, saveDropDownLeft.pixelInset.height);
			saveDropDownRight.pixelInset = new Rect (saveDropDownRight.pixelInset.x, val, saveDropDownRight.pixelInset.width, saveDropDownRight.pixelInset.height);
		}
	}
	
	/// <summary>
	/// Sets only the height of both drop-down halves to val, keeping x, y and width, in either
	/// mode.
	/// </summary>
	public virtual void ResizeSave(float val)
	{
		if (isLoading || isSaving)
		{
			saveDropDownLeft.pixelInset = new Rect (saveDropDownLeft.pixelInset.x, saveDropDownLeft.pixelInset.y, saveDropDownLeft.pixelInset.width, val);
			saveDropDownRight.pixelInset = new Rect (saveDropDownRight.pixelInset.x, saveDropDownRight.pixelInset.y, saveDropDownRight.pixelInset.width, val);
		}
		else
		{
			saveDropDownLeft.pixelInset = new Rect (saveDropDownLeft.pixelInset.x, saveDropDownLeft.pixelInset.y, saveDropDownLeft.pixelInset.width, val);
			saveDropDownRight.pixelInset = new Rect (saveDropDownRight.pixelInset.x, saveDropDownRight.pixelInset.y, saveDropDownRight.pixelInset.width, val);
		}
	}
	
	/// <summary>
	/// Performs the save or load for slotNum, depending on isSaving and isLoading, then clears both
	/// flags, so a call with neither set does nothing. Keys are built from the number, so autosave
	/// slot -1 uses keys such as "Slot -1 Positions". Loading adds to the current scene and skips
	/// lines and pins that already exist.
	/// </summary>
	public virtual void ClickedOnSaveSlot(int slotNum)
	{
		// These locals share their names with the list fields. Inside this method the lists are
		// reached through this.popupsLeft and the like.
		GUITexture popupsLeft = null;
		GUITexture popupsRight = null;
		GUITexture deleteBtns = null;
		GUIText labels = null;
		if (isSaving)
		{
			// The view is stored under the slot number followed by "view", for example "3view" for
			// slot 3.
			PlayerPrefs.SetInt (slotNum + "view", currentModelView);
			print (currentModelView);
			if (lines.Count > 0)
			{
				int num = 0;
				IEnumerator enumerator = lines.GetEnumerator ();
				while (enumerator.MoveNext ())
				{
					object item = enumerator.Current;
					if (!(item is VectorLine)) item = Boo.Lang.Runtime.RuntimeServices.Coerce(item, typeof(VectorLine));
					VectorLine lineTemp = (VectorLine)item;
					// Each segment's points3 array is stored under its running index num. Its
					// material's ToString(), such as "lineRed (UnityEngine.Material)", goes under
					// a separate colour key. Loading compares against exactly those strings, so
					// renaming a line material stops its colour being restored.
					PlayerPrefsX.SetVector3Array ("Slot " + slotNum + " Lines. Line - " + num, lineTemp.points3);
					PlayerPrefs.SetString ("Slot " + slotNum + "Lines. Line - " + num + " color", lineTemp.material.ToString ());
					num++;
				}
				
				// The count tells the load loop how many indexed line keys to read.
				PlayerPrefs.SetInt ("Slot " + slotNum + " Number of Lines", num);
			}
			else
				PlayerPrefs.SetInt ("Slot " + slotNum + " Number of Lines", 0);
			
			if (pins.Count > 0)
			{
				Debug.Log ("Saved to slot " + slotNum);
				
				// Positions, rotations and textures are collected in step, and null slots left by
				// deleted pins are skipped.
				List<Vector3> pinsPosition = new List<Vector3> ();
				List<Quaternion> pinsRotation = new List<Quaternion> ();
				List<string> pinsMaterialName = new List<string> ();
				List<string> pinsLabelText = new List<string> ();
				
				IEnumerator enumerator = pins.GetEnumerator ();
				while (enumerator.MoveNext ())
				{
					object item = enumerator.Current;
					if(!(item is GameObject)) item = Boo.Lang.Runtime.RuntimeServices.Coerce(item, typeof(GameObject));
					GameObject currentPin = (GameObject)item;
					if (currentPin == null)
						continue;
					pinsPosition.Add (currentPin.transform.position);
					pinsRotation.Add (currentPin.transform.rotation);
					// The texture's ToString(), such as "Pin_Color_Purple
					// (UnityEngine.Texture2D)", is what loading matches to pick the pin texture.
					pinsMaterialName.Add (currentPin.renderer.material.mainTexture.ToString ());
				}
				
				// Labels are gathered in a separate pass over the label list. DestroySinglePin
				// nulls a pin and its label at the same index, so skipping nulls keeps both arrays
				// in the same order.
				IEnumerator enumerator1 = this.labels.GetEnumerator ();
				while (enumerator1.MoveNext ())
				{
					object item = enumerator1.Current;
					if(!(item is GUIText)) item = Boo.Lang.Runtime.RuntimeServices.Coerce(item, typeof(GUIText));
					GUIText labelText= (GUIText)item;
					if (labelText == null)
						continue;
				
					pinsLabelText.Add (labelText.text);
				}
				
				// The stored count is pins.Count including null slots. Loading only tests it for >
				// 0 and takes the real count from the positions array.
				PlayerPrefs.SetInt ("Slot " + slotNum + " Number of Pins", pins.Count);
				PlayerPrefsX.SetVector3Array ("Slot " + slotNum + " Positions", pinsPosition.ToArray ());
				PlayerPrefsX.SetQuaternionArray ("Slot " + slotNum + " Rotations", pinsRotation.ToArray ());
				PlayerPrefsX.SetStringArray ("Slot " + slotNum + " Materials", pinsMaterialName.ToArray ());
				PlayerPrefsX.SetStringArray ("Slot " + slotNum + " Labels", pinsLabelText.ToArray ());
			}
			else
				PlayerPrefs.SetInt ("Slot " + slotNum + " Number of Pins", 0);
			
			// Starts renaming the slot just saved. For slot -1 no slot label is chosen, but the
			// keyboard still opens.
			NameSlot (slotNum);
		}
		else if (isLoading)
		{
			// A missing view key reads 0, so the view falls back to 1, the plain full model.
			if (PlayerPrefs.GetInt (slotNum + "view") <= 0)
				PlayerPrefs.SetInt (slotNum + "view", 1);
			
			// Uses the same width threshold as Awake to choose which selectView instance loads the
			// model.
			if (Screen.width > 1024)
				viewsInstanceRetina.LoadModel (PlayerPrefs.GetInt (slotNum + "view"));
			else
				viewsInstance.LoadModel (PlayerPrefs.GetInt (slotNum + "view"));
	
			if (PlayerPrefs.GetInt ("Slot " + slotNum + " Number of Lines") > 0)
			{
				int num1 = 0;
				bool flag = false;
			
				for (num1 = 0; num1 < PlayerPrefs.GetInt ("Slot " + slotNum + " Number of Lines"); num1++)
				{
					string lineColor = PlayerPrefs.GetString ("Slot " + slotNum + "Lines. Line - " + num1 + " color");
					// Maps the stored material string back to one of the four line materials. An
					// unknown string keeps the previous material.
					if (lineColor == "lineRed (UnityEngine.Material)")
					{
						currentLineMat = lineMatRed;
					}
					else if (lineColor == "lineGreen (UnityEngine.Material)")
						currentLineMat = lineMatGreen;
					else if (lineColor == "lineBlue (UnityEngine.Material)")
						currentLineMat = lineMatBlue;
					else if (lineColor == "lineBlack (UnityEngine.Material)")
						currentLineMat = lineMatBlack;
					
					string empty = "3DLine";
					
					Vector3[] tempLinePoints = PlayerPrefsX.GetVector3Array ("Slot " + slotNum + " Lines. Line - " + num1);
					object mat = currentLineMat;
					if (!(mat is Material)) mat = Boo.Lang.Runtime.RuntimeServices.Coerce(mat, typeof(Material));
					// Width is 3.5 × retinaScale, so 7 on screens wider than 1024 pixels, which
					// matches the pen thickness used on retina.
					VectorLine lineTemp = new VectorLine(empty, tempLinePoints, (Material)mat, 3.5f * retinaScale, LineType.Continuous);
					
					IEnumerator enumerator1 = lines.GetEnumerator ();
					while (enumerator1.MoveNext ())
					{
						object item = enumerator1.Current;
						if (!(item is VectorLine)) item = Boo.Lang.Runtime.RuntimeServices.Coerce(item, typeof(VectorLine));
						VectorLine tempLine = (VectorLine)item;
				
						// An existing line whose first point equals the new line's first point
						// counts as already present, and the new line is destroyed. This stops a
						// repeated load of the same slot from doubling its strokes, and the flag
						// is reset after each line.
						if (tempLine != null && lineTemp != null && tempLine.points3[0] == lineTemp.points3[0])
						{
							flag = true;
							
							Vector.DestroyLine (ref lineTemp);
						}
					}
					
					if (!flag)
					{
						undoSteps.Add (lines.Count);
						lines.Add (lineTemp);
						Vector.DrawLine3DAuto (lineTemp);
					}
					
					flag = false;
				}
			}
			
			if (PlayerPrefs.GetInt ("Slot " + slotNum + " Number of Pins") > 0)
			{
				Debug.Log ("Load from slot " + slotNum);
				
				// The four arrays are read in step. num2 advances with j, so both index the same
				// pin.
				Vector3[] positions = PlayerPrefsX.GetVector3Array ("Slot " + slotNum + " Positions");
				Quaternion[] rotations = PlayerPrefsX.GetQuaternionArray ("Slot " + slotNum + " Rotations");
				string[] labelsLoad = PlayerPrefsX.GetStringArray ("Slot " + slotNum + " Labels");
				string[] materials = PlayerPrefsX.GetStringArray ("Slot " + slotNum + " Materials");
				bool numZero = false;
				int j = 0;
				Vector3[] array = positions;
				int num3 = ((System.Array)array).Length;
				for (int num2 = 0; j < num3; j++)
				{
					IEnumerator enumerator = pins.GetEnumerator ();
					while (enumerator.MoveNext ())
					{
						object item = enumerator.Current;
						if (!(item is GameObject)) item = Boo.Lang.Runtime.RuntimeServices.Coerce(item, typeof(GameObject));
						GameObject tempPin = (GameObject)item;
						
						// A pin already standing at exactly this position means the saved pin is
						// present, so no copy is made.
						if (tempPin && positions != null && tempPin.transform.position == positions[num2])
							numZero = true;
					}
					
					if (!numZero)
					{
						GameObject pinLoad = (GameObject)Instantiate (pin, positions[j], Quaternion.identity);
						pinLoad.transform.rotation = rotations[num2];
						// The label templates get the saved text before one is cloned below, so
						// the new label starts with that text. Both templates are set because
						// either one may be the one cloned.
						labelText.text = labelsLoad[num2];
						labelTextRetina.text = labelsLoad[num2];
						pins.Add (pinLoad);
						// IDs are 1-based, equal to the pin count after adding, as in DropPin.
						pinLoad.GetComponent<clickOnPinObject>().IDthisPin(pins.Count);
						Debug.Log (materials[num2]);
						
						// Picks the pin texture from the saved string. An unmatched string leaves
						// the texture the template had.
						if (materials[num2] == "Pin_Color_Purple (UnityEngine.Texture2D)")
							pinLoad.renderer.material.mainTexture = pinPurpleTex;
						else if (materials[num2] == "Pin_Color_Green (UnityEngine.Texture2D)")
							pinLoad.renderer.material.mainTexture = pinGreenTex;
						else if (materials[num2] == "Pin_Color_Red (UnityEngine.Texture2D)")
							pinLoad.renderer.material.mainTexture = pinRedTex;
						else if (materials[num2] == "Pin_Color_Orange (UnityEngine.Texture2D)")
							pinLoad.renderer.material.mainTexture = pinOrangeTex;
						else if (materials[num2] == "Pin_Color_Teal (UnityEngine.Texture2D)")
							pinLoad.renderer.material.mainTexture = pinTealTex;
						
						
						// Overlays for loaded pins choose retina templates by screen width, not by
						// init.retinaDisplay.
						if (Screen.width > 1024)
						{
							popupsLeft = (GUITexture)Instantiate(popupLeftGUITextureRetina, new Vector3(0, 0, 0), Quaternion.identity);
							popupsRight = (GUITexture)Instantiate(popupRightGUITextureRetina, new Vector3(0, 0, 0), Quaternion.identity);
							deleteBtns = (GUITexture)Instantiate(deleteBtnGUITextureRetina, new Vector3(0, 0, 0), Quaternion.identity);
							labels = (GUIText)Instantiate(labelTextRetina, new Vector3(0, 0, 0), Quaternion.identity);
						}
						else
						{
							popupsLeft = (GUITexture)Instantiate(popupLeftGUITexture, new Vector3(0, 0, 0), Quaternion.identity);
							popupsRight = (GUITexture)Instantiate(popupRightGUITexture, new Vector3(0, 0, 0), Quaternion.identity);
							deleteBtns = (GUITexture)Instantiate(deleteBtnGUITexture, new Vector3(0, 0, 0), Quaternion.identity);
							labels = (GUIText)Instantiate(labelText, new Vector3(0, 0, 0), Quaternion.identity);
						}
	
						this.popupsLeft.Add (popupsLeft);
						this.popupsRight.Add (popupsRight);
						this.deleteBtns.Add (deleteBtns);
						// The delete button gets the same 1-based ID as its pin.
						deleteBtns.GetComponent<clickedOnPopDelete>().IDthisPin(pins.Count);
	
						popupsLeft.enabled = true;
						popupsRight.enabled = true;
						deleteBtns.enabled = true;
						// The delete button starts fully transparent. ClickedOnPinObject fades it
						// in when the pin is opened.
						Color color = deleteBtns.color;
						color.a = 0;
						deleteBtns.color = color;
						this.labels.Add (labels);
						labels.enabled = true;
					}
					
					numZero = false;
					num2++;
				}
			}
		}
		
		// After a load the open menu is closed. After a save it stays open until enterBtn confirms
		// the slot name.
		if (showingSaveMenu && isLoading)
			ClickedOnSaveMenu ();
		
		isSaving = isLoading = false;
	}
	
	/// <summary>
	/// Starts renaming a slot label. It opens the keyboard and picks slot text 1 to 4 for Update to
	/// copy keyboard.text into until the keyboard reports done. Any other number, such as autosave
	/// slot -1, leaves slotNameToEdit as it was.
	/// </summary>
	public virtual void NameSlot(int slotNum)
	{
		editSlotNameFlag = true;
		slotString = "|";
		keyboard = iPhoneKeyboard.Open (string.Empty, iPhoneKeyboardType.Default, false, false, false, true);
		switch (slotNum)
		{
			case 1:
				slotNameToEdit = slotText1;
				break;
			case 2:
				slotNameToEdit = slotText2;
				break;
			case 3:
				slotNameToEdit = slotText3;
				break;
			case 4:
				slotNameToEdit = slotText4;
				break;
			default:
				break;
		}
	}
	
	/// <summary>
	/// Per-frame input and UI state. It handles the undo shortcut and confirming text entry, logs
	/// the resolution once, runs mouse handling, shows undo and clear buttons when there is
	/// something to act on, and feeds keyboard text into the field being edited.
	/// </summary>
	public virtual void Update()
	{
		// Control + Z on either Control key undoes the last stroke.
		if (Input.GetKey (KeyCode.LeftControl) || Input.GetKey (KeyCode.RightControl))
			if (Input.GetKeyDown (KeyCode.Z))
				ClickedOnUndo ();
		
		if (Input.GetMouseButtonDown (0) || Input.GetMouseButtonDown (1) || Input.GetMouseButtonDown (2))
			if (showTextArea)
				enterBtn ();
		
		// Logs the resolution once, on the first frame the app runs full screen.
		if (Screen.fullScreen && !loggedRes)
		{
			string resolution = null;
			resolution = Screen.currentResolution.width + " X " + Screen.currentResolution.height;
			justomic.LogCustom ("Screen Res", resolution);
			loggedRes = true;
		}
		
		CheckForMouseDown ();
		
		// Undo and clear appear while any line exists. With none, both sets of buttons are hidden
		// and ButtonRollover.OnMouseUp is called on each.
		if (lines.Count > 0)
		{
			if (init.retinaDisplay)
			{
				btnUndoRetina.SetActiveRecursively (true);
				btnClearRetina.SetActiveRecursively (true);
			} else {
				btnUndo.SetActiveRecursively (true);
				btnClear.SetActiveRecursively (true);
			}
		} else
		{
			
			btnUndo.SetActiveRecursively (false);
			btnUndo.GetComponent<ButtonRollover>().OnMouseUp ();
			btnUndoRetina.SetActiveRecursively (false);
			btnUndoRetina.GetComponent<ButtonRollover>().OnMouseUp ();
			btnClear.SetActiveRecursively (false);
			btnClear.GetComponent<ButtonRollover>().OnMouseUp ();
			btnClearRetina.SetActiveRecursively (false);
			btnClearRetina.GetComponent<ButtonRollover>().OnMouseUp ();
		}
		
		if (pins.Count > 0)
		{
			if (init.retinaDisplay)
			{
				btnClearPinsRetina.SetActiveRecursively (true);
			} else {
				btnClearPins.SetActiveRecursively (true);
			}
		} else
		{
			btnClearPins.SetActiveRecursively (false);
			btnClearPins.GetComponent<ButtonRollover>().OnMouseUp ();
			btnClearPinsRetina.SetActiveRecursively (false);
			btnClearPinsRetina.GetComponent<ButtonRollover>().OnMouseUp ();
		}
		
		if (keyboard != null)
		{
			
			// A slot rename takes priority over a pin label. The pin label is only written while
			// namingPinFlag is set.
			if (editSlotNameFlag)
			{
				if (slotNameToEdit)
					slotNameToEdit.text = keyboard.text;
			}
			else if (currentLabel)
			{
				if (namingPinFlag)
					currentLabel.guiText.text = keyboard.text;
			}
		}
		
		// When the keyboard reports done, the text is committed through enterBtn and both editing
		// flags are cleared.
		if (editSlotNameFlag || namingPinFlag)
		{
			if (keyboard.done)
			{
				enterBtn ();
				editSlotNameFlag = false;
				namingPinFlag = false;
			}
		}
	}
	
	/// <summary>
	/// LateUpdate runs after every Update, so popups are placed from this frame's pin and camera
	/// positions. Built-in pins pass null because they have no delete buttons.
	/// </summary>
	public virtual void LateUpdate()
	{
		UpdatePinPopups (pins, popupsLeft, popupsRight, labels, deleteBtns);
		UpdatePinPopups (defaultPins, popupsLeftDefault, popupsRightDefault, labelsDefault, null);
	}
	
	/// <summary>
	/// For each of the seven renderers, it keeps the full materials array as the feature set and a
	/// one-element array of only the first material as the default set. Each renderer must have at
	/// least one material, or indexing [0] throws.
	/// </summary>
	public virtual void setupFeatureMatArrays()
	{
		skullMeshFullUpperFeatArray = skullMeshFullUpperObj.renderer.materials;
		skullMeshFullUpperDefaultArray = new Material[1];
		skullMeshFullUpperDefaultArray[0] = skullMeshFullUpperFeatArray[0];
		skullMeshFullLowerFeatArray = skullMeshFullLowerObj.renderer.materials;
		skullMeshFullLowerDefaultArray = new Material[1];
		skullMeshFullLowerDefaultArray[0] = skullMeshFullLowerFeatArray[0];
		
		skullMeshLeftUpperFeatArray = skullMeshLeftUpperObj.renderer.materials;
		skullMeshLeftUpperDefaultArray = new Material[1];
		skullMeshLeftUpperDefaultArray[0] = skullMeshLeftUpperFeatArray[0];
		skullMeshLeftLowerFeatArray = skullMeshLeftLowerObj.renderer.materials;
		skullMeshLeftLowerDefaultArray = new Material[1];
		skullMeshLeftLowerDefaultArray[0] = skullMeshLeftLowerFeatArray[0];
		
		skullMeshRightUpperFeatArray = skullMeshRightUpperObj.renderer.materials;
		skullMeshRightUpperDefaultArray = new Material[1];
		skullMeshRightUpperDefaultArray[0] = skullMeshRightUpperFeatArray[0];
		skullMeshRightLowerFeatArray = skullMeshRightLowerObj.renderer.materials;
		skullMeshRightLowerDefaultArray = new Material[1];
		skullMeshRightLowerDefaultArray[0] = skullMeshRightLowerFeatArray[0];
		
		skullMeshTransUpperFeatArray = skullMeshTransUpperObj.renderer.materials;
		skullMeshTransUpperDefaultArray = new Material[1];
		skullMeshTransUpperDefaultArray[0] = skullMeshTransUpperFeatArray[0];
	}
	
	/// <summary>
	/// Sets the base material of the mesh pair for currentModelView. Odd views use the plain
	/// material and even views the Color one. Views 7 and 8 pair the transverse upper mesh with the
	/// full lower mesh, and values outside 1 to 8 change nothing.
	/// </summary>
	public virtual void updateDefalutMatArrays()
	{
		if (currentModelView == 1)
		{
			skullMeshFullUpperObj.renderer.material = skullCompUp;
			skullMeshFullLowerObj.renderer.material = skullCompLow;
		}
		else if (currentModelView == 2)
		{
			skullMeshFullUpperObj.renderer.material = skullCompUpColor;
			skullMeshFullLowerObj.renderer.material = skullCompLowColor;
		}
		else if (currentModelView == 3)
		{
			skullMeshLeftUpperObj.renderer.material = skullHemiLeftUp;
			skullMeshLeftLowerObj.renderer.material = skullHemiLeftLow;
		}
		else if (currentModelView == 4)
		{
			skullMeshLeftUpperObj.renderer.material = skullHemiLeftUpColor;
			skullMeshLeftLowerObj.renderer.material = skullHemiLeftLowColor;
		}
		else if (currentModelView == 5)
		{
			skullMeshRightUpperObj.renderer.material = skullHemiRightUp;
			skullMeshRightLowerObj.renderer.material = skullHemiRightLow;
		}
		else if (currentModelView == 6)
		{
			skullMeshRightUpperObj.renderer.material = skullHemiRightUpColor;
			skullMeshRightLowerObj.renderer.material = skullHemiRightLowColor;
		}
		else if (currentModelView == 7)
		{
			skullMeshTransUpperObj.renderer.material = skullTransverse;
			skullMeshFullLowerObj.renderer.material = skullCompLow;
		}
		else if (currentModelView == 8)
		{
			skullMeshTransUpperObj.renderer.material = skullTransverseColor;
			skullMeshFullLowerObj.renderer.material = skullCompLowColor;
		}
	}
	
	/// <summary>
	/// Gives all seven renderers their single base material, which hides the feature materials.
	/// </summary>
	public virtual void featureMatsOff()
	{
		skullMeshFullUpperObj.renderer.materials = skullMeshFullUpperDefaultArray;
		skullMeshFullLowerObj.renderer.materials = skullMeshFullLowerDefaultArray;
		skullMeshLeftUpperObj.renderer.materials = skullMeshLeftUpperDefaultArray;
		skullMeshLeftLowerObj.renderer.materials = skullMeshLeftLowerDefaultArray;
		skullMeshRightUpperObj.renderer.materials = skullMeshRightUpperDefaultArray;
		skullMeshRightLowerObj.renderer.materials = skullMeshRightLowerDefaultArray; 
		skullMeshTransUpperObj.renderer.materials = skullMeshTransUpperDefaultArray;
	}
	
	/// <summary>
	/// Ends text entry for a slot name or pin label. It closes the save menu if open, hides the
	/// text area, and forgets the slot being edited. A slot name exactly one character long is
	/// replaced by "saved slot".
	/// </summary>
	public virtual void enterBtn()
	{
		if (showingSaveMenu)
		{
			ClickedOnSaveMenu ();
			// ClickedOnSaveMenu does not disable the save blocker texture, so it is disabled here.
			saveBlocker.enabled = false;
		}
		
		editSlotNameFlag = false;
		showTextArea = false;
		botTexture.enabled = false;
		enterButton.enabled = false;
		if (slotNameToEdit != null && slotNameToEdit.text.Length == 1)
			slotNameToEdit.text = "saved slot";
		slotNameToEdit = null;
		slotString = string.Empty;
	}
	
	/// <summary>
	/// Restores each renderer's full materials array captured by setupFeatureMatArrays, which shows
	/// the feature materials.
	/// </summary>
	public virtual void featureMatsOn()
	{
		skullMeshFullUpperObj.renderer.materials = skullMeshFullUpperFeatArray;
		skullMeshFullLowerObj.renderer.materials = skullMeshFullLowerFeatArray;
		skullMeshLeftUpperObj.renderer.materials = skullMeshLeftUpperFeatArray;
		skullMeshLeftLowerObj.renderer.materials = skullMeshLeftLowerFeatArray;
		skullMeshRightUpperObj.renderer.materials = skullMeshRightUpperFeatArray;
		skullMeshRightLowerObj.renderer.materials = skullMeshRightLowerFeatArray; 
		skullMeshTransUpperObj.renderer.materials = skullMeshTransUpperFeatArray;
	}
	
	/// <summary>
	/// Registers every object tagged PinDefault, in the order FindGameObjectsWithTag returns them.
	/// Each gets the 1-based ID of its list position and a hidden popup pair and label named after
	/// the object, so the indices stay aligned with the default overlay lists.
	/// </summary>
	public virtual void getDefaultPins()
	{
		foreach (GameObject go1 in GameObject.FindGameObjectsWithTag("PinDefault"))
		{
			defaultPins.Add (go1);
			go1.GetComponent<clickOnPinObject>().IDthisPin(defaultPins.Count);
			currentPinNum = defaultPins.Count;
			AddDefaultPinLabels (go1.name);
		}
	}
	
	/// <summary>
	/// Creates the hidden popup halves and label for one built-in pin and appends them at the same
	/// index as the pin just added to defaultPins. pinName is coerced to a string and becomes the
	/// label text.
	/// </summary>
	public virtual void AddDefaultPinLabels(System.Object pinName)
	{
		GUITexture popupsLeft = null;
		GUITexture popupsRight = null;
		GUIText defaultlabelText = null;
	
		if (Screen.width > 1024)
		{
			 popupsLeft = (GUITexture)Instantiate(popupLeftGUITextureRetina, new Vector3(0, 0, 0), Quaternion.identity);
			 popupsRight = (GUITexture)Instantiate(popupRightGUITextureRetina, new Vector3(0, 0, 0), Quaternion.identity);
			 defaultlabelText = (GUIText)Instantiate(labelTextRetina, new Vector3(0, 0, 0), Quaternion.identity);
		}
		else
		{
			 popupsLeft = (GUITexture)Instantiate(popupLeftGUITexture, new Vector3(0, 0, 0), Quaternion.identity);
			 popupsRight = (GUITexture)Instantiate(popupRightGUITexture, new Vector3(0, 0, 0), Quaternion.identity);
			 defaultlabelText = (GUIText)Instantiate(labelText, new Vector3(0, 0, 0), Quaternion.identity);
		}
		
		popupsLeftDefault.Add (popupsLeft);
		popupsRightDefault.Add (popupsRight);
	
		popupsLeft.enabled = false;
		popupsRight.enabled = false;
		
		labelsDefault.Add (defaultlabelText);
		defaultlabelText.enabled = false;
		GUIText guiText = defaultlabelText.guiText;
		object text = pinName;
		if (!(pinName is System.String)) text = Boo.Lang.Runtime.RuntimeServices.Coerce(text, typeof(System.String));
		guiText.text = (System.String)text;
	}
	
	/// <summary>
	/// Keeps each open pin's popup halves, label and delete button attached to its head on screen,
	/// and fades them when something blocks the view. Every list must hold at least pinList.Count
	/// entries in the same order, and deleteList may be null. A pin whose left popup is null
	/// (deleted) or disabled is skipped.
	/// </summary>
	public virtual void UpdatePinPopups(List<GameObject> pinList, List<GUITexture> popLeftList, List<GUITexture> popRightList, List<GUIText> labelList, List<GUITexture> deleteList)
	{
		RaycastHit[] rHit = null;
		GUIText labelTempText = null;
		GUITexture tempPopL = null;
		GUITexture tempPopR = null;
		GUITexture tempDelete = null;
		Rect rekt = default(Rect);
		float boundsX = 0;
		int boundsY = 0;

		float skullBottom = Camera.main.WorldToScreenPoint(new Vector3(skullMeshFullUpperObj.renderer.bounds.min.x, skullMeshFullUpperObj.renderer.bounds.max.y, 1)).y;
		if (pinList.Count > 0)
		{
			for (int i = 0; i < pinList.Count; i++)
			{
				tempPopL = popLeftList[i];
				tempPopR = popRightList[i];
				labelTempText = labelList[i];
				
				if(!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(deleteList, null))
				    tempDelete = deleteList[i];
				
				if(tempPopL != null  && tempPopL.enabled) {
					rekt = labelTempText.guiText.GetScreenRect();
	
					if(init.retinaDisplay) {
						// boundsX is half the label's screen width plus padding, with a floor.
						// Non-retina, a 100-pixel label gives max(70, 40) = 70 and a 10-pixel
						// label gives max(25, 40) = 40. Retina doubles both padding and floor, and
						// boundsY lifts the label above the head.
						boundsX = Mathf.Max(rekt.width/2+40,80);
						boundsY = 61;
					} else {
						boundsX = Mathf.Max(rekt.width/2+20,40);
						boundsY = 34;
					}
					
					// Casts from the pin head along this object's backward direction for 100
					// units. Any hit means geometry lies that way, and the overlays fade out
					// further below.
					rHit = Physics.RaycastAll(pinList[i].transform.Find("head").position, -transform.forward, 100);
	
					screenPosition = Camera.main.WorldToScreenPoint(pinList[i].transform.Find("head").position);
					// The left half ends at the head's screen x and the right half starts there,
					// each boundsX wide, so together they frame the label centred on the head.
					// Both halves use the left half's height.
					tempPopL.pixelInset = new Rect(screenPosition.x-boundsX, screenPosition.y+4, boundsX, tempPopL.pixelInset.height);
					// z is the negative distance from this object, so nearer pins get a larger z
					// and their GUI elements draw over farther ones. The label and delete button
					// add 0.001 so they sit over their own popups.
					float zPosL = -Vector3.Distance(transform.position,pinList[i].transform.position);
					Vector3 positionTempL = tempPopL.transform.position;
					positionTempL.z = zPosL;
					tempPopL.transform.position = positionTempL;
					tempPopR.pixelInset = new Rect(screenPosition.x, screenPosition.y+4, boundsX, tempPopL.pixelInset.height);
					float zPosR = -Vector3.Distance(transform.position,pinList[i].transform.position);
					Vector3 positionTempR = tempPopR.transform.position;
					positionTempR.z = zPosR;
					tempPopR.transform.position = positionTempR;
					
					labelTempText.guiText.pixelOffset = new Vector2(screenPosition.x, screenPosition.y+boundsY);
					float zPosText = -Vector3.Distance(transform.position,pinList[i].transform.position)+0.001f;
					Vector3 positionTempText = labelTempText.transform.position;
					positionTempText.z = zPosText;
					labelTempText.transform.position = positionTempText;
					
					if(!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(deleteList, null))
					{
						// The delete button is a square (96 px retina, 48 px otherwise) placed
						// near the right end of the popup, above the head.
						if(init.retinaDisplay)
							tempDelete.pixelInset = new Rect(screenPosition.x+boundsX-58, screenPosition.y+55, 96, 96);
						else
							tempDelete.pixelInset = new Rect(screenPosition.x+boundsX-27, screenPosition.y+31, 48, 48);
						
	
						float zPosDel = -Vector3.Distance(transform.position,pinList[i].transform.position)+0.001f;
						Vector3 positionTempDel = tempDelete.transform.position;
						positionTempDel.z = zPosDel;
						tempDelete.transform.position = positionTempDel;
					}
	
					if(rHit.Length>0){
						// A fade starts only when the left popup's alpha is not already 0. Hidden
						// pins therefore do not start a new tween every frame.
						if(popLeftList[i].color.a != 0) {
							Hashtable levelScaleUp;
							GameObject gameObject = popLeftList[i].gameObject;
							Hashtable hashtable = new Hashtable();
							((System.Collections.Hashtable)hashtable).Add ("alpha", 0);
							((System.Collections.Hashtable)hashtable).Add ("time", 0.12f);
							((System.Collections.Hashtable)hashtable).Add ("delay", 0);
							((System.Collections.Hashtable)hashtable).Add ("easetype", "easeinquad");
							iTween.FadeTo(gameObject, levelScaleUp = hashtable);
							Hashtable levelScaleUp1;
							GameObject gameObject1 = popRightList[i].gameObject;
							Hashtable hashtable1 = new Hashtable();
							((System.Collections.Hashtable)hashtable1).Add ("alpha", 0);
							((System.Collections.Hashtable)hashtable1).Add ("time", 0.12f);
							((System.Collections.Hashtable)hashtable1).Add ("delay", 0);
							((System.Collections.Hashtable)hashtable1).Add ("easetype", "easeinquad");
							iTween.FadeTo(gameObject1, levelScaleUp1 = hashtable1);
							
							if(!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(deleteList, null))
							{
								Hashtable levelScaleUp2;
								GameObject gameObject2 = deleteList[i].gameObject;
								Hashtable hashtable2 = new Hashtable();
								((System.Collections.Hashtable)hashtable2).Add ("alpha", 0);
								((System.Collections.Hashtable)hashtable2).Add ("time", 0.12f);
								((System.Collections.Hashtable)hashtable2).Add ("delay", 0);
								((System.Collections.Hashtable)hashtable2).Add ("easetype", "easeinquad");
								iTween.FadeTo(gameObject2, levelScaleUp2 = hashtable2);
							}
							
							Hashtable levelScaleUp3;
							GameObject gameObject3 = labelList[i].gameObject;
							Hashtable hashtable3 = new Hashtable();
							((System.Collections.Hashtable)hashtable3).Add ("alpha", 0);
							((System.Collections.Hashtable)hashtable3).Add ("time", 0.12f);
							((System.Collections.Hashtable)hashtable3).Add ("delay", 0);
							((System.Collections.Hashtable)hashtable3).Add ("easetype", "easeinquad");
							iTween.FadeTo(gameObject3, levelScaleUp3 = hashtable3);
						}
					} else {
						// With a clear view, the popups fade to 0.5 and the label to 1 in 0.12 s.
						// The delete button is not faded in here; ClickedOnPinObject reveals it.
						if(popLeftList[i].color.a != 0.5f) {
							Hashtable levelScaleUp4;
							GameObject gameObject4 = popLeftList[i].gameObject;
							Hashtable hashtable4 = new Hashtable();
							((System.Collections.Hashtable)hashtable4).Add ("alpha", 0.5f);
							((System.Collections.Hashtable)hashtable4).Add ("time", 0.12f);
							((System.Collections.Hashtable)hashtable4).Add ("delay", 0);
							((System.Collections.Hashtable)hashtable4).Add ("easetype", "easeinquad");
							iTween.FadeTo(gameObject4, levelScaleUp4 = hashtable4);
							Hashtable levelScaleUp5;
							GameObject gameObject5 = popRightList[i].gameObject;
							Hashtable hashtable5 = new Hashtable();
							((System.Collections.Hashtable)hashtable5).Add ("alpha", 0.5f);
							((System.Collections.Hashtable)hashtable5).Add ("time", 0.12f);
							((System.Collections.Hashtable)hashtable5).Add ("delay", 0);
							((System.Collections.Hashtable)hashtable5).Add ("easetype", "easeinquad");
							iTween.FadeTo(gameObject5, levelScaleUp5 = hashtable5);
							Hashtable levelScaleUp6;
							GameObject gameObject6 = labelList[i].gameObject;
							Hashtable hashtable6 = new Hashtable();
							((System.Collections.Hashtable)hashtable6).Add ("alpha", 1);
							((System.Collections.Hashtable)hashtable6).Add ("time", 0.12f);
							((System.Collections.Hashtable)hashtable6).Add ("delay", 0);
							((System.Collections.Hashtable)hashtable6).Add ("easetype", "easeinquad");
							iTween.FadeTo(gameObject6, levelScaleUp6 = hashtable6);
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Passes the delete button's pin number unchanged to DestroySinglePin.
	/// </summary>
	public virtual void ClickedOnPopDelete(System.Object pinNum)
	{
		DestroySinglePin (pinNum);
	}
	
	/// <summary>
	/// Toggles the overlays of the pin in init.currentPin. Its ID is 1-based, so index ID - 1 is
	/// used. "customFull" selects the custom lists and "defaultFull" the built-in ones; any other
	/// type does nothing.
	/// </summary>
	public virtual void ClickedOnPinObject()
	{
		int currentPin = init.currentPin.GetComponent<clickOnPinObject>().thisPinNum;
		
		if (init.currentPinType == "customFull")
		{
			if (!popupsLeft[currentPin - 1].enabled)
			{
				popupsLeft[currentPin - 1].enabled = true;
				popupsRight[currentPin - 1].enabled = true;
				deleteBtns[currentPin - 1].enabled = true;
				
				// The delete button is shown at once at 0.5 alpha. A second tween then fades it to
				// 0 over 0.25 s after a 2.5 s delay.
				Color color = deleteBtns[currentPin - 1].color;
				color.a = 0.5f;
				deleteBtns[currentPin - 1].color = color;
				Hashtable levelScaleUp;
				GameObject gameObject = deleteBtns[currentPin - 1].gameObject;
				Hashtable hashtable = new Hashtable();
				((System.Collections.Hashtable)hashtable).Add ("alpha", 0.5f);
				((System.Collections.Hashtable)hashtable).Add ("time", 0);
				((System.Collections.Hashtable)hashtable).Add ("delay", 0);
				((System.Collections.Hashtable)hashtable).Add ("easetype", "easeinquad");
				iTween.FadeTo(gameObject, levelScaleUp = hashtable);
				Hashtable levelScaleUp1;
				GameObject gameObject1 = deleteBtns[currentPin - 1].gameObject;
				Hashtable hashtable1 = new Hashtable();
				((System.Collections.Hashtable)hashtable1).Add ("alpha", 0);
				((System.Collections.Hashtable)hashtable1).Add ("time", 0.25f);
				((System.Collections.Hashtable)hashtable1).Add ("delay", 2.5f);
				((System.Collections.Hashtable)hashtable1).Add ("easetype", "easeinquad");
				iTween.FadeTo(gameObject1, levelScaleUp1 = hashtable1);
				labels[currentPin - 1].enabled = true;
			} else
			{
				popupsLeft[currentPin - 1].enabled = false;
				popupsRight[currentPin - 1].enabled = false;
				deleteBtns[currentPin - 1].enabled = false;
				labels[currentPin - 1].enabled = false;
			}
		}
		else if (init.currentPinType == "defaultFull")
		{
			if (!popupsLeftDefault[currentPin - 1].enabled)
			{
				popupsLeftDefault[currentPin - 1].enabled = true;
				popupsRightDefault[currentPin - 1].enabled = true;
				labelsDefault[currentPin - 1].enabled = true;
				Debug.Log ("Pin Selected: " + defaultPins[currentPin - 1]);
				// Opening a built-in pin is logged to analytics with the object's name.
				justomic.LogCustom ("Pin Selected", defaultPins[currentPin - 1].gameObject.name);
			} else
			{
				popupsLeftDefault[currentPin - 1].enabled = false;
				popupsRightDefault[currentPin - 1].enabled = false;
				labelsDefault[currentPin - 1].enabled = false;
			}
		}
	}
	
	/// <summary>
	/// Deactivates each pin and hides its overlays. All lists must align by index, and null entries
	/// are not checked.
	/// </summary>
	public virtual void HidePins(List<GameObject> pinList, List<GUITexture> popLeftList, List<GUITexture> popRightList, List<GUIText> labelList)
	{
		for (int i = 0; i < pinList.Count; i++)
		{
			pinList[i].SetActiveRecursively (false);
			popLeftList[i].enabled = false;
			popRightList[i].enabled = false;
			labelList[i].enabled = false;
		}
	}
	
	/// <summary>
	/// Hides overlays only, counting from labelList. The popup lists must be at least as long.
	/// </summary>
	public virtual void HideLabels(List<GUIText> labelList, List<GUITexture> popLeftList, List<GUITexture> popRightList)
	{
		for (int i = 0; i < labelList.Count; i++)
		{
			popLeftList[i].enabled = false;
			popRightList[i].enabled = false;
			labelList[i].enabled = false;
		}
	}
	
	/// <summary>
	/// Handles the left mouse button each frame with a ray through the main camera. A press on the
	/// skull in pin mode drops a pin, a release over a pin toggles its popups, and holding in pen
	/// mode extends the stroke. Whether the skull or a pin was clicked comes from
	/// init.clickedOnSkull and init.clickedOnPin.
	/// </summary>
	public virtual void CheckForMouseDown()
	{
		Ray mouseRay = Camera.main.ScreenPointToRay (Input.mousePosition);
		RaycastHit rayCastHit = default(RaycastHit);
		float penThickness = default(float);

		// Retina pen lines are twice as thick (7 instead of 3.5).
		if (init.retinaDisplay)
			penThickness = 7;
		else
			penThickness = 3.5f;

		if (Input.GetMouseButtonDown (0))
		{
			oldPoint = sphere.position;
			
			if (Physics.Raycast(mouseRay, out rayCastHit, 100))
			{
				if (init.clickedOnSkull)
				{
					if (init.mode == "pin")
					{
						GameObject pinTemp = DropPin();
						// DropPin creates the pin at sphere.position, so it is moved to the exact
						// hit point and turned so its up axis points along -transform.forward.
						// DropPin also leaves pin mode, so each pin-mode activation drops one pin.
						pinTemp.transform.position = rayCastHit.point;
						pinTemp.transform.rotation = Quaternion.FromToRotation (Vector3.up, -transform.forward);
					}
				}
			}
		}
		
		// A release counts as a pin click only if the mouse ray hits a collider.
		if (Input.GetMouseButtonUp(0) && Physics.Raycast(mouseRay, out rayCastHit, 100))
		{
			if (init.clickedOnPin)
			{
				ClickedOnPinObject ();
			}
		}
		
		if (Input.GetMouseButton (0) && init.mode == "pen")
		{
			if (init.clickedOnSkull)
			{
				// While built-in pins are shown, pin colliders shrink to zero so the pen's
				// raycasts reach the skull instead of stopping on pin boxes.
				if (labelFlag)
				{
					DisablePinColliders ();
				}
	
				if (Physics.Raycast(mouseRay, out rayCastHit, 100))
				{
					sphereTarget.transform.position = rayCastHit.point;
					sphereTarget.transform.rotation = Quaternion.FromToRotation (Vector3.forward, rayCastHit.normal);
					
					// At the start of a stroke, oldPoint resets and the current line count is
					// pushed as the undo mark for this stroke.
					if (Input.GetMouseButtonDown (0))
					{
						oldPoint = sphere.position;
						linePoints = new[] { oldPoint };
						
						for (int num = 0; num < ((Array)linePoints).Length; num++)
							Debug.Log ("Line points array is: " + linePoints[num]);
						
						undoSteps.Add (lines.Count);
					}
					
					if (currentPenColor == "red")
						currentLineMat = lineMatRed;
					else if (currentPenColor == "green")
						currentLineMat = lineMatGreen;
					else if (currentPenColor == "blue")
						currentLineMat = lineMatBlue;
					else if (currentPenColor == "black")
						currentLineMat = lineMatBlack;
					
					float moveDistance = Vector3.Distance (oldPoint, sphere.position);
					
					// A segment is added only when the sphere has moved more than 0.07 and less
					// than 0.5 units from oldPoint. A 0.2 move adds one segment and advances
					// oldPoint. A 0.03 move waits for more movement. A 0.8 jump advances oldPoint
					// without drawing, so the stroke breaks instead of spanning the gap.
					if ((moveDistance > 0.07f) && (moveDistance < 0.5f))
					{
						
						line = new VectorLine("3DLine", new[] 
						{
							oldPoint, sphere.position
						}, (Material)currentLineMat, penThickness, LineType.Continuous);
						lines.Add (line);
						Vector.DrawLine3DAuto (line);
						oldPoint = sphere.position;
					}
					else if ((moveDistance > 0.5f))
						oldPoint = sphere.position;
				}
			}
		}
		else
			EnablePinColliders ();
	}
	
	/// <summary>
	/// Shrinks every pin collider to zero, once per change. Null custom pins are skipped. Built-in
	/// pins are not null-checked, and each collider must be a BoxCollider for the cast to succeed.
	/// </summary>
	public virtual void DisablePinColliders()
	{
		if (pinColliderFlag)
		{
			int i = 0;
			BoxCollider pinCollider;
			for (; i < pins.Count; i++)
			{
				if (pins[i] == null)
					continue;
				pinCollider = null;
				pinCollider = (BoxCollider)pins[i].collider;
				pinCollider.size = new Vector3(0, 0, 0);
			}
			
			for (int num = 0; num < defaultPins.Count; num++)
			{
				pinCollider = (BoxCollider)defaultPins[num].collider;
				pinCollider.size = new Vector3(0, 0, 0);
			}
			
			pinColliderFlag = false;
		}
	}
	
	/// <summary>
	/// Restores colliders to the fixed size 0.3 × 0.5 × 0.3, whatever size they had before they
	/// were shrunk.
	/// </summary>
	public virtual void EnablePinColliders()
	{
		if (!pinColliderFlag)
		{
			int i = 0;
			BoxCollider pinCollider;
			for (; i < pins.Count; i++)
			{
				if (pins[i] == null)
					continue;
				pinCollider = null;
				pinCollider = (BoxCollider)pins[i].collider;
				pinCollider.size = new Vector3(0.3f, 0.5f, 0.3f);
			}
			
			for (int num = 0; num < defaultPins.Count; num++)
			{
				pinCollider = (BoxCollider)defaultPins[num].collider;
				pinCollider.size = new Vector3(0.3f, 0.5f, 0.3f);
			}
			
			pinColliderFlag = true;
		}
	}
	
	/// <summary>
	/// Removes lines from the end until the count falls to the top undo mark, then pops that mark.
	/// For example, undoSteps [1, 0, 5] with 8 lines drops 3 lines to leave 5 and [1, 0]. A second
	/// undo drops 5 to leave 0 and [1]. A stroke pushed without segments pops its mark and removes
	/// nothing.
	/// </summary>
	public virtual void ClickedOnUndo()
	{
		if (lines.Count > 0)
		{
			VectorLine unDoLine;
			
			for (; lines.Count > undoSteps[undoSteps.Count - 1]; Vector.DestroyLine (ref unDoLine), lines.RemoveAt (lines.Count - 1))
				unDoLine = lines[lines.Count - 1];
			
			print (undoSteps.Count - 1);
			undoSteps.RemoveAt (undoSteps.Count - 1);
		}
	}
	
	/// <summary>
	/// Destroys every VectorLine, empties the list, and resets undoSteps to the single base entry
	/// used by Start.
	/// </summary>
	public virtual void DestroyLines(List<VectorLine> lines)
	{
		VectorLine line;
		IEnumerator enumerator = lines.GetEnumerator ();
		while (enumerator.MoveNext ())
		{
			object item = enumerator.Current;
			if (!(item is VectorLine)) item = Boo.Lang.Runtime.RuntimeServices.Coerce(item, typeof(VectorLine));
			line = (VectorLine)item;
			VectorLine line1 = line;
			Vector.DestroyLine (ref line1);
		}
		
		lines.Clear ();
		undoSteps.Clear ();
		undoSteps.Add (1);
	}
	
	/// <summary>
	/// The pins parameter hides the field of the same name, but the overlay lists used are the
	/// fields, at the same index. It destroys the GUITexture and GUIText components rather than
	/// their objects and only disables delete buttons. It then clears all five lists, so the next
	/// pin gets ID 1.
	/// </summary>
	public virtual void DestroyPins(List<GameObject> pins)
	{
		for (int i = 0; i < pins.Count; i++)
		{
			if (pins[i] != null)
			{
				Destroy (pins[i].gameObject);
				Destroy (popupsLeft[i].guiTexture);
				Destroy (popupsRight[i].guiTexture);
				deleteBtns[i].enabled = false;
				Destroy (labels[i].guiText);
			}
		}
		
		pins.Clear ();
		popupsLeft.Clear ();
		popupsRight.Clear ();
		deleteBtns.Clear ();
		labels.Clear ();
	}
	
	/// <summary>
	/// pinNum is unboxed and used directly as the list index. Entries are nulled rather than
	/// removed so the other pins keep their position-based IDs. Once every entry is null the lists
	/// are cleared: for [A, null, C], deleting index 2 leaves 2 nulls of 3, and deleting index 0
	/// then reaches 3 of 3 and calls DestroyPins.
	/// </summary>
	public virtual void DestroySinglePin(System.Object pinNum)
	{
		Destroy (pins[Boo.Lang.Runtime.RuntimeServices.UnboxInt32(pinNum)].gameObject);
		Destroy (popupsLeft[Boo.Lang.Runtime.RuntimeServices.UnboxInt32(pinNum)].guiTexture);
		Destroy (popupsRight[Boo.Lang.Runtime.RuntimeServices.UnboxInt32(pinNum)].guiTexture);
		deleteBtns[Boo.Lang.Runtime.RuntimeServices.UnboxInt32(pinNum)].enabled = false;
		Destroy (labels[Boo.Lang.Runtime.RuntimeServices.UnboxInt32(pinNum)].guiText);
		
		pins[Boo.Lang.Runtime.RuntimeServices.UnboxInt32(pinNum)] = null;
		popupsLeft[Boo.Lang.Runtime.RuntimeServices.UnboxInt32(pinNum)] = null;
		popupsRight[Boo.Lang.Runtime.RuntimeServices.UnboxInt32(pinNum)] = null;
		deleteBtns[Boo.Lang.Runtime.RuntimeServices.UnboxInt32(pinNum)] = null;
		labels[Boo.Lang.Runtime.RuntimeServices.UnboxInt32(pinNum)] = null;
		
		int k = 0;
		for (int i = 0; i < pins.Count; i++)
		{
			if (pins[i] == null)
				k++;
			
			if (k == pins.Count)
				DestroyPins (pins);
		}
	}
	
	public virtual void DestroyPopups(List<GUITexture> popups)
	{
	}
	
	/// <summary>
	/// Clones the pin template at sphere.position with the texture for currentPinColor. It appends
	/// the pin and its overlays to the parallel lists with ID pins.Count and names it "Label N". It
	/// then opens the keyboard with namingPinFlag set, returns to rotate mode, retracts the pin
	/// chips, and returns the pin for the caller to place.
	/// </summary>
	public virtual GameObject DropPin()
	{
		GUITexture popupsLeft = null;
		GUITexture popupsRight = null;
		GUITexture deleteBtns = null;
		GUIText labels = null;
		
		labelString = string.Empty;
		namingPinFlag = true;
		
		Debug.Log ("Placed Custom Pin");
		justomic.Log ("Placed Custom Pin");
		GameObject pinDrop = (GameObject)Instantiate (pin, sphere.position, Quaternion.identity);
		

		if (currentPinColor == "red")
		{
			pinDrop.renderer.material.mainTexture = pinRedTex;
		} else if (currentPinColor == "green")
		{
			pinDrop.renderer.material.mainTexture = pinGreenTex;
		} else if (currentPinColor == "purple")
		{
			pinDrop.renderer.material.mainTexture = pinPurpleTex;
		} else if (currentPinColor == "orange")
		{
			pinDrop.renderer.material.mainTexture = pinOrangeTex;
		} else if (currentPinColor == "teal")
		{
			pinDrop.renderer.material.mainTexture = pinTealTex;
		}
		
		pins.Add (pinDrop);
		pinDrop.GetComponent<clickOnPinObject>().IDthisPin(pins.Count);
		currentPinNum = pins.Count;
		
		if (init.retinaDisplay)
		{
			popupsLeft = (GUITexture)Instantiate(popupLeftGUITextureRetina, new Vector3(0, 0, 0), Quaternion.identity);
			popupsRight = (GUITexture)Instantiate(popupRightGUITextureRetina, new Vector3(0, 0, 0), Quaternion.identity);
			deleteBtns = (GUITexture)Instantiate(deleteBtnGUITextureRetina, new Vector3(0, 0, 0), Quaternion.identity);
			labels = (GUIText)Instantiate(labelTextRetina, new Vector3(0, 0, 0), Quaternion.identity);
		}
		else
		{
			popupsLeft = (GUITexture)Instantiate(popupLeftGUITexture, new Vector3(0, 0, 0), Quaternion.identity);
			popupsRight = (GUITexture)Instantiate(popupRightGUITexture, new Vector3(0, 0, 0), Quaternion.identity);
			deleteBtns = (GUITexture)Instantiate(deleteBtnGUITexture, new Vector3(0, 0, 0), Quaternion.identity);
			labels = (GUIText)Instantiate(labelText, new Vector3(0, 0, 0), Quaternion.identity);
		}
		
		this.popupsLeft.Add (popupsLeft);
		this.popupsRight.Add (popupsRight);
		this.deleteBtns.Add (deleteBtns);
		deleteBtns.GetComponent<clickedOnPopDelete>().IDthisPin(pins.Count);
		
		popupsLeft.enabled = true;
		popupsRight.enabled = true;
		deleteBtns.enabled = true;
		// The new delete button starts transparent, matching pins restored by loading.
		Color color = deleteBtns.color;
		color.a = 0;
		deleteBtns.color = color;
		
		this.labels.Add (labels);
		labels.enabled = true;
		labels.guiText.text = "Label " + pins.Count;
		currentLabel = labels;
		keyboard = iPhoneKeyboard.Open (string.Empty, iPhoneKeyboardType.Default, false, false, false, true);
		
		init.mode = "rotate";
		btnPinSel.SetActiveRecursively (false);
		btnPinSelRetina.SetActiveRecursively (false);
		HidePinChips ();
		
		return pinDrop;
	}
	
	/// <summary>
	/// Cycles the tool mode. pen goes back to rotate and retracts the pen chips. pin or rotate
	/// become pen, showing the pen chips and hiding the pin selection. Any other mode value is left
	/// alone.
	/// </summary>
	public virtual void ClickedOnPen()
	{
		if (init.mode == "pen")
		{
			init.mode = "rotate";
			btnPenSel.SetActiveRecursively (false);
			btnPenSelRetina.SetActiveRecursively (false);
			HidePenChips ();
		}
		else if (init.mode == "pin")
		{
			init.mode = "pen";
			if (init.retinaDisplay)
			{
				btnPenSelRetina.SetActiveRecursively (true);
			} else
			{
				btnPenSel.SetActiveRecursively (true);
				Debug.Log ("Pen Turned On");
			}
			justomic.Log ("Pen Turned On");
			btnPinSel.SetActiveRecursively (false);
			btnPinSelRetina.SetActiveRecursively (false);
			ShowPenChips ();
			HidePinChips ();
		}
		else if (init.mode == "rotate")
		{
			init.mode = "pen";
			if (init.retinaDisplay)
			{
				btnPenSelRetina.SetActiveRecursively (true);
			} else
			{
				btnPenSel.SetActiveRecursively (true);
				Debug.Log ("Pen Turned On");
			}
			justomic.Log ("Pen Turned On");
			btnPinSel.SetActiveRecursively (false);
			btnPinSelRetina.SetActiveRecursively (false);
			ShowPenChips ();
		}
	}
	
	/// <summary>
	/// Place 0 slides all four chips back to the start x, stacking them.
	/// </summary>
	public virtual void HidePenChips()
	{
		SlideChip (penChipRed, penChipRedRetina, 0, "AnimateRedPenPixelInset");
		SlideChip (penChipGreen, penChipGreenRetina, 0, "AnimateGreenPenPixelInset");
		SlideChip (penChipBlue, penChipBlueRetina, 0, "AnimateBluePenPixelInset");
		SlideChip (penChipBlack, penChipBlackRetina, 0, "AnimateBlackPenPixelInset");
	}
	
	/// <summary>
	/// Fans the pen chips out to places 1 to 4, one chip width apart.
	/// </summary>
	public virtual void ShowPenChips()
	{
		SlideChip (penChipRed, penChipRedRetina, 1, "AnimateRedPenPixelInset");
		SlideChip (penChipGreen, penChipGreenRetina, 2, "AnimateGreenPenPixelInset");
		SlideChip (penChipBlue, penChipBlueRetina, 3, "AnimateBluePenPixelInset");
		SlideChip (penChipBlack, penChipBlackRetina, 4, "AnimateBlackPenPixelInset");
	}
	
	/// <summary>
	/// Tweens a chip's x from where it is to startX + place × width over 0.25 s, keeping y. For a
	/// 50-pixel chip at place 2, non-retina gives 38 + 100 = 138. The onupdate method name routes
	/// each value back to the matching Animate method.
	/// </summary>
	public virtual void SlideChip(GUITexture chip, GUITexture chipRetina, int place, string onupdate)
	{
		int startX = 38;
		if (init.retinaDisplay)
		{
			chip = chipRetina;
			startX = 76;
		}
		Hashtable hashtable = new Hashtable();
		hashtable.Add ("from", new Vector2 (chip.pixelInset.x, chip.pixelInset.y));
		hashtable.Add ("to", new Vector2 (startX + place * chip.pixelInset.width, chip.pixelInset.y));
		hashtable.Add ("time", 0.25f);
		hashtable.Add ("onupdate", onupdate);
		iTween.ValueTo(gameObject, hashtable);
	}
	
	/// <summary>
	/// Receives values from the red pen chip's ValueTo tween and applies only the tweened x,
	/// keeping the chip's current y. It picks the retina chip on the same condition SlideChip used.
	/// </summary>
	public virtual void AnimateRedPenPixelInset(Vector2 pixelInset)
	{
		GUITexture penChipTex = penChipRed;
		if (init.retinaDisplay)
			penChipTex = penChipRedRetina;
		penChipTex.pixelInset = new Rect (pixelInset.x, penChipTex.pixelInset.y, penChipTex.pixelInset.height, penChipTex.pixelInset.width);
	}
	
	/// <summary>
	/// Same handling as the red pen chip, for the green pen chip.
	/// </summary>
	public virtual void AnimateGreenPenPixelInset(Vector2 pixelInset)
	{
		GUITexture penChipTex = penChipGreen;
		if (init.retinaDisplay)
			penChipTex = penChipGreenRetina;
		penChipTex.pixelInset = new Rect (pixelInset.x, penChipTex.pixelInset.y, penChipTex.pixelInset.height, penChipTex.pixelInset.width);
	}
	
	/// <summary>
	/// Same handling as the red pen chip, for the blue pen chip.
	/// </summary>
	public virtual void AnimateBluePenPixelInset(Vector2 pixelInset)
	{
		GUITexture penChipTex = penChipBlue;
		if (init.retinaDisplay)
			penChipTex = penChipBlueRetina;
		penChipTex.pixelInset = new Rect (pixelInset.x, penChipTex.pixelInset.y, penChipTex.pixelInset.height, penChipTex.pixelInset.width);
	}
	
	/// <summary>
	/// Same handling as the red pen chip, for the black pen chip.
	/// </summary>
	public virtual void AnimateBlackPenPixelInset(Vector2 pixelInset)
	{
		GUITexture penChipTex = penChipBlack;
		if (init.retinaDisplay)
			penChipTex = penChipBlackRetina;
		penChipTex.pixelInset = new Rect (pixelInset.x, penChipTex.pixelInset.y, penChipTex.pixelInset.height, penChipTex.pixelInset.width);
	}
	
	/// <summary>
	/// Slides the three pin chips back to the start x.
	/// </summary>
	public virtual void HidePinChips()
	{
		SlideChip (pinChipRed, pinChipRedRetina, 0, "AnimateRedPinPixelInset");
		SlideChip (pinChipGreen, pinChipGreenRetina, 0, "AnimateGreenPinPixelInset");
		SlideChip (pinChipPurple, pinChipPurpleRetina, 0, "AnimatePurplePinPixelInset");
	}
	
	/// <summary>
	/// Fans the pin chips out to places 1 to 3.
	/// </summary>
	public virtual void ShowPinChips()
	{
		SlideChip (pinChipRed, pinChipRedRetina, 1, "AnimateRedPinPixelInset");
		SlideChip (pinChipGreen, pinChipGreenRetina, 2, "AnimateGreenPinPixelInset");
		SlideChip (pinChipPurple, pinChipPurpleRetina, 3, "AnimatePurplePinPixelInset");
	}
	
	/// <summary>
	/// Receives values from the red pin chip's tween and applies only x, as the pen chip handlers
	/// do.
	/// </summary>
	public virtual void AnimateRedPinPixelInset(Vector2 pixelInset)
	{
		GUITexture penChipTex = pinChipRed;
		if (init.retinaDisplay)
			penChipTex = pinChipRedRetina;
		penChipTex.pixelInset = new Rect (pixelInset.x, penChipTex.pixelInset.y, penChipTex.pixelInset.height, penChipTex.pixelInset.width);
	}
	
	public virtual void AnimateGreenPinPixelInset(Vector2 pixelInset)
	{
		GUITexture penChipTex = pinChipGreen;
		if (init.retinaDisplay)
			penChipTex = pinChipGreenRetina;
		penChipTex.pixelInset = new Rect (pixelInset.x, penChipTex.pixelInset.y, penChipTex.pixelInset.height, penChipTex.pixelInset.width);
	}
	
	public virtual void AnimatePurplePinPixelInset(Vector2 pixelInset)
	{
		GUITexture penChipTex = pinChipPurple;
		if (init.retinaDisplay)
			penChipTex = pinChipPurpleRetina;
		penChipTex.pixelInset = new Rect (pixelInset.x, penChipTex.pixelInset.y, penChipTex.pixelInset.height, penChipTex.pixelInset.width);
	}
	
	/// <summary>
	/// Cycles the tool mode for pins, mirroring ClickedOnPen. pin returns to rotate, while pen or
	/// rotate switch to pin and show the pin chips.
	/// </summary>
	public virtual void ClickedOnPin()
	{
		if (init.mode == "pin")
		{
			init.mode = "rotate";
			btnPinSel.SetActiveRecursively (false);
			btnPinSelRetina.SetActiveRecursively (false);
			HidePinChips ();
		} else if (init.mode == "pen")
		{
			init.mode = "pin";
			if (init.retinaDisplay)
				btnPinSelRetina.SetActiveRecursively (true);
			else
				btnPinSel.SetActiveRecursively (true);
			btnPenSel.SetActiveRecursively (false);
			btnPenSelRetina.SetActiveRecursively (false);
			ShowPinChips ();
			HidePenChips ();
		} else if (init.mode == "rotate")
		{
			init.mode = "pin";
			if (init.retinaDisplay)
				btnPinSelRetina.SetActiveRecursively (true);
			else
				btnPinSel.SetActiveRecursively (true);
			btnPenSel.SetActiveRecursively (false);
			btnPenSelRetina.SetActiveRecursively (false);
			ShowPinChips ();
		}
	}
	
	/// <summary>
	/// thisType "pen" picks a pen colour from red, green, blue or black. Any other type is treated
	/// as a pin, and thisColor is matched against purple, orange or teal. Each match swaps the
	/// selected-button texture on both GUI sets and moves the dot (non-retina pen x -265, -206,
	/// -146, -86). Unmatched colours change nothing.
	/// </summary>
	public virtual void ClickedOnColorChip(System.Object thisType, System.Object thisColor)
	{
		if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(thisType, "pen"))
		{
			if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(thisColor, "red"))
			{
				btnPenSelGUITex.texture = btnPenSelRedTex;
				btnPenSelGUITexRetina.texture = btnPenSelRedTexRetina;
				Rect pixelInset = penDot.pixelInset;
				pixelInset.x = -265;
				penDot.pixelInset = pixelInset;
				Rect rect1 = penDotRetina.pixelInset;
				rect1.x = -542;
				penDotRetina.pixelInset = rect1;
				currentPenColor = "red";
			}
			else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(thisColor, "green"))
			{
				btnPenSelGUITex.texture = btnPenSelGreenTex;
				btnPenSelGUITexRetina.texture = btnPenSelGreenTexRetina;
				Rect rect3 = penDot.pixelInset;
				rect3.x = -206;
				penDot.pixelInset = rect3;
				Rect rect5 = penDotRetina.pixelInset;
				rect5.x = -423;
				penDotRetina.pixelInset = rect5;
				currentPenColor = "green";
			}
			else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(thisColor, "blue"))
			{
				btnPenSelGUITex.texture = btnPenSelBlueTex;
				btnPenSelGUITexRetina.texture = btnPenSelBlueTexRetina;
				Rect rect7 = penDot.pixelInset;
				rect7.x = -146;
				penDot.pixelInset = rect7;
				Rect rect9 = penDotRetina.pixelInset;
				rect9.x = -304;
				penDotRetina.pixelInset = rect9;
				currentPenColor = "blue";
			}
			else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(thisColor, "black"))
			{
				btnPenSelGUITex.texture = btnPenSelBlackTex;
				btnPenSelGUITexRetina.texture = btnPenSelBlackTexRetina;
				Rect rect11 = penDot.pixelInset;
				rect11.x = -86;
				penDot.pixelInset = rect11;
				Rect rect13 = penDotRetina.pixelInset;
				rect13.x = -184;
				penDotRetina.pixelInset = rect13;
				currentPenColor = "black";
			}
		}
		else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(thisColor, "purple"))
		{
			btnPinSelGUITex.texture = btnPinSelPurpleTex;
			btnPinSelGUITexRetina.texture = btnPinSelPurpleTexRetina;
			Rect rect15 = pinDot.pixelInset;
			rect15.x = -235;
			pinDot.pixelInset = rect15;
			Rect rect17 = pinDotRetina.pixelInset;
			rect17.x = -483;
			pinDotRetina.pixelInset = rect17;
			currentPinColor = "purple";
		}
		else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(thisColor, "orange"))
		{
			btnPinSelGUITex.texture = btnPinSelOrangeTex;
			btnPinSelGUITexRetina.texture = btnPinSelOrangeTexRetina;
			Rect rect19 = pinDot.pixelInset;
			rect19.x = -176;
			pinDot.pixelInset = rect19;
			Rect rect21 = pinDotRetina.pixelInset;
			rect21.x = -364;
			pinDotRetina.pixelInset = rect21;
			
			currentPinColor = "orange";
		}
		else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(thisColor, "teal"))
		{
			btnPinSelGUITex.texture = btnPinSelTealTex;
			btnPinSelGUITexRetina.texture = btnPinSelTealTexRetina;
			Rect rect23 = pinDot.pixelInset;
			rect23.x = -116;
			pinDot.pixelInset = rect23;
			Rect rect25 = pinDotRetina.pixelInset;
			rect25.x = -244;
			pinDotRetina.pixelInset = rect25;
			currentPinColor = "teal";
		}
	}

	/// <summary>
	/// Asks for confirmation only when undoSteps holds more than two entries, meaning at least two
	/// strokes or loaded lines beyond the base entry. With [1, 0], one stroke, the lines are
	/// cleared straight away.
	/// </summary>
	public virtual void ClickedOnClearLinesBtn()
	{
		if (undoSteps.Count > 2)
		{
			if (init.retinaDisplay)
			{
				deletePopRetina.SetActiveRecursively (true);
			}
			else
			{
				deletePop.SetActiveRecursively (true);
			}
		}
		else
		{
			DestroyLines (lines);
		}
	}

	
	/// <summary>
	/// Clears every line without asking, the same action as the direct path of
	/// ClickedOnClearLinesBtn.
	/// </summary>
	public virtual void ClickedOnClearLines()
	{
		DestroyLines (lines);
	}
	
	/// <summary>
	/// Asks for confirmation when the list has more than one entry, null slots of deleted pins
	/// included. Otherwise it clears at once.
	/// </summary>
	public virtual void ClickedOnClearPins()
	{
		if (pins.Count > 1)
		{
			if (init.retinaDisplay)
				deletePopPinsRetina.SetActiveRecursively (true);
			else
				deletePopPins.SetActiveRecursively (true);
		}
		else
			DestroyPins (pins);
	}
	
	public virtual void ClearPins()
	{
		DestroyPins (pins);
	}
	
	/// <summary>
	/// Toggles the built-in labelled pins. Turning them on shows the pin group for the current view
	/// and the feature materials. Turning them off hides all built-in pins and their labels and
	/// restores the base materials. updateDefalutMatArrays runs last in both cases to set the
	/// view's base material.
	/// </summary>
	public virtual void ClickedOnLabelBtn()
	{
		if (labelFlag)
		{
			defaultPinsMaster.SetActiveRecursively (false);
			btnLabelSel.SetActiveRecursively (false);
			btnLabelSelRetina.SetActiveRecursively (false);
			HideLabels (labelsDefault, popupsLeftDefault, popupsRightDefault);
			labelFlag = false;
			featureMatsOff ();
			updateDefalutMatArrays ();
		}
		else
		{
			if (init.retinaDisplay)
				btnLabelSelRetina.SetActiveRecursively (true);
			else
				btnLabelSel.SetActiveRecursively (true);
			labelFlag = true;
			UpdatePins ();
			featureMatsOn ();
			updateDefalutMatArrays ();
		}
	}
	
	/// <summary>
	/// Hides every built-in pin group, then, while labelFlag is set, activates only the group for
	/// the current view pair (1-2 full, 3-4 left, 5-6 right, 7-8 transverse). Their labels start
	/// hidden.
	/// </summary>
	public virtual void UpdatePins()
	{
		defaultPinsMaster.SetActiveRecursively (false);
		if (labelFlag)
		{
			if (currentModelView == 1 || currentModelView == 2)
				pinsComplete.SetActiveRecursively (true);
			else if (currentModelView == 3 || currentModelView == 4)
				pinsLeft.SetActiveRecursively (true);
			else if (currentModelView == 5 || currentModelView == 6)
				pinsRight.SetActiveRecursively (true);
			else if (currentModelView == 7 || currentModelView == 8)
				pinsTrans.SetActiveRecursively (true);
		}
		
		HideLabels (labelsDefault, popupsLeftDefault, popupsRightDefault);
	}
	
	/// <summary>
	/// Closes the save menu if open, then toggles the view popup of the active GUI set. Only the
	/// non-retina branch logs the opening to analytics.
	/// </summary>
	public virtual void ClickedOnViewBtn()
	{
		if (showingSaveMenu)
			ClickedOnSaveMenu ();
	
		if (init.retinaDisplay)
		{
			if (!viewPopupRetina.active)
				viewPopupRetina.SetActiveRecursively (true);
			else
				viewPopupRetina.SetActiveRecursively (false);
		} else
		{
			if (!viewPopup.active)
			{
				viewPopup.SetActiveRecursively (true);
				Debug.Log ("Opened View Menu");
				justomic.Log ("Opened View Menu");
			} else
				viewPopup.SetActiveRecursively (false);
		}
	}
	
	/// <summary>
	/// Closes the save menu if open, then toggles the settings popup. Only the non-retina branch
	/// logs the opening.
	/// </summary>
	public virtual void ClickedOnSettingsBtn()
	{
		if (showingSaveMenu)
			ClickedOnSaveMenu ();
	
		if (init.retinaDisplay) {
		
			if (!settingsPopupRetina.active)
				settingsPopupRetina.SetActiveRecursively(true);
			else
				settingsPopupRetina.SetActiveRecursively(false);
		} else {
			if (!settingsPopup.active)
			{
				settingsPopup.SetActiveRecursively (true);
				Debug.Log ("Opened Setting Menu");
				justomic.Log ("Opened Setting Menu");
			} else
				settingsPopup.SetActiveRecursively (false);
		}
	}
	
	/// <summary>
	/// Closes the save menu if open, then toggles the about popup. Only the non-retina branch logs
	/// the opening.
	/// </summary>
	public virtual void ClickedOnLogoBtn()
	{
		if (showingSaveMenu)
			ClickedOnSaveMenu ();
		
		
		if (init.retinaDisplay) {
			if (!isoPopupRetina.active)
				isoPopupRetina.SetActiveRecursively(true);
			else
				isoPopupRetina.SetActiveRecursively(false);
		} else {
			if (!isoPopup.active)
			{
				isoPopup.SetActiveRecursively (true);
				Debug.Log ("Opened About Bluepeak Media");
				justomic.Log ("Opened About Bluepeak Media");
			} else
				isoPopup.SetActiveRecursively (false);
		}
	}
	
	/// <summary>
	/// Activates all four skull model groups. Start calls it once during setup.
	/// </summary>
	public virtual void ActivateModels()
	{
		skullFull.SetActiveRecursively (true);
		skullLeft.SetActiveRecursively (true);
		skullRight.SetActiveRecursively (true);
		skullTrans.SetActiveRecursively (true);
	}
}
