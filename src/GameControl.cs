/*
 * Runs the game's menu flow and saved progress as one singleton that survives scene loads. OnGUI
 * draws the screen named by the menu state, and button presses move between states through
 * SetMenu. SetMenu resets menuTime and Update advances it, and each widget's position comes from
 * Mathf.SmoothStep of menuTime, so every screen slides in again when it opens. A level scene
 * reports back through EndLevel, which fills in that level's quiz, unlocks the next level, loads
 * the "Menus" scene and saves; answering the quiz then adds the earned data to totalMoney.
 * Progress is written to PlayerPrefs by Save and read back by Load.
 */
using UnityEngine;

public class GameControl : MonoBehaviour 
{
	/// <summary>
	/// Set by the first instance to run Awake. Other scripts reach this object through it, and it
	/// also calls SoundEffects.current and PlayerMove.player the same way.
	/// </summary>
	public static GameControl current;
	public GUISkin skin;
	public Texture instructionGraphic;
	/// <summary>
	/// Base value that GetMaxHealth adds the data bonus to.
	/// </summary>
	public int initialHealth;
	
	// GUI
	private MenuState menu;
	/// <summary>
	/// Seconds since the last SetMenu. Each animation multiplies it by a rate: with menuTime*0.9,
	/// SmoothStep clamps t at 1, so the slide ends after about 1.11 s.
	/// </summary>
	private float menuTime;

	/// <summary>
	/// Screen size is read once, when the component is created, and every Rect below is built from
	/// these two values.
	/// </summary>
	private int w = Screen.width;
	private int h = Screen.height;
	
	// Level Data
	private int levelSelected;
	/// <summary>
	/// Set when level 6 is won and cleared by SetMenu on entering Celebration, so the ending screen
	/// shows once per win.
	/// </summary>
	private bool displayCelebration;
	private bool displayLoadError;
	
	private string level1Name = "1. Training";
	private string level2Name = "2. The Switch";
	private string level3Name = "3. The Firewall";
	private string level4Name = "4. Laptop";
	private string level5Name = "5. Office-PC";
	private string level6Name = "6. Web Server";
	
	private string levelMessage;
	private string levelQuestion;
	private string answerA;
	private string answerB;
	private string answerC;
	private string answerD;
	/// <summary>
	/// Answer number 1–4 that matches buttons A–D; 0 after EndLevel(0, ...), so then no button
	/// counts as correct.
	/// </summary>
	private int correctAnswer;
	private bool defeated;
	
	/// <summary>
	/// Quiz bonus for the current level. It is set to 0 when the player is defeated, quits from
	/// pause, or picks a wrong answer.
	/// </summary>
	private int levelMoneyReward;
	/// <summary>
	/// Data collected inside the level just ended; oldMoney keeps totalMoney from before it for the
	/// results screen.
	/// </summary>
	private int moneyEarned;
	private int oldMoney;
	private int totalMoney;
	
	// Game Save
	private float damageOutRatio = 1.0F;
	private float damageInRatio = 1.0F;
	/// <summary>
	/// Highest level the player may start; level select compares against it with &gt;= 2 ... &gt;=
	/// 6.
	/// </summary>
	private int levelUnlocked = 1;

	private void Awake()
	{
		// Volume is only ever 0 or 0.75 after this, which is what the 0.5 checks on the sound
		// toggles rely on.
		if (AudioListener.volume > 0.5F)
			AudioListener.volume = 0.75F;
	
		// The first instance persists across scene loads; a copy found in a later-loaded scene
		// destroys itself, so state is never split.
		if (current == null)
		{
			DontDestroyOnLoad(gameObject);
			current = this;
		}
		else if (current != this)
		{
			Destroy(gameObject);
		}	
	}

