// The console host: it plays the part of the Unity player for the app's scripts. It builds the scene they
// expect in code, runs Awake and Start, then turns typed commands into touches, keys and button presses.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Builds the scene by hand and keeps its objects by name in scene, so that Fill can hand them to
/// the scripts' public fields; each command then drives frames through FrameLoop.
/// </summary>
public class Host
{
	public masterScript master;
	/// <summary>
	/// Name to object or asset. Add stores only the first object of a name, and Named also stores
	/// what it creates for names that Build did not make.
	/// </summary>
	Dictionary<string, Object> scene = new Dictionary<string, Object>();
	GameObject gui1024;
	GameObject gui2048;

	// Fields whose scene object has another name.
	static readonly Dictionary<string, string> alias = new Dictionary<string, string>
	{
		{ "lineMatRed", "lineRed" }, { "lineMatGreen", "lineGreen" }, { "lineMatBlue", "lineBlue" }, { "lineMatBlack", "lineBlack" },
		{ "pinRedTex", "Pin_Color_Red" }, { "pinGreenTex", "Pin_Color_Green" }, { "pinPurpleTex", "Pin_Color_Purple" },
		{ "pinOrangeTex", "Pin_Color_Orange" }, { "pinTealTex", "Pin_Color_Teal" },
		{ "skullCompUpMesh", "skullMeshFullUpperObj" }, { "skullCompLowMesh", "skullMeshFullLowerObj" },
		{ "skullHemiRightUpMesh", "skullMeshRightUpperObj" }, { "skullHemiRightLowMesh", "skullMeshRightLowerObj" },
		{ "skullHemiLeftUpMesh", "skullMeshLeftUpperObj" }, { "skullHemiLeftLowMesh", "skullMeshLeftLowerObj" },
		{ "skullTransverseMesh", "skullMeshTransUpperObj" }
	};

	/// <summary>
	/// The order matters. Reset empties the lists of any earlier scene, and the screen size and
	/// prefs are set before any script wakes. Build then adds every object and script, and the one
	/// Frame runs all their Awake and Start calls.
	/// </summary>
	public Host(int width, bool fullScreen, string prefs)
	{
		FrameLoop.Reset();
		Screen.width = width;
		// A 4:3 screen: width 1024 gives height 768, and width 2048 gives 1536.
		Screen.height = width * 3 / 4;
		Screen.fullScreen = fullScreen;
		PlayerPrefs.Load(prefs);
		iPhoneKeyboard.current = null;
		Build();
		FrameLoop.Frame();
	}

