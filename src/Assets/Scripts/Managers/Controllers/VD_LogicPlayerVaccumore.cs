using UnityEngine;
using System.Collections.Generic;

// A Vaccumore of the minigame. The foods (and the bonus) in its suction zone, its trigger, fly to its mouth at its
// sucking speed and are eaten there. A food of its menu scores and leaves the menu, and a whole menu eaten gives a
// life back and a new menu; any other food costs a life. The bonus gives it an iron stomach for a while: it eats
// anything, on fire (the points times the multiplier).
[RequireComponent (typeof(VD_PhysicsTrigger))]
public class VD_LogicPlayerVaccumore : VD_Logic
{
	public Transform mouth;
	public float eatDistance = 20f;
	public int pointsPerAliment = 100;
	// the menu's places, and the pictures of Alimento1..7
	public Renderer[] menuSlots;
	public Mesh[] alimentMeshes;

	private VD_MinigameVaccumoreLogic gameLogic;
	private VD_MinigameVaccumoreObjectManager objectManager;
	private List<string> menu = new List<string>();
	private bool menuShown;
	private int menusEaten;
	private float velocityModifier;
	private float timerIronStomach;
	private int multiplicadorOnFire;
	private float ironStomachLeft;

	public void InitializeVaccumore(float timerIronStomach, int multiplicadorOnFire)
	{
		this.timerIronStomach = timerIronStomach;
		this.multiplicadorOnFire = multiplicadorOnFire;
	}

	public override void Initialize()
	{
		gameLogic = (VD_MinigameVaccumoreLogic)FindObjectOfType(typeof(VD_MinigameVaccumoreLogic));
		objectManager = (VD_MinigameVaccumoreObjectManager)FindObjectOfType(typeof(VD_MinigameVaccumoreObjectManager));
		base.Initialize();
	}

	// the menu stays as the object manager filled it; it shows once the round starts
	public override void Reset()
	{
		base.Reset();
		menusEaten = 0;
		ironStomachLeft = 0f;
		menuShown = false;
		DrawMenu();
	}

	public void SetVelocityModifier(float modifier)
	{
		velocityModifier = modifier;
	}

	public void AddSuckingVelocityModifier(float modifier)
	{
		velocityModifier += modifier;
	}

	// A new menu (reset), or the eaten places of the menu filled again: each one a food the object manager will throw
	public void FillVaccumoreMenu(bool reset)
	{
		if (reset)
		{
			menu.Clear();
		}
		while (menu.Count < objectManager.GetVaccumoreMenuSize())
		{
			menu.Add(objectManager.GenerateOneAliment());
		}
		DrawMenu();
	}

	public void UpdateVaccumoreMenuGraphics()
	{
		menuShown = true;
		DrawMenu();
	}

	public int GetMenusEaten()
	{
		return menusEaten;
	}

	bool IsOnFire()
	{
		return ironStomachLeft > 0f;
	}

	void DrawMenu()
	{
		for (int i = 0; i < menuSlots.Length; i++)
		{
			menuSlots[i].enabled = menuShown && i < menu.Count;
			if (i < menu.Count)
			{
				menuSlots[i].GetComponent<MeshFilter>().sharedMesh = alimentMeshes[int.Parse(menu[i].Substring("Alimento".Length)) - 1];
			}
		}
	}

	// the game is over: it eats no more
	public override void KillIt(Dying wayToDie)
	{
		ChangeState(LogicState.Die);
	}

	protected override LogicState UpdateState()
	{
		ironStomachLeft -= Time.deltaTime;
		return currentState;
	}

	// The suction zone: what comes in flies to the mouth, weightless, and is eaten there; what goes out falls again
	void PhysicsTriggerEnter(VD_Physics body)
	{
		PhysicsTriggerStay(body);
	}

	void PhysicsTriggerStay(VD_Physics body)
	{
		VD_PhysicsMovable food = body as VD_PhysicsMovable;
		if (food == null || currentState == LogicState.Die)
		{
			return;
		}
		Vector3 toMouth = mouth.position - food.transform.position;
		toMouth.z = 0f;
		if (toMouth.magnitude < eatDistance)
		{
			Eat(food.gameObject);
		}
		else
		{
			food.affectedByGravity = false;
			food.SetVelocity(toMouth.normalized * velocityModifier);
		}
	}

	void PhysicsTriggerExit(VD_Physics body)
	{
		VD_PhysicsMovable food = body as VD_PhysicsMovable;
		if (food != null)
		{
			food.affectedByGravity = true;
		}
	}

	void Eat(GameObject food)
	{
		food.SendMessageUpwards("ComerAlimento", SendMessageOptions.DontRequireReceiver);
		VD_LogicAlimentVaccumore aliment = food.GetComponent<VD_LogicAlimentVaccumore>();
		if (aliment == null)
		{
			ironStomachLeft = timerIronStomach;
			return;
		}
		int place = menu.IndexOf(aliment.alimentoName);
		if (place < 0 && !IsOnFire())
		{
			gameLogic.SetLife(false);
			return;
		}
		if (place >= 0)
		{
			menu.RemoveAt(place);
		}
		gameLogic.SetPuntuation(IsOnFire() ? pointsPerAliment * multiplicadorOnFire : pointsPerAliment);
		if (menu.Count == 0)
		{
			menusEaten++;
			gameLogic.SetLife(true);
			FillVaccumoreMenu(false);
		}
		DrawMenu();
	}
}
