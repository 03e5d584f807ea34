using System;
using UnityEngine;

// The play levels' part of the host: the level HUD (terrain painter, palette, paint bar, reset-level button, touch
// controls), the brushes' level art and paint particles by world, and the level scenes
public static partial class BootScene
{
	// A terrain texture's colours (as TerrainTextureReader reads them)
	internal static readonly Color White = Color.white, Grey = Color.gray, Air = Color.clear;

	static partial void BuildHudLevel(GameObject hud)
	{
		// the paint surface, behind every other element, from the HUD's bottom left corner over any HUD size:
		// a click's place on it times its scale is the click's HUD position
		VD_HudTerrainPainter painter = Child(hud, "HudTerrainPainter", typeof(VD_HudTerrainPainter)).GetComponent<VD_HudTerrainPainter>();
		painter.alignment = HudAlignment.BottomLeft;
		painter.transform.localScale = new Vector3(4096f, 4096f, 1f);
		painter.clickQuadOffsetLeft = painter.clickQuadOffsetTop = 4096f;
		painter.zOrder = 5f;
		// the terrain painter adds the palette by this name
		VD_HudPalette palette = hud.transform.FindChild("Palette").GetComponent<VD_HudPalette>();
		palette.name = "HudPalette";
		palette.alignment = HudAlignment.TopLeft;
		palette.positionOffsetX = palette.positionOffsetY = 40f;
		palette.clickQuadOffsetLeft = palette.clickQuadOffsetRight = 60f;
		palette.clickQuadOffsetTop = palette.clickQuadOffsetBottom = 20f;
		palette.zOrder = -1f;
		hud.transform.FindChild("ColorBarCounter").GetComponent<VD_HudColorBarCounter>().alignment = HudAlignment.TopRight;
		VD_HudPaletteResetLevel resetLevel = Child(hud, "PaletteResetLevel", typeof(MeshFilter), typeof(MeshRenderer), typeof(VD_HudPaletteResetLevel)).GetComponent<VD_HudPaletteResetLevel>();
		resetLevel.normalMesh = resetLevel.GetComponent<MeshFilter>().sharedMesh;
		resetLevel.gameStateWhenPressed = GameState.PauseMainMenu;
		resetLevel.zOrder = -2f;
		// the touch controls: the slider walks (its left or right half), the button jumps
		VD_HudSlider slider = Child(hud, "HudSlider", typeof(MeshFilter), typeof(MeshRenderer), typeof(VD_HudSlider)).GetComponent<VD_HudSlider>();
		slider.normalMeshIphone = slider.foilMeshIphone = slider.normalMeshIpad = slider.foilMeshIpad = slider.GetComponent<MeshFilter>().sharedMesh;
		slider.transform.localScale = new Vector3(120f, 60f, 1f);
		slider.alignment = HudAlignment.BottomLeft;
		slider.zOrder = -1f;
		VD_HudJump jump = Child(hud, "HudJump", typeof(MeshFilter), typeof(MeshRenderer), typeof(VD_HudJump)).GetComponent<VD_HudJump>();
		jump.normalMesh = jump.foilMesh = jump.GetComponent<MeshFilter>().sharedMesh;
		jump.transform.localScale = new Vector3(60f, 60f, 1f);
		jump.alignment = HudAlignment.BottomRight;
		jump.zOrder = -1f;
		Child(hud, "HudPause", typeof(MeshFilter), typeof(MeshRenderer), typeof(VD_HudPause));
		ShowInState(GameState.Playing, null, "HudTerrainPainter", "ColorBarCounter", "PaletteResetLevel", "HudSlider", "HudJump");
	}