	void Build()
	{
		// init and masterScript go on the tagged camera object; clickedOnPopDelete later looks
		// masterScript up through the main camera.
		GameObject camera = Add("Main Camera", null, new Vector3(0, 0, -10));
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<init>();
		master = camera.AddComponent<masterScript>();
		gui1024 = Add("GUI1024", null, Vector3.zero);
		gui2048 = Add("GUI2048", null, Vector3.zero);

		// The skull, about 4 units across: four models with their meshes, and the boxes of its parts.
		GameObject full = Add("skullFull", null, Vector3.zero);
		GameObject upper = Add("skullUpperComplete", full, Vector3.zero);
		GameObject left = Add("skullLeft", null, Vector3.zero);
		GameObject right = Add("skullRight", null, Vector3.zero);
		GameObject trans = Add("skullTrans", null, Vector3.zero);
		foreach (string part in new[] { "Upper", "Lower", "Teeth" })
		{
			// The full model's upper mesh hangs under skullUpperComplete, and its lower and teeth
			// meshes hang straight under skullFull; every mesh object gets a Default and a
			// Features material.
			MeshObject("skullMeshFull" + part + "Obj", part == "Upper" ? upper : full);
			MeshObject("skullMeshLeft" + part + "Obj", left);
			MeshObject("skullMeshRight" + part + "Obj", right);
			MeshObject("skullMeshTrans" + part + "Obj", trans);
		}
		// Each collider object sits at the origin and is placed by its center. collider_upperLeft,
		// for example, spans x -2 to 0, y -0.5 to 1.5 and z -2 to 2.
		Box("collider_upperLeft", new Vector3(-1, 0.5f, 0), new Vector3(2, 2, 4));
		Box("collider_upperRight", new Vector3(1, 0.5f, 0), new Vector3(2, 2, 4));
		Box("collider_upperTrans", new Vector3(0, 0, 0), new Vector3(4, 1, 4));
		Box("collider_lowerLeft", new Vector3(-1, -1.25f, 0), new Vector3(2, 1.5f, 4));
		Box("collider_lowerRight", new Vector3(1, -1.25f, 0), new Vector3(2, 1.5f, 4));
		Box("collider_teethLeft", new Vector3(-0.5f, -0.6f, -2.1f), new Vector3(1, 0.3f, 0.2f));
		Box("collider_teethRight", new Vector3(0.5f, -0.6f, -2.1f), new Vector3(1, 0.3f, 0.2f));
		Add("sphere", Add("sphereTarget", null, Vector3.zero), new Vector3(0, 0, 0.05f));

		// The pin template, and the anatomy pins of each view (the occipital bone behind the skull).
		Pin("pin", null, Vector3.zero).AddComponent<Renderer>().materials = new[] { new Material { name = "pinMaterial" } };
		// Pin groups nest as defaultPinObj, then defaultPinsMaster, then one group per view. The
		// anatomy pins at z -2.15 stand just in front of the boxes' front faces at z -2.
		GameObject pinsMaster = Add("defaultPinsMaster", Add("defaultPinObj", null, Vector3.zero), Vector3.zero);
		GameObject pinsComplete = Add("pinsComplete", pinsMaster, Vector3.zero);
		Anatomy("Nasal bone", pinsComplete, new Vector3(0.3f, 0.2f, -2.15f));
		Anatomy("Occipital bone", pinsComplete, new Vector3(0.5f, 0.5f, 2.8f));
		Anatomy("Parietal bone", Add("pinsLeft", pinsMaster, Vector3.zero), new Vector3(-1, 1, -2.15f));
		Anatomy("Temporal bone", Add("pinsRight", pinsMaster, Vector3.zero), new Vector3(1, 0.3f, -2.15f));
		Anatomy("Maxilla", Add("pinsTrans", pinsMaster, Vector3.zero), new Vector3(0.5f, -0.3f, -2.15f));

		// The view menus and the settings menus, for each screen.
		List<selectView> views = new List<selectView>();
		// The 1024 menu is built first, so views 0 to 7 are its buttons View 1 to View 8, and
		// views 8 to 15 are the retina ones.
		foreach (GameObject menu in new[] { Add("viewPopup", gui1024, Vector3.zero), Add("viewPopupRetina", gui2048, Vector3.zero) })
		{
			for (int n = 1; n <= 8; n++)
			{
				GameObject button = Add("View " + n, menu, Vector3.zero);
				button.AddComponent<GUITexture>();
				selectView view = button.AddComponent<selectView>();
				view.viewNum = n;
				views.Add(view);
			}
		}
		// Add keeps only the first object of a name, so the retina buttons are not in scene under
		// their own names; these two keys give masterScript the first button of each menu.
		scene["viewsInstanceObj"] = views[0].gameObject;
		scene["viewsInstanceObjRetina"] = views[8].gameObject;
		foreach (GameObject menu in new[] { Add("settingsPopup", gui1024, Vector3.zero), Add("settingsPopupRetina", gui2048, Vector3.zero) })
		{
			foreach (string shade in new[] { "Dark", "Light" })
			{
				GameObject button = Add(shade, menu, Vector3.zero);
				button.AddComponent<GUITexture>();
				button.AddComponent<selectBackground>().isDark = shade == "Dark";
			}
		}

		// Fill runs only after all the objects above exist, because a field whose name Build did
		// not make gets a new empty object or asset from Named instead.
		Fill(master);
		foreach (selectView view in views)
		{
			Fill(view);
			// Fill gives every button the 1024 menu kept under viewPopup, so each button's
			// viewPopup is set again to the menu it belongs to.
			view.viewPopup = view.transform.parent.gameObject;
		}
		// The delete buttons are the objects Fill made for these fields, so their scripts can only
		// be added after Fill.
		master.deleteBtnGUITexture.gameObject.AddComponent<clickedOnPopDelete>();
		master.deleteBtnGUITextureRetina.gameObject.AddComponent<clickedOnPopDelete>();
		foreach (GameObject button in new[] { master.btnUndo, master.btnClear, master.btnClearPins, master.btnUndoRetina, master.btnClearRetina, master.btnClearPinsRetina })
		{
			button.AddComponent<GUITexture>();
			button.AddComponent<ButtonRollover>();
		}
		foreach (GUITexture chip in new[] { master.penChipRed, master.penChipGreen, master.penChipBlue, master.penChipBlack, master.pinChipRed, master.pinChipGreen, master.pinChipPurple })
			chip.pixelInset = new Rect(0, 700, 40, 40);
		foreach (GUITexture chip in new[] { master.penChipRedRetina, master.penChipGreenRetina, master.penChipBlueRetina, master.penChipBlackRetina, master.pinChipRedRetina, master.pinChipGreenRetina, master.pinChipPurpleRetina })
			chip.pixelInset = new Rect(0, 1400, 80, 80);
	}

