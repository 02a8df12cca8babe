using System;
using System.Collections.Generic;
using System.IO;
using Syrolin;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The level editor scene as the scene file holds it: drawing, placing, selecting and editing
/// elements, undo and redo, clearing, saving as XML, user levels and test play.
/// </summary>
public class LevelEditorTests : GameTest
{
	const int NodeLayer = 8, HandleLayer = 9;

	readonly Transform scene;
	readonly Camera cam;
	readonly Transform pieces;
	readonly LevelEditorManager manager;
	readonly LevelEditorUndoManager undo;
	readonly LevelEditorSelectionManager selection;
	readonly LevelEditorDrawingManager drawing;
	readonly LevelEditorInteractablesManager placing;
	readonly LevelEditorGrid grid;
	readonly Toggle drawTool;
	readonly GameObject barPrefab, liftPrefab;

	public LevelEditorTests ()
	{
		scene = Prefab("Editor Scene").transform;
		cam = Obj("Main Camera", scene).AddComponent<Camera>();
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 0, -10);
		Obj("Event System", scene).AddComponent<EventSystem>();
		Obj("Draw Area", scene).AddComponent<DrawPlatformCanvasButton>().readyToDraw = true;
		pieces = Obj("Pieces", scene).transform;

		GameObject gridObject = Obj("Grid", scene);
		grid = Add<LevelEditorGrid>(gridObject, "showGridToggle", Setting(), "snapToGripToggle", Setting(), "grid", Obj("Quad", gridObject.transform).transform,
			"gridMaterial", new Material(Shader.Find("Unlit")), "screenDimentionDisplay", Obj("Camera Box", scene).AddComponent<ScreenDimentionDisplay>(), "blockSize", 0.5f, "snapToGridEnabled", true);

		GameObject editor = Obj("Level Editor", scene);
		drawTool = Obj("Draw Tool", scene).AddComponent<Toggle>();
		manager = Add<LevelEditorManager>(editor, "selectToolButton", Obj("Select Tool", scene).AddComponent<Toggle>(), "drawToolButton", drawTool,
			"elementsToolButton", Obj("Elements Tool", scene).AddComponent<Toggle>(), "approvedLevelIndicator", Obj("Approved", scene).AddComponent<Image>(), "levelEditorGrid", grid);
		undo = editor.AddComponent<LevelEditorUndoManager>();
		selection = Add<LevelEditorSelectionManager>(editor, "selectableLayerMask", (LayerMask)(1 << NodeLayer));