	void OnGUI ()
	{
		GUI.skin = skin;
	
		if (menu == MenuState.Title)
		{
			GUI.Box(new Rect(w*0.1f, h*Mathf.SmoothStep(-0.2f, 0.03f, menuTime*0.9f), w*0.8f, h*0.2f), "FBLA Antivirus", GUI.skin.GetStyle("title"));
			
			if (GUI.Button(new Rect(w*0.375f, h*Mathf.SmoothStep(1.0f, 0.5f, menuTime*0.9f), w*0.25f, h*0.09f), "New Game"))
					{
						SoundEffects.current.majorButton.Play();
						SetMenu(MenuState.Difficulty);
					}
			
			if (GUI.Button(new Rect(w*0.375f, h*Mathf.SmoothStep(1.5f, 0.6f, menuTime*0.8f), w*0.25f, h*0.09f), "Load Game"))
					{
						// Load fails when no save exists; the error box then stays until the next
						// SetMenu clears displayLoadError.
						if (Load())
						{
							SoundEffects.current.majorButton.Play();
							SetMenu(MenuState.LevelSelect);
						}
						else
						{
							SoundEffects.current.exit.Play();
							displayLoadError = true;
						}
					}
					
			if (GUI.Button(new Rect(w*0.375f, h*Mathf.SmoothStep(2.0f, 0.7f, menuTime*0.7f), w*0.25f, h*0.09f), "Instructions"))
					{
						SoundEffects.current.majorButton.Play();
						SetMenu(MenuState.Instructions);
					}
			
			if (GUI.Button(new Rect(w*0.375f, h*Mathf.SmoothStep(2.5f, 0.8f, menuTime*0.65f), w*0.25f, h*0.09f), "Exit"))
					{
						SoundEffects.current.exit.Play();
						Application.Quit();
					}
					
			if (displayLoadError)
			{
				GUI.Box(new Rect(w*0.1f, h*0.355f, w*0.8f, h*0.04f), "No saved game found. Select \"New Game\" to create a save.", GUI.skin.GetStyle("error"));
			}
		}
		else if (menu == MenuState.Difficulty)
		{
			GUI.Box(new Rect(w*0.35f, h*Mathf.SmoothStep(-0.1f, 0.05f, menuTime*0.85f), w*0.3f, h*0.1f), "Select Difficulty");
			
			if (GUI.Button(new Rect(w*Mathf.SmoothStep(0.40f, 0.15f, menuTime*0.9f), h*0.45f, w*0.2f, h*0.1f), "Easy"))
					{
						SoundEffects.current.majorButton.Play();
						// Easy sets the highest damageOutRatio and the lowest damageInRatio of the
						// three buttons.
						damageOutRatio = 3.0F;
						damageInRatio = 0.2F;
						levelSelected = 1;
						// SetMenu only clears levelSelected for LevelSelect, so the 1 set above
						// survives. ResetData then starts a fresh save with 0 data and only level
						// 1 open.
						SetMenu(MenuState.AutoSaveHint);
						ResetData();
					}
			
			if (GUI.Button(new Rect(w*0.40f, h*0.45f, w*0.2f, h*0.1f), "Medium"))
					{
						SoundEffects.current.majorButton.Play();
						damageOutRatio = 2.0F;
						damageInRatio = 0.7F;
						levelSelected = 1;
						SetMenu(MenuState.AutoSaveHint);
						ResetData();
					}
			
			if (GUI.Button(new Rect(w*Mathf.SmoothStep(0.40f, 0.65f, menuTime*0.9f), h*0.45f, w*0.2f, h*0.1f), "Hard"))
					{
						SoundEffects.current.majorButton.Play();
						damageOutRatio = 1.0F;
						damageInRatio = 1.0F;
						levelSelected = 1;
						SetMenu(MenuState.AutoSaveHint);
						ResetData();
					}
		}
		else if (menu == MenuState.AutoSaveHint)
		{
			GUI.Box(new Rect(w*0.1f, h*Mathf.SmoothStep(-0.35f, 0.35f, menuTime*0.9f), w*0.8f, h*0.30f), "This game implements an autosave feature. Every time you start or end a level, your progress is saved to the computer. If you close and reopen this game, you can access your progress by choosing \"Load Game\" in the main menu.", GUI.skin.GetStyle("ingamebox"));
			
			// The "-1" holds the button below the screen until menuTime*0.55 passes 1 (about 1.82
			// s), so it slides in after the text, arriving at about 3.64 s.
			if (GUI.Button(new Rect(w*0.35f, h*Mathf.SmoothStep(1.6f, 0.85f, menuTime*0.55f-1), w*0.3f, h*0.1f), "Okay"))
					{
						SoundEffects.current.majorButton.Play();
						// The 0.3 s delay lets the button sound start before StartLevel replaces
						// the scene.
						Invoke("StartLevel", 0.3F);
					}
		}
		else if (menu == MenuState.LevelSelect)
		{
			GUI.Box(new Rect(w*0.35f, h*Mathf.SmoothStep(-0.1f, 0.05f, menuTime*0.73f), w*0.3f, h*0.1f), "Level Select");
			// Integer division, so 95 data shows 9 energy boost; GetMaxHealth uses the same
			// formula.
			GUI.Box(new Rect(w*0.75f, h*Mathf.SmoothStep(-0.14f, 0.01f, menuTime*0.73f), w*0.24f, h*0.1f), "Data: " + totalMoney + "\n(" + (totalMoney/10) + " Energy Boost)", GUI.skin.GetStyle("datadisplay"));
			
			if (GUI.Button(new Rect(w*0.01f, h*Mathf.SmoothStep(-0.14f, 0.01f, menuTime*0.73f), w*0.24f, h*0.1f), AudioListener.volume > 0.5F ? "Sound: On" : "Sound: Off"))
				{
					// Toggles between muted and 0.75, the same values Awake and the pause menu
					// use.
					if (AudioListener.volume > 0.5F)
						AudioListener.volume = 0.0F;
					else
						AudioListener.volume = 0.75F;
				}
			
			GUI.Box(new Rect(w*Mathf.SmoothStep(1.00f, 0.10f, menuTime*0.90f), h*0.230f, w*0.22f, h*0.23f), level1Name, GUI.skin.GetStyle("level1button"));
			if (GUI.Button(new Rect(w*Mathf.SmoothStep(1.20f, 0.12f, menuTime*0.90f), h*0.4175f, w*0.18f, h*0.08f), "Start Level"))
				{
					levelSelected = 1;
					SoundEffects.current.majorButton.Play();
					Invoke("StartLevel", 0.3F);
				}
			
			// Each later level is drawn with the "locked" style and no start button until
			// levelUnlocked reaches its number.
			if (levelUnlocked >= 2)
			{
				GUI.Box(new Rect(w*Mathf.SmoothStep(1.39f, 0.39f, menuTime*0.8f), h*0.23f, w*0.22f, h*0.23f), level2Name, GUI.skin.GetStyle("level2button"));
				if (GUI.Button(new Rect(w*Mathf.SmoothStep(1.41f, 0.41f, menuTime*0.8f), h*0.4175f, w*0.18f, h*0.08f), "Start Level"))
				{
					levelSelected = 2;
					SoundEffects.current.majorButton.Play();
					Invoke("StartLevel", 0.3F);
				}
			}
			else
			{
				GUI.Box(new Rect(w*Mathf.SmoothStep(1.39f, 0.39f, menuTime*0.8f), h*0.23f, w*0.22f, h*0.23f), level2Name, GUI.skin.GetStyle("locked"));
			}
			
			if (levelUnlocked >= 3)
			{
				GUI.Box(new Rect(w*Mathf.SmoothStep(1.68f, 0.68f, menuTime*0.73f), h*0.23f, w*0.22f, h*0.23f), level3Name, GUI.skin.GetStyle("level3button"));
				if (GUI.Button(new Rect(w*Mathf.SmoothStep(1.7f, 0.7f, menuTime*0.73f), h*0.4175f, w*0.18f, h*0.08f), "Start Level"))
				{
					levelSelected = 3;
					SoundEffects.current.majorButton.Play();
					Invoke("StartLevel", 0.3F);
				}
			}
			else
			{
				GUI.Box(new Rect(w*Mathf.SmoothStep(1.68f, 0.68f, menuTime*0.73f), h*0.23f, w*0.22f, h*0.23f), "", GUI.skin.GetStyle("locked"));
			}
			
			if (levelUnlocked >= 4)
			{
				GUI.Box(new Rect(w*Mathf.SmoothStep(-0.8f, 0.10f, menuTime*0.73f), h*0.540f, w*0.22f, h*0.23f), level4Name, GUI.skin.GetStyle("level4button"));
				if (GUI.Button(new Rect(w*Mathf.SmoothStep(-0.78f, 0.12f, menuTime*0.73f), h*0.7275f, w*0.18f, h*0.08f), "Start Level"))
				{
					levelSelected = 4;
					SoundEffects.current.majorButton.Play();
					Invoke("StartLevel", 0.3F);
				}
			}
			else
			{
				GUI.Box(new Rect(w*Mathf.SmoothStep(-0.8f, 0.10f, menuTime*0.73f), h*0.540f, w*0.22f, h*0.23f), "", GUI.skin.GetStyle("locked"));
			}
			
			if (levelUnlocked >= 5)
			{
				GUI.Box(new Rect(w*Mathf.SmoothStep(-0.51f, 0.39f, menuTime*0.8f), h*0.540f, w*0.22f, h*0.23f), level5Name, GUI.skin.GetStyle("level5button"));
				if (GUI.Button(new Rect(w*Mathf.SmoothStep(-0.49f, 0.41f, menuTime*0.8f), h*0.7275f, w*0.18f, h*0.08f), "Start Level"))
				{
					levelSelected = 5;
					SoundEffects.current.majorButton.Play();
					Invoke("StartLevel", 0.3F);
				}
			}
			else
			{
				GUI.Box(new Rect(w*Mathf.SmoothStep(-0.51f, 0.39f, menuTime*0.8f), h*0.540f, w*0.22f, h*0.23f), "", GUI.skin.GetStyle("locked"));
			}
			
			if (levelUnlocked >= 6)
			{
				GUI.Box(new Rect(w*Mathf.SmoothStep(-0.22f, 0.68f, menuTime*0.90f), h*0.540f, w*0.22f, h*0.23f), level6Name, GUI.skin.GetStyle("level6button"));
				if (GUI.Button(new Rect(w*Mathf.SmoothStep(-0.20f, 0.70f, menuTime*0.90f), h*0.7275f, w*0.18f, h*0.08f), "Start Level"))
				{
					levelSelected = 6;
					SoundEffects.current.majorButton.Play();
					Invoke("StartLevel", 0.3F);
				}
			}
			else
			{
				GUI.Box(new Rect(w*Mathf.SmoothStep(-0.22f, 0.68f, menuTime*0.90f), h*0.540f, w*0.22f, h*0.23f), "", GUI.skin.GetStyle("locked"));
			}
			
			if (GUI.Button(new Rect(w*0.35f, h*Mathf.SmoothStep(1.0f, 0.85f, menuTime*0.73f), w*0.3f, h*0.1f), "Main Menu"))
			{
				SoundEffects.current.exit.Play();
				SetMenu(MenuState.Title);
			}
		}
		else if (menu == MenuState.Question)
		{
			GUI.Box(new Rect(w*0.35f, h*Mathf.SmoothStep(-0.1f, 0.05f, menuTime*0.80f), w*0.3f, h*0.1f), "Level Complete!");
			GUI.Box(new Rect(w*Mathf.SmoothStep(-1.0f, 0.05f, menuTime*0.65f), h*0.17f, w*0.9f, h*0.25f), levelMessage, GUI.skin.GetStyle("datadisplay"));
			GUI.Box(new Rect(w*Mathf.SmoothStep(1.15f, 0.10f, menuTime*0.65f), h*0.45f, w*0.8f, h*0.1f), levelQuestion, GUI.skin.GetStyle("datadisplay"));
			
			// Every answer button works the same way: a wrong choice zeroes the bonus, then both
			// the level's data and any bonus are added to totalMoney. For example, 40 earned on
			// level 3 with answer B adds 40 + 90. The save written by EndLevel came before this,
			// so the new total is stored at the next Save.
			if (GUI.Button(new Rect(w*0.03f, h*Mathf.SmoothStep(1.18f, 0.58f, menuTime*0.80f), w*0.1f, h*0.14f), "A."))
			{
				if (correctAnswer == 1)
				{
					SoundEffects.current.majorButton.Play();
				}
				else
				{
					SoundEffects.current.minorButton.Play();
					levelMoneyReward = 0;
				}
				totalMoney = totalMoney + moneyEarned;
				totalMoney = totalMoney + levelMoneyReward;
				SetMenu(MenuState.EndLevel);
			}
			GUI.Box(new Rect(w*0.14f, h*Mathf.SmoothStep(1.18f, 0.58f, menuTime*0.75f) ,w*0.33f, h*0.14f), answerA, GUI.skin.GetStyle("ingamebox"));
			
			if (GUI.Button(new Rect(w*0.03f, h*Mathf.SmoothStep(1.35f, 0.75f, menuTime*0.60f), w*0.1f, h*0.14f), "B."))
			{
				if (correctAnswer == 2)
				{
					SoundEffects.current.majorButton.Play();
				}
				else
				{
					SoundEffects.current.minorButton.Play();
					levelMoneyReward = 0;
				}
				totalMoney = totalMoney + moneyEarned;
				totalMoney = totalMoney + levelMoneyReward;
				SetMenu(MenuState.EndLevel);
			}
			GUI.Box(new Rect(w*0.14f, h*Mathf.SmoothStep(1.35f, 0.75f, menuTime*0.56f), w*0.33f, h*0.14f), answerB, GUI.skin.GetStyle("ingamebox"));
			
			if (GUI.Button(new Rect(w*0.53f, h*Mathf.SmoothStep(1.18f, 0.58f, menuTime*0.70f), w*0.1f, h*0.14f), "C."))
			{
				if (correctAnswer == 3)
				{
					SoundEffects.current.majorButton.Play();
				}
				else
				{
					SoundEffects.current.minorButton.Play();
					levelMoneyReward = 0;
				}
				totalMoney = totalMoney + moneyEarned;
				totalMoney = totalMoney + levelMoneyReward;
				SetMenu(MenuState.EndLevel);
			}
			GUI.Box(new Rect(w*0.64f, h*Mathf.SmoothStep(1.18f, 0.58f, menuTime*0.65f), w*0.33f, h*0.14f), answerC, GUI.skin.GetStyle("ingamebox"));
			
			if (GUI.Button(new Rect(w*0.53f, h*Mathf.SmoothStep(1.35f, 0.75f, menuTime*0.53f), w*0.1f, h*0.14f), "D."))
			{
				if (correctAnswer == 4)
				{
					SoundEffects.current.majorButton.Play();
				}
				else
				{
					SoundEffects.current.minorButton.Play();
					levelMoneyReward = 0;
				}
				totalMoney = totalMoney + moneyEarned;
				totalMoney = totalMoney + levelMoneyReward;
				SetMenu(MenuState.EndLevel);
			}
			GUI.Box(new Rect(w*0.64f, h*Mathf.SmoothStep(1.35f, 0.75f, menuTime*0.51f), w*0.33f, h*0.14f), answerD, GUI.skin.GetStyle("ingamebox"));
		}
		else if (menu == MenuState.EndLevel)
		{
			// Defeat and quitting through the pause menu both arrive here with defeated true.
			// Otherwise a zero bonus means the quiz answer was wrong.
			if (defeated)
			{
				GUI.Box(new Rect(w*0.30f, h*Mathf.SmoothStep(-0.1f, 0.05f, menuTime*0.6f), w*0.40f, h*0.1f), "Level Failed");
			}
			else
			{
				if (levelMoneyReward == 0)
					GUI.Box(new Rect(w*0.30f, h*Mathf.SmoothStep(-0.1f, 0.05f, menuTime*0.6f), w*0.40f, h*0.1f), "Wrong! No Bonus Awarded.");
				else
					GUI.Box(new Rect(w*0.30f, h*Mathf.SmoothStep(-0.1f, 0.05f, menuTime*0.6f), w*0.40f, h*0.1f), "Correct!");
			}
			
			GUI.Box(new Rect(w*0.25f, h*Mathf.SmoothStep(1.00f, 0.225f, menuTime*0.9f), w*0.50f, h*0.13f), "Old Data:", GUI.skin.GetStyle("resultsleft"));
			GUI.Box(new Rect(w*0.25f, h*Mathf.SmoothStep(1.00f, 0.225f, menuTime*0.9f), w*0.50f, h*0.13f), oldMoney + "", GUI.skin.GetStyle("resultsright"));
			
			GUI.Box(new Rect(w*0.25f, h*Mathf.SmoothStep(1.40f, 0.365f, menuTime*0.8f), w*0.50f, h*0.13f), "Data Earned:", GUI.skin.GetStyle("resultsleft"));
			GUI.Box(new Rect(w*0.25f, h*Mathf.SmoothStep(1.40f, 0.365f, menuTime*0.8f), w*0.50f, h*0.13f), moneyEarned + "", GUI.skin.GetStyle("resultsright"));
			
			GUI.Box(new Rect(w*0.25f, h*Mathf.SmoothStep(1.80f, 0.505f, menuTime*0.7f), w*0.50f, h*0.13f), "Question Bonus:", GUI.skin.GetStyle("resultsleft"));
			// A bonus of 0 uses the "incorrect" style, so a wrong answer and a zero reward look
			// the same.
			GUI.Box(new Rect(w*0.25f, h*Mathf.SmoothStep(1.80f, 0.505f, menuTime*0.7f), w*0.50f, h*0.13f), levelMoneyReward + "", GUI.skin.GetStyle(levelMoneyReward != 0 ? "correct" : "incorrect"));
			
			GUI.Box(new Rect(w*0.25f, h*Mathf.SmoothStep(2.20f, 0.645f, menuTime*0.65f), w*0.50f, h*0.13f), "New Data:", GUI.skin.GetStyle("resultsleft"));
			GUI.Box(new Rect(w*0.25f, h*Mathf.SmoothStep(2.20f, 0.645f, menuTime*0.65f), w*0.50f, h*0.13f), totalMoney + "", GUI.skin.GetStyle("resultsright"));
			
			if (GUI.Button(new Rect(w*0.35f, h*Mathf.SmoothStep(2.20f, 0.85f, menuTime*0.6f), w*0.3f, h*0.1f), "Continue"))
			{
				SoundEffects.current.majorButton.Play();
				// After a level 6 win this goes to the ending screen once; otherwise it returns to
				// level select.
				SetMenu(displayCelebration ? MenuState.Celebration : MenuState.LevelSelect);
			}
		}
		else if (menu == MenuState.Instructions)
		{
			GUI.Box(new Rect(w*0.30f, h*Mathf.SmoothStep(-0.1f, 0.05f, menuTime*0.8f), w*0.40f, h*0.1f), "Instructions");
			GUI.Box(new Rect(w*Mathf.SmoothStep(1.00f, 0.10f, menuTime*0.8f), h*0.20f, w*0.8f, h*0.45f), instructionGraphic);
			GUI.Box(new Rect(w*Mathf.SmoothStep(-0.80f, 0.10f, menuTime*0.8f), h*0.66f, w*0.8f, h*0.14f), "IMPORTANT: Please note that starting a new game will initiate a tutorial which explains these instructions in a clear and interactive manner.", GUI.skin.GetStyle("ingamebox"));
			
			if (GUI.Button(new Rect(w*0.35f, h*Mathf.SmoothStep(1.0f, 0.85f, menuTime*0.8f), w*0.3f, h*0.1f), "Back"))
			{
				SoundEffects.current.exit.Play();
				SetMenu(MenuState.Title);
			}
		}
		else if (menu == MenuState.Celebration)
		{
			GUI.Box(new Rect(w*0.30f, h*Mathf.SmoothStep(-0.7f, 0.05f, menuTime*0.55f), w*0.40f, h*0.1f), "Congratulations!");
			GUI.Box(new Rect(w*0.10f, h*Mathf.SmoothStep(1.0f, 0.35f, menuTime*0.9f), w*0.8f, h*0.30f), "Congratulations! You defeated the Web Bot Boss and saved the network! You have reached the end of this game, but you are free to replay levels and collect more data. Thanks for playing! This game was created by Jordan Sample, from the FBLA chapter in Sampletown, Samplestate.", GUI.skin.GetStyle("ingamebox"));
			
			if (GUI.Button(new Rect(w*0.35f, h*Mathf.SmoothStep(1.6f, 0.85f, menuTime*0.55f), w*0.3f, h*0.1f), "Back"))
			{
				SoundEffects.current.majorButton.Play();
				SetMenu(MenuState.LevelSelect);
			}
		}
		else if (menu == MenuState.Pause)
		{			
			GUI.Box(new Rect(w*0.25f, h*0.15f, w*0.275f, h*0.5f), "", GUI.skin.GetStyle("boxbg"));
			GUI.Box(new Rect(w*0.25f, h*0.16f, w*0.275f, h*0.1f), "Paused", GUI.skin.GetStyle("pausetitle"));
			
			if (GUI.Button(new Rect(w*0.26f, h*0.29f, w*0.255f, h*0.08f), AudioListener.volume > 0.5F ? "Sound: On" : "Sound: Off"))
				{
					if (AudioListener.volume > 0.5F)
						AudioListener.volume = 0.0F;
					else
						AudioListener.volume = 0.75F;
				}
			
			if (GUI.Button(new Rect(w*0.26f, h*0.38f, w*0.255f, h*0.08f), "Continue (Press P)"))
				SetPause(false);
			
			if (GUI.Button(new Rect(w*0.26f, h*0.47f, w*0.255f, h*0.08f), "Menu"))
			{
				SetPause(false);
				// Unpauses first so time scale and player controls are restored. It then ends the
				// level as a defeat with level 0: data collected so far is kept, but there is no
				// quiz and no unlock.
				EndLevel(0, PlayerMove.player.GetComponent<PlayerStats>().GetMoney(), true);
			}
			
			if (GUI.Button(new Rect(w*0.26f, h*0.56f, w*0.255f, h*0.08f), "Exit"))
			{
				SoundEffects.current.exit.Play();
				Application.Quit();
			}
		}
	}
	