	GameObject Add(string name, GameObject parent, Vector3 position)
	{
		// The parent is set before the position, so position is a world position, which the stub
		// stores relative to the parent.
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		go.transform.position = position;
		// The first object of a name wins; later ones of that name are reachable only through
		// their parents or variables.
		if (!scene.ContainsKey(name))
			scene[name] = go;
		return go;
	}

	void MeshObject(string name, GameObject parent)
	{
		Add(name, parent, Vector3.zero).AddComponent<Renderer>().materials = new[] { new Material { name = name + "Default" }, new Material { name = name + "Features" } };
	}

	void Box(string name, Vector3 center, Vector3 size)
	{
		BoxCollider box = Add(name, null, Vector3.zero).AddComponent<BoxCollider>();
		box.center = center;
		box.size = size;
	}

	// A pin: its collider, its number and its head, turned to face the camera.
	GameObject Pin(string name, GameObject parent, Vector3 position)
	{
		GameObject pin = Add(name, parent, position);
		pin.AddComponent<BoxCollider>().size = new Vector3(0.3f, 0.5f, 0.3f);
		pin.AddComponent<clickOnPinObject>();
		// The head is placed 0.5 above the pin. When Anatomy then turns the pin, the head turns
		// with it and ends 0.5 toward the camera, so Nasal bone at z -2.15 has its head at z
		// -2.65.
		Add("head", pin, position + Vector3.up * 0.5f);
		return pin;
	}

	void Anatomy(string name, GameObject parent, Vector3 position)
	{
		GameObject pin = Pin(name, parent, position);
		// init gives a pin tagged PinDefault the type defaultFull, and any other pin customFull.
		pin.tag = "PinDefault";
		pin.transform.rotation = Quaternion.FromToRotation(Vector3.up, -Vector3.forward);
	}

	// Every reference field of a script gets the scene object of the same name.
	void Fill(Component script)
	{
		// DeclaredOnly keeps to the script's own fields, so inherited public fields such as
		// Component.gameObject are not replaced by scene objects.
		foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
		{
			if (!typeof(Object).IsAssignableFrom(field.FieldType))
				continue;
			string name;
			if (!alias.TryGetValue(field.Name, out name))
				name = field.Name;
			field.SetValue(script, Named(name, field.FieldType));
		}
	}

	/// <summary>
	/// A name not yet in scene becomes an asset of the field's type or, for other fields, a new
	/// object. For a component field, that object's existing component is reused, else one is
	/// added. For example, the GUITexture field deleteBtnGUITextureRetina gets a new object of that
	/// name under gui2048, with a GUITexture added.
	/// </summary>
	Object Named(string name, Type type)
	{
		Object found;
		if (!scene.TryGetValue(name, out found))
		{
			if (type == typeof(Material))
				found = new Material { name = name };
			else if (typeof(Texture).IsAssignableFrom(type))
				found = new Texture2D { name = name };
			else if (type == typeof(Mesh))
				found = new Mesh { name = name };
			else if (type == typeof(Font))
				found = new Font { name = name };
			else
				found = Add(name, name.EndsWith("Retina") ? gui2048 : gui1024, Vector3.zero);
			scene[name] = found;
		}
		if (!typeof(Component).IsAssignableFrom(type))
			return found;
		GameObject go = (GameObject)found;
		return go.GetComponent(type) ?? go.AddComponent(type);
	}

	/// <summary>
	/// One frame per call; FrameLoop compares held with the last frame to raise a press or a
	/// release.
	/// </summary>
	void Mouse(float x, float y, bool held)
	{
		Input.mousePosition = new Vector3(x, y, 0);
		Input.mouseHeld = held;
		FrameLoop.Frame();
	}

