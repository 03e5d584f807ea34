/*
 * Manages the player's paint brushes, the paint supply and the custom mouse cursor, and plays the
 * brush particle effects. Initialize caches the other singletons, builds a character alpha mask
 * from the brush physics texture and selects the default brush. InitializeLevel then loads
 * per-world brush textures and prefabs, fills the paint pool and derives the sprite-sheet sizes.
 * Each frame Update flushes the terrain painter's removing quads and advances the particle timer,
 * while UpdateMouse places the cursor and spawns throttled particles from the position and color
 * that ShowPaintingParticleEffect stored. Reset returns all of this per-level state to its start,
 * including the selected brush, which depends on which color events have happened.
 */
using UnityEngine;
using System.Collections.Generic;

public class VD_BrushManager : VD_Manager {
	/// <summary>
	/// Assigned in Awake, so it is only usable after this component has awoken.
	/// </summary>
	public static VD_BrushManager Instance;

	public TerrainColor defaultBrushColor = TerrainColor.Blue;

	public TerrainColor auraColorWhenNoPalette = TerrainColor.Black;

	public Texture2D brushPhysicsTexture;
	
	public VD_Brush blueBrush;
	public VD_Brush redBrush;
	public VD_Brush greenBrush;
	public VD_Brush brownBrush;
	public VD_Brush yellowBrush;
	public VD_Brush eraserBrush;
	/// <summary>
	/// Can be null when a color without a brush was selected, because GetBrushFromColor returns
	/// null for such colors.
	/// </summary>
	VD_Brush selectedBrush;
	VD_Brush lastBrush;
	
	//just remove the painting when the distance between the paint and the brush is greater than this value
	public float removingDistance = 3.0f;
	public float removingSpeed = 1.0f;

	//How many pixels between a terrain and the next to calculate the camera
	public int paintBetweenTerrainsMargin = 10;

	protected VD_HudPalette hudPalette;
	protected VD_GameWorldManager gameWorldManager;
	protected VD_PhysicsManager physicsManager;
	
	protected VD_GraphicsSprite sprite;
	
	protected VD_PaintingsCamera paintingsCamera;
	
	protected Object paintParticle;
	protected Object stickedFloorParticle;

	public float lineWidth = 1.0f;
	public int maxPaintsPerObject = 20;

	public Object paintPrefab;

	/// <summary>
	/// Starts at brushZ after ResetBrushZ and moves by zIncr on each IncrBrushZ call; border quads
	/// read it with borderZDisplacement added.
	/// </summary>
	protected float currentBrushZ;
	public float brushZ = -5.7f;
	public float zIncr = -0.00001f;
	public float borderZDisplacement = -0.095f;
	public float permanentPaintingZDisplacement = -0.1f;
	public float brushParticleEffectZ = -9.5f;
	public float removedBrushZ = -13.0f;
	public float removingPaintingsZ = -8.9f;
	public float maxPainting;
	[System.NonSerialized]
	public float remainingPainting;
	public float borderScale = 5;
	[System.NonSerialized]
	public VD_PaintGeometry paintGeometry;
	public int standardTerrainWidth;
	private bool hasPaintedOnMagenta = false;
	
	public int brushWidth = 32;
	public int brushHeight = 32;
	public int eraserHeight = 96;
	public int eraserWidth = 96;
	public float brushAlphaMaskMinAlpha = 0.1f;
	[System.NonSerialized]
	public float brushTextureRelativeWidth;
	[System.NonSerialized]
	public float brushTextureRelativeHeight;
	[System.NonSerialized]
	public float numSpritesU;
	[System.NonSerialized]
	public float numSpritesV;
	protected Vector2 currentCoord;
	public float brushSeparationFactor = 0.5f;
	public float maxBrushDistancePerFrame = 120.0f;
	public float bounceTime = 0.6f;
	public float bounceCycles = 2.0f;
	public float bounceLength = 10.0f;
	
	public float minRebounceTime = 0.1f;
	public float removeBordersExtraQuadSizeFactor = 2.0f;
	
	private bool hasTouchedPaintableLastFrame = false;
	
	private float amountPaintedThisFrame;
	
	public int brushTextureWidth = 8;
	public int brushTextureHeight = 8;
	
	public float borderAnimationFrameRate = 15;
	
	public float recentAddedDecreaseSpeed = 1.0f;
	
	public bool paintBordersGraphicsActivated = true;
	public float borderVarianceX = 1.0f;
	public float borderVarianceY = 1.0f;
	public bool interestingBorder = true;
	public float minPaintDisplacement = 2.0f;
	public float minRecentPaintedIncr = 0.05f;
	public float recentAddedExtraSizeFactorX = 1.0f;
	public float recentAddedExtraSizeFactorY = 1.0f;
	
	[System.NonSerialized]
	public float currentTimeBetweenPaintParticles = 0.0f;
	public float timeBetweenPaintParticles = 0.2f;
	public float erasingParticleRelativeSize = 1.3f;
	public float brushParticleSize = 50.0f;
	public float brushParticlesSizeRandomization = 5.0f;
	public float particlesMovingSpeed = 100.0f;
	
	[System.NonSerialized]
	protected char[] alphaMask;
	public int alphaMaskResolutionFactor = 2;
	
	/// <summary>
	/// Set by AddRemovingQuad and cleared only in Reset, so once set Update calls ApplyChanges
	/// every frame until the next Reset.
	/// </summary>
	private bool addedRemovingQuads = false;
	
	public int maxNumberOfRemovingPaintingsAddedPerFrame = 6;
	
