/*
 * Tracks the player's energy, data count, shield time and active poisons, and draws them in a
 * right-hand panel with status icons. Start schedules Spawn, which reads max health and the damage
 * ratios from GameControl and passes the outgoing ratio to PlayerShoot. Update applies each
 * poison's ticks through TakeDamage and counts the shield down. TakeDamage ends the level when
 * energy reaches zero and caps it at the maximum. Other scripts push in money, shield time,
 * poisons, messages and screen tips.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Damage over time that deals damage once at once, then every timeInterval seconds until
/// totalRepititions ticks have been dealt.
/// </summary>
public class PoisonData {
	private float damage;
	private float timeInterval;
	private int totalRepititions;

	private float nextDamage;
	private int repititions;

	public PoisonData(float damage, float timeInterval, int totalRepititions) {
		this.damage = damage;
		this.timeInterval = timeInterval;
		this.totalRepititions = totalRepititions;

		repititions = 0;
		nextDamage = 0.0f;
	}

	/// <summary>
	/// Called once per frame; it returns the damage due this frame, or 0 while waiting. Each tick
	/// falls on the first frame after the countdown passes zero, and any overshoot is dropped.
	/// </summary>
	public float UpdatePoison() {
		if(nextDamage > 0) {
			nextDamage -= Time.deltaTime;
			return 0;
		} else {
			repititions++;
			nextDamage = timeInterval;
			return damage;
		}
	}

	public int GetRemainingRepititions() {
		return totalRepititions - repititions;
	}

	/// <summary>
	/// Estimates the seconds until the last tick; for example, 3 ticks of 1 s with one dealt and
	/// 0.4 s to the next gives (3 - 1 - 1) * 1 + 0.4 = 1.4.
	/// </summary>
	public float GetRemainingTime() {
		return (totalRepititions - repititions - 1) * timeInterval + nextDamage;
	}
}

public class PlayerStats : MonoBehaviour {
	
	public Texture healthBar;
	public Texture dataBar;

	public Texture shieldIcon;
	public Texture poisonedIcon;

	/// <summary>
	/// Multiplier applied to incoming positive damage, set in Spawn.
	/// </summary>
	protected float damageInRatio;
	protected float health;
	/// <summary>
	/// Shown as Data in the panel, reset to 0 on spawn and passed to EndLevel.
	/// </summary>
	protected int money;
	/// <summary>
	/// Seconds of shield left; while it is positive, non-poison damage is ignored.
	/// </summary>
	protected float shieldTime;

	private List<PoisonData> poisons;

	private string message;
	private string screenTip;

	private int w;
	private int h;

	/// <summary>
	/// Left edge of the poison icon as a fraction of the width; it is recomputed in each OnGUI and
	/// moves right while the shield icon is shown.
	/// </summary>
	private float poisonBoxOffset;

	void Start() {
		poisons = new List<PoisonData>();

		w = Screen.width;
		h = Screen.height;

		// Spawn runs 0.1 s after Start, so health and the ratios stay at zero until then.
		Invoke("Spawn", 0.1f);
	}
	
	void Update () {
		// After a removal, i-- stops the loop from skipping the next poison, which shifts into
		// slot i.
		for(int i = 0; i < poisons.Count; i++) {
			PoisonData pd = poisons[i];
			// Poison damage passes true so it hits through the shield.
			TakeDamage(pd.UpdatePoison(), true);
			
			if(pd.GetRemainingRepititions() <= 0) {
				poisons.Remove(pd);
				i--;
			}
		}

		if(shieldTime > 0) {
			shieldTime -= Time.deltaTime;
			
			if(shieldTime < 0) {
				shieldTime = 0;
			}
		}
	}

	void OnGUI() {

		GUI.skin = GameControl.current.skin;

		GUI.Box(new Rect(w * 0.75f, 0 , w * 0.25f, h * 1.0f), string.Empty, GUI.skin.GetStyle("boxbg"));

		// The bar turns red below a quarter of max energy and is blue otherwise.
		if(health / GameControl.current.GetMaxHealth() < 0.25f) {
			GUI.color = new Color(0.9333f, 0.0745f, 0.0745f);
		} else {
			GUI.color = new Color(0.00f, 0.22745f, 0.55686f);
		}

		// Bar width scales with the energy fraction; for example, 30 of 120 energy gives 0.05 of
		// the screen width.
		GUI.DrawTexture(new Rect(w * 0.775f, h * 0.04f, w * 0.2f * (health / GameControl.current.GetMaxHealth()), h * 0.1f), healthBar);
		GUI.color = Color.white;
		// Adding 0.99 before truncating rounds up, so 0.2 energy still shows as 1.
		GUI.Box(new Rect(w * 0.775f, h * 0.04f, w * 0.2f, h * 0.1f), "Energy: " + (int)(health + 0.99f), GUI.skin.GetStyle("frame"));

		GUI.DrawTexture(new Rect(w * 0.775f, h * 0.15f, w * 0.2f, h * 0.1f), dataBar);
		GUI.Box(new Rect(w * 0.775f, h * 0.15f, w * 0.2f, h * 0.1f), "Data: " + money, GUI.skin.GetStyle("frame"));
		
		if(message != null) {
			GUI.Box(new Rect(w * 0.775f, h * 0.26f, w * 0.2f, h * 0.6f), message, GUI.skin.GetStyle("ingamebox"));
		}

		if(screenTip != null) {
			GUI.Box(new Rect(w * 0.18f, h * 0.61f, w * 0.415f, h * 0.16f), screenTip);
		}

		// The pause hint is hidden while PlayerMove reports frozen.
		if(!gameObject.GetComponent<PlayerMove>().GetFrozen()) {
			GUI.Box(new Rect(w * 0.775f, h * 0.87f, w * 0.2f, h * 0.08f), "Press P to pause.", GUI.skin.GetStyle("datadisplay"));
		}

		poisonBoxOffset = 0.01f;
		
		// The 0.01 threshold hides icons whose rounded-up value would show 0.
		if(shieldTime > 0.01f) {
			GUI.Box(new Rect(w * 0.01f, h * 0.01f, w * 0.14f, h * 0.18f), shieldIcon);
			GUI.Box(new Rect(w * 0.01f, h * 0.01f, w * 0.14f, h * 0.18f), (int)(shieldTime + 0.99f) + string.Empty, GUI.skin.GetStyle("status"));
			poisonBoxOffset += 0.15f;
		}
		
		if(GetLongestPoison() > 0.01f) {
			GUI.Box(new Rect(w * poisonBoxOffset, h * 0.01f, w * 0.14f, h * 0.18f), poisonedIcon);
			GUI.Box(new Rect(w * poisonBoxOffset, h * 0.01f, w * 0.14f, h * 0.18f), (int)(GetLongestPoison() + 0.99f) + string.Empty, GUI.skin.GetStyle("status"));
		}
	}
	
	private void Spawn() {
		health = GameControl.current.GetMaxHealth();
		GetComponent<PlayerShoot>().SetDamageRatio(GameControl.current.GetDamageOutRatio());
		damageInRatio = GameControl.current.GetDamageInRatio();
		money = 0;
	}

	/// <summary>
	/// Negative damage heals at full value. Positive damage is scaled by damageInRatio and ignored
	/// while shielded, unless it is poison; for example, with a ratio of 1.5, a 4-point hit costs 6
	/// energy.
	/// </summary>
	public virtual void TakeDamage(float damage, bool poison) {
		if(damage < 0) {
			health -= damage;
		} else if(shieldTime <= 0 || poison) {
			health -= damage * damageInRatio;
		}
		
		if(health <= 0) {
			GameControl.current.EndLevel(1, money, true);
		}
		
		// Healing is capped at max health, after the death check.
		if(health > GameControl.current.GetMaxHealth()) {
			health = GameControl.current.GetMaxHealth();
		}
	}

	public void AddPoison(float damage, float timeInterval, int repititions) {
		poisons.Add(new PoisonData(damage, timeInterval, repititions));
	}

	public void AddMoney(int change) {
		money += change;
	}
	
	/// <summary>
	/// Shield time stacks: each call adds to whatever remains.
	/// </summary>
	public void AddShieldTime(int time) {
		shieldTime += time;
	}

	/// <summary>
	/// A tip stays on screen until another replaces it; SetScreenTip(null) hides the box.
	/// </summary>
	public void SetScreenTipToSpacebar() {
		screenTip = "Press SPACEBAR to continue.";
	}

	public void SetScreenTipToArrowKeys() {
		screenTip = "Use the ARROW KEYS to move.";
	}

	public void SetScreenTipToBoxes() {
		screenTip = "Use SPACEBAR to destroy the boxes.";
	}

	public void SetScreenTipToShoot() {
		screenTip = "Use SPACEBAR to shoot.";
	}

	public void SetScreenTipToPower() {
		screenTip = "Use X to select your POWER DISCS.";
	}

	public void SetScreenTipToBasic() {
		screenTip = "Use Z to select your BASIC DISCS.";
	}

	public void SetScreenTip(string screenTip) {
		this.screenTip = screenTip;
	}

	/// <summary>
	/// A null message hides the panel's message box.
	/// </summary>
	public void SetMessage(string message) {
		this.message = message;
	}

	/// <summary>
	/// Gives the longest remaining poison time, or 0 with no poisons; the poison icon shows this
	/// value.
	/// </summary>
	public float GetLongestPoison() {
		float highest = 0.0f;
		
		foreach(PoisonData pd in poisons) {
			if(pd.GetRemainingTime() > highest) {
				highest = pd.GetRemainingTime();
			}
		}

		return highest;
	}
	
	public int GetMoney() {
		return money;
	}
}
