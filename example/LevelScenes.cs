using System;
using System.Collections.Generic;
using UnityEngine;

// The play levels' part of the host: the level HUD (terrain painter, palette, paint bar, reset-level button, touch
// controls), the brushes' level art and paint particles by world, and the level scenes
public static partial class BootScene
{
	// A terrain texture's colours (as TerrainTextureReader reads them)
	internal static readonly Color White = Color.white, Grey = Color.gray, Air = Color.clear;

	/// <summary>
	/// Builds the level HUD's elements and shows them in Playing. It runs once per HUD because of
	/// the palette's rename below.
	/// </summary>
	static partial void BuildHudLevel(GameObject hud)
	{
		// the paint surface, behind every other element, from the HUD's bottom left corner over any HUD size:
		// a click's place on it times its scale is the click's HUD position
		VD_HudTerrainPainter painter = Child(hud, "HudTerrainPainter", typeof(VD_HudTerrainPainter)).GetComponent<VD_HudTerrainPainter>();
		painter.alignment = HudAlignment.BottomLeft;
		painter.transform.localScale = new Vector3(4096f, 4096f, 1f);
		painter.clickQuadOffsetRight = painter.clickQuadOffsetTop = 4096f;
		// Keep this zOrder above those of the other level elements (-2 and -1).
		painter.zOrder = 5f;
		// the terrain painter adds the palette by this name
		VD_HudPalette palette = hud.transform.FindChild("Palette").GetComponent<VD_HudPalette>();
		// After this rename FindChild("Palette") finds nothing, so a second run on the same HUD
		// throws a NullReferenceException.
		palette.name = "HudPalette";
		palette.alignment = HudAlignment.TopLeft;
		palette.positionOffsetX = palette.positionOffsetY = 40f;
		// The click area reaches 60 left and right and 20 up and down from the palette's place.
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
		// One mesh serves every state and both device sizes.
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

	/// <summary>
	/// Sets up the brush manager, world 1's brushes and particles, the Born prefab and the play
	/// level scenes. It adds components to the managers, so it runs once.
	/// </summary>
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
		// AddComponent adds a new VD_ShakeCamera each time this runs.
		Array.Find(managers, m => m.GetComponent<VD_GameCamera>() != null).AddComponent<VD_ShakeCamera>();
		GameObject electricity = Prefab("paintElectricityPrefab", "PaintElectricity", typeof(VD_PaintElectricity), typeof(VD_Logic));
		Array.Find(managers, m => m.GetComponent<VD_GameWorldManager>() != null).GetComponent<VD_GameWorldManager>().paintElectricityPrefab = electricity;
		GameObject born = Prefab("bornPrefab", "Born", typeof(VD_LogicBorn));
		// Kept for other builders. RegisterLevelObjects gets the same prefab as its argument.
		levelBornPrefab = born;
		born.GetComponent<VD_LogicBorn>().dyingTime = 2.5f;
		VD_PhysicsMovable bornPhysics = born.GetComponent<VD_PhysicsMovable>();
		bornPhysics.width = 24f;
		bornPhysics.height = 40f;
		bornPhysics.collisionLayer = CollisionLayer.Born;
		bornPhysics.canActivateTriggers = true;
		Child(born, "Aura", typeof(MeshFilter), typeof(MeshRenderer), typeof(VD_Aura));

		// a level of one screen: a floor of paintable ground with a low block of ground that takes no paint
		Host.RegisterScene("PaintLevel", delegate {
			// 480 x 320 of world from 120 x 80 texels gives 4 units a texel, centred on 0. Ground
			// is rows 0 to 19, so y runs from -160 to -80. The grey block is x 50 to 69 and rows 0
			// to 9, which is world x -40 to 40 and 40 tall.
			Terrain("Terrain", Vector3.zero, 480f, 320f, Texture(120, 80, (x, y) => y >= 20 ? Air : x >= 50 && x < 70 && y < 10 ? Grey : White));
			Level("LevelLoader", 101, born);
		});
		// two screens of floor: a wall at the left end, a gap in the second screen with a trigger in it
		Host.RegisterScene("PlayLevel", delegate {
			// Spans x -240 to 720 at 4 units a texel. The wall is x < 5 and rows < 40, so it is 20
			// wide and reaches y 0. The floor is rows < 10 with its top at -120. Texels 180 to 199
			// are left out, so the gap runs from world x 480 to 560.
			Terrain("Terrain", new Vector3(240f, 0f, 0f), 960f, 320f, Texture(240, 80, (x, y) => x < 5 && y < 40 || y < 10 && (x < 180 || x >= 200) ? White : Air));
			VD_LogicTrigger trigger = new GameObject("GapTrigger", typeof(VD_LogicTrigger)).GetComponent<VD_LogicTrigger>();
			// Centred on the gap: 80 wide covers 480 to 560, and 40 tall covers -160 to -120, the
			// floor's depth. Moving the gap in the texture means moving this too.
			trigger.transform.position = new Vector3(520f, -140f, 0f);
			trigger.initialState = VD_Logic.LogicState.Disactivated;
			trigger.GetComponent<VD_PhysicsTrigger>().width = 80f;
			trigger.GetComponent<VD_PhysicsTrigger>().height = 40f;
			// Level numbers 101 to 109 go one to a scene in this file.
			Level("LevelLoader", 102, born);
		});
		RegisterLevelObjects(born);
	}