	protected VD_TerrainPainter terrainPainter;
	
	private int currentNumberOfRemovingPaintingsAddedThisFrame = 0;
	
	public float flashingAmount = 0.5f;

	public float flashSpeed = 1.0f;
	
	/// <summary>
	/// Grows when no pooled paint is available; cleared and refilled on each InitializeLevel.
	/// </summary>
	private List<VD_Paint> preCreatedPaintsForTerrainPaintersPool;
	public int preCreatedPaintsForTerrainPainters = 10;
	
	public float flashAutoPaintOnVoidDistance = 620;
	
	public int maxNumRepaintsAutopaintPerFrame = 6;

	public int maxParticlesCreatedWhenRemovingQuad = 6;
	Transform colorBarTransform;
	
	VD_LevelBrushes levelBrushes;

	VD_MenuManager menuManager;

	VD_InputManager inputManager;

	//Particle system that makes appear particles in mouse' trayectory
	List<VD_LogicParticle> mouseParticles;

	public Shader brushMaterialShader;

	//Max amount of particles at the same time
	const int maxShowParticles = 20;

	GameObject cursor;

	bool mForceWhite;

	bool mMouseVisible;
	bool mMouseChanged;
	Mesh cursorUnhold;
	Mesh cursorHold;
	bool mChangeMesh;

	VD_MiniGameController miniGameController;

	public Vector3 mouseDisplacementGameCursor = Vector3.zero;
	public Vector3 mouseDisplacementMenuCursor = Vector3.zero;
	public Vector3 mouseDisplacementShyphonithCursor = Vector3.zero;
	public Vector3 mouseDisplacementVaccumoreCursor = Vector3.zero;

	VD_InputManager mInputManager;

	void Awake(){
		Instance = this;
	}
	public void EndLevel(){
		FinishAllParticles ();
	}

	/// <summary>
	/// Reads the green brush's material texture, so it is only meaningful after
	/// SetLevelBrushTextures has assigned the level textures.
	/// </summary>
	public float GetBorderTextureWidth () {
		return greenBrush.GetMaterial().mainTexture.width;
	}
	
	public float GetBorderTextureHeight () {
		return greenBrush.GetMaterial().mainTexture.height;
	}
	
	public Transform GetPaletteTransform () {
		return hudPalette.transform;
	}
	
	public float GetBrushTextureRelativeWidth() {
		return brushTextureRelativeWidth;
	}
	
	public float GetBrushTextureRelativeHeight() {
		return brushTextureRelativeHeight;
	}
	
	/// <summary>
	/// With maxPainting at 0, float division yields NaN or infinity rather than throwing.
	/// </summary>
	public float GetRemainingPaintingPercentage () {
		 return remainingPainting / maxPainting;
	}
	
	/// <summary>
	/// With the defaults and a freshly reset z, a border returns -5.7 + -0.095 = -5.795.
	/// </summary>
	public float GetCurrentBrushZ(bool isBorder) {
		if(isBorder) {
			return currentBrushZ + borderZDisplacement;
		} else {
			return currentBrushZ;
		}
	}
	
	bool particlesActive = false;

	/// <summary>
	/// Stops both effects on the palette and on its first child, matching the objects that
	/// ShowPaintingParticleEffect starts them on.
	/// </summary>
	public void HideParticlesEffect() {
		gameWorldManager.StopFx("Born_Paint", hudPalette.gameObject, true);
		gameWorldManager.StopFx("Born_Paint", hudPalette.transform.GetChild(0).gameObject, true);
		gameWorldManager.StopFx("Borrar", hudPalette.gameObject, true);
		gameWorldManager.StopFx("Borrar", hudPalette.transform.GetChild(0).gameObject, true);
		particlesActive = false;
	}
	
	public bool IsParticleEffectVisible (){
		return particlesActive;
	}

	/// <summary>
	/// Reports the same flag as IsParticleEffectVisible: true between ShowPaintingParticleEffect
	/// and HideParticlesEffect or Reset.
	/// </summary>
	public bool IsPainting() {
		return particlesActive;
	}
	
	public void ResetAddedPaletteColors () {
		hudPalette.ResetAddedPaletteColors();
		SetSelectedBrushColor(defaultBrushColor);
	}
	
	TerrainColor nextParticlesColor;
	Vector3 nextParticlesPosition;	
	/// <summary>
	/// Stores the position and color for CreateParticles, which spawns from them later at a
	/// throttled rate; the eraser colors start the "Borrar" effect and every other color starts
	/// "Born_Paint", each stopping the other.
	/// </summary>
	public void ShowPaintingParticleEffect(Vector3 particlesPosition, TerrainColor particlesColor, bool resetLastParticlePosition){
		particlesActive = true;
		
		nextParticlesColor = particlesColor;
		nextParticlesPosition = particlesPosition;
		
		if((nextParticlesColor != TerrainColor.Black) && (nextParticlesColor != TerrainColor.NonTraspasableNonPaintable)){
			gameWorldManager.PlayFx("Born_Paint", hudPalette.gameObject, true, true);
			gameWorldManager.PlayFx("Born_Paint", hudPalette.transform.GetChild(0).gameObject, true, true);
			
			gameWorldManager.StopFx("Borrar", hudPalette.gameObject, true);
			gameWorldManager.StopFx("Borrar", hudPalette.transform.GetChild(0).gameObject, true);
		}else{
			gameWorldManager.PlayFx("Borrar", hudPalette.gameObject, true, true);
			gameWorldManager.PlayFx("Borrar", hudPalette.transform.GetChild(0).gameObject, true, true);
			
			gameWorldManager.StopFx("Born_Paint", hudPalette.gameObject, true);
			gameWorldManager.StopFx("Born_Paint", hudPalette.transform.GetChild(0).gameObject, true);
		}
	}
	
