/*
 * Lets the player cycle through disc weapons with Z and X and fire the selected one with Space,
 * and draws the weapon bar with IMGUI. Slot 1 is the unlimited basic disc. Slots 2 and up map to
 * the discs list, which holds only types with a positive count, in pickup order. AddDiscs puts a
 * type into the list when its count rises from zero. Each Shoot method takes the type out when its
 * count reaches zero and pulls the selection back into range. Special shots are dispatched by name
 * through Invoke.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Pairs a disc type's display name, icon and remaining count; the name also picks the Shoot method
/// and the FindDiscInventory case.
/// </summary>
public class DiscInventory {
	
	public string disc;
	public Texture icon;
	public int number;

	public DiscInventory(string disc, Texture icon, int number) {
		this.disc = disc;
		this.icon = icon;
		this.number = number;
	}
}

public class PlayerShoot : MonoBehaviour {

	public GameObject shockwave;
	public Texture basicDisc;
	public Texture powerDisc;
	public Texture poisonDisc;
	public Texture shieldDisc;
	public Texture shockwaveDisc;
	public Texture bombDisc;
	public string infinity;

	private List<DiscInventory> discs;
	/// <summary>
	/// 1 selects the basic disc and n of 2 or more selects discs[n - 2], so the valid range is 1 to
	/// discs.Count + 1.
	/// </summary>
	private int weaponChoice;
	private DiscInventory powerDiscs;
	private DiscInventory poisonDiscs;
	private DiscInventory shieldDiscs;
	private DiscInventory shockwaveDiscs;
	private DiscInventory bombDiscs;
	/// <summary>
	/// Outgoing damage multiplier, set by PlayerStats on spawn and passed to each projectile.
	/// </summary>
	private float damageRatio;
	private bool frozen;
	/// <summary>
	/// Screen size is captured once in Start, so the layout does not follow later resolution
	/// changes.
	/// </summary>
	private int w;
	private int h;

	void Start() {
		weaponChoice = 1;
		discs = new List<DiscInventory>();
		// All five slots exist from the start with a count of 0, but they enter the discs list
		// only through AddDiscs.
		powerDiscs = new DiscInventory("Power Discs", powerDisc, 0);
		poisonDiscs = new DiscInventory("Poison Discs", poisonDisc, 0);
		shieldDiscs = new DiscInventory("Shield Discs", shieldDisc, 0);
		shockwaveDiscs = new DiscInventory("Shockwave Discs", shockwaveDisc, 0);
		bombDiscs = new DiscInventory("Bomb Discs", bombDisc, 0);
		
		w = Screen.width;
		h = Screen.height;
	}

	void OnGUI() {

		GUI.skin = GameControl.current.skin;

		// The selected slot is drawn raised, at 0.78 of the height and with a border; the others
		// sit at 0.8.
		if(weaponChoice == 1) {
			GUI.Box(new Rect(w * 0.01f, h * 0.78f, w * 0.11f, w * 0.11f), basicDisc, GUI.skin.GetStyle("weaponborder"));
			GUI.Box(new Rect(w * 0.01f, h * 0.78f, w * 0.11f, w * 0.11f), infinity, GUI.skin.GetStyle("blankinfinity"));
		} else {
			GUI.Box(new Rect(w * 0.01f, h * 0.8f, w * 0.11f, w * 0.11f), basicDisc);
			GUI.Box(new Rect(w * 0.01f, h * 0.8f, w * 0.11f, w * 0.11f), infinity, GUI.skin.GetStyle("blankinfinity"));
		}

		// List entry i is drawn in column i + 1, with columns 0.12 of the width apart; for
		// example, the second special disc sits at x = w * 0.25.
		for(int i = 0; i < discs.Count; i++) {
			if(weaponChoice - 2 == i) {
				GUI.Box(new Rect(w * (0.01f + 0.12f * (i + 1)), h * 0.78f, w * 0.11f, w * 0.11f), discs[i].icon, GUI.skin.GetStyle("weaponborder"));
				GUI.Box(new Rect(w * (0.01f + 0.12f * (i + 1)), h * 0.78f, w * 0.11f, w * 0.11f), discs[i].number + string.Empty, GUI.skin.GetStyle("blank"));
			} else {
				GUI.Box(new Rect(w * (0.01f + 0.12f * (i + 1)), h * 0.8f, w * 0.11f, w * 0.11f), discs[i].icon);
				GUI.Box(new Rect(w * (0.01f + 0.12f * (i + 1)), h * 0.8f, w * 0.11f, w * 0.11f), discs[i].number + string.Empty, GUI.skin.GetStyle("blank"));
			}
		}

		// The Space hint sits under the selected column, weaponChoice - 1.
		GUI.Box(new Rect(w * (0.02f + 0.12f * (weaponChoice - 1)), h * 0.78f + 0.11f * w, w * 0.09f, w * 0.05f), "Space", GUI.skin.GetStyle("zxguide"));

		// Z points to the slot it would select. With the basic disc selected and more than one
		// special disc, that is the last column, discs.Count; otherwise it is the column to the
		// left.
		if(weaponChoice == 1 && discs.Count > 1) {
			GUI.Box(new Rect(w * (0.04f + 0.12f * discs.Count), h * 0.8f + 0.11f * w, w * 0.05f, w * 0.05f), "Z", GUI.skin.GetStyle("zxguide"));
		} else {
			GUI.Box(new Rect(w * (0.04f + 0.12f * (weaponChoice - 2)), h * 0.8f + 0.11f * w, w * 0.05f, w * 0.05f), "Z", GUI.skin.GetStyle("zxguide"));
		}

		// X points to the next column, or back to the basic disc when the last slot is selected
		// and there are at least two special discs.
		if(discs.Count > 0) {
			if(weaponChoice != discs.Count + 1) {
				GUI.Box(new Rect(w * (0.04f + 0.12f * weaponChoice), h * 0.8f + 0.11f * w, w * 0.05f, w * 0.05f), "X", GUI.skin.GetStyle("zxguide"));
			} else if (discs.Count > 1) {
				GUI.Box(new Rect(w * 0.04f, h * 0.8f + 0.11f * w, w * 0.05f, w * 0.05f), "X", GUI.skin.GetStyle("zxguide"));
			}
		}
	}

	void Update() {
		if(!frozen) {
			// Z and X wrap around the range 1 to discs.Count + 1; for example, with two special
			// discs, Z from slot 1 goes to 3 and X from 3 goes back to 1.
			if(Input.GetKeyDown(KeyCode.Z)) {
				if(weaponChoice > 1) {
					weaponChoice--;
				} else {
					weaponChoice = discs.Count + 1;
				}
			}

			if(Input.GetKeyDown(KeyCode.X)) {
				if(weaponChoice < discs.Count + 1) {
					weaponChoice++;
				} else {
					weaponChoice = 1;
				}
			}

			if(Input.GetKeyDown(KeyCode.Space)) {
				if(weaponChoice == 1) {
					GameObject disc = PrepareProjectile();
					// PrepareProjectile disables every script on the disc, so only the one enabled
					// here drives it.
					disc.GetComponent<BasicDisc>().enabled = true;
					disc.GetComponent<BasicDisc>().SetDamageRatio(damageRatio);
					// The disc starts half a unit ahead along the player's up direction.
					disc.transform.position += transform.up * 0.5f;
					disc.SetActive(true);
					SoundEffects.current.shoot.Play();
				} else {
					// Builds the method name from the inventory name, so "Power Discs" becomes
					// ShootPowerDiscs; the string must match a method in this class.
					Invoke("Shoot" + discs[weaponChoice - 2].disc.Replace(" ", string.Empty), 0f);
				}
			}
		}
	}

	private void ShootPowerDiscs() {
		GameObject disc = PrepareProjectile();
		disc.GetComponent<PowerDisc>().enabled = true;
		disc.GetComponent<PowerDisc>().SetDamageRatio(damageRatio);
		disc.transform.position += transform.up * 0.5f;
		disc.SetActive(true);
		powerDiscs.number--;

		if(powerDiscs.number <= 0) {
			discs.Remove(powerDiscs);
			
			// After an emptied slot is removed, a selection past the end moves to the new last
			// slot; for example, slot 3 with two discs becomes slot 2 once one is removed.
			if(weaponChoice - 1 > discs.Count) {
				weaponChoice = discs.Count + 1;
			}
		}

		SoundEffects.current.shoot.Play();
	}

	/// <summary>
	/// Follows the same flow as ShootPowerDiscs, with the poison script enabled.
	/// </summary>
	private void ShootPoisonDiscs() {
		GameObject disc = PrepareProjectile();
		disc.GetComponent<PoisonDisc>().enabled = true;
		disc.GetComponent<PoisonDisc>().SetDamageRatio(damageRatio);
		disc.transform.position += transform.up * 0.5f;
		disc.SetActive(true);
		poisonDiscs.number--;

		if(poisonDiscs.number <= 0) {
			discs.Remove(poisonDiscs);
			
			if(weaponChoice - 1 > discs.Count) {
				weaponChoice = discs.Count + 1;
			}
		}

		SoundEffects.current.shoot.Play();
	}

	/// <summary>
	/// Shield discs fire nothing: they add 2 seconds of shield and heal 2, because negative damage
	/// bypasses the damage ratio and the shield.
	/// </summary>
	private void ShootShieldDiscs() {
		gameObject.GetComponent<PlayerStats>().AddShieldTime(2);
		gameObject.GetComponent<PlayerStats>().TakeDamage(-2.0f, false);
		
		shieldDiscs.number--;

		if(shieldDiscs.number <= 0) {
			discs.Remove(shieldDiscs);
			
			if(weaponChoice - 1 > discs.Count) {
				weaponChoice = discs.Count + 1;
			}
		}

		SoundEffects.current.shield.Play();
		
		// Plays the shield animation on a pooled effect and gives it the player as its guide.
		GameObject effect = EffectsPool.current.GetPooledObject();
		effect.SetActive(true);
		effect.GetComponent<Animator>().SetTrigger("ShieldDisc");
		effect.GetComponent<EffectControl>().guide = gameObject;
	}

	private void ShootShockwaveDiscs() {
		// Only one shockwave can exist; while it is active, the key press does nothing and no disc
		// is spent.
		if(!shockwave.activeInHierarchy) {
			shockwave.GetComponent<Shockwave>().SetDamageRatio(damageRatio);
			shockwave.SetActive(true);
			shockwaveDiscs.number--;
			
			if(shockwaveDiscs.number <= 0) {
				discs.Remove(shockwaveDiscs);
				
				if(weaponChoice - 1 > discs.Count) {
					weaponChoice = discs.Count + 1;
				}
			}

			SoundEffects.current.shockwave.Play();
		}
	}

	private void ShootBombDiscs() {
		GameObject bomb = BombPool.current.GetPooledObject();
		
		// When the bomb pool is exhausted and cannot grow, nothing is spent.
		if(bomb != null) {
			bomb.transform.position = transform.position;
			bomb.GetComponent<Bomb>().SetDamageRatio(damageRatio);
			bomb.SetActive(true);

			bombDiscs.number--;

			if(bombDiscs.number <= 0) {
				discs.Remove(bombDiscs);
				
				if(weaponChoice - 1 > discs.Count) {
					weaponChoice = discs.Count + 1;
				}
			}

			SoundEffects.current.plantBomb.Play();
		}
	}

	/// <summary>
	/// Takes a disc from the pool, places it at the player with the player's rotation, and disables
	/// all its scripts so the caller can enable just the one kind it needs.
	/// </summary>
	private GameObject PrepareProjectile() {
		GameObject disc = DiscPool.current.GetPooledObject();
		disc.transform.position = transform.position;
		disc.transform.rotation = transform.rotation;
		
		MonoBehaviour[] discScripts = disc.GetComponents<MonoBehaviour>();
		foreach(MonoBehaviour discScript in discScripts) {
			discScript.enabled = false;
		}
		
		return disc;
	}

	/// <summary>
	/// Adds value to the named type; a type joins the discs list only when it goes from zero to
	/// positive, so it is never listed twice.
	/// </summary>
	public void AddDiscs(string type, int value) {
		DiscInventory inventorySlot = FindDiscInventory(type);
		
		if(inventorySlot.number <= 0 && value > 0) {
			discs.Add(inventorySlot);
		}

		inventorySlot.number += value;
	}

	/// <summary>
	/// Returns the selected weapon's name, using the same names as the inventory.
	/// </summary>
	public string GetCurrentDiscs() {
		if(weaponChoice == 1) {
			return "Basic Discs";
		}

		return discs[weaponChoice - 2].disc;
	}

	/// <summary>
	/// Maps a display name to its inventory slot; any unknown name gets the power discs.
	/// </summary>
	private DiscInventory FindDiscInventory(string discName) {
		switch(discName) {
			case "Power Discs": return powerDiscs;
			case "Poison Discs": return poisonDiscs;
			case "Shield Discs": return shieldDiscs;
			case "Shockwave Discs": return shockwaveDiscs;
			case "Bomb Discs": return bombDiscs;
		}
		
		//Should not reach here.
		return powerDiscs;
	}

	public void SetDamageRatio(float damageRatio) {
		this.damageRatio = damageRatio;
	}

	/// <summary>
	/// While frozen, Update ignores all weapon keys, but the bar is still drawn.
	/// </summary>
	public void Freeze() {
		frozen = true;
	}

	public void Unfreeze() {
		frozen = false;
	}
}
