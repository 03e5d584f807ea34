using System;
using System.Collections.Generic;
using UnityEngine;

// The host's part: what the Unity editor holds as scenes and prefabs, built here with the engine stand-in.
// Art is blank: meshes, textures, fonts and materials are placeholders.
public static class BootScene
{
	static GameObject[] managers;

	// Builds the prefabs and registers the scenes ("Boot", "Menu") and resources the game loads
	public static void Register()
	{
		Host.BeginAssets();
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
		GameObject fonts = Prefab("FontResourcesStandard", "FontResourcesStandard", typeof(VD_FontResources));
		VD_FontResources fontResources = fonts.GetComponent<VD_FontResources>();
		fontResources.NormalFont = new Font();
		fontResources.NormalMaterial = new Material(Shader.Find("GUI/Text Shader"));
		fontResources.NormalTexture = new Texture2D(1, 1);
		Host.EndAssets();
		Host.RegisterResource("FontResourcesStandard", fonts);

		Host.RegisterScene("Boot", delegate {
			SetPrefabs(new GameObject("GameLoader").AddComponent<VD_GameLoader>());
		});
		Host.RegisterScene("Menu", delegate {
			VD_LevelLoader loader = new GameObject("LevelLoader").AddComponent<VD_LevelLoader>();
			SetPrefabs(loader);
			loader.startingGameState = GameState.MainMenu;
			loader.cameraMode = CameraMode.Normal;
		});
	}

	// A prefab named after the loader field that points at it
	static GameObject Prefab(string field, string name, params Type[] components)
	{
		GameObject prefab = new GameObject(name);
		foreach (Type t in components)
		{
			prefab.AddComponent(t);
		}
		Blank(prefab);
		fieldOf[prefab] = field;
		return prefab;
	}
	static readonly Dictionary<GameObject, string> fieldOf = new Dictionary<GameObject, string>();

	static GameObject Child(GameObject parent, string name, params Type[] components)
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
	static void Blank(GameObject go)
	{
		MeshFilter meshFilter = go.GetComponent<MeshFilter>();
		if (meshFilter != null)
		{
			Mesh quad = new Mesh();
			quad.vertices = new Vector3[] { new Vector3(-0.5f, -0.5f, 0f), new Vector3(0.5f, -0.5f, 0f), new Vector3(-0.5f, 0.5f, 0f), new Vector3(0.5f, 0.5f, 0f) };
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
	static void SetPrefabs(MonoBehaviour loader)
	{
		foreach (GameObject prefab in managers)
		{
			loader.GetType().GetField(fieldOf[prefab]).SetValue(loader, prefab);
		}
	}

	static GameObject GameCamera()
	{
		GameObject camera = Prefab("gameCameraPrefab", "GameCamera", typeof(Camera), typeof(VD_GameCamera));
		camera.tag = "MainCamera";
		Child(camera, "PaintingsCamera", typeof(Camera), typeof(VD_PaintingsCamera));
		return camera;
	}

	static GameObject HudManager()
	{
		GameObject hud = Prefab("hudManagerPrefab", "HudManager", typeof(VD_HudManager));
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
		manager.brushPhysicsTexture = new Texture2D(manager.brushTextureWidth, manager.brushTextureHeight);
		manager.brushMaterialShader = Shader.Find("Unlit/Transparent");
		manager.blueBrush = Brush(brushes, "BlueBrush", TerrainColor.Blue);
		manager.redBrush = Brush(brushes, "RedBrush", TerrainColor.Red);
		manager.greenBrush = Brush(brushes, "GreenBrush", TerrainColor.Green);
		manager.brownBrush = Brush(brushes, "BrownBrush", TerrainColor.Brown);
		manager.yellowBrush = Brush(brushes, "YellowBrush", TerrainColor.Yellow);
		manager.eraserBrush = Brush(brushes, "EraserBrush", TerrainColor.Black);
		return brushes;
	}

	static VD_Brush Brush(GameObject parent, string name, TerrainColor color)
	{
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