	/// <summary>
	/// Spawns at most one particle per timeBetweenPaintParticles, as the timer restarts from zero
	/// here and Update advances it and clamps it to the interval.
	/// </summary>
	void CreateParticles () {
		if(particlesActive){
			if(currentTimeBetweenPaintParticles >= timeBetweenPaintParticles){
				currentTimeBetweenPaintParticles = 0;
				SpawnOneParticle (nextParticlesPosition, GetParticleAnimation(nextParticlesColor), CalculateMovingDirection(nextParticlesPosition, nextParticlesColor), IsErasingParticle(nextParticlesColor));
			}
		}
	}
	
	/// <summary>
	/// White counts as erasing here even though GetBrushFromColor has no brush for it.
	/// </summary>
	bool IsErasingParticle (TerrainColor particlesColor) {
		return ((particlesColor == TerrainColor.Black) || (particlesColor == TerrainColor.NonTraspasableNonPaintable) || (particlesColor == TerrainColor.White));
	}
	
	Vector3 CalculateMovingDirection (Vector3 particlesPosition, TerrainColor particlesColor) {
		Vector3 movingDirection;
		
		if(IsErasingParticle(particlesColor)) {
			movingDirection = Vector3.zero;
		} else {
			// Picks a point in the square from -1 to 1 on both axes and normalizes it, so paint
			// particles fly in a random direction at unit length while erasing particles stay
			// still.
			movingDirection = new Vector3((0.5f - Random.value) * 2.0f, (0.5f - Random.value) * 2.0f, 0);
			movingDirection.Normalize();
		}
		
		return movingDirection;
	}
	
	/// <summary>
	/// Returns an empty string for any color not listed, after printing an error.
	/// </summary>
	public string GetParticleAnimation (TerrainColor particlesColor) {
		string particleAnimation = string.Empty;
		switch(particlesColor) {
			case TerrainColor.Red:
				particleAnimation = "Red";
				break;
			case TerrainColor.Blue:
				particleAnimation = "Blue";
				break;
			case TerrainColor.Brown:
				particleAnimation = "Brown";
				break;
			case TerrainColor.Green:
				particleAnimation = "Green";
				break;
			case TerrainColor.Yellow:
				particleAnimation = "Yellow";
				break;
			case TerrainColor.Black:
				particleAnimation = "Black";
				break;
			case TerrainColor.White:
				particleAnimation = "EraseWhite";
				break;
			case TerrainColor.NonTraspasableNonPaintable:
				particleAnimation = "NonTraspasableNonPaintable";
				break;
			default:
				print ("Error: selected brush not found");
				break;
		}
		
		return particleAnimation;
	}
	
	/// <summary>
	/// Creates two particles: one at the paint position, jittered by up to half of
	/// brushParticleSize on each axis unless erasing, and one at the mouse plus the game cursor
	/// offset, which is the only one kept in mouseParticles.
	/// </summary>
	public void SpawnOneParticle (Vector3 particlesPosition, string particleAnimation, Vector3 movingDirection, bool isErasingParticle ) {
		Vector3 displacedPosition = particlesPosition;
		if(!isErasingParticle) {
			displacedPosition = new Vector3(particlesPosition.x + (0.5f - Random.value) * brushParticleSize, particlesPosition.y + (0.5f - Random.value) * brushParticleSize, brushParticleEffectZ);
		} else {
			displacedPosition = new Vector3(displacedPosition.x, displacedPosition.y, brushParticleEffectZ);
		}
			
		// With brushParticleSize 50 and randomization 5 the size lies between 45 and 50; an
		// erasing particle is multiplied by 1.3, giving 58.5 to 65.
		float random = brushParticleSize - Random.value * brushParticlesSizeRandomization;
		if(isErasingParticle) {
			random *= erasingParticleRelativeSize;
		}
		Quaternion rotation = Quaternion.Euler(new Vector3(0, 0, Random.value * 360.0f));

		// When forced, both particles use the white erase animation whatever color was passed in.
		if(mForceWhite){
			particleAnimation = GetParticleAnimation(TerrainColor.White);
		}

		VD_LogicParticle p = gameWorldManager.InitParticle(ParticleType.Paint, TextAnchor.MiddleCenter, displacedPosition, rotation, random, particleAnimation);
		p.SetMoving(movingDirection, particlesMovingSpeed);

		rotation = Quaternion.Euler(new Vector3(0, 0, Random.value * 360.0f));
		// The mouse particle uses 80% of the base size, so with the defaults it lies between 35
		// and 40, and it is given no movement.
		float random2 = brushParticleSize * 0.8f - Random.value * brushParticlesSizeRandomization;
		p = gameWorldManager.InitParticle(ParticleType.Paint, TextAnchor.MiddleCenter, inputManager.GetWorldMousePosition() + mouseDisplacementGameCursor, rotation, random2, particleAnimation);
		mouseParticles.Add(p);
		
		RefreshMouseParticlesList();
	}

	public void ForceWhiteParticle(bool forceWhite){
		mForceWhite = forceWhite;
	}

	/// <summary>
	/// Finishes and clears all mouse particles; ShowMouse calls it on every update while the
	/// palette is in the HUD.
	/// </summary>
	private void SpawnMouseParticle () {
		FinishAllParticles();
	}