		barPrefab = Prefab("Static Bar");
		barPrefab.AddComponent<LineRenderer>();
		Add<Bar>(barPrefab, "endPoint", Obj("End Point", barPrefab.transform).transform, "wireWidth", 0.2f);
		drawing = Add<LevelEditorDrawingManager>(editor, "piecesContainer", pieces, "BarPrefab", barPrefab, "SelectablePrefab", Node(false));
		liftPrefab = Lift();
		placing = Add<LevelEditorInteractablesManager>(editor, "piecesContainer", pieces, "SelectablePrefab", Node(true));
		scene.gameObject.SetActive(true);
		HostLoop.Frame();
	}

	[Fact]
	public void EachModeTurnsEveryModeOffThenItselfOn ()
	{
		List<string> events = new List<string>();
		manager.OnCameraModeStateChange += s => events.Add("camera " + s);
		manager.OnPlatformModeStateChange += s => events.Add("platform " + s);
		manager.OnSelectModeStateChange += s => events.Add("select " + s);
		manager.OnElementsModeStateChange += s => events.Add("elements " + s);

		manager.SelectPlatformMode();
		Assert.Equal(new[] { "camera False", "platform False", "select False", "elements False", "platform True" }, events);
		Assert.True(drawTool.isOn);

		manager.SaveTemporaryEditMode();
		manager.SelectCameraPan();
		manager.SelectElementsMode();
		manager.SelectSelectionMode();
		Assert.Equal(new[] { "camera True", "elements True", "select True" }, events.FindAll(e => e.EndsWith("True")).GetRange(1, 3));
		manager.RestoreTemporarySavedEditMode();
		Assert.Equal(EditMode.DrawPlatform, manager.CurrentEditMode);
		Assert.Equal("platform True", events[events.Count - 1]);
	}

	[Fact]
	public void DrawingAPlatformMakesASnappedBarWithTwoHandlesAndOneUndo ()
	{
		Bar bar = Draw(1.1f, 2.2f, 3.4f, 2.1f);

		Near(new Vector3(1, 2, 0), bar.transform.position);
		Near(new Vector3(3.5f, 2, 0), bar.EndPoint.position);
		SelectableNode start = Nodes()[0], end = Nodes()[1];
		Assert.Same(bar.transform, start.Target);
		Assert.Same(bar.EndPoint, end.Target);
		Near(bar.EndPoint.position, end.transform.position);
		Assert.Equal(new[] { end.transform, bar.transform }, start.RelatedTransforms);
		Assert.False(start.Customizable);
		Assert.True(manager.UnsavedChanged);

		// Dragging the start handle moves the bar's pivot and leaves its end where it is.
		manager.SelectSelectionMode();
		Press(1, 2);
		DragTo(0, 1);
		Release();
		Near(new Vector3(0, 1, 0), bar.transform.position);
		Near(new Vector3(0, 1, 0), start.transform.position);
		Near(new Vector3(3.5f, 2, 0), bar.EndPoint.position);

		undo.Undo();
		Assert.False(bar.gameObject.activeSelf || start.gameObject.activeSelf || end.gameObject.activeSelf);
	}

	[Fact]
	public void ASecondFingerCancelsTheDragWithoutABarOrAnUndo ()
	{
		manager.SelectPlatformMode();
		Press(0, 0);
		Input.SetTouches(new Touch { position = Vector2.zero }, new Touch { position = Vector2.one });
		DragTo(2, 0);
		Input.SetTouches();
		Release();

		Assert.Empty(pieces.GetComponentsInChildren<Bar>());
		Assert.Empty(Nodes());
		Assert.False(manager.UnsavedChanged);
		Bar bar = Draw(0, 1, 2, 1);
		Assert.True(bar.gameObject.activeSelf);
	}

	[Fact]
	public void PlacingAnElementFollowsThePointerThenGetsAHandleAnUndoAndTheSelection ()
	{
		List<SelectableNode> selected = new List<SelectableNode>();
		selection.OnNewNodeSelected += selected.Add;
		SelectableNode node = Place(3, -1);

		GameObject lift = node.Target.gameObject;
		Near(new Vector3(3, -1, 0), lift.transform.position);
		Assert.Same(pieces, lift.transform.parent);
		Assert.Same(lift.GetComponent<EditableElement>(), node.Element);
		Assert.Equal(EditMode.Selecting, manager.CurrentEditMode);
		Assert.Same(node, selection.SelectedNode);
		Assert.Equal(new[] { node }, selected);
		Assert.True(node.Selected);

		undo.Undo();
		Assert.False(lift.activeSelf || node.gameObject.activeSelf);
		Assert.Null(selection.SelectedNode);
		Assert.Null(selected[selected.Count - 1]);
	}

	[Fact]
	public void SelectingAHandleShowsItAndTheSetterPanelsSnapClampAndUndoEachChange ()
	{
		Text x, rotation;
		Dictionary<string, AbstractSetterPanel> panels = InfoPanel(out x, out rotation);
		Place(-3, -1).Element.Curve = Curve(1);
		SelectableNode node = Place(3, -1);
		manager.SelectSelectionMode();
		Assert.Null(selection.SelectedNode);
		// Selecting an element of another curve, then this one, sets the toggles and adds no undo entry.
		Press(-3, -1);
		Release();
		Press(3, -1);
		Release();
		Assert.Same(node, selection.SelectedNode);
		Assert.Equal("x: 3", x.text);
		Assert.EndsWith("0°", rotation.text);

		EditableElement e = node.Element;
		var edits = new (string panel, float input, Func<float> read, float expected)[]
		{
			("Speed", 4.8f, () => e.Speed, 5f), ("Distance", 2.3f, () => e.Distance, 2.5f), ("Size", 0.33f, () => e.Size, 0.3f),
			("Snapback", 0.2f, () => e.SnapbackMultiplier, 0.1f), ("PressedTime", 1.26f, () => e.PressedTime, 1.5f),
			("ReleasedTime", 1.74f, () => e.ReleasedTime, 1.5f), ("TimeOffset", 0.9f, () => e.TimeOffset, 1f),
			("ButtonChannel", 3.4f, () => e.ButtonChannel, 3f), ("EndRotation", 37f, () => e.EndRotation, 30f),
		};
		float[] before = Array.ConvertAll(edits, d => d.read());
		foreach ( var edit in edits )
		{
			AbstractSliderSetterPanel panel = (AbstractSliderSetterPanel)panels[edit.panel];
			// A drag moves the slider through several values; the first after a grab is swallowed.
			Get<Slider>(panel, "slider").value = edit.input + 0.01f;
			Get<Slider>(panel, "slider").value = edit.input;
			panel.FinishedDragging();
			Assert.Equal(edit.expected, edit.read(), 3);
		}
		Assert.Equal("30", Get<InputField>(panels["EndRotation"], "input").text);
		((AbstractSliderSetterPanel)panels["Speed"]).SetValue("2.2");
		((AbstractSliderSetterPanel)panels["Speed"]).SetValue("two");
		Assert.Equal(2f, e.Speed);

		Toggle[] curveButtons = Get<Toggle[]>(panels["MovementType"], "buttons");
		Assert.True(curveButtons[0].isOn);
		curveButtons[1].isOn = true;
		Assert.Equal(1f, e.Curve.keys[0].inTangent);

		undo.Undo();
		Assert.Equal(0f, e.Curve.keys[0].inTangent);
		Assert.Equal(30f, e.EndRotation, 3);
		undo.Undo();
		Assert.Equal(5f, e.Speed);
		for ( int i = edits.Length - 1; i >= 0; i-- )
		{
			undo.Undo();
			Assert.Equal(before[i], edits[i].read(), 3);
		}
		undo.Undo();
		Assert.False(node.Target.gameObject.activeSelf);
	}

	[Fact]
	public void TheRotationHandleTurnsInSnappedStepsAndTheLengthHandleMovesAlongItsAxis ()
	{
		SelectableNode node = Place(3, -1);
		Transform lift = node.Target;

		Press(3, 0.5f);
		DragTo(4, -0.1f);
		Release();
		Assert.Equal(135f, lift.eulerAngles.z, 3);
		undo.Undo();
		Assert.Equal(0f, lift.eulerAngles.z, 3);
		undo.Redo();
		Assert.Equal(135f, lift.eulerAngles.z, 3);

		Transform length = node.GetComponentInChildren<LengthNode>().transform;
		Press(1.7f, -1);
		DragTo(2.5f, 0.2f);
		Release();
		Near(new Vector3(-1.3f, 1.2f, 0), length.localPosition);
		Assert.Equal(1.2f, node.Element.Distance, 3);
	}

	[Fact]
	public void UndoAndRedoTakeBackAndBringBackEveryAction ()
	{
		undo.Undo();
		undo.Redo();
		Assert.False(manager.UnsavedChanged);

		Bar bar = Draw(0, 2, 2, 2);
		SelectableNode node = Place(3, -1);
		Transform lift = node.Target;
		Press(3, 0.5f);
		Release();
		Assert.Equal(180f, lift.eulerAngles.z, 3);

		undo.Undo();
		Assert.Equal(0f, lift.eulerAngles.z, 3);
		undo.Undo();
		Assert.False(lift.gameObject.activeSelf);
		undo.Undo();
		Assert.False(bar.gameObject.activeSelf);
		undo.Undo();

		undo.Redo();
		Assert.True(bar.gameObject.activeSelf && Nodes()[0].gameObject.activeSelf);
		Near(new Vector3(2, 2, 0), bar.EndPoint.position);
		undo.Redo();
		Assert.True(lift.gameObject.activeSelf && node.gameObject.activeSelf);
		undo.Redo();
		Assert.Equal(180f, lift.eulerAngles.z, 3);
		undo.Redo();
		Assert.Equal(180f, lift.eulerAngles.z, 3);
	}

	[Fact]
	public void ClearingTheLevelAsksFirstAndCanBeUndone ()
	{
		WarningPrompt prompt = Prompt();
		Bar bar = Draw(0, 2, 2, 2);
		SelectableNode node = Place(3, -1);

		drawing.TryToClearLevel();
		Assert.True(prompt.PromptIsVisible);
		prompt.Cancel();
		Assert.True(bar.gameObject.activeSelf && node.Target.gameObject.activeSelf);

		drawing.TryToClearLevel();
		prompt.Confirm();
		foreach ( Transform piece in pieces )
		{
			Assert.False(piece.gameObject.activeSelf);
		}
		HostLoop.Frame();
		Assert.Null(selection.SelectedNode);

		undo.Undo();
		foreach ( Transform piece in pieces )
		{
			Assert.True(piece.gameObject.activeSelf);
		}
		undo.Redo();
		Assert.False(bar.gameObject.activeSelf);
	}

	[Fact]
	public void TheLevelIsSavedAsXmlAndLoadsBackWithTheSamePiecesAndSettings ()
	{
		Application.dataPath = CopyAssets();
		Bar bar = Draw(-1, 1, 2, 1.5f);
		EditableElement lift = Place(3, -1).Element;
		lift.Speed = 2.5f;
		lift.Distance = 2f;
		lift.SetRotation(90);

		LevelXml level = new LevelXml { world = 1, level = 9, Pieces = new List<SaveablePiece>() };
		foreach ( AbstractSaveablePiece piece in pieces.GetComponentsInChildren<AbstractSaveablePiece>() )
		{
			level.Pieces.Add(piece.GetXmlPiece());
		}
		XmlUtility.SaveXml(level);

		Obj("Game", scene).AddComponent<Game>();
		GameObject holder = Prefab("Loaded");
		List<SavingUtility.PiecePrefab> prefabs = new List<SavingUtility.PiecePrefab>
		{
			new SavingUtility.PiecePrefab { pieceType = PieceType.StaticBar, prefab = barPrefab },
			new SavingUtility.PiecePrefab { pieceType = PieceType.Lift, prefab = liftPrefab },
		};
		SavingUtility loader = Add<SavingUtility>(holder, "loadCurrentLevelOnStart", false, "piecePrefabs", prefabs);
		holder.SetActive(true);
		loader.SetTargetLevel(1, 9);
		loader.LoadLevelStaggered();
		HostLoop.Run(5);

		Bar loadedBar = holder.GetComponentInChildren<Bar>();
		Near(bar.transform.position, loadedBar.transform.position);
		Near(bar.EndPoint.position, loadedBar.EndPoint.position);
		EditableElement loadedLift = holder.GetComponentInChildren<EditableElement>();
		Near(lift.transform.position, loadedLift.transform.position);
		Assert.Equal(2.5f, loadedLift.Speed);
		Assert.Equal(2f, loadedLift.Distance, 3);
		Assert.Equal(90f, loadedLift.transform.eulerAngles.z, 3);
	}

	[Fact]
	public void UserWorldsAndLevelsAreFoldersAndFilesUnderUserLevels ()
	{
		Draw(0, 1, 2, 1);
		string root = Path.Combine(XmlUtility.userDataPath, "UserLevels");
		Obj("User Level Loader", scene).AddComponent<UserLevelLoader>();
		GameObject view = Obj("User Levels", scene);
		Transform content = Obj("Content", view.transform).transform;
		GameObject entry = Prefab("World Entry");
		entry.AddComponent<Button>();
		Label("Label", entry.transform);
		UserLevelScrollView scrollView = Add<UserLevelScrollView>(view, "content", content, "worldButtonPrefab", entry);
		NewUserWorldButton newWorld = Obj("New World", view.transform).AddComponent<NewUserWorldButton>();
		NewUserLevelButton newLevel = Obj("New Level", view.transform).AddComponent<NewUserLevelButton>();
		HostLoop.Frame();

		newWorld.CreateUserWorld("Moon");
		Assert.True(Directory.Exists(Path.Combine(root, "Moon")));
		Assert.Equal("Moon", GameObjectSingleton<UserLevelLoader>.Instance.UserWorlds[0].name);
		Assert.Equal("Moon", content.GetComponentInChildren<Text>().text);
		Assert.Equal("Moon", scrollView.SelectedUserWorld.name);

		XmlAsRawText raw = Add<XmlAsRawText>(Obj("Raw", scene), "inputField", Obj("Field", scene).AddComponent<InputField>());
		newLevel.CreateUserLevel("First");
		LevelXml saved = XmlUtility.LoadXml(Path.Combine(root, "Moon", "First.xml"));
		Assert.Single(saved.Pieces);
		Assert.Contains("<pieceType>StaticBar</pieceType>", Get<InputField>(raw, "inputField").text);
		Assert.False(manager.UnsavedChanged);
		Assert.False(view.activeSelf);

		Directory.CreateDirectory(Path.Combine(root, "Temp"));
		File.WriteAllText(Path.Combine(root, "Temp", "Temp.xml"), "");
		Draw(0, 3, 2, 3);
		Obj("Save Temp", scene).AddComponent<SaveTemporaryLevel>().Save();
		HostLoop.Run(2);
		Assert.Equal(2, XmlUtility.LoadXml(Path.Combine(root, "Temp", "Temp.xml")).Pieces.Count);
		Assert.Equal(new[] { "Moon", "Temp" }, GameObjectSingleton<UserLevelLoader>.Instance.UserWorlds.ConvertAll(w => w.name));

		Set(GameObjectSingleton<GameInformation>.Instance, "userLevelsInMenuEnabled", true);
		GameObject button = Prefab("World Button");
		Label("Name", button.transform);
		Face(button.transform);
		Add<WorldButton>(button, "bonusWorldIcon", Obj("Bonus", button.transform));
		GameObject locked = Prefab("Locked World");
		Add<BonusWorld>(locked, "bonusWorldIcon", Obj("Bonus", locked.transform));
		GameObject worlds = Obj("Worlds", scene);
		worlds.SetActive(false);
		Add<WorldSelectConstructor>(worlds, "worldButtonPrefab", button, "lockedWorldPrefab", locked);
		worlds.SetActive(true);
		Text[] names = worlds.GetComponentsInChildren<Text>();
		Assert.Equal(new[] { "Moon", "Temp" }, new[] { names[names.Length - 2].text, names[names.Length - 1].text });
	}

	[Fact]
	public void TestPlaySwitchesEditingApprovesASolvedLevelAndLeavingUnsavedAsksFirst ()
	{
		Game game = Obj("Game", scene).AddComponent<Game>();
		Obj("Black Bar", scene).AddComponent<CanvasGroup>().gameObject.AddComponent<BlackBarController>();
		ManualGameInitialize initializer = Obj("Initializer", scene).AddComponent<ManualGameInitialize>();
		List<bool> states = new List<bool>();
		initializer.EditingStateChanged += states.Add;
		HostLoop.Frame();

		initializer.SetEditing(false);
		game.startGame();
		initializer.SetEditing(true);
		Assert.Equal(new[] { false, true }, states);
		Assert.True(game.CurrentlyEditing);

		game.solvedLevel();
		HostLoop.Frame();
		Assert.True(manager.ApprovedLevel);
		Assert.Equal(Color.green, Get<Image>(manager, "approvedLevelIndicator").color);

		WarningPrompt prompt = Prompt();
		Draw(0, 1, 2, 1);
		Assert.False(manager.ApprovedLevel);
		GoToSceneAfterPromptIfUnsaved leave = Add<GoToSceneAfterPromptIfUnsaved>(Obj("Back", scene), "forceBlackBarTransition", false, "scene", "WorldSelect");
		leave.ShowPrompt();
		Assert.True(prompt.PromptIsVisible);
		Assert.True(game.CurrentlyEditing);
		prompt.Confirm();
		Assert.False(game.CurrentlyEditing);
		HostLoop.RunSeconds(3);
		Assert.Equal("WorldSelect", UnityEngine.SceneManagement.SceneManager.ActiveSceneName);
	}

	// Scene building, as the editor scene holds its objects.

	GameObject Lift ()
	{
		GameObject lift = Prefab("Lift");
		Transform arm = Obj("Arm", lift.transform).transform;
		arm.localPosition = Vector3.up;
		Transform end = Obj("End", lift.transform).transform;
		end.localPosition = new Vector3(0.5f, 0, 0);
		Add<DummyElement>(lift, "pieceType", PieceType.Lift, "endRotationTransform", end, "Curve", Curve(0), "initialOffsetTime", 0.5f, "PressureButtonChannel", 1);
		Add<EditableElement>(lift, "transformToRotate", lift.transform, "transformToRotateEnd", end, "distanceTransform", arm, "distanceAxis", Vector3.up,
			"resizables", new[] { new ResizableElement { target = end, axis = Vector3.right } });
		Add<EditorPieceName>(lift, "pieceName", "Lift");
		end.localEulerAngles = new Vector3(0, 0, 10);
		return lift;
	}

	static AnimationCurve Curve ( float tangent )
	{
		return new AnimationCurve(new Keyframe(0, 0, tangent, tangent), new Keyframe(1, 1, tangent, tangent));
	}

	/// <summary>
	/// A handle; an element's handle also has a rotation handle above it and a length handle left of it.
	/// </summary>
	GameObject Node ( bool handles )
	{
		GameObject node = Prefab("Node");
		node.layer = NodeLayer;
		node.AddComponent<Collider>().size = new Vector3(0.5f, 0.5f, 1);
		SelectableNode selectable = node.AddComponent<SelectableNode>();
		if ( handles )
		{
			GameObject rotation = Obj("Rotation", node.transform);
			rotation.layer = HandleLayer;
			Collider box = rotation.AddComponent<Collider>();
			box.center = new Vector3(0, 1.5f, 0);
			box.size = new Vector3(0.5f, 0.5f, 1);
			Add<RotationNode>(rotation, "selectableNode", selectable, "rotatableLayerMask", (LayerMask)(1 << HandleLayer));
			GameObject length = Obj("Length", node.transform);
			length.layer = HandleLayer;
			length.transform.localPosition = new Vector3(-1.3f, 0, 0);
			length.AddComponent<Collider>().size = new Vector3(0.5f, 0.5f, 1);
			Add<LengthNode>(length, "selectableNode", selectable, "rotatableLayerMask", (LayerMask)(1 << HandleLayer));
		}
		return node;
	}

	/// <summary>
	/// The info panel with every setter panel, their sliders wired as in the scene.
	/// </summary>
	Dictionary<string, AbstractSetterPanel> InfoPanel ( out Text x, out Text rotation )
	{
		GameObject info = Prefab("Info Panel");
		info.AddComponent<Animator>();
		Transform search = Obj("Panels", info.transform).transform;
		Dictionary<string, AbstractSetterPanel> panels = new Dictionary<string, AbstractSetterPanel>();
		foreach ( Type type in new[] { typeof(SpeedSetterPanel), typeof(DistanceSetterPanel), typeof(SizeSetterPanel), typeof(SnapbackSetterPanel), typeof(PressedTimeSetterPanel),
			typeof(ReleasedTimeSetterPanel), typeof(TimeOffsetSetterPanel), typeof(ButtonChannelSetterPanel), typeof(EndRotationSetterPanel) } )
		{
			GameObject go = Obj(type.Name, search);
			AbstractSliderSetterPanel panel = (AbstractSliderSetterPanel)go.AddComponent(type);
			Slider slider = Obj("Slider", go.transform).AddComponent<Slider>();
			slider.onValueChanged.AddListener(panel.SetValue);
			Set(panel, "slider", slider);
			Set(panel, "input", Obj("Input", go.transform).AddComponent<InputField>());
			Set(panel, "sliderSnap", type == typeof(EndRotationSetterPanel) ? 15f : type == typeof(ButtonChannelSetterPanel) ? 1f : type == typeof(SizeSetterPanel) ? 0.1f : 0.5f);
			panels[type.Name.Replace("SetterPanel", "")] = panel;
		}
		GameObject curves = Obj("MovementType", search);
		Toggle[] buttons = { Obj("Curve 0", curves.transform).AddComponent<Toggle>(), Obj("Curve 1", curves.transform).AddComponent<Toggle>() };
		buttons[0].group = buttons[1].group = curves.AddComponent<ToggleGroup>();
		MovementTypeSetterPanel movement = Add<MovementTypeSetterPanel>(curves, "curves", new[] { Curve(0), Curve(1) }, "buttons", buttons);
		buttons[0].onValueChanged.AddListener(on => movement.SetValue(0));
		buttons[1].onValueChanged.AddListener(on => movement.SetValue(1));
		panels["MovementType"] = movement;

		x = Label("X", info.transform);
		rotation = Label("Rotation", info.transform);
		Add<LevelEditorInfoPanel>(info, "xText", x, "yText", Label("Y", info.transform), "rotationText", rotation,
			"rotationTextContainer", Obj("Rotation Box", info.transform), "panelsSearchTransform", search, "subPanelToggleGroup", info.AddComponent<ToggleGroup>());
		info.SetActive(true);
		HostLoop.Frame();
		return panels;
	}

	WarningPrompt Prompt ()
	{
		GameObject go = Prefab("Warning Prompt");
		WarningPrompt prompt = Add<WarningPrompt>(go, "menu", Add<DebugMenu>(go, "container", Obj("Box", go.transform)), "faceConstructor", Face(go.transform),
			"defaultPlanet", Resources.LoadAll<PlayerData>("players")[0], "mainTextBox", Label("Main", go.transform), "subTextBox", Label("Sub", go.transform),
			"confirmTextBox", Label("Yes", go.transform), "cancelTextBox", Label("No", go.transform),
			"confirmButton", Obj("Confirm", go.transform).AddComponent<Button>().gameObject, "cancelButton", Obj("Cancel", go.transform).AddComponent<Button>().gameObject);
		go.SetActive(true);
		HostLoop.Frame();
		return prompt;
	}

	ToggleBasedSetting Setting ()
	{
		return Add<ToggleBasedSetting>(Obj("Setting", scene), "toggle", Obj("Toggle", scene).AddComponent<Toggle>());
	}

	// Pointer and flows, as a player works the editor.

	void Point ( float x, float y ) { Input.mousePosition = cam.WorldToScreenPoint(new Vector3(x, y, 0)); }

	void Press ( float x, float y ) { Point(x, y); Input.SetMouseButton(0, true); HostLoop.Frame(); }

	void DragTo ( float x, float y ) { Point(x, y); HostLoop.Frame(); }

	void Release () { Input.SetMouseButton(0, false); HostLoop.Run(3); }

	Bar Draw ( float x1, float y1, float x2, float y2 )
	{
		manager.SelectPlatformMode();
		Press(x1, y1);
		DragTo(x2, y2);
		Release();
		Bar[] bars = pieces.GetComponentsInChildren<Bar>();
		return bars[bars.Length - 1];
	}

	SelectableNode Place ( float x, float y )
	{
		manager.SelectElementsMode();
		Point(x - 1, y + 1);
		Input.SetMouseButton(0, true);
		placing.StartPlacingPrefab(liftPrefab);
		DragTo(x, y);
		Release();
		return selection.SelectedNode;
	}

	List<SelectableNode> Nodes ()
	{
		List<SelectableNode> nodes = new List<SelectableNode>();
		foreach ( Transform child in pieces )
		{
			if ( child.GetComponent<SelectableNode>() != null )
			{
				nodes.Add(child.GetComponent<SelectableNode>());
			}
		}
		return nodes;
	}

	static void Near ( Vector3 expected, Vector3 actual )
	{
		Assert.True(Vector3.Distance(expected, actual) < 1e-3f, "expected " + expected + ", was " + actual);
	}
}
