/*
 * Adds the art gallery to the Extras menu and registers the ArtGallery scene and its states.
 * RegisterGallery runs inside Register's asset block. It records which HUD elements the ExtrasMenu
 * and ArtGallery states show, makes sure the font has a material, and adds the focus-point
 * overlays to the HUD prefab at most once. It then registers BuildGalleryScene to run when that
 * scene loads. BuildGalleryScene fills the preview button with nine pages of six images, one
 * caption each, then builds the full-view layers, page buttons, back button and page indicator,
 * and ends with a LevelLoader in the ArtGallery state.
 */
using UnityEngine;

// Extras: the art gallery's entry in the Extras menu, and the "ArtGallery" scene (nine pages of six paintings:
// captions, the low-resolution preview, the full view, the page buttons and the page indicator). Art is blank.
public static partial class BootScene
{
	static partial void BuildMenuSceneExtras(GameObject root)
	{
		// GalleryText calls GetComponent<VD_HudText>, so this button type must derive from
		// VD_HudText. It sits on the Menu scene root at (0, 40) with the text id artgallery.
		VD_HudMenuButtonOnlyTextLoadArtGalleryWithNewContent button = GalleryText(root, "ExtrasArtGallery", typeof(VD_HudMenuButtonOnlyTextLoadArtGalleryWithNewContent), "artgallery", 0f, 40f)
			.GetComponent<VD_HudMenuButtonOnlyTextLoadArtGalleryWithNewContent>();
		// NewContent has a MeshFilter and a MeshRenderer, so Blank gives it a unit quad and its
		// own material.
		Child(button.gameObject, "NewContent", typeof(MeshFilter), typeof(MeshRenderer));
		// Pressing it loads the ArtGallery scene in the ArtGallery state, the same state that
		// scene's loader starts in.
		button.LevelToLoad = "ArtGallery";
		button.mStateToLoad = GameState.ArtGallery;
	}

	static partial void RegisterGallery()
	{
		// RegisterMenus runs earlier in Register, so ExtrasMenu's list becomes ExtrasBackButton,
		// then ExtrasArtGallery. The null focus keeps any focus already set.
		ShowInState(GameState.ExtrasMenu, null, "ExtrasArtGallery");
		ShowInState(GameState.ArtGallery, null, "ImageLow", "ExtrasBackToMainMenu", "ExtrasLabel");
		GalleryFontMaterial();
		GalleryFocusPoints();
		// Passed as a method group: BuildGalleryScene runs when the host loads ArtGallery, not
		// during registration.
		Host.RegisterScene("ArtGallery", BuildGalleryScene);
	}