	void RefreshMouseParticlesList(){
		// Walks backwards so that removing an entry does not shift an element that has not yet
		// been checked.
		for(int i = mouseParticles.Count-1; i >= 0; --i){
			if(mouseParticles[i].GetCurrentState() == VD_Logic.LogicState.Disactivated){
				mouseParticles.Remove (mouseParticles[i]);
			}
		}
	}

	/// <summary>
	/// Every branch leaves the cursor renderer disabled; the branches differ only in which offset
	/// is added to the mouse world position. Runs while the mouse is visible or the game is paused.
	/// </summary>
	void ShowMouse(){
		if (mMouseVisible || menuManager.IsPauseGameState(menuManager.GetGameState())){
			Vector3 offsetToApply = Vector3.zero;
			if (menuManager.IsMenuMode(menuManager.GetGameState()) || menuManager.IsPauseGameState(menuManager.GetGameState())){
				if (menuManager.IsLoadingScreenActive()){
					cursor.GetComponent<Renderer>().enabled = false;
					offsetToApply = mouseDisplacementMenuCursor;
				}else{
					cursor.GetComponent<Renderer>().enabled = false;
					offsetToApply = mouseDisplacementMenuCursor;
				}
			}else if (menuManager.GetGameState() == GameState.Minigame){
				cursor.GetComponent<Renderer>().enabled = false;
				// Minigames other than these two names get no offset.
				if (miniGameController.GetMiniGameName().CompareTo("Vaccumore") == 0){
					offsetToApply = mouseDisplacementVaccumoreCursor;
				}else if (miniGameController.GetMiniGameName().CompareTo("Shyphonith") == 0){
					offsetToApply = mouseDisplacementShyphonithCursor;
				}
			}else if(hudPalette.isAddedToHudManager){
				cursor.GetComponent<Renderer>().enabled = false;
				SpawnMouseParticle ();
			}else{
				cursor.GetComponent<Renderer>().enabled = false;
			}

			cursor.transform.position = inputManager.GetWorldMousePosition() + offsetToApply;

			// Particle spawning is tied to this method, so particles only appear while the mouse
			// is visible or the game is paused and UpdateMouse is being called.
			CreateParticles();
		}else{
			cursor.GetComponent<Renderer>().enabled = false;
		}
	}

	public void ChangeMouseVisible(bool aVisible){
		bool wasMouseVisible = mMouseVisible;
		mMouseVisible = aVisible;
		// While playing with the palette in the HUD the cursor renderer stays hidden even when
		// visibility is requested.
		if (aVisible == true && hudPalette.isAddedToHudManager == true && menuManager.IsPlayingGameState() == true){
			cursor.GetComponent<Renderer>().enabled = false;
		}else{
			cursor.GetComponent<Renderer>().enabled = aVisible;
		}

		// When the mouse was hidden before this call, the cursor is repositioned and refreshed
		// immediately instead of waiting for the next UpdateMouse.
		if (wasMouseVisible == false){
			UpdateMouse ();
		}
	}

	public bool IsMouseVisisble(){
		return mMouseVisible;
	}

	/// <summary>
	/// The old cursor is hidden before the swap so that two cursors are never shown at once; this
	/// overload turns off mesh swapping.
	/// </summary>
	public void ChangeMouseCursor(GameObject aNewCursor){
		cursor.GetComponent<Renderer>().enabled = false;
		cursor = aNewCursor;
		cursor.GetComponent<Renderer>().enabled = false;
        mChangeMesh = false;
		mMouseChanged = true;
	}

	/// <summary>
	/// With aChangeMesh, UpdateMouse later swaps between the hold and unhold meshes on left button
	/// down and up; the unhold mesh is applied right away.
	/// </summary>
	public void ChangeMouseCursor(GameObject aNewCursor, bool aChangeMesh, Mesh aUnholdMesh, Mesh aHoldMesh){
		mChangeMesh = aChangeMesh;
		cursorUnhold = aUnholdMesh;
		cursorHold = aHoldMesh;
		cursor.GetComponent<Renderer>().enabled = false;
		cursor = aNewCursor;
		cursor.GetComponent<Renderer>().enabled = false;
		mMouseChanged = true;

		if (aChangeMesh){
			cursor.GetComponent<MeshFilter>().mesh = cursorUnhold;
		}
	}

	/// <summary>
	/// Returns to the child named "MousePointer", the same object Initialize picks, and stops mesh
	/// swapping because mMouseChanged is cleared.
	/// </summary>
	public void ResetMouseCursor(){
		cursor.GetComponent<Renderer>().enabled = false;
		cursor = transform.FindChild("MousePointer").gameObject;
		cursor.GetComponent<Renderer>().enabled = false;
		mMouseChanged = false;
	}

	public void SetHasPaintedOnMagenta(bool has){
		// The particles are finished on every call while the flag is still false, including a call
		// with false, but they are not removed from the list here.
		if (!hasPaintedOnMagenta){
			//Si es la primera vez que pintamos sobre el magenta.. borramos todas las particulas
			for (int i = 0; i < mouseParticles.Count; ++i){
				mouseParticles[i].FinishParticle();
			}
		}
		hasPaintedOnMagenta = has;
	}

	public bool HasPaintedOnMagenta(){
		return hasPaintedOnMagenta;
	}