	// Runs one command in frames; false once the app has quit.
	public bool Run(string line)
	{
		string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return true;
		// The text after the command word, with its inner spaces kept: 'tap View 3' gives 'View
		// 3'.
		string rest = line.Trim().Substring(words[0].Length).Trim();
		// Words that are not numbers become NaN, which click, drag and wait reject where they need
		// a number.
		float[] n = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : float.NaN).ToArray();
		iPhoneKeyboard keyboard = iPhoneKeyboard.current;
		switch (words[0])
		{
			case "click":
			case "drag":
				int count = words[0] == "click" ? 2 : 4;
				if (n.Length < count || n.Take(count).Any(float.IsNaN))
				{
					Console.WriteLine(words[0] + " takes " + count + " numbers");
					break;
				}
				// The frame count is truncated and must be at least 1, else it is 10. 'drag 0 0
				// 100 0 4' presses at 0, moves through 25, 50, 75 and 100, then releases at 100:
				// six frames, where a click takes two.
				int frames = words[0] == "drag" && n.Length > 4 && n[4] >= 1 ? (int)n[4] : 10;
				Mouse(n[0], n[1], true);
				if (words[0] == "drag")
				{
					for (int i = 1; i <= frames; i++)
						Mouse(n[0] + (n[2] - n[0]) * i / frames, n[1] + (n[3] - n[1]) * i / frames, true);
					Mouse(n[2], n[3], false);
				}
				else
					Mouse(n[0], n[1], false);
				break;
			case "tap":
				// tap finds an active object by name and sends it the mouse messages directly,
				// with no hit test and a frame after each.
				GameObject touched = GameObject.Find(rest);
				if (touched == null)
				{
					Console.WriteLine("no active object named '" + rest + "'");
					break;
				}
				touched.SendMessage("OnMouseDown");
				FrameLoop.Frame();
				touched.SendMessage("OnMouseUp");
				FrameLoop.Frame();
				break;
			case "send":
				Send(words.Skip(1).ToArray());
				break;
			case "type":
			case "done":
				// Only a script can open the keyboard, through iPhoneKeyboard.Open; the Host
				// constructor clears any earlier one.
				if (keyboard == null || !keyboard.active)
				{
					Console.WriteLine("the keyboard is not open");
					break;
				}
				if (words[0] == "type")
					keyboard.text = rest;
				else
				{
					keyboard.done = true;
					keyboard.active = false;
				}
				FrameLoop.Frame();
				break;
			case "ctrlz":
				// Both keys are held for one frame, so GetKeyDown is true in that frame only; they
				// are released in the next.
				Input.keysHeld.Add(KeyCode.LeftControl);
				Input.keysHeld.Add(KeyCode.Z);
				FrameLoop.Frame();
				Input.keysHeld.Clear();
				FrameLoop.Frame();
				break;
			case "wait":
				if (n.Length < 1 || float.IsNaN(n[0]))
				{
					Console.WriteLine("wait takes a number of seconds");
					break;
				}
				// Sixty frames a second, as Time.deltaTime is 1/60: 'wait 0.5' runs 30 frames, and
				// 'wait 0.01' rounds to 1.
				for (int i = 0; i < Math.Round(n[0] * 60); i++)
					FrameLoop.Frame();
				break;
			case "pause":
			case "resume":
				FrameLoop.Broadcast("OnApplicationPause", words[0] == "pause");
				FrameLoop.Frame();
				break;
			case "quit":
				// No frame follows; false tells Main to stop reading.
				FrameLoop.Broadcast("OnApplicationQuit");
				return false;
			case "state":
				State();
				break;
			default:
				Console.WriteLine("unknown command '" + words[0] + "'");
				break;
		}
		return true;
	}

	// A toolbar or menu button: calls masterScript.METHOD with the arguments.
	void Send(string[] words)
	{
		// Picks the first public method of masterScript with that name and as many parameters as
		// there are words after it; overloads are told apart only by count.
		MethodInfo method = words.Length == 0 ? null : typeof(masterScript).GetMethods().FirstOrDefault(m => m.Name == words[0] && m.GetParameters().Length == words.Length - 1);
		if (method == null)
		{
			Console.WriteLine("masterScript has no method '" + words.FirstOrDefault() + "' taking " + Math.Max(words.Length - 1, 0) + " argument(s)");
			return;
		}
		object[] args = new object[words.Length - 1];
		try
		{
			for (int i = 0; i < args.Length; i++)
			{
				Type type = method.GetParameters()[i].ParameterType;
				// Words are converted with the invariant culture, so '1.5' becomes the float 1.5;
				// an object parameter gets the word as a string.
				args[i] = Convert.ChangeType(words[i + 1], type == typeof(object) ? typeof(string) : type, CultureInfo.InvariantCulture);
			}
		}
		catch (Exception e) when (e is FormatException || e is OverflowException)
		{
			Console.WriteLine("bad argument for " + words[0] + ": " + string.Join(" ", words.Skip(1)));
			return;
		}
		try
		{
			method.Invoke(master, args);
		}
		catch (TargetInvocationException e)
		{
			// An exception thrown by the method is printed by type and message, and the frame
			// below still runs.
			Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
		}
		FrameLoop.Frame();
	}

	void State()
	{
		bool retina = init.retinaDisplay;
		Console.WriteLine("mode: " + init.mode + "; view: " + masterScript.currentModelView + "; pen: " + master.currentPenColor + "; pin: " + master.currentPinColor);
		GUITexture[] penChips = retina ? new[] { master.penChipRedRetina, master.penChipGreenRetina, master.penChipBlueRetina, master.penChipBlackRetina } : new[] { master.penChipRed, master.penChipGreen, master.penChipBlue, master.penChipBlack };
		GUITexture[] pinChips = retina ? new[] { master.pinChipRedRetina, master.pinChipGreenRetina, master.pinChipPurpleRetina } : new[] { master.pinChipRed, master.pinChipGreen, master.pinChipPurple };
		Console.WriteLine("pen chips x: " + string.Join(" ", penChips.Select(c => c.pixelInset.x.ToString("F0"))) + "; pin chips x: " + string.Join(" ", pinChips.Select(c => c.pixelInset.x.ToString("F0"))));
		Console.WriteLine("background: " + master.backMaterial.mainTexture.name);
		Console.WriteLine("lines: " + master.lines.Count + " (" + string.Join(" ", master.lines.Select(l => l.material.name)) + ")");
		for (int i = 0; i < master.pins.Count; i++)
		{
			// A destroyed pin still in the list compares equal to null through
			// UnityEngine.Object's ==, so it is reported as deleted and keeps its number.
			if (master.pins[i] == null)
			{
				Console.WriteLine("pin " + (i + 1) + ": deleted");
				continue;
			}
			Vector3 p = Camera.main.WorldToScreenPoint(master.pins[i].transform.position);
			// deleteBtns, labels and popupsLeft are read at the pin's index, so they are expected
			// to be at least as long as pins.
			GUITexture delete = master.deleteBtns[i];
			Rect r = delete.pixelInset;
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "pin {0}: at ({1:F0}, {2:F0}) \"{3}\", popup {4}, delete button ({5:F0}, {6:F0}, {7:F0}, {8:F0}) {9} alpha {10:F2}",
				i + 1, p.x, p.y, master.labels[i].text, master.popupsLeft[i].enabled ? "shown" : "hidden", r.x, r.y, r.width, r.height, delete.enabled ? "shown" : "hidden", delete.color.a));
		}
		Console.WriteLine("anatomy labels: " + (master.labelFlag ? "on" : "off") + "; shown: " + string.Join(", ", master.labelsDefault.Where(l => l.enabled).Select(l => l.text)));
		GameObject[] popups = { master.viewPopup, master.settingsPopup, master.isoPopup, master.deletePop, master.deletePopPins, master.viewPopupRetina, master.settingsPopupRetina, master.isoPopupRetina, master.deletePopRetina, master.deletePopPinsRetina };
		Console.WriteLine("open menus: " + string.Join(" ", popups.Where(p => p.active).Select(p => p.name)));
		Console.WriteLine("slots: " + string.Join(" | ", new[] { master.slotText1, master.slotText2, master.slotText3, master.slotText4 }.Select(t => t.text)) + "; save menu: " + (master.showingSaveMenu ? "shown" : "hidden"));
	}

	public static void Main(string[] args)
	{
		int width = 1024;
		bool fullScreen = false;
		string prefs = "PlayerPrefs.txt";
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--width" && i + 1 < args.Length)
				width = args[++i] == "2048" ? 2048 : 1024;
			else if (args[i] == "--fullscreen")
				fullScreen = true;
			else if (args[i] == "--prefs" && i + 1 < args.Length)
				prefs = args[++i];
		}
		Host host = new Host(width, fullScreen, prefs);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (!host.Run(line))
				return;
		}
		// At end of input a quit is run, so OnApplicationQuit is broadcast either way.
		host.Run("quit");
	}
}
