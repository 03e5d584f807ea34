/*
 * Builds the game's manager prefabs, font resource and HUD prefab, then registers the scenes the
 * host can load. Register keeps a fixed order: it creates the managers (HudManager also stores
 * hudPrefab), registers the font resource so later Resources.Load calls find it, and lets each
 * partial Build/Register method add HUD children and state lists. After EndAssets it copies the
 * collected state lists onto the menu manager prefab. Scene delegates run only when a scene loads.
 * Each one gives a loader every manager prefab through SetPrefabs, which finds the loader's fields
 * by the names recorded in fieldOf.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// The host's part: what the Unity editor holds as scenes and prefabs, built here with the engine stand-in.
// Art is blank: meshes, textures, fonts and materials are placeholders.
// Each part of the game adds its own content in its own file through the partial methods below.
public static partial class BootScene
{
	/// <summary>
	/// The sixteen manager prefabs in creation order. Every loader receives each of them, and
	/// Register reads index 3 as the menu manager, so reordering the array changes that lookup.
	/// </summary>
	static GameObject[] managers;
	/// <summary>
	/// Set as a side effect of HudManager() while managers is being filled. The BuildHud* calls and
	/// the gallery's focus points add children to it, so they must run after that.
	/// </summary>
	static GameObject hudPrefab;
	/// <summary>
	/// Filled by ShowInSceneState with one entry per state and scene pair. It must exist before any
	/// Register* partial runs, and it is copied to the menu manager once, after all of them.
	/// </summary>
	static List<VD_MenuManager.GameStateHud> stateHuds;

	// HUD elements kept in the HUD manager's prefab (on screen in every scene)
	static partial void BuildHudMenus(GameObject hud);
	static partial void BuildHudLevel(GameObject hud);
	static partial void BuildHudSettings(GameObject hud);
	static partial void BuildHudLanguages(GameObject hud);
	static partial void BuildHudPurchase(GameObject hud);
	// HUD elements and objects of the "Menu" scene
	static partial void BuildMenuSceneMenus(GameObject root);
	static partial void BuildMenuSceneProfiles(GameObject root);
	static partial void BuildMenuSceneSettings(GameObject root);
	static partial void BuildMenuSceneExtras(GameObject root);
	static partial void BuildMenuScenePurchase(GameObject root);
	static partial void BuildSelectLevelSceneMinigames(GameObject root);
	// other scenes, prefabs and resources (inside BeginAssets / EndAssets)
	static partial void RegisterMenus();
	/// <summary>
	/// A partial method with no implementation is removed together with its calls, so each of these
	/// hooks costs nothing when no part implements it.
	/// </summary>
	static partial void RegisterLanguages();
	static partial void RegisterLevels();
	static partial void RegisterMinigames();
	static partial void RegisterGallery();
	static partial void RegisterServices();
	static partial void RegisterProfiles();

	// Builds the prefabs and registers the scenes ("Boot", "Menu") and resources the game loads
	public static void Register()
	{
		Host.BeginAssets();
		stateHuds = new List<VD_MenuManager.GameStateHud>();
		managers = new GameObject[] {
			Prefab("inputManagerPrefab", "InputManager", typeof(VD_InputManager)),
			GameCamera(),
			Prefab("screenManagerPrefab", "ScreenManager", typeof(VD_ScreenManager)),
			Prefab("menuManagerPrefab", "MenuManager", typeof(VD_MenuManager)),
			HudManager(),
			BrushManager(),
			Prefab("physicsManagerPrefab", "PhysicsManager", typeof(VD_PhysicsManager)),
			Prefab("textManagerPrefab", "TextManager", typeof(VD_TextManager)),
			GameWorldManager(),
			Prefab("profileManagerPrefab", "ProfileManager", typeof(VD_ProfileManager)),
			Prefab("audioManagerPrefab", "AudioManager", typeof(VD_AudioManager)),
			Prefab("inAppPurchaseManagerPrefab", "InAppPurchaseManager", typeof(VD_InAppPurchaseManager)),
			Prefab("socialNetworkManagerPrefab", "SocialNetworkManager", typeof(VD_SocialNetworkManager)),
			Prefab("addsManagerPrefab", "AddsManager", typeof(VD_NihilumbraChartboost)),
			Prefab("spriteAnimationPumpPrefab", "SpriteAnimationPump", typeof(SpriteAnimationPump)),
			Prefab("profilerPrefab", "Profiler", typeof(VD_Profiler)),
		};
		// The font resource is made through Prefab, so it is recorded in fieldOf, but it is not in
		// managers and SetPrefabs never hands it to a loader.
		GameObject fonts = Prefab("FontResourcesStandard", "FontResourcesStandard", typeof(VD_FontResources));
		VD_FontResources fontResources = fonts.GetComponent<VD_FontResources>();
		fontResources.NormalFont = new Font();
		// The font and the NormalMaterial field end up referring to one material object, so a
		// change through either shows in both.
		fontResources.NormalMaterial = new Material(Shader.Find("GUI/Text Shader"));
		fontResources.NormalFont.material = fontResources.NormalMaterial;
		fontResources.NormalTexture = new Texture2D(1, 1);
		// Registered before the BuildHud* and Register* partials, because they load it back with
		// Resources.Load("FontResourcesStandard") and cast the result to GameObject.
		Host.RegisterResource("FontResourcesStandard", fonts);
		BuildHudMenus(hudPrefab);
		BuildHudLevel(hudPrefab);
		BuildHudSettings(hudPrefab);
		BuildHudLanguages(hudPrefab);
		BuildHudPurchase(hudPrefab);
		// State lists keep elements in call order. RegisterMenus runs before RegisterGallery, so
		// ExtrasMenu lists ExtrasBackButton before ExtrasArtGallery.
		RegisterMenus();
		RegisterLanguages();
		RegisterLevels();
		RegisterMinigames();
		RegisterGallery();
		RegisterServices();
		RegisterProfiles();
		Host.EndAssets();
		// ToArray takes a copy, so a state entry added after this line would not reach the menu
		// manager. Index 3 is the MenuManager prefab in the initialiser above.
		managers[3].GetComponent<VD_MenuManager>().hudElementsByState = stateHuds.ToArray();

		Host.RegisterScene("Boot", delegate {
			// Boot uses a VD_GameLoader rather than a VD_LevelLoader, so that type also needs a
			// public field for every name the managers recorded in fieldOf.
			SetPrefabs(new GameObject("GameLoader").AddComponent<VD_GameLoader>());
		});
		Host.RegisterScene("Menu", delegate {
			GameObject root = new GameObject("Menu");
			BuildMenuSceneMenus(root);
			BuildMenuSceneProfiles(root);
			BuildMenuSceneSettings(root);
			BuildMenuSceneExtras(root);
			BuildMenuScenePurchase(root);
			Loader("LevelLoader", GameState.MainMenu);
		});
	}

	// The scene's VD_LevelLoader with the manager prefabs, starting in a state
	internal static VD_LevelLoader Loader(string name, GameState startingGameState)
	{
		// SetPrefabs runs first, so the loader type must have a public field for each manager's
		// recorded name. The starting state and camera mode are then set on top.
		VD_LevelLoader loader = new GameObject(name).AddComponent<VD_LevelLoader>();
		SetPrefabs(loader);
		loader.startingGameState = startingGameState;
		loader.cameraMode = CameraMode.Normal;
		return loader;
	}

	// The HUD elements (by GameObject name) a state shows; focus: the one the keyboard starts on, or null
	internal static void ShowInState(GameState state, string focus, params string[] elements)
	{
		// A null scene gives an entry that is kept apart from any entry for the same state that
		// has a scene name.
		ShowInSceneState(null, state, focus, elements);
	}

	// The same, for a state in one scene only
	internal static void ShowInSceneState(string scene, GameState state, string focus, params string[] elements)
	{
		// Entries are keyed by state and scene together, so repeated calls for one pair extend one
		// entry. For example, RegisterProfiles calls KeyboardInputProfileName twice: five slots,
		// then three more elements, give one list of eight.
		VD_MenuManager.GameStateHud stateHud = stateHuds.Find(h => h.state == state && h.scene == scene);
		if (stateHud == null)
		{
			stateHud = new VD_MenuManager.GameStateHud();
			stateHud.state = state;
			stateHud.scene = scene;
			stateHuds.Add(stateHud);
		}
		// Appends rather than replaces, and keeps duplicates. It relies on a new GameStateHud
		// starting with a non-null hudElements array, since the List constructor throws on null.
		List<string> names = new List<string>(stateHud.hudElements);
		names.AddRange(elements);
		stateHud.hudElements = names.ToArray();
		// A null focus leaves an earlier focus in place, so in the profile example the second call
		// keeps ProfileSlot0.
		if (focus != null)
		{
			stateHud.focusedElement = focus;
		}
	}

	// A prefab named after the loader field that points at it
	internal static GameObject Prefab(string field, string name, params Type[] components)
	{
		// Components are added before Blank, because Blank only fills in a MeshFilter or Renderer
		// that is already on the object.
		GameObject prefab = new GameObject(name);
		foreach (Type t in components)
		{
			prefab.AddComponent(t);
		}
		Blank(prefab);
		// Records the loader field this prefab belongs to. SetPrefabs looks the name up here, and
		// an entry in managers not made through Prefab would make that lookup throw
		// KeyNotFoundException.
		fieldOf[prefab] = field;
		return prefab;
	}
	static readonly Dictionary<GameObject, string> fieldOf = new Dictionary<GameObject, string>();

	/// <summary>
	/// Parents the new object under parent's transform, so it travels with the prefab or scene
	/// root. Unlike Prefab, it records no loader field.
	/// </summary>
	internal static GameObject Child(GameObject parent, string name, params Type[] components)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		foreach (Type t in components)
		{
			child.AddComponent(t);
		}
		Blank(child);
		return child;
	}

	// Blank art: a unit quad and a plain material
	internal static void Blank(GameObject go)
	{
		// Each object gets its own new mesh and material. The quad spans -0.5 to 0.5 on x and y,
		// so the transform's localScale sets its size: a scale of 80 x 24 gives an 80 x 24 quad.
		MeshFilter meshFilter = go.GetComponent<MeshFilter>();
		if (meshFilter != null)
		{
			Mesh quad = new Mesh();
			quad.vertices = new Vector3[] { new Vector3(-0.5f, -0.5f, 0f), new Vector3(0.5f, -0.5f, 0f), new Vector3(-0.5f, 0.5f, 0f), new Vector3(0.5f, 0.5f, 0f) };
			// Two triangles over the four corners: 0,2,1 is bottom-left, top-left, bottom-right,
			// and 2,3,1 is top-left, top-right, bottom-right.
			quad.triangles = new int[] { 0, 2, 1, 2, 3, 1 };
			meshFilter.sharedMesh = quad;
		}
		Renderer renderer = go.GetComponent<Renderer>();
		if (renderer != null)
		{
			renderer.sharedMaterial = new Material(Shader.Find("Unlit/Transparent"));
		}
	}

	// The loaders' prefab fields, as the inspector sets them
	internal static void SetPrefabs(MonoBehaviour loader)
	{
		foreach (GameObject prefab in managers)
		{
			// GetField(string) finds only public fields. If the loader type has no field of that
			// name it returns null, and the SetValue call then throws.
			loader.GetType().GetField(fieldOf[prefab]).SetValue(loader, prefab);
		}
	}

	static GameObject GameCamera()
	{
		// Tagged MainCamera so Unity's Camera.main lookup finds it. The paintings camera is a
		// child, so it comes along with the prefab.
		GameObject camera = Prefab("gameCameraPrefab", "GameCamera", typeof(Camera), typeof(VD_GameCamera));
		camera.tag = "MainCamera";
		Child(camera, "PaintingsCamera", typeof(Camera), typeof(VD_PaintingsCamera));
		return camera;
	}

	static GameObject HudManager()
	{
		GameObject hud = Prefab("hudManagerPrefab", "HudManager", typeof(VD_HudManager));
		hudPrefab = hud;
		Child(hud, "HudCamera", typeof(Camera), typeof(VD_HudCamera));
		Child(hud, "Loading", typeof(MeshFilter), typeof(MeshRenderer), typeof(VD_HudLoading));
		GameObject palette = Child(hud, "Palette", typeof(MeshFilter), typeof(MeshRenderer), typeof(VD_HudPalette));
		Child(palette, "PaletteFx");
		Child(hud, "ColorBarCounter", typeof(MeshFilter), typeof(MeshRenderer), typeof(VD_HudColorBarCounter));
		return hud;
	}

	static GameObject BrushManager()
	{
		GameObject brushes = Prefab("brushManagerPrefab", "BrushManager", typeof(VD_BrushManager), typeof(VD_TerrainPainter), typeof(VD_GraphicsSprite));
		Child(brushes, "MousePointer", typeof(MeshFilter), typeof(MeshRenderer));
		VD_BrushManager manager = brushes.GetComponent<VD_BrushManager>();
		// The width and height are the component's own field values read right after AddComponent,
		// so the texture takes whatever values VD_BrushManager starts with.
		manager.brushPhysicsTexture = new Texture2D(manager.brushTextureWidth, manager.brushTextureHeight);
		manager.brushMaterialShader = Shader.Find("Unlit/Transparent");
		manager.blueBrush = Brush(brushes, "BlueBrush", TerrainColor.Blue);
		manager.redBrush = Brush(brushes, "RedBrush", TerrainColor.Red);
		manager.greenBrush = Brush(brushes, "GreenBrush", TerrainColor.Green);
		manager.brownBrush = Brush(brushes, "BrownBrush", TerrainColor.Brown);
		manager.yellowBrush = Brush(brushes, "YellowBrush", TerrainColor.Yellow);
		// The eraser is the brush that paints TerrainColor.Black.
		manager.eraserBrush = Brush(brushes, "EraserBrush", TerrainColor.Black);
		return brushes;
	}

	static VD_Brush Brush(GameObject parent, string name, TerrainColor color)
	{
		// The child gets only VD_Brush, so Blank adds no art. The brush is parented under
		// BrushManager.
		VD_Brush brush = Child(parent, name, typeof(VD_Brush)).GetComponent<VD_Brush>();
		brush.paintColor = color;
		return brush;
	}

	static GameObject GameWorldManager()
	{
		GameObject world = Prefab("gameWorldManagerPrefab", "GameWorldManager", typeof(VD_GameWorldManager));
		VD_GameWorldManager manager = world.GetComponent<VD_GameWorldManager>();
		manager.startingLevel = "Menu";
		// the story's levels by chapter, as the profile manager's checks name them
		manager.levelNumbers = new int[] { 101, 102, 103, 104, 105, 106, 107, 108, 109, 201, 202, 203, 204, 205, 206, 207, 208, 301, 302, 303, 304, 305, 306, 307, 308, 401, 402, 403, 404, 405, 406, 407, 408, 501, 502, 503, 504, 505, 506, 507, 508 };
		return world;
	}
}