	/// <summary>
	/// u and v are expected from 0 to 1. With brushWidth and brushHeight 32 and factor 2 the grid
	/// is 64 by 64; u = v = 0.5 gives (int)(31.5) = 31, so index 31*64 + 31 = 2015. An index
	/// outside the array returns 'w'.
	/// </summary>
	public char GetAlphaMaskValue(float u, float v) {
		int index = (int)(v*(brushHeight * alphaMaskResolutionFactor - 1)) * brushWidth * alphaMaskResolutionFactor + (int)(u*(brushWidth * alphaMaskResolutionFactor - 1));
		if((index >= 0) && (index < alphaMask.Length)) {
			return alphaMask[index];
		} else {
			return 'w';
		}
	}
	
	/// <summary>
	/// Samples the texture by nearest lower pixel: with a 128-pixel-high texture and a 64-row mask,
	/// row j reads texture row 2j. A cell is 'b' when that pixel's alpha is above
	/// brushAlphaMaskMinAlpha.
	/// </summary>
	void CalculateAlphaMask () {
		Texture2D originTexture = brushPhysicsTexture;
		Color[] pixels = originTexture.GetPixels(0, 0, originTexture.width, originTexture.height);
		int height = brushHeight * alphaMaskResolutionFactor;
		int width = brushWidth * alphaMaskResolutionFactor;
		alphaMask = new char[width * height];
		for(int j = 0; j < height; ++j) {
			for(int k = 0; k < width; ++k) {
				Color pixelColor = pixels[((int)(((float)j/(float)height) * originTexture.height )) * originTexture.width + (int)(((float)k/((float)width)) * originTexture.width)];
				if(pixelColor.a > brushAlphaMaskMinAlpha) {
					alphaMask[j*width + k] = 'b';
				} else {
					alphaMask[j*width + k] = 'w';
				}
			}
		}
	}
	
	/// <summary>
	/// Called from Reset, so every level starts painting at brushZ again.
	/// </summary>
	public void ResetBrushZ() {
		currentBrushZ = brushZ;
	}
	
	/// <summary>
	/// Each call moves the next paint by zIncr; with the defaults, 100 calls take z from -5.7 to
	/// -5.701.
	/// </summary>
	public void IncrBrushZ() {
		currentBrushZ += zIncr;
	}
	
	/// <summary>
	/// The singletons read here must already exist, and brushPhysicsTexture must be set before the
	/// alpha mask is built.
	/// </summary>
	public override void Initialize () {
		base.Initialize ();

		hudPalette = VD_HudPalette.Instance;

		colorBarTransform = VD_HudColorBarCounter.Instance.transform;

		physicsManager = VD_PhysicsManager.Instance;
		gameWorldManager = VD_GameWorldManager.Instance;
		menuManager = VD_MenuManager.Instance;
		
		paintingsCamera = VD_PaintingsCamera.Instance;
		
		inputManager = VD_InputManager.Instance;
		
		preCreatedPaintsForTerrainPaintersPool = new List<VD_Paint>();
		
		mouseParticles = new List<VD_LogicParticle>();

		CalculateAlphaMask();

		Cursor.visible = false;
		cursor = transform.FindChild("MousePointer").gameObject;

		// Every brush in the scene must be initialized before SetSelectedBrushColor picks one of
		// them.
		Object[] brushes = FindObjectsOfType(typeof(VD_Brush));
		foreach (var brush in brushes)
		{
			VD_Brush brushComponent = (VD_Brush) brush;
			brushComponent.Initialize ();
		}

		SetSelectedBrushColor (defaultBrushColor);

		// Doubled in place before being passed to the terrain painter, so any further call of
		// Initialize would double them again.
		removingSpeed *= 2;
		recentAddedDecreaseSpeed *= 2;
		
		terrainPainter = (VD_TerrainPainter)GetComponent("VD_TerrainPainter");
		terrainPainter.paintLayer = LayerMask.NameToLayer("Paintings");
		
		// This painter has no terrain; it draws the removing quads that AddRemovingQuad queues.
		terrainPainter.InitializeTerrainPainter(this, (VD_Terrain)null, physicsManager, removingSpeed, removingDistance, false, 0);

		sprite = (VD_GraphicsSprite)GetComponent("VD_GraphicsSprite");

		mInputManager = VD_InputManager.Instance;
	}
	
	/// <summary>
	/// A new paint is always added to the pool, so the pool grows whenever no pooled paint is free.
	/// </summary>
	VD_Paint CreatePaint () {
		GameObject paint = (GameObject)Instantiate(paintPrefab);
		paint.GetComponent<MeshFilter>().mesh.Clear();
		
		VD_Paint paintScript = paint.GetComponent<VD_Paint>();
		paintScript.PreInitialize();
		
		preCreatedPaintsForTerrainPaintersPool.Add(paintScript);

		return paintScript;
	}
	
	void PreCreatePaintsForTerrainPainters () {
		preCreatedPaintsForTerrainPaintersPool.Clear();
		for(int k = 0; k < preCreatedPaintsForTerrainPainters; ++k) {
			CreatePaint();
		}
	}
	
	/// <summary>
	/// Returns the first pooled paint whose AvailableForUse is true, in pool order, and creates a
	/// new paint only when none is.
	/// </summary>
	public VD_Paint GetPaintFromPoolOrCreateNewOne () {
		for(int k = 0; k < preCreatedPaintsForTerrainPaintersPool.Count; ++k) {
			if(preCreatedPaintsForTerrainPaintersPool[k].AvailableForUse()) {
				return preCreatedPaintsForTerrainPaintersPool[k];
			}
		}
		return CreatePaint();
	}
	