	static void BuildGalleryScene()
	{
		GameObject root = new GameObject("ArtGallery");
		VD_HudButtonArtGalleryLowResolution low = Child(root, "ImageLow", typeof(MeshFilter), typeof(MeshRenderer), typeof(VD_HudButtonArtGalleryLowResolution))
			.GetComponent<VD_HudButtonArtGalleryLowResolution>();
		low.positionOffsetX = 60f;
		// The locked image uses the same 120 x 90 size as each page's preview.
		low.lockedMesh = GalleryQuad(120f, 90f);
		low.lockedAtlas = new Material(Shader.Find("Unlit/Transparent"));
		// Nine pages, each filled below with six images, 54 in all.
		VD_HudButtonArtGalleryLowResolution.TArtImage[][] pages = new VD_HudButtonArtGalleryLowResolution.TArtImage[9][];
		for (int p = 0; p < 9; p++)
		{
			pages[p] = new VD_HudButtonArtGalleryLowResolution.TArtImage[6];
			// Reset for every page, so up and down links stay within a page and the last caption
			// of one page is not linked to the first of the next.
			VD_HudTextArtGallery above = null;
			for (int e = 0; e < 6; e++)
			{
				// Each image gets a 120 x 90 preview quad, a 400 x 260 full-size quad and its own
				// material.
				pages[p][e] = new VD_HudButtonArtGalleryLowResolution.TArtImage(GalleryQuad(120f, 90f), GalleryQuad(400f, 260f), new Material(Shader.Find("Unlit/Transparent")));
				// Captions stand at x -150 and step down from y 75 by 30: e 0 gives 75 and e 5
				// gives -75. The object name and the text id are the same, for example
				// Page2Image3.
				VD_HudTextArtGallery caption = GalleryText(root, "Page" + p + "Image" + e, typeof(VD_HudTextArtGallery), "Page" + p + "Image" + e, -150f, 75f - 30f * e)
					.GetComponent<VD_HudTextArtGallery>();
				Child(caption.gameObject, "NewContent", typeof(MeshFilter), typeof(MeshRenderer));
				caption.Page = p;
				caption.ElementInPage = e;
				// p * 6 + e numbers the 54 images in order, so page 2, element 3 gives 15. Both
				// enums are cast from that same number.
				caption.ExtrasEventToUnlock = (UnlockedArtGallery)(p * 6 + e);
				caption.UnviewedArtGalleryEventToClear = (ExtrasUnviewedArtGalleryEvents)(p * 6 + e);
				if (above != null)
				{
					// Linked both ways: up from a caption reaches the one above it, and down from
					// that one comes back.
					caption.mUpHudElement = above;
					above.mDownHudElement = caption;
				}
				above = caption;
			}
		}
		// Page p goes to the field GalleryPage followed by p.
		low.GalleryPage0 = pages[0]; low.GalleryPage1 = pages[1]; low.GalleryPage2 = pages[2];
		low.GalleryPage3 = pages[3]; low.GalleryPage4 = pages[4]; low.GalleryPage5 = pages[5];
		low.GalleryPage6 = pages[6]; low.GalleryPage7 = pages[7]; low.GalleryPage8 = pages[8];

		// the full view over a black quad, and the page buttons
		Child(root, "ImageHigh", typeof(MeshFilter), typeof(MeshRenderer), typeof(VD_HudButtonArtGalleryHighResolution)).GetComponent<VD_HudElement>().zOrder = -3f;
		// The back is a unit quad scaled to 480 x 320. ImageHigh, ImageHighBack and BlackQuad take
		// zOrder -3, -2 and -1 in that order.
		GameObject back = Child(root, "ImageHighBack", typeof(MeshFilter), typeof(MeshRenderer), typeof(VD_HudButtonArtGalleryHighBackground));
		back.transform.localScale = new Vector3(480f, 320f, 1f);
		back.GetComponent<VD_HudElement>().zOrder = -2f;
		VD_HudElement black = Child(root, "BlackQuad", typeof(MeshFilter), typeof(MeshRenderer), typeof(VD_HudBackgroundTexture)).GetComponent<VD_HudElement>();
		black.zOrder = -1f;
		black.isTouchable = false;
		GalleryPageButton(root, "PreviousPageButton", false, -40f);
		GalleryPageButton(root, "NextPageButton", true, 40f);
		// The back button at (180, -120) loads Menu in the MainMenu state.
		VD_HudMenuButtonOnlyTextLoadLevel toMenu = GalleryText(root, "ExtrasBackToMainMenu", typeof(VD_HudMenuButtonOnlyTextLoadLevel), "back", 180f, -120f)
			.GetComponent<VD_HudMenuButtonOnlyTextLoadLevel>();
		toMenu.LevelToLoad = "Menu";
		toMenu.mStateToLoad = GameState.MainMenu;
		// The label reuses the Extras button's artgallery text id and cannot be touched.
		GalleryText(root, "ExtrasLabel", typeof(VD_HudText), "artgallery", 0f, 125f).GetComponent<VD_HudElement>().isTouchable = false;

		// the page indicator: one mark per page
		VD_HudArtGallerySelectorPages selector = Child(root, "PageSelector", typeof(VD_HudArtGallerySelectorPages)).GetComponent<VD_HudArtGallerySelectorPages>();
		// One mark per page, stored at the page's index, so mPages[p].mPage equals p.
		selector.mPages = new VD_HudArtGalleryPageSelector[9];
		for (int p = 0; p < 9; p++)
		{
			VD_HudArtGalleryPageSelector mark = Child(root, "PageSelector" + p, typeof(MeshFilter), typeof(MeshRenderer), typeof(VD_HudArtGalleryPageSelector))
				.GetComponent<VD_HudArtGalleryPageSelector>();
			mark.mPage = p;
			selector.mPages[p] = mark;
			mark.isTouchable = false;
			// Marks step 20 apart from -80: page 0 at -80, page 4 at 0, page 8 at 80, so the row
			// is centred.
			mark.positionOffsetX = -80f + 20f * p;
			mark.positionOffsetY = -140f;
			// Blank gave each mark a unit quad, so this scale makes it 8 x 8.
			mark.transform.localScale = new Vector3(8f, 8f, 1f);
		}
		// Created after every element of the scene, and starts the scene in the ArtGallery state.
		Loader("LevelLoader", GameState.ArtGallery);
	}