	private void Update ()
	{
		// Time.deltaTime is scaled, so menuTime stands still while Time.timeScale is 0 during a
		// pause.
		menuTime = menuTime+Time.deltaTime;
		
		// Escape held on any screen quits the application.
		if (Input.GetKey(KeyCode.Escape))
		{
			Application.Quit();
		}
		else if (Input.GetKeyDown(KeyCode.P) && menu == MenuState.HUD && !LevelStartMessage.displayed)
		{
			SetPause(true);
		}
		else if (Input.GetKeyDown(KeyCode.P) && menu == MenuState.Pause)
		{
			SetPause(false);
		}
	}

	/// <summary>
	/// Called with the level number just played, the data collected in it, and whether the player
	/// lost. Level 0 clears the quiz; a number outside 0–6 leaves the previous quiz text in place.
	/// The quiz bonus is only added later by an answer button, while defeat adds the collected data
	/// right away.
	/// </summary>
	public void EndLevel(int level, int moneyEarned, bool defeated)
	{
		switch (level)
	    {
	        case 0:
	       	 		levelMessage = "";
					levelQuestion = "";
					answerA = "";
					answerB = "";
					answerC = "";
					answerD = "";
					correctAnswer = 0;
					levelMoneyReward = 0;
					break;
			case 1:
					levelMessage = "Nice job! Now that you've finished training, you are ready to conduct your first real mission. The network's firewall needs your help, but first you will travel through the switch. As a test of your anti-virus ability, answer this question correctly to recieve bonus data:";
					levelQuestion = "What two buttons can you use to select your weapons?";
					answerA = "UP/DOWN Arrow Keys";
					answerB = "RIGHT/LEFT Arrow Keys";
					answerC = "Z and X";
					answerD = "Q and E";
					correctAnswer = 3;
					levelMoneyReward = 30;
					break;
			case 2:
					levelMessage = "Thanks to your efforts, the switch is now malware-free! Good work! Now that you've successfully traveled across the network, you're ready to secure the firewall. Anyway, answer this question correctly to recieve some bonus data:";
					levelQuestion = "Why was it necessary for you to traverse the switch?";
					answerA = "It was the path through the network to the firewall.";
					answerB = "A hacker forced me to, to prevent me from defeating the malware.";
					answerC = "The Wi-Fi signal was too weak for ideal operations.";
					answerD = "The ethernet port I attempted to use was faulty.";
					correctAnswer = 1;
					levelMoneyReward = 60;
					break;
			case 3:
					levelMessage = "Excellent work! You expertly secured the firewall. Unfortunately, your software friends were unable to protect the rest of the network. It looks like you'll have to travel to the next infection site. Anyway, answer this question correctly to recieve some bonus data:";
					levelQuestion = "What strategy have humans developed to fight stealth viruses?";
					answerA = "They create a sophisticated software infrastructure that forces the virus into a corner.";
					answerB = "They start the system via disc boot, then instruct anti-virus software to run a scan.";
					answerC = "They use a programing language to locate the virus.";
					answerD = "They download additional viruses that expose the location of the hidden virus.";
					correctAnswer = 2;
					levelMoneyReward = 90;
					break;
			case 4:
					levelMessage = "Great job disinfecting the laptop! It is now safe and secured. But... is that the end? Regardless, answer this question to show off what you've learned so far. If you answer correctly, you'll recieve bonus data.";
					levelQuestion = "Where are macros usually located?";
					answerA = "Macros are located in the boot sector of a computer.";
					answerB = "Macros are located in unblocked network ports.";
					answerC = "Macros are located in a software's built in language.";
					answerD = "Macros are located in basic binary code.";
					correctAnswer = 3;
					levelMoneyReward = 120;
					break;
			case 5:
					levelMessage = "Nicely done! You rescued the software personnel! Office-PC is now malware-free. A major infection site has been detected in the web server. Your final mission will occur there. For now, answer this question to demonstrate your knowledge of malware:";
					levelQuestion = "What do malicious tracking cookies do?";
					answerA = "They block off space in a computer's hard drive.";
					answerB = "They permanently corrupt a computer's networking capabilities.";
					answerC = "They give the designer remote access to a computer from any location.";
					answerD = "They record a victim's entries and send the data back to the designer.";
					correctAnswer = 4;
					levelMoneyReward = 150;
					break;
			case 6:
					levelMessage = "Good job! You defeated the Web Bot Boss! Now, for some additional bonus data, answer this question correctly:";
					levelQuestion = "What are spambots notorious for?";
					answerA = "Spambots corrupt a computer's boot sector, making the computer unusable.";
					answerB = "Spambots overload humans' mailboxes with junk emails.";
					answerC = "Spambots randomly uninstall software on a computer.";
					answerD = "Spambots randomly install software on a computer.";
					correctAnswer = 2;
					levelMoneyReward = 200;
					break;
	    }
	    
	    this.defeated = defeated;
	    
	    this.moneyEarned = moneyEarned;
	    this.oldMoney = totalMoney;
	    if (defeated)
	    {
	    	this.levelMoneyReward = 0;
	    	totalMoney = totalMoney + moneyEarned;
	    	SetMenu(MenuState.EndLevel);
	    }
	    else
	    {
	    	if (level == 6)
	    	{
	    		this.displayCelebration = true;
	    	}
	    
			// Winning level n opens level n+1 if it is not already open. For example, winning
			// level 2 with levelUnlocked 2 sets it to 3, while replaying level 1 with 4 open
			// changes nothing.
			level++;
			if (level > levelUnlocked)
			{
				levelUnlocked = level;
			}
			SetMenu(MenuState.Question);
		}
	    // The menu state is set before the menu scene loads; this object survives the load because
	    // of DontDestroyOnLoad.
	    Application.LoadLevel("Menus");
		Save();
	}
	