	/// <summary>
	/// At most maxNumberOfRemovingPaintingsAddedPerFrame quads are painted between two Update
	/// calls, which reset the counter; extra calls are dropped, but they still set the flag that
	/// triggers ApplyChanges.
	/// </summary>
	public void AddRemovingQuad (Vector3 position, TerrainColor color) {
		addedRemovingQuads = true;
		if(currentNumberOfRemovingPaintingsAddedThisFrame < maxNumberOfRemovingPaintingsAddedPerFrame) {
			terrainPainter.PaintRemovingQuad(color, false, position, colorBarTransform);
			currentNumberOfRemovingPaintingsAddedThisFrame++;
		}
	}

    public void SetBornWhenNoPalette()
    {
        gameWorldManager.GetBorn().GetAura().SetColor(auraColorWhenNoPalette);
    }

	/// <summary>
	/// Unlike SetBornAura, this sets the target color without forcing it, so the aura can change
	/// gradually.
	/// </summary>
	public void UpdateBornAura () {

		if (hudPalette.isAddedToHudManager) {
			gameWorldManager.GetBorn().GetAura().SetColor (selectedBrush.paintColor);
		}else{
			gameWorldManager.GetBorn ().GetAura ().SetColor (auraColorWhenNoPalette);
		}

	}
	
	/// <summary>
	/// The system cursor is hidden on every frame, even before updating is allowed.
	/// </summary>
	void Update () {

		Cursor.visible = false;

		if(!canStartUpdating) {
			return;
		}

		// Changes are applied before the counter is reset and before UpdatePaintings runs, so the
		// quads added since the last frame are included.
		if(addedRemovingQuads) {
			terrainPainter.ApplyChanges();
		}

		//Reset number of removing paintings added per frame
		currentNumberOfRemovingPaintingsAddedThisFrame = 0;

		terrainPainter.UpdatePaintings();
		amountPaintedThisFrame = 0;
		
		hasTouchedPaintableLastFrame = physicsManager.HasTouchedPaintableLastFrame();
		
		currentTimeBetweenPaintParticles += Time.deltaTime;
		// Clamping keeps the timer from storing more than one interval, so after a pause
		// CreateParticles spawns one particle rather than a burst.
		if(currentTimeBetweenPaintParticles > timeBetweenPaintParticles) {
			currentTimeBetweenPaintParticles = timeBetweenPaintParticles;
		}


	}

	public void UpdateMouse(){
		ShowMouse();
		
		// Mesh swapping only happens after a cursor was set with the mesh overload and before
		// ResetMouseCursor or Reset clears the flags.
		if(mChangeMesh && mMouseChanged){
			if (Input.GetMouseButtonDown(0)){
				cursor.GetComponent<MeshFilter>().mesh = cursorHold;
			}
			if (Input.GetMouseButtonUp(0)){
				cursor.GetComponent<MeshFilter>().mesh = cursorUnhold;
			}
		}
	}

	/// <summary>
	/// Needs at least two characters, since Substring(0, 2) throws on shorter input; a first letter
	/// c or C returns "COMMON" before any number is checked.
	/// </summary>
	public static string ParseFirstNumber (string s) {
		int number;

		string result = s.Substring (0, 2);
		
		if(s[0] == 'c' || s[0] == 'C') {
			return "COMMON";
		}
		if (int.TryParse (result, out number)) {
			return result;
		}
		return string.Empty;
	}
	
	/// <summary>
	/// Splits s on the regex pattern and reads the first two characters after the first match. For
	/// "Level_World03_02" and "World", the parts are "Level_" and "03_02", giving "03".
	/// </summary>
	public string ParseStringAndGetNumber (string pattern, string s) {
		string[] aux;
		string cadena2 = string.Empty;


		aux = System.Text.RegularExpressions.Regex.Split(s, pattern);


		if (aux.Length > 1 && aux[1].Length > 1) {
			cadena2 = ParseFirstNumber (aux[1]);

			if (cadena2.CompareTo (string.Empty) != 0) {
				return cadena2;
			}

		}
		return string.Empty;
	}

	/// <summary>
	/// Returns -1 when no number follows "World"; for "Level_World03_02" it returns 3.
	/// </summary>
	public int GetWorld(string levelName){
		string s = ParseStringAndGetNumber ("World", levelName);
		
		if(s.CompareTo (string.Empty) != 0){
			return System.Convert.ToInt32(s);
		}
		else{
			return -1;
		}
	}
	
	public void ReleaseBrushTextures () {

		blueBrush.ReleaseBrushMaterial();
		redBrush.ReleaseBrushMaterial();
		yellowBrush.ReleaseBrushMaterial();
		greenBrush.ReleaseBrushMaterial();
		brownBrush.ReleaseBrushMaterial();
		eraserBrush.ReleaseBrushMaterial();
	}
	
	/// <summary>
	/// With levelNumber 203 the world is 2 and "BrushesWorld02" is loaded; the "0" prefix is fixed,
	/// so world 12 would ask for "BrushesWorld012". A failed load falls back to the world 1
	/// resources.
	/// </summary>
	void SetLevelBrushTextures (int levelNumber) {

		int world = levelNumber / 100;

		Object brushes = Resources.Load("BrushesWorld0" + world);

		if (brushes == null){
			brushes = Resources.Load("BrushesWorld01");
		}
		// The clone exists only so that each brush can read its textures from the VD_LevelBrushes
		// component; it is destroyed once all six brushes have taken them.
		Object brushesClone = Instantiate(brushes, new Vector3(0, 0, 0), Quaternion.identity);
		GameObject brushesCloneGameObject = (GameObject) brushesClone;
		VD_LevelBrushes brushesCloneScript = (VD_LevelBrushes) brushesCloneGameObject.GetComponent(typeof(VD_LevelBrushes));
		blueBrush.SetLevelBrushTexture(brushesCloneScript);
		redBrush.SetLevelBrushTexture(brushesCloneScript);
		yellowBrush.SetLevelBrushTexture(brushesCloneScript);
		greenBrush.SetLevelBrushTexture(brushesCloneScript);
		brownBrush.SetLevelBrushTexture(brushesCloneScript);
		eraserBrush.SetLevelBrushTexture(brushesCloneScript);
		
		paintParticle = Resources.Load("PaintParticleWorld0" + world);

		if (paintParticle == null){
			paintParticle = Resources.Load("PaintParticleWorld01");
		}

		stickedFloorParticle = Resources.Load("StickedFloorParticleWorld0" + world);

		if (stickedFloorParticle == null){
			stickedFloorParticle = Resources.Load("StickedFloorParticleWorld01");
		}
		
		DestroyImmediate(brushesClone);
	}
	