	static partial void RegisterLevels()
	{
		// the brush manager's level settings, as its inspector holds them
		VD_BrushManager brushes = Array.Find(managers, m => m.GetComponent<VD_BrushManager>() != null).GetComponent<VD_BrushManager>();
		brushes.paintPrefab = Prefab("paintPrefab", "Paint", typeof(VD_Paint));
		brushes.maxPainting = 400f;
		// world 1's brush texture and particles (the other worlds fall back to them)
		VD_LevelBrushes levelBrushes = Prefab("BrushesWorld01", "BrushesWorld01", typeof(VD_LevelBrushes)).GetComponent<VD_LevelBrushes>();
		levelBrushes.brushTexture = Texture(8, 8, (x, y) => White);
		Host.RegisterResource("BrushesWorld01", levelBrushes.gameObject);
		Host.RegisterResource("PaintParticleWorld01", Particle("PaintParticleWorld01", typeof(VD_LogicParticlePaint), "Blue", "Red", "Green", "Brown", "Yellow", "Black", "EraseWhite", "NonTraspasableNonPaintable"));
		Host.RegisterResource("StickedFloorParticleWorld01", Particle("StickedFloorParticleWorld01", typeof(VD_LogicParticleSticked), "Idle"));
		GameObject born = Prefab("bornPrefab", "Born", typeof(VD_LogicBorn));
		VD_PhysicsMovable bornPhysics = born.GetComponent<VD_PhysicsMovable>();
		bornPhysics.width = 24f;
		bornPhysics.height = 40f;
		bornPhysics.collisionLayer = CollisionLayer.Born;
		bornPhysics.canActivateTriggers = true;
		Child(born, "Aura", typeof(MeshFilter), typeof(MeshRenderer), typeof(VD_Aura));

		// a level of one screen: a floor of paintable ground with a low block of ground that takes no paint
		Host.RegisterScene("PaintLevel", delegate {
			Terrain("Terrain", Vector3.zero, 480f, 320f, Texture(120, 80, (x, y) => y >= 20 ? Air : x >= 50 && x < 70 && y < 10 ? Grey : White));
			Level("LevelLoader", 101, born);
		});
		// two screens of floor: a wall at the left end, a gap in the second screen with a trigger in it
		Host.RegisterScene("PlayLevel", delegate {
			Terrain("Terrain", new Vector3(240f, 0f, 0f), 960f, 320f, Texture(240, 80, (x, y) => x < 5 && y < 40 || y < 10 && (x < 180 || x >= 200) ? White : Air));
			VD_LogicTrigger trigger = new GameObject("GapTrigger", typeof(VD_LogicTrigger)).GetComponent<VD_LogicTrigger>();
			trigger.transform.position = new Vector3(520f, -140f, 0f);
			trigger.initialState = VD_Logic.LogicState.Disactivated;
			trigger.GetComponent<VD_PhysicsTrigger>().width = 80f;
			trigger.GetComponent<VD_PhysicsTrigger>().height = 40f;
			Level("LevelLoader", 102, born);
		});
	}

	internal static Texture2D Texture(int width, int height, Func<int, int, Color> pixel)
	{
		Texture2D texture = new Texture2D(width, height);
		for (int y = 0; y < height; y++)
		{
			for (int x = 0; x < width; x++)
			{
				texture.SetPixel(x, y, pixel(x, y));
			}
		}
		return texture;
	}

	internal static VD_Terrain Terrain(string name, Vector3 center, float width, float height, Texture2D texture)
	{
		GameObject go = new GameObject(name, typeof(MeshFilter), typeof(MeshRenderer), typeof(VD_Terrain));
		Blank(go);
		go.transform.position = center;
		go.transform.localScale = new Vector3(width, height, 1f);
		VD_Terrain terrain = go.GetComponent<VD_Terrain>();
		terrain.terrainTexture = texture;
		return terrain;
	}

	// A play level's loader with the Born
	internal static VD_LevelLoader Level(string name, int levelNumber, GameObject born)
	{
		VD_LevelLoader loader = Loader(name, GameState.Playing);
		loader.levelNumber = levelNumber;
		loader.bornPrefab = loader.babyBornPrefab = born;
		return loader;
	}

	// A particle prefab with its sprite's animations
	static GameObject Particle(string name, Type logic, params string[] animations)
	{
		GameObject particle = Prefab(name, name, typeof(MeshFilter), typeof(MeshRenderer), logic);
		particle.GetComponent<VD_LogicParticle>().initialState = VD_Logic.LogicState.Disactivated;
		particle.GetComponent<VD_GraphicsSprite>().animations = Array.ConvertAll(animations, a => new VD_GraphicsSprite.SpriteAnimation { name = a, frames = 6 });
		return particle;
	}
}