	// the Born of the play levels
	internal static GameObject levelBornPrefab;

	/// <summary>
	/// Calls pixel(x, y) once per texel, row 0 first. In Texture2D row 0 is the bottom, which is
	/// why y &lt; 10 makes a floor. A width or height of zero makes no call.
	/// </summary>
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

	/// <summary>
	/// The world size comes from width and height, not from the texture. Units per texel are width
	/// / texture.width, which is 480 / 120 = 4 in the levels here.
	/// </summary>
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
		// The Born and the baby Born share one prefab.
		loader.bornPrefab = loader.babyBornPrefab = born;
		return loader;
	}

	// A particle prefab with its sprite's animations
	static GameObject Particle(string name, Type logic, params string[] animations)
	{
		GameObject particle = Prefab(name, name, typeof(MeshFilter), typeof(MeshRenderer), logic);
		// logic is fetched back as VD_LogicParticle, so it has to derive from it.
		particle.GetComponent<VD_LogicParticle>().initialState = VD_Logic.LogicState.Disactivated;
		// Every animation gets six frames.
		particle.GetComponent<VD_GraphicsSprite>().animations = Array.ConvertAll(animations, a => new VD_GraphicsSprite.SpriteAnimation { name = a, frames = 6 });
		return particle;
	}

	// One screen with a floor (top at y -120), the Born and some of the level's objects
	static void RegisterLevelObjects(GameObject born)
	{
		// 40 units of floor: rows 0 to 9 of 80 over 320, with the top at y -120. One texture
		// object serves every scene below that uses floor.
		Texture2D floor = Texture(120, 80, (x, y) => y < 10 ? White : Air);
		// a red flower that sends to the painting level
		Host.RegisterScene("FlowerLevel", delegate {
			Terrain("Terrain", Vector3.zero, 480f, 320f, floor);
			// 48 tall and centred at -96, so it stands on the floor from -120 up.
			GameObject flower = Logic("Flower", new Vector3(100f, -96f, 0f), 32f, 48f, typeof(MeshFilter), typeof(MeshRenderer), typeof(VD_PhysicsTrigger), typeof(VD_Flower));
			Blank(flower);
			VD_Flower logic = flower.GetComponent<VD_Flower>();
			logic.flowerColor = TerrainColor.Red;
			logic.flowerMesh = logic.takenFlowerMesh = flower.GetComponent<MeshFilter>().sharedMesh;
			// Has to match a scene name registered in RegisterLevels.
			logic.tutorialLevel = "PaintLevel";
			Child(flower, "FlowerLight", typeof(MeshFilter), typeof(MeshRenderer));
			Child(flower, "FlowerGlow", typeof(MeshFilter), typeof(MeshRenderer), typeof(AnimatedUV));
			Child(flower, "FlowerLightPoints", typeof(MeshFilter), typeof(MeshRenderer));
			Zone(Child(flower, "FlowerSound", typeof(VD_LogicBornTrigger)), 160f, 100f);
			Level("LevelLoader", 103, born);
		});
		// a crate on a ledge, and a zone that breaks crates on the floor below it
		Host.RegisterScene("CrateLevel", delegate {
			// The ledge is rows 25 to 29 with x < 80, which is world y -60 to -40 and x -240 to
			// 80. The crate at -24 is 32 tall, so its bottom is at -40, on the ledge. The break
			// zone covers x 80 to 140 and y -120 to -80, on the floor just past the ledge's end.
			Terrain("Terrain", Vector3.zero, 480f, 320f, Texture(120, 80, (x, y) => y < 10 || y >= 25 && y < 30 && x < 80 ? White : Air));
			Crate("Crate", new Vector3(40f, -24f, 0f));
			Zone(Logic("BreakBoxes", new Vector3(110f, -100f, 0f), 60f, 40f, typeof(VD_LogicBreakBoxTrigger)), 60f, 40f).GetComponent<VD_LogicBreakBoxTrigger>().boxesToBreak = new VD_LogicBox[0];
			// a sprite tester beside it, of three animations
			GameObject testing = Logic("SpriteTesting", new Vector3(-100f, -100f, 0f), 0f, 0f, typeof(MeshFilter), typeof(MeshRenderer), typeof(VD_LogicSpriteTesting));
			Blank(testing);
			testing.GetComponent<VD_GraphicsSprite>().animations = new[] { new VD_GraphicsSprite.SpriteAnimation { name = "A" }, new VD_GraphicsSprite.SpriteAnimation { name = "B" }, new VD_GraphicsSprite.SpriteAnimation { name = "C" } };
			Level("LevelLoader", 104, born);
		});
		// a crate over the Born's place
		Host.RegisterScene("CrushLevel", delegate {
			Terrain("Terrain", Vector3.zero, 480f, 320f, floor);
			Crate("Crate", new Vector3(0f, 150f, 0f));
			Level("LevelLoader", 105, born);
		});
		// two plates, a crate on the first, a piston over the second
		Host.RegisterScene("PistonLevel", delegate {
			Terrain("Terrain", Vector3.zero, 480f, 320f, floor);
			// Plates at x -120 and 120. The crate at -104 is 32 tall and reaches down to -120, so
			// it rests on the floor inside plate A's zone.
			VD_LogicTrigger[] plates = { Plate("PlateA", -120f), Plate("PlateB", 120f) };
			Crate("Crate", new Vector3(-120f, -104f, 0f));
			GameObject piston = Logic("Piston", new Vector3(120f, -20f, 0f), 32f, 32f, typeof(VD_Physics), typeof(VD_PistonTrap));
			piston.GetComponent<VD_PistonTrap>().triggers = new List<VD_LogicTrigger>(plates);
			// a piston with no plates going left along the top of the terrain
			VD_PistonTrap side = Logic("SidePiston", new Vector3(200f, 170f, 0f), 32f, 40f, typeof(VD_Physics), typeof(VD_PistonTrap)).GetComponent<VD_PistonTrap>();
			// An empty list, not null.
			side.triggers = new List<VD_LogicTrigger>();
			side.horizontal = true;
			Level("LevelLoader", 106, born);
		});
		// a generator and a receiver on the floor
		Host.RegisterScene("ElectricLevel", delegate {
			Terrain("Terrain", Vector3.zero, 480f, 320f, floor);
			// 8 tall at -122, so it spans -126 to -118, across the floor's top at -120.
			Logic("Generator", new Vector3(-100f, -122f, 0f), 8f, 8f, typeof(VD_EnergyPoint));
			Logic("Reciever", new Vector3(100f, -122f, 0f), 8f, 8f, typeof(VD_EnergyReciever));
			Level("LevelLoader", 107, born);
		});
		// an easter egg hidden at the end of the floor: two pictures of the gallery and its achievement
		Host.RegisterScene("EasterEggLevel", delegate {
			Terrain("Terrain", Vector3.zero, 480f, 320f, floor);
			// 40 x 40 at (140, -100) covers x 120 to 160 and y -120 to -80, on the floor.
			VD_LogicUnlockEasterEgg egg = Zone(Logic("EasterEgg", new Vector3(140f, -100f, 0f), 40f, 40f, typeof(VD_LogicUnlockEasterEgg)), 40f, 40f).GetComponent<VD_LogicUnlockEasterEgg>();
			// The unlocked entries and the unviewed entries go in the same order.
			egg.extrasUnlockedEventstoAddWhenLevelIsCleared = new[] { UnlockedArtGallery.Page8Image4, UnlockedArtGallery.Page8Image5 };
			egg.extrasUnviewedArtGalleryEventsToAddWhenLevelIsCleared = new[] { ExtrasUnviewedArtGalleryEvents.Page8Image4, ExtrasUnviewedArtGalleryEvents.Page8Image5 };
			Level("LevelLoader", 109, born);
		});
		// a fog with lightning that fades out while the Born is in its zone
		Host.RegisterScene("WeatherLevel", delegate {
			Terrain("Terrain", Vector3.zero, 480f, 320f, floor);
			GameObject fog = new GameObject("Fog", typeof(MeshFilter), typeof(MeshRenderer), typeof(AnimatedUV));
			Blank(fog);
			GameObject bolt = new GameObject("Lightning", typeof(MeshFilter), typeof(MeshRenderer), typeof(VD_LightningBolt));
			Blank(bolt);
			// The weather and rock zones cover the same 80 x 80 (x 100 to 180, y -140 to -60), so
			// the Born enters both at once.
			VD_FadeOutWeather weather = Zone(Logic("Weather", new Vector3(140f, -100f, 0f), 80f, 80f, typeof(VD_FadeOutWeather)), 80f, 80f).GetComponent<VD_FadeOutWeather>();
			weather.fogsToFade = new List<AnimatedUV> { fog.GetComponent<AnimatedUV>() };
			weather.lightingbolt = bolt.GetComponent<VD_LightningBolt>();
			weather.fadeOut = true;
			// rocks that fall (two animated parts) when the Born comes in
			VD_LogicBornTriggerAnimation rocks = Zone(Logic("Rocks", new Vector3(140f, -100f, 0f), 80f, 80f, typeof(VD_LogicBornTriggerAnimation)), 80f, 80f).GetComponent<VD_LogicBornTriggerAnimation>();
			rocks.packeds = new List<Animation> { new GameObject("Rock1", typeof(Animation)).GetComponent<Animation>(), new GameObject("Rock2", typeof(Animation)).GetComponent<Animation>() };
			rocks.animationToPlay = "Fall";
			// a mist that comes while the Born is in it and goes when it leaves
			GameObject mist = new GameObject("Mist", typeof(MeshFilter), typeof(MeshRenderer), typeof(AnimatedUV));
			Blank(mist);
			// Covers x 40 to 80, just left of the weather zone.
			GameObject mistZone = Zone(Logic("MistZone", new Vector3(60f, -100f, 0f), 40f, 80f, typeof(MeshFilter), typeof(MeshRenderer), typeof(VD_LogicGiveEliminateAlphaTrigger)), 40f, 80f);
			Blank(mistZone);
			VD_LogicGiveEliminateAlphaTrigger mistTrigger = mistZone.GetComponent<VD_LogicGiveEliminateAlphaTrigger>();
			mistTrigger.aUV = mist.GetComponent<AnimatedUV>();
			mistTrigger.normalMat = mistTrigger.accelerometerMat = mistZone.GetComponent<Renderer>().sharedMaterial;
			Level("LevelLoader", 108, born);
		});
	}

	// A level object with a body of a size (on the object, when it has one)
	static GameObject Logic(string name, Vector3 position, float width, float height, params Type[] components)
	{
		// width and height only reach a VD_Physics on the object itself. Without one they are
		// ignored, like the 0s passed for the crate and SpriteTesting.
		GameObject go = new GameObject(name, components);
		go.transform.position = position;
		VD_Physics physics = go.GetComponent<VD_Physics>();
		if (physics != null)
		{
			physics.width = width;
			physics.height = height;
		}
		return go;
	}

	// A trigger zone, off until something is inside
	static GameObject Zone(GameObject trigger, float width, float height)
	{
		// Needs a VD_PhysicsTrigger and a VD_LogicTrigger on the object. Callers that come through
		// Logic pass it the same sizes as here.
		trigger.GetComponent<VD_PhysicsTrigger>().width = width;
		trigger.GetComponent<VD_PhysicsTrigger>().height = height;
		trigger.GetComponent<VD_LogicTrigger>().initialState = VD_Logic.LogicState.Disactivated;
		return trigger;
	}

	// A crate: its body and its sprite below it
	static void Crate(string name, Vector3 position)
	{
		// The crate's own sizes are 0. Its 32 x 32 body is the child below, centred on it by the
		// zero local position.
		GameObject crate = Logic(name, position, 0f, 0f, typeof(VD_LogicBox));
		VD_PhysicsMovable physics = Child(crate, name + "Physics", typeof(VD_PhysicsMovable)).GetComponent<VD_PhysicsMovable>();
		physics.width = physics.height = 32f;
		physics.canActivateTriggers = true;
		physics.transform.localPosition = Vector3.zero;
		VD_GraphicsSprite sprite = Child(crate, name + "Sprite", typeof(MeshFilter), typeof(MeshRenderer), typeof(VD_GraphicsSprite)).GetComponent<VD_GraphicsSprite>();
		// Only Crash has six frames; Idle and AboutToCrash loop.
		sprite.animations = new[] { new VD_GraphicsSprite.SpriteAnimation { name = "Crash", frames = 6 }, new VD_GraphicsSprite.SpriteAnimation { name = "Idle", loop = true }, new VD_GraphicsSprite.SpriteAnimation { name = "AboutToCrash", loop = true } };
		crate.GetComponent<VD_LogicBox>().initialState = VD_Logic.LogicState.Idle;
	}

	// A plate on the floor: pressed while a body is on it
	static VD_LogicTrigger Plate(string name, float x)
	{
		// 8 tall at -116, so it spans y -120 to -112, on the floor's top, 40 wide around x.
		GameObject plate = Zone(Logic(name, new Vector3(x, -116f, 0f), 40f, 8f, typeof(MeshFilter), typeof(MeshRenderer), typeof(VD_LogicTriggerButton)), 40f, 8f);
		Blank(plate);
		VD_LogicTriggerButton button = plate.GetComponent<VD_LogicTriggerButton>();
		button.thisMFilter = plate.GetComponent<MeshFilter>();
		// The plate shows the same mesh pressed or not.
		button.mfilterActivated = button.mfilterDisactivated = button.thisMFilter.sharedMesh;
		return button;
	}
}