	public Object GetPaintParticlePrefab () {

		return paintParticle;
	}
	
	public Object GetStickedFloorParticlePrefab () {

		return stickedFloorParticle;
	}
		
	void SetBornAura () {
		gameWorldManager.GetBorn().GetAura().SetColor (selectedBrush.paintColor);
		gameWorldManager.GetBorn().GetAura().ForceToTargetColor();
	}

	/// <summary>
	/// SetLevelBrushTextures must come before the prefetch and the size calculations, because they
	/// use paintParticle and the green brush's new texture.
	/// </summary>
	public void InitializeLevel (int levelNumber) {
		PreCreatePaintsForTerrainPainters();
		SetLevelBrushTextures(levelNumber);

		if (gameWorldManager.GetBorn() != null) {
			SetBornAura ();
		}
		
		//prefetch
		GameObject auxPaint = (GameObject)Instantiate(paintPrefab);
		DestroyImmediate(auxPaint);

		auxPaint = (GameObject)Instantiate(paintParticle);
		DestroyImmediate(auxPaint);
		
		// Float division because the getter returns float; a 64-pixel-wide border texture with
		// brushTextureWidth 8 gives 0.125 and 8 sprites across, while a 70-pixel texture gives
		// 8.75 truncated to 8.
		brushTextureRelativeWidth = brushTextureWidth / GetBorderTextureWidth();
		brushTextureRelativeHeight = brushTextureHeight / GetBorderTextureHeight();
		
		numSpritesU = (int)(GetBorderTextureWidth() / brushTextureWidth);
		numSpritesV = (int)(GetBorderTextureHeight() / brushTextureHeight);

		miniGameController = VD_MiniGameController.Instance;
		
		//Cached for rapid access from project
		CreateBasicGeometry();

		FinishAllParticles ();
	}
	
	/// <summary>
	/// The near clip plane is negated, so paints placed with z below this value fall outside the
	/// paintings camera; without that camera, -100000 is returned.
	/// </summary>
	public float GetPaintingsCameraMinZ () {
		if(paintingsCamera == null) {
			return -100000;
		} else {
			return (-paintingsCamera.GetComponent<Camera>().nearClipPlane);
		}
	}
	
	void CreateBasicGeometry () {
		paintGeometry = new VD_PaintGeometry();
		paintGeometry.Initialize();
	}
	
	void CalculateGraphicsMaskColor (ref TerrainTextureReader reader, int index) {
	}
	
	/// <summary>
	/// The selected brush is kept only if the event that grants its color has happened; otherwise
	/// auraColorWhenNoPalette is selected, which with the default Black means the eraser.
	/// </summary>
	public void Reset () {
		hasPaintedOnMagenta = false;
		addedRemovingQuads = false;

		particlesActive = false;

		currentNumberOfRemovingPaintingsAddedThisFrame = 0;
		
		terrainPainter.DeletePaintings();
		
		bool eventHappened = false;

		// Any color not listed, such as White, prints an error and counts as not granted.
		switch(selectedBrush.paintColor) {
			case TerrainColor.Red:
				eventHappened = gameWorldManager.EventHappened (GameEvent.GetRedColor);
				break;
			case TerrainColor.Blue:
				eventHappened = gameWorldManager.EventHappened (GameEvent.GetBlueColor);
				break;
			case TerrainColor.Brown:
				eventHappened = gameWorldManager.EventHappened (GameEvent.GetBrownColor);
				break;
			case TerrainColor.Green:
				eventHappened = gameWorldManager.EventHappened (GameEvent.GetGreenColor);
				break;
			case TerrainColor.Yellow:
				eventHappened = gameWorldManager.EventHappened (GameEvent.GetYellowColor);
				break;
			case TerrainColor.Black:
				eventHappened = gameWorldManager.EventHappened (GameEvent.GetEraserColor);
				break;
			default:
				print ("Error: selected brush not found");
				break;
		}

		if (eventHappened == true) {
			SetSelectedBrushColor (selectedBrush.paintColor);
		} else {
			SetSelectedBrushColor (auraColorWhenNoPalette);
		}
		
		// lastBrush is set after the reselection, so GetLastBrushMaterial matches the brush chosen
		// here.
		lastBrush = selectedBrush;
		
		RefillPainting();

		ResetBrushZ();

		if(gameWorldManager.GetBorn() != null) {
			gameWorldManager.GetBorn().GetAura().ForceToTargetColor();
		}

		ResetBorderAnimations();

		
		hasTouchedPaintableLastFrame = false;
		amountPaintedThisFrame = 0;

		ForceWhiteParticle(false);
		mMouseVisible = true;
		mMouseChanged = false;
		mChangeMesh = false;
		
		HideParticlesEffect();
		
		// The timer starts full, so the first CreateParticles call after a reset spawns a particle
		// at once.
		currentTimeBetweenPaintParticles = timeBetweenPaintParticles;
	
		cursorUnhold = null;
		cursorHold = null;
	}
	
