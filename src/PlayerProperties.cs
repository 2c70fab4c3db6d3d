/*
 * Keeps the player's ammo, armor, grenades and health, sets them to starting values in Start and
 * again in resetPlayerProperties, and drains health on every frame that OrbController.isFire is
 * true.
 */
using System;
using UnityEngine;

[System.Serializable]
public class PlayerProperties : MonoBehaviour
{
	public PlayerRotation SPlayerRotation;

	public GameObject GunMachine;

	public GameObject RL;

	public GameObject AKGun;

	public int playerAmmos;

	public int playerArmorPower;

	public int playerGernadesHave;

	public float playerHealth;

	public PlayerProperties()
	{
	}

	public virtual void Update()
	{
		if (OrbController.isFire)
		{
			// Health starts at 1000, so one frame of fire brings it to 0, and later frames push it
			// below zero because nothing clamps it.
			playerHealth -= 1000f;
		}
	}

	public virtual void Start()
	{
		playerAmmos = 30;
		playerArmorPower = 0;
		playerGernadesHave = 0;
		playerHealth = 1000;
	}

	public virtual void resetPlayerProperties()
	{
		playerAmmos = 30;
		playerArmorPower = 0;
		playerGernadesHave = 0;
		playerHealth = 1000;
	}

	public virtual void savePlayerProperties()
	{
		print("savePlayerProperties");
	}

	public virtual void Main()
	{
	}
}