	/// <summary>
	/// Sets menu directly rather than through SetMenu, so menuTime is not reset; OnGUI draws
	/// nothing for HUD. It saves, then loads the scene named "Level" plus the number, such as
	/// "Level3".
	/// </summary>
	public void StartLevel()
	{
		menu = MenuState.HUD;
		Save();
		Application.LoadLevel("Level"+levelSelected);
	}
	
	public void Save()
	{
		PlayerPrefs.SetFloat("damageOutRatio", damageOutRatio);
		PlayerPrefs.SetFloat("damageInRatio", damageInRatio);
		PlayerPrefs.SetInt("totalMoney", totalMoney);
		PlayerPrefs.SetInt("levelUnlocked", levelUnlocked);
	}
	
	public bool Load()
	{
		// PlayerPrefs.GetInt returns 0 for a missing key, and Save always writes levelUnlocked as
		// at least 1. That makes 0 here mean no save exists, and on that path the current fields
		// are left as they are.
		if (PlayerPrefs.GetInt("levelUnlocked") != 0)
		{
			damageOutRatio = PlayerPrefs.GetFloat("damageOutRatio");
			damageInRatio = PlayerPrefs.GetFloat("damageInRatio");
			totalMoney = PlayerPrefs.GetInt("totalMoney");
			levelUnlocked = PlayerPrefs.GetInt("levelUnlocked");
			return true;
		}
		return false;
	}
	