	void ResetBorderAnimations () {
		currentCoord = Vector2.zero;
	}
	
	public void RefillPainting () {
		remainingPainting = maxPainting;

		hudPalette.SetRemainingPainting(1.0f);
	}
	
	/// <summary>
	/// Adds to the supply, capped at maxPainting; the HUD fill is not updated while the palette
	/// color is Black.
	/// </summary>
	public void ReloadPainting (float amount) {
		if(amount != 0) {
			amountPaintedThisFrame += amount;
			remainingPainting += amount;
			if(remainingPainting > maxPainting) {
				remainingPainting = maxPainting;
			}
			if(hudPalette.choosenColor != TerrainColor.Black) {
				hudPalette.SetRemainingPainting(GetRemainingPaintingPercentage());
			}
		}
	}
	
	/// <summary>
	/// Removes from the supply and floors it at 0; with maxPainting 100 and 10 left, using 15
	/// leaves 0 and the HUD shows 0. Both this and ReloadPainting add the positive amount to
	/// amountPaintedThisFrame.
	/// </summary>
	public void UsePainting (float amount) {
		if(amount != 0) {
			amountPaintedThisFrame += amount;
			remainingPainting -= amount;
			if(remainingPainting < 0) {
				remainingPainting = 0;
			}
			if(hudPalette.choosenColor != TerrainColor.Black) {
				hudPalette.SetRemainingPainting(GetRemainingPaintingPercentage());
			}
		}
	}
	
	public bool HasTouchedPaintableLastFrame () {
		return hasTouchedPaintableLastFrame;
	}
	
	/// <summary>
	/// Returns the terrain painter's IsEmpty result directly.
	/// </summary>
	public bool IsRemovingPaintings () {
		return terrainPainter.IsEmpty();
	}
	
	/// <summary>
	/// The eraser (Black) may be used with an empty supply, but nothing can be painted unless the
	/// palette is in the HUD.
	/// </summary>
	public bool CanPaint() {
		return (hudPalette.isAddedToHudManager && (remainingPainting > 0 || GetSelectedBrushTerrainColor() == TerrainColor.Black));
	}
	
	public VD_Brush GetSelectedBrush() {
		return selectedBrush;
	}
	
	public Material GetSelectedBrushMaterial () {
		return selectedBrush.GetMaterial();
	}
	
	public Material GetLastBrushMaterial () {
		return lastBrush.GetMaterial();
	}
	
	public VD_PaintGeometry GetBasicBrushGeometry () {
		return paintGeometry;
	}
	
	public float GetSelectedBrushSeparationFactor () {	
		return brushSeparationFactor;
	}
	
	public TerrainColor GetSelectedBrushTerrainColor () {
		return selectedBrush.paintColor;
	}
	
	/// <summary>
	/// Colors without a brush, such as White, print an error and return null.
	/// </summary>
	public VD_Brush GetBrushFromColor(TerrainColor color){
		switch(color) {
		case TerrainColor.Red:
			return redBrush;
		case TerrainColor.Blue:
			return blueBrush;
		case TerrainColor.Brown:
			return brownBrush;
		case TerrainColor.Green:
			return greenBrush;
		case TerrainColor.Yellow:
			return yellowBrush;
		case TerrainColor.Black:
			return eraserBrush;
		default:
			print ("Error: selected brush not found " + color);
			return null;
		}
	}
	
	/// <summary>
	/// The aura receives the requested color even when no brush matches it and selectedBrush
	/// becomes null.
	/// </summary>
	public void SetSelectedBrushColor(TerrainColor color) {
		selectedBrush = GetBrushFromColor (color);
		
		if (gameWorldManager.GetBorn() != null) {
			gameWorldManager.GetBorn().GetAura().SetColor(color);
		}
	}

	/// <summary>
	/// Each non-null particle is finished before the list is emptied, so none stays active without
	/// being tracked.
	/// </summary>
	public void FinishAllParticles(){
		for (int i = 0; i < mouseParticles.Count; ++i) {
			if (mouseParticles[i] != null)
				mouseParticles[i].FinishParticle ();
		}

		mouseParticles.Clear ();
	}

	/// <summary>
	/// Reports whether the event granting this color has happened; colors outside the six brush
	/// colors print an error and return false.
	/// </summary>
	public bool HasBrushColor(TerrainColor color){
		bool eventHappened = false;
		switch(color) {
			case TerrainColor.Red:
				eventHappened = gameWorldManager.EventHappened(GameEvent.GetRedColor);
				break;
			case TerrainColor.Blue:
				eventHappened = gameWorldManager.EventHappened(GameEvent.GetBlueColor);
				break;
			case TerrainColor.Brown:
				eventHappened = gameWorldManager.EventHappened(GameEvent.GetBrownColor);
				break;
			case TerrainColor.Green:
				eventHappened = gameWorldManager.EventHappened(GameEvent.GetGreenColor);
				break;
			case TerrainColor.Yellow:
				eventHappened = gameWorldManager.EventHappened(GameEvent.GetYellowColor);
				break;
			case TerrainColor.Black:
				eventHappened = gameWorldManager.EventHappened(GameEvent.GetEraserColor);
				break;
			default:
				print ("Error: selected brush not found");
				break;
		}

		return eventHappened;
	}
}