	static void GalleryPageButton(GameObject root, string name, bool next, float x)
	{
		VD_HudButtonArtGalleryChangePage button = Child(root, name, typeof(MeshFilter), typeof(MeshRenderer), typeof(VD_HudButtonArtGalleryChangePage))
			.GetComponent<VD_HudButtonArtGalleryChangePage>();
		button.mNextPage = next;
		// Previous uses the same quad turned 180 degrees; next keeps a rotation of 0.
		button.mRotationZ = next ? 0f : 180f;
		// One 30 x 30 quad serves as the normal, touched and selected mesh.
		button.normalMesh = button.touchedMesh = button.selectedMesh = GalleryQuad(30f, 30f);
		button.positionOffsetX = x;
		button.positionOffsetY = -110f;
	}

	// A text HUD element (its "AssociatedText" child, a text of the Menu pack) with a click area around its place
	static GameObject GalleryText(GameObject parent, string name, System.Type type, string textID, float x, float y)
	{
		// The object gets only the given type, so it has no mesh and Blank adds no art. The type
		// must derive from VD_HudText, or text below is null.
		GameObject go = Child(parent, name, type);
		Child(go, "AssociatedText", typeof(TextMesh));
		VD_HudText text = go.GetComponent<VD_HudText>();
		text.textID = textID;
		text.useCustomTextPack = true;
		text.textPackID = "Menu";
		text.positionOffsetX = x;
		text.positionOffsetY = y;
		// The click area reaches 50 beyond the element's place on the left and right, and 10 above
		// and below.
		text.clickQuadOffsetLeft = text.clickQuadOffsetRight = 50f;
		text.clickQuadOffsetTop = text.clickQuadOffsetBottom = 10f;
		return go;
	}

	static Mesh GalleryQuad(float w, float h)
	{
		Mesh mesh = new Mesh();
		// Corners sit at plus or minus half the size around the origin: 120 x 90 gives x from -60
		// to 60 and y from -45 to 45. The triangle order matches Blank's quad.
		mesh.vertices = new Vector3[] { new Vector3(-w / 2f, -h / 2f, 0f), new Vector3(w / 2f, -h / 2f, 0f), new Vector3(-w / 2f, h / 2f, 0f), new Vector3(w / 2f, h / 2f, 0f) };
		mesh.triangles = new int[] { 0, 2, 1, 2, 3, 1 };
		return mesh;
	}

	// Texts take their material from the font (VD_HudText.ChangeToCurrentLanguageFont), as a Unity font has one
	static void GalleryFontMaterial()
	{
		// Finds the prefab Register added before RegisterGallery runs; the cast to GameObject
		// depends on that registration.
		VD_FontResources fonts = ((GameObject)Resources.Load("FontResourcesStandard")).GetComponent<VD_FontResources>();
		// Assigns only when no material is set, so a material set earlier stays.
		if (fonts.NormalFont.material == null)
		{
			fonts.NormalFont.material = fonts.NormalMaterial;
		}
	}

	// The focus point overlays of the HUD, which the load-level text buttons hide before a scene loads
	static void GalleryFocusPoints()
	{
		// Checks the HUD prefab for a child with the name used below, so a second call adds
		// nothing.
		if (hudPrefab.transform.FindChild("HudFocusPointDarkness") != null)
		{
			return;
		}
		GameObject darkness = Child(hudPrefab, "HudFocusPointDarkness", typeof(MeshFilter), typeof(MeshRenderer), typeof(VD_HudFocusPointDarkness));
		// Four child quads, BlackQuad1 to BlackQuad4, under the darkness overlay.
		for (int i = 1; i <= 4; i++)
		{
			Child(darkness, "BlackQuad" + i, typeof(MeshFilter), typeof(MeshRenderer));
		}
		// The light and the spark are children of the light-spark object and are wired into its
		// fields here.
		VD_HudFocusPointLightSpark lightSpark = Child(hudPrefab, "HudFocusPointLightSpark", typeof(VD_HudFocusPointLightSpark)).GetComponent<VD_HudFocusPointLightSpark>();
		lightSpark.hudLight = Child(lightSpark.gameObject, "HudLight", typeof(MeshFilter), typeof(MeshRenderer), typeof(VD_HudLightSparkElement)).GetComponent<VD_HudLightSparkElement>();
		lightSpark.spark = Child(lightSpark.gameObject, "HudSpark", typeof(MeshFilter), typeof(MeshRenderer), typeof(VD_HudLightSparkElement)).GetComponent<VD_HudLightSparkElement>();
	}
}