	public void ResetData()
	{
		totalMoney = 0;
		levelUnlocked = 1;
	}
	
	public void SetPause (bool pause)
	{
		if (pause)
		{
			// Pausing is skipped while the player is already frozen. Resuming is unconditional: it
			// always restores time scale 1, unfreezes shooting and movement, and returns to HUD.
			if (!PlayerMove.player.GetComponent<PlayerMove>().GetFrozen())
			{
				SoundEffects.current.exit.Play();
				Time.timeScale = 0;
				PlayerMove.player.GetComponent<PlayerShoot>().Freeze();
				PlayerMove.player.GetComponent<PlayerMove>().Freeze();
				SetMenu(MenuState.Pause);
			}
		}
		else
		{
			SoundEffects.current.exit.Play();
			Time.timeScale = 1;
			PlayerMove.player.GetComponent<PlayerShoot>().Unfreeze();
			PlayerMove.player.GetComponent<PlayerMove>().Unfreeze();
			SetMenu(MenuState.HUD);
		}
	}
	
	/// <summary>
	/// Every screen change goes through here, restarting the slide-in animations and hiding the
	/// load error.
	/// </summary>
	public void SetMenu(MenuState newMenu)
	{
		menu = newMenu;
		menuTime = 0;
		displayLoadError = false;
		if (newMenu == MenuState.LevelSelect)
			levelSelected = 0;
		if (newMenu == MenuState.Celebration)
			displayCelebration = false;
	}
	
	public float GetDamageInRatio ()
	{
		return damageInRatio;
	}
	
	public float GetDamageOutRatio ()
	{
		return damageOutRatio;
	}

	/// <summary>
	/// Each 10 data adds one point to initialHealth. For example, 245 data with an initialHealth of
	/// 100 gives 24 + 100 = 124.
	/// </summary>
	public int GetMaxHealth()
	{
		return (totalMoney/10)+initialHealth;
	}
}
