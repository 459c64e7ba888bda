/*
 * Runs one stage of a two-sided zombie shooter and draws every screen of its menu with Unity's
 * immediate-mode GUI. Start sets the stage's zombie count, speed, ammo split and title from the
 * level. Update reads keys and touches to fire left or right, spawns zombies on a timer and
 * detects a cleared stage, while FixedUpdate walks the zombies toward the centre and ends the run
 * when one arrives. When a scene object named "data" exists, its menuState picks the screen OnGUI
 * draws and its weapon, life, gold and level values are read and saved; otherwise local fields of
 * the same meaning are used.
 */
using UnityEngine;
using System.Collections.Generic;

public class gamelogic : MonoBehaviour
{
	private data d;
	/// <summary>
	/// Null when the scene has no object named "data"; each use of d below is guarded by a null
	/// check on this field.
	/// </summary>
	GameObject GOdata;

	public int debugInt;
	
	// set default
	private int tryAgainCost;
	/// <summary>
	/// Local life count; screens that show life overwrite it from the data object's life first, so
	/// GUICornerButton sees a fresh value when drawn after them.
	/// </summary>
	private int life;
	/// <summary>
	/// Raised by one per kill in TotalkillsAdd and posted to leaderboard 0 by GameOver.
	/// </summary>
	private int killsinthissession;
	private int level;
	
	private int weaponID;
	/// <summary>
	/// Rounds per clip for weapons 0 to 9; every per-weapon array here shares that index.
	/// </summary>
	private int[] clipsize = new int[10];
	/// <summary>
	/// ammo is the rounds in the loaded clip and clip is the count of spare full clips, so rounds
	/// left = clip * clipsize[weaponID] + ammo.
	/// </summary>
	public int ammo;
	public int clip;
	
	private List<float> zombiesDistanceLeft;								// Distance
	private List<float> zombiesDistanceRight;
	/// <summary>
	/// Zombies are appended in spawn order and all move at one speed, so index 0 is the one nearest
	/// the centre and is the one a shot removes.
	/// </summary>
	private List<GameObject> zombiesOnLeft;								// Zombies Instance
	private List<GameObject> zombiesOnRight;
	private int[] weaponCost = new int[10];
	/// <summary>
	/// Both tables hold values compared against Random.Range(1,80), which gives 1 to 79, in Shoot.
	/// </summary>
	private float[] weaponChanceDoubleKillLastAmmo = new float[10];
	private float[] weaponChanceDoubleKillAnytime = new float[10];
	private string[] weaponDescription = new string[10];
	/// <summary>
	/// Zombies still waiting to be spawned, not the ones alive on screen.
	/// </summary>
	private int zombies;
	private float startDistance = 5;
	/// <summary>
	/// Distance moved per FixedUpdate step; Start replaces this default.
	/// </summary>
	private float zombieSpeed = 0.01f;
	/// <summary>
	/// Time.time after which the next spawn may happen; it starts at 0, so the first zombie appears
	/// on the first unpaused frame.
	/// </summary>
	private float zombieGenerateNext;
	
	private int season;
	private int episode;
	private int background;
	private string title;
	
	public AudioClip soundFire;
	public AudioClip soundEmpty;
	public AudioClip soundReload;
	
	public ParticleSystem PSbulletShell;
	public ParticleSystem PSdoublekill;
	
	public GameObject[] GOgun = new GameObject[10];
	public GameObject[] GOmuzzle = new GameObject[10];
	public GameObject GOzombie;
	public GameObject GObackground;
	
	/// <summary>
	/// Time of the last shot, used by Update to hide the muzzle flash 0.1 s later.
	/// </summary>
	private float shootTime;
	private bool shoot;
	/// <summary>
	/// Set by input in Update just before Shoot is called; Shoot reads them to choose the side.
	/// </summary>
	private bool shootLeft;
	private bool shootRight;
	public bool gameIsOver;
	public bool gameWon;
	public bool gamePaused;
	
	public GUISkin gsk;
	private	GUIStyle myStyle;
	
	public Font fn;
	public GUIStyle customButton;
	public GUIStyle customLabel;
	public GUIStyle customBox;
	/// <summary>
	/// sX and sY split the screen into a 16 by 8 grid and every GUI rect is given in those units; a
	/// 1920x1080 screen gives sX 120 and sY 135. They are captured once in Awake.
	/// </summary>
	private int sW;
	private int sH;
	private float sX;
	private float sY;
	
	public bool fadeIn;
	public bool fadeOut;
	/// <summary>
	/// Starts above 1 so the first fade-in frames draw fully black before the fade becomes visible.
	/// </summary>
	public float alpha = 1.1f;
	private float fadeDir = -1; // -1 = fadeIn, 1 = fadeOut
	private float fadeSpeed = 0.02f;
	private int drawDepth = -1000;
	private Color tr = new Color ( 0, 0, 0, 0);
	private Texture2D white;
	public Texture2D[] weaponTexture = new Texture2D[10];
	/// <summary>
	/// Screen selector read by OnGUI: 1 in play, 2 stage won, 3 died, 4 main menu, 5 options, 7 buy
	/// weapon, 8 buy extras, 9 buy credits, any other value the start menu.
	/// </summary>
	public int menuState;
	
	public Texture2D ui_sale15;
	public Texture2D ui_sale40;
	public Texture2D ui_sale50;
	public Texture2D ui_sale80;
	
	/// <summary>
	/// Shared scratch rect reused for each button in GUIBuyCredits.
	/// </summary>
	private Rect r;
	
	/// <summary>
	/// Indexed by (level/5)%5 in Start, so five entries are needed.
	/// </summary>
	public Texture2D[] backgroundTexture = new Texture2D[5];
	
	void Awake ()
	{
		// check data
		GOdata = GameObject.Find("data");
		// The lookup happens in Awake because Start, which runs later, reads level and weapon from
		// d.
		if(GOdata!=null)
		{
			d = GOdata.GetComponent<data>();
		}
		
		// hide all weapon | full clip
		for(int i=0;i<weaponTexture.Length;i++)
		{
			// The loop count comes from weaponTexture.Length, so GOgun and GOmuzzle need at least
			// that many entries.
			GOmuzzle[i].SetActive(false);
			GOgun[i].SetActive(false);
		}
		if(GOdata!=null)
		{
			// Only the gun of the saved weapon stays visible; with no data object weapon 0 is
			// shown.
			GOgun[d.weapon].SetActive(true);
		}
		else
		{
			GOgun[0].SetActive(true);
		}
		
		// A plain texture that OnGUI tints with GUI.color to paint the black background and the
		// fade overlay.
		white = Resources.Load("white") as Texture2D;
		
		ui_sale15 = Resources.Load ("ui/ui_sale15") as Texture2D;
		ui_sale40 = Resources.Load ("ui/ui_sale40") as Texture2D;
		ui_sale50 = Resources.Load ("ui/ui_sale50") as Texture2D;
		ui_sale80 = Resources.Load ("ui/ui_sale80") as Texture2D;
		
		sW = Screen.width;
		sH = Screen.height;
		sX = sW/16f;
		sY = sH/8f;

		zombiesOnLeft = new List<GameObject>();
		zombiesOnRight = new List<GameObject>();

		// default clipsize array

		clipsize[ 0] =  6;
		clipsize[ 1] =  8;
		clipsize[ 2] = 10;
		clipsize[ 3] =  4;
		clipsize[ 4] =  6;
		clipsize[ 5] = 20;
		clipsize[ 6] =  6;
		clipsize[ 7] =  8;
		clipsize[ 8] =  4;
		clipsize[ 9] =  8;

		// Prices in credits, compared with the data object's soomlaGolds in GUIBuyWeapons.
		weaponCost[ 0] =    100;
		weaponCost[ 1] =    100;
		weaponCost[ 2] =    200;
		weaponCost[ 3] =    300;
		weaponCost[ 4] =    400;
		weaponCost[ 5] =    800;
		weaponCost[ 6] =   1000;
		weaponCost[ 7] =   2000;
		weaponCost[ 8] =   4000;
		weaponCost[ 9] =   8000;

		// Text shown under the weapon picture in the buy screen; empty entries draw nothing.
		weaponDescription[0] = string.Empty;
		weaponDescription[1] = string.Empty;
		weaponDescription[2] = string.Empty;
		weaponDescription[3] = "Chance to last ammo kill double zombies.";
		weaponDescription[4] = "Higher chance to last ammo kill double zombies.";
		weaponDescription[5] = string.Empty;
		weaponDescription[6] = "Small chance to double kill";
		weaponDescription[7] = "Chance to double kill";
		weaponDescription[8] = "Higher chance to double kill";
		weaponDescription[9] = "Highest chance to double kill";

		// Rolled only after the shot that empties the last clip, when clip and ammo are both 0.
		weaponChanceDoubleKillLastAmmo[ 0] =   0;
		weaponChanceDoubleKillLastAmmo[ 1] =   0;
		weaponChanceDoubleKillLastAmmo[ 2] =   0;
		weaponChanceDoubleKillLastAmmo[ 3] =  10;
		weaponChanceDoubleKillLastAmmo[ 4] =  20;
		weaponChanceDoubleKillLastAmmo[ 5] =   0;
		weaponChanceDoubleKillLastAmmo[ 6] =   0;
		weaponChanceDoubleKillLastAmmo[ 7] =   0;
		weaponChanceDoubleKillLastAmmo[ 8] =   0;
		weaponChanceDoubleKillLastAmmo[ 9] =   0;

		// Rolled after every shot that kills; the last-ammo table is tried only when this roll
		// fails.
		weaponChanceDoubleKillAnytime[ 0] =   0;
		weaponChanceDoubleKillAnytime[ 1] =   0;
		weaponChanceDoubleKillAnytime[ 2] =   0;
		weaponChanceDoubleKillAnytime[ 3] =   0;
		weaponChanceDoubleKillAnytime[ 4] =   0;
		weaponChanceDoubleKillAnytime[ 5] =   0;
		weaponChanceDoubleKillAnytime[ 6] =   5;
		weaponChanceDoubleKillAnytime[ 7] =  10;
		weaponChanceDoubleKillAnytime[ 8] =  15;
		weaponChanceDoubleKillAnytime[ 9] =  20;

	
	}
	void Start ()
	{
		if(GOdata!=null)
		{
			// A freshly loaded scene starts paused unless the data object's menuState is already
			// 1, which the restart and next-stage buttons set before reloading, so those go
			// straight into play.
			gamePaused = true;
			if(d.menuState==1)
			{gamePaused = false;}
			// Purchased start stages add to the stored level; level 3 with startStage 2 plays as
			// level 5.
			level = d.level + d.startStage;
			// The shots below are split by the clip size of the weapon in hand.
			weaponID = d.weapon;
		}
		else
		{
			// Without a data object play starts paused at level 0 with weapon 0.
			gamePaused = true;
			level = 0;
		}
		
		// Level 5 gives 20 zombies at speed 0.02 + 0.015 = 0.035 per step.
		zombies = (level*2)+10;
		zombieSpeed = 0.02f + (level*0.003f);
		life = 1;
		
		// Rounds handed out equal the zombie count exactly, split into full clips plus a loaded
		// remainder: 20 zombies with clip size 6 gives clip 3 and ammo 2. A remainder of 0 leaves
		// ammo 0, so the first action must be a reload, and a shot at an empty side still uses a
		// round.
		clip = zombies/ clipsize[weaponID];
		ammo = zombies - (clip * clipsize[weaponID]);
		
		// The weapon shop opens on the weapon currently in hand.
		weaponPaginator = weaponID;
		// Five levels make a season: level 7 gives "Season 2", and the episode below is 7%5+1 = 3.
		title = "Season " + ((level/5)+1).ToString() + ", ";
		
		// The location moves every five levels and wraps after five: level 25 gives 5%5 = 0, "The
		// City", again.
		background = (level/5)%5;
		switch(background)
		{
		case 1:
			{title = title + "The Country";break;}
		case 2:
			{title = title + "The Sewers";break;}
		case 3:
			{title = title + "The Station";break;}
		case 4:
			{title = title + "The Yard";break;}
		default:
			{title = title + "The City";break;}
		}
		title = title + " (episode " + ((level%5)+1).ToString() + "/5)";
		GObackground.renderer.material.SetTexture("_MainTex",backgroundTexture[background]);
	}
	
	private int weaponPaginator;
	/// <summary>
	/// Re-splits the remaining rounds into the new weapon's clip size so switching never changes
	/// the total: 2 clips of 6 plus 3 loaded is 15 rounds, and taking weapon 2 (clip size 10) gives
	/// clip 1 and ammo 5.
	/// </summary>
	private void TakeWeapon(int weaponTake)
	{
		if(GOdata!=null)
		{
			// Re-reads the saved weapon first so the rounds are counted in the clip size they were
			// last split by.
			weaponID = d.weapon;
		}
		
		int bullet = (clip*clipsize[weaponID]) + ammo;
		Debug.Log(bullet);
		clip = bullet / clipsize[weaponTake];
		ammo = bullet - (clip * clipsize[weaponTake]);
		
		weaponID = weaponTake;
		
		if(GOdata!=null)
		{
			// Saved at once so the next scene load starts with this weapon.
			d.weapon = weaponTake;
			d.Save ("weapon",d.weapon);
		}
		
		// All guns and muzzles are hidden before the chosen gun is shown, so only one is ever
		// active after this.
		for(int i=0;i<weaponTexture.Length;i++)
		{
			GOmuzzle[i].SetActive(false);
			GOgun[i].SetActive(false);
		}
		if(GOdata!=null)
		{
			GOgun[weaponID].SetActive(true);
		}
		else
		{
			GOgun[0].SetActive(true);
		}
	}
	
	/// <summary>
	/// The overlay alpha rises from 0 by fadeSpeed per OnGUI call, reaching 1 after about 50 calls;
	/// nothing in this class clears fadeOut, so the overlay stays until the scene is loaded again.
	/// </summary>
	public void FadeOutStart()
	{
		fadeOut = true;
		alpha = 0f;
		fadeDir = 1; // -1 = fadeIn, 1 = fadeOut
	}
	/// <summary>
	/// Falls from 1.1 by 0.02 per OnGUI call; OnGUI clears fadeIn once alpha drops below 0.01,
	/// after about 55 calls. Both fades share alpha and fadeDir.
	/// </summary>
	public void FadeInStart()
	{
		fadeIn = true;
		alpha = 1.1f;
		fadeDir = -1; // -1 = fadeIn, 1 = fadeOut
	}
	
	void GenerateZombie()
	{
		// The pending count drops here, while the zombie joins a side list, so the total on screen
		// plus pending stays the same.
		zombies--;
		bool spawnLeft = false;
		
		// Random.Range with ints excludes its upper bound, giving 0 to 99; 49 of those values
		// exceed 50, so about 49% of zombies go to the left list.
		if(Random.Range(0,100)>50)
		{spawnLeft = true;}

		if(spawnLeft == true)
		{

			// The left list spawns at positive x and moves toward 0.
			zombiesOnLeft.Add(Instantiate(GOzombie,new Vector3(startDistance,0,0),Quaternion.identity) as GameObject);
			// Turned to face the centre it walks toward.
			zombiesOnLeft[zombiesOnLeft.Count-1].transform.eulerAngles = new Vector3(0,-90,0);

		}
		else
		{

			// The right list spawns at negative x and FixedUpdate moves it up toward 0.
			zombiesOnRight.Add(Instantiate(GOzombie,new Vector3(startDistance*-1,0,0),Quaternion.identity) as GameObject);
			zombiesOnRight[zombiesOnRight.Count-1].transform.eulerAngles = new Vector3(0,90,0);
		}
		float headStart = 0f;
		if(GOdata!=null)
		{
			// The subtracted head start grows with level but is never above 0.5 s. Example: level
			// 0 gives 0, level 10 gives 0.2, level 30 gives 0.6, clamped to 0.5. Without a data
			// object it stays 0.
			headStart = level/50f;
			if(headStart>0.5f)
			{headStart = 0.5f;}
		}
		// The next spawn comes 1 to 1.25 s later, less the head start: at level 30 that is 0.5 to
		// 0.75 s.
		zombieGenerateNext = Time.time + Random.Range(1f,1.25f) - headStart;
	}

	/// <summary>
	/// The running total is saved on every kill, so it survives even if the stage is left early.
	/// </summary>
	void TotalkillsAdd()
	{
		if(GOdata!=null)
		{
			d.totalkills ++;
			d.Save ("totalkills",d.totalkills);
		}
		
		killsinthissession ++;
	}
	
	void Shoot()
	{
		// A round is used on every shot, whether or not a zombie is on that side.
		if(ammo>0)
		{

			audio.PlayOneShot(soundFire);
			PSbulletShell.Emit(1);
			
			// Decremented before the hit checks so the last-ammo roll below sees ammo 0 on the
			// final round.
			ammo--;
			
			if(GOdata!=null)
			{
				// weaponID is re-synced from the saved weapon on each shot so the chance tables
				// match the gun in hand.
				weaponID = d.weapon;
				GOmuzzle[d.weapon].SetActive(true);
			}
			else
			{
				GOmuzzle[0].SetActive(true);
			}
			// Update hides the muzzle again once 0.1 s have passed since this time.
			shootTime = Time.time;
			shoot = true;

			
			if(shootLeft)
			{
				if(zombiesOnLeft.Count>0)
				{
					// kill zombie hit by bullet
					TotalkillsAdd();
					
					// Destroy removes the scene object and RemoveAt drops the reference, keeping
					// index 0 as the nearest live zombie.
					Destroy(zombiesOnLeft[0]);
					zombiesOnLeft.RemoveAt(0);
				}
				if(zombiesOnLeft.Count>0)
				{

					// kill a double zombie kill is triggered
					if(Random.Range(1,80)<weaponChanceDoubleKillAnytime[weaponID])
					{
						// emit blood at double kill position
						PSdoublekill.transform.position = zombiesOnLeft[0].transform.position;
						// The blood effect is clamped to x between -2.5 and 2.5 so it stays in
						// view even when the second zombie is still far out.
						if(PSdoublekill.transform.position.x<-2.5f)
						{
							PSdoublekill.transform.position = new Vector3(-2.5f,PSdoublekill.transform.position.y,PSdoublekill.transform.position.z);
						}
						if(PSdoublekill.transform.position.x>2.5f)
						{
							PSdoublekill.transform.position = new Vector3( 2.5f,PSdoublekill.transform.position.y,PSdoublekill.transform.position.z);
						}
						PSdoublekill.Emit(1);
						
						// kill zombie hit by bullet
						TotalkillsAdd();
						
						Destroy(zombiesOnLeft[0]);
						zombiesOnLeft.RemoveAt(0);
					}
					
					// kill a double zombie kill is triggered
					else if(clip == 0 && ammo == 0 && Random.Range(1,80)<weaponChanceDoubleKillLastAmmo[weaponID])
					{
						// emit blood at double kill position
						PSdoublekill.transform.position = zombiesOnLeft[0].transform.position;
						if(PSdoublekill.transform.position.x<-2.5f)
						{
							PSdoublekill.transform.position = new Vector3(-2.5f,PSdoublekill.transform.position.y,PSdoublekill.transform.position.z);
						}
						if(PSdoublekill.transform.position.x>2.5f)
						{
							PSdoublekill.transform.position = new Vector3( 2.5f,PSdoublekill.transform.position.y,PSdoublekill.transform.position.z);
						}
						PSdoublekill.Emit(1);
						
						// kill zombie hit by bullet
						TotalkillsAdd();
						
						Destroy(zombiesOnLeft[0]);
						zombiesOnLeft.RemoveAt(0);
					}
				}
			}
			
			// Mirrors the left branch for the zombies spawned at negative x.
			if(shootRight)
			{
				if(zombiesOnRight.Count>0)
				{
					// kill zombie hit by bullet
					TotalkillsAdd();
					
					Destroy(zombiesOnRight[0]);
					zombiesOnRight.RemoveAt(0);
				}
				if(zombiesOnRight.Count>0)
				{

					// kill a double zombie kill is triggered
					if(Random.Range(1,80)<weaponChanceDoubleKillAnytime[weaponID])
					{
						// emit blood at double kill position
						PSdoublekill.transform.position = zombiesOnRight[0].transform.position;
						if(PSdoublekill.transform.position.x<-2.5f)
						{
							PSdoublekill.transform.position = new Vector3(-2.5f,PSdoublekill.transform.position.y,PSdoublekill.transform.position.z);
						}
						if(PSdoublekill.transform.position.x>2.5f)
						{
							PSdoublekill.transform.position = new Vector3( 2.5f,PSdoublekill.transform.position.y,PSdoublekill.transform.position.z);
						}
						PSdoublekill.Emit(1);
						
						// kill zombie hit by bullet
						TotalkillsAdd();
						
						Destroy(zombiesOnRight[0]);
						zombiesOnRight.RemoveAt(0);
					}
					
					
					// kill a double zombie kill is triggered
					else if(clip == 0 && ammo == 0 && Random.Range(1,80)<weaponChanceDoubleKillLastAmmo[weaponID])
					{
						// emit blood at double kill position
						PSdoublekill.transform.position = zombiesOnRight[0].transform.position;
						if(PSdoublekill.transform.position.x<-2.5f)
						{
							PSdoublekill.transform.position = new Vector3(-2.5f,PSdoublekill.transform.position.y,PSdoublekill.transform.position.z);
						}
						if(PSdoublekill.transform.position.x>2.5f)
						{
							PSdoublekill.transform.position = new Vector3( 2.5f,PSdoublekill.transform.position.y,PSdoublekill.transform.position.z);
						}
						PSdoublekill.Emit(1);
						
						// kill zombie hit by bullet
						TotalkillsAdd();
						
						Destroy(zombiesOnRight[0]);
						zombiesOnRight.RemoveAt(0);
					}
				}
			}
		}
		else
		{
			// say empty
			audio.PlayOneShot(soundEmpty);
		}
	}
	
	/// <summary>
	/// Posts session kills to leaderboard 0 and total kills to leaderboard 2, switches to the death
	/// screen and takes one life, saving it through the data object when present.
	/// </summary>
	void GameOver()
	{
		gameIsOver = true;
		FadeOutStart();
		if(GOdata!=null)
		{
			// Called from inside the FixedUpdate loops; gameIsOver set above stops movement from
			// the next physics step on.
			d.Leaderboard(0,killsinthissession);
			d.Leaderboard(2,d.totalkills);
			
			d.menuState = 3;
			d.life-=1;
			d.Save("life",d.life);
		}
		else
		{
			menuState = 3;
			life-=1;
		}
	}
	
	void Update ()
    {
		
		// Input, spawning and the win check run only while a stage is active, unpaused and not yet
		// won.
		if(!gameIsOver)
		{
			if(!gamePaused)
			{
				if(!gameWon)
				{

					// shoot
					shootLeft = false;
					shootRight= false;
					// for editor
					if(Input.GetKeyDown("left"))
					{
						// rotate player
						transform.eulerAngles = new Vector3(0,90,0);
						shootLeft = true;
						
						// shoot
						Shoot();
					}
					if(Input.GetKeyDown("right"))
					{
						// rotate player
						transform.eulerAngles = new Vector3(0,270,0);
						shootRight = true;
						
						// shoot
						Shoot();
					}
					// for device
					for (var i = 0; i < Input.touchCount; ++i)
					{
						Touch touch = Input.GetTouch(i);
						if (touch.phase == TouchPhase.Began)
						{
							if(touch.position.y<Screen.height/2)
							{
								// shoot
								if(touch.position.x>Screen.width/2)
								{
									// rotate player
									transform.eulerAngles = new Vector3(0,270,0);
									shootRight = true;
								}
								else
								{
									// rotate player
									transform.eulerAngles = new Vector3(0,90,0);
									shootLeft = true;
								}
							// shoot
							Shoot();
							}
						}
					}
					
					
					
					// reset show
					if(shoot)
					{
						// The muzzle flash shows for just over 0.1 s after the last shot.
						if(shootTime+0.1f<Time.time)
						{
							shoot = false;
							
							if(GOdata!=null)
							{
								GOmuzzle[d.weapon].SetActive(false);
							}
							else
							{
								GOmuzzle[0].SetActive(false);
							}
						}
					}
					
					// Spawning stops once the pending count reaches 0, while zombies already out
					// keep moving.
					if(zombieGenerateNext<Time.time)
					{if(zombies>0)
					 {	GenerateZombie();
					}}

					// The stage is won when none are pending and none are alive; the reward is
					// d.level + 2 credits, so stored level 3 pays 5. gameWon then stops this block
					// on later frames.
					if(zombies + zombiesOnLeft.Count + zombiesOnRight.Count < 1)
					{
						FadeOutStart();
						gameWon = true;
						if(GOdata!=null)
						{
							d.menuState = 2;
							d.GiveGold(d.level+2);
						}
						else
						{
							menuState = 2;
						}					
					}
					
			}
		}	}
	}
	/// <summary>
	/// Moves zombies in physics steps so their speed per step does not depend on frame rate: from x
	/// = 5 to the 0.25 limit is 4.75 units, about 238 steps at speed 0.02.
	/// </summary>
	void FixedUpdate ()
	{
		if(!gameIsOver)
		{
			if(!gamePaused)
			{
				if(!gameWon)
				{
					// move the left people
					if(zombiesOnLeft.Count>0)
					{
						for(int i = 0; i < zombiesOnLeft.Count; i++)
						{ 
							// A left zombie that reaches x 0.25 or less ends the run; the right
							// side uses -0.25.
							if(zombiesOnLeft[i].transform.position.x>0.25f)
							{
								zombiesOnLeft[i].transform.position = new Vector3(zombiesOnLeft[i].transform.position.x-zombieSpeed,0,0);
							}
							else
							{
								GameOver();
							}
						}
					}
					if(zombiesOnRight.Count>0)
					{
						for(int i = 0; i < zombiesOnRight.Count; i++)
						{ 
							if(zombiesOnRight[i].transform.position.x<-0.25f)
							{
								zombiesOnRight[i].transform.position = new Vector3(zombiesOnRight[i].transform.position.x+zombieSpeed,0,0);
							}
							else
							{
								GameOver();
							}
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Drawn for any menuState without its own screen, such as 0 on first start. It offers CONTINUE
	/// when lives are below the maximum and PLAY otherwise; both unpause, switch to state 1 and
	/// start a fade-in.
	/// </summary>
	void GUIStartMenu()
	{
		GUIBackGround();
		
		// Wrapping is switched on only for the long welcome text and off again so the title box
		// below stays on one line.
		customBox.wordWrap = true;
		GUI.Box(new Rect(sX*2,sY*3,sX*12,sY*3),"WELCOME TO THE ZOMBIE APOCALYPSE!\n\nKill many zombies as you can, but be careful! Your AMMO is limited! How long you can you SURVIVE?",customBox);
		customBox.wordWrap = false;
		
		GUI.Box(new Rect(sX*4,sY*1,sX*8,sY*1),title,customBox);
		
		GUI.color = Color.white;
		customLabel.alignment = (TextAnchor.LowerRight);
		customLabel.fontSize = (int)(sH*0.075f);
		
		if(GOdata!=null)
		{
			life = d.life;
			// The maximum is lifeDefault + lifeBonus; life below it means a run is in progress.
			if(d.life<d.lifeDefault+d.lifeBonus)
			{
				GUI.Label(new Rect(sX*12.5f,sY*2,sX*3,sY*0.75f),"Life: " + life + "/" + (d.lifeDefault+d.lifeBonus),customLabel);
				if(GUI.Button(new Rect(sX*0.5f,sY*1,sX*3,sY*1),"CONTINUE",customButton))
				{

					gamePaused = false;
					if(GOdata!=null)
					{
						d.menuState = 1;
					}
					else
					{
						menuState = 1;					
					}
					FadeInStart();
				}
			}
			else
			{
				GUI.Label(new Rect(sX*12.5f,sY*2,sX*3,sY*0.75f),"Life: " + life,customLabel);
				if(GUI.Button(new Rect(sX*0.5f,sY*1,sX*3,sY*1),"PLAY",customButton))
				{
					gamePaused = false;
					if(GOdata!=null)
					{
						d.menuState = 1;
					}
					else
					{
						menuState = 1;					
					}
					FadeInStart();
				}
			}
		}
		else if(GUI.Button(new Rect(sX*0.5f,sY*1,sX*3,sY*1),"PLAY",customButton))
		{
			gamePaused = false;
			menuState = 1;					
			FadeInStart();
		}
	}

	/// <summary>
	/// Shows the data object's credit balance at the bottom row; nothing is drawn without a data
	/// object.
	/// </summary>
	void GUICreditsFooter()
	{
		customLabel.alignment = (TextAnchor.MiddleCenter);
		customLabel.fontSize = (int)(sH*0.05f);
		
		if(GOdata!=null)
		{	GUI.Label(new Rect(sX*4,sY*7,sX*8,sY*1),"Credits: "+d.soomlaGolds,customLabel);
		}			
	}
	
	/// <summary>
	/// Paints the whole screen black with the white texture, then restores white so later widgets
	/// draw untinted.
	/// </summary>
	void GUIBackGround()
	{
		GUI.color = new Color (0,0,0,1f);
		GUI.DrawTexture(new Rect(0,0,sW,sH),white, ScaleMode.StretchToFill);
		GUI.color = Color.white;
	}
	
	void GUILifedisplay()
	{		
		GUI.color = Color.white;
		customLabel.alignment = (TextAnchor.LowerRight);
		customLabel.fontSize = (int)(sH*0.075f);
		// Refreshing life here keeps later checks on the field, such as GUICornerButton's, in step
		// with the saved value.
		if(GOdata!=null)
		{life = d.life;}
		GUI.Label(new Rect(sX*12.5f,sY*3,sX*3,sY*0.75f),"Life: " + life,customLabel);		
	}
	
	/// <summary>
	/// Besides drawing the weapon picture, this refreshes life from the data object, which
	/// GUIMainMenu relies on before calling GUICornerButton.
	/// </summary>
	void GUIWeaponArt()
	{
		GUI.Box(new Rect(sX*12.5f,sY*1,sX*3,sY*2),string.Empty,customBox);
		if(GOdata!=null)
		{
			GUI.DrawTexture(new Rect(sX*12.5f,sY*1,sX*3,sY*2),weaponTexture[d.weapon], ScaleMode.StretchToFill);
			life = d.life;
		}
		else
		{
			GUI.DrawTexture(new Rect(sX*12.5f,sY*1,sX*3,sY*2),weaponTexture[0], ScaleMode.StretchToFill);
		}		
	}
	
	/// <summary>
	/// Draws the left-hand menu column; the entry for the current screen is a plain label, so it
	/// cannot be chosen again. A click only changes menuState, and OnGUI draws the new screen on
	/// its next pass.
	/// </summary>
	void GUIMenuColumn()
	{
		customLabel.alignment = (TextAnchor.MiddleCenter);
		customLabel.fontSize = (int)(sH*0.05f);
				
		if(GOdata!=null)
		{
			// Reading the data object's state first makes the highlighted entry match the screen
			// OnGUI is drawing.
			menuState = d.menuState;
		}
		
		string button = "MAIN MENU";
		if(menuState == 4)
		{GUI.Label(new Rect(sX*0.5f,sY*2,sX*4,sY*1),button,customLabel);}
		else if(GUI.Button(new Rect(sX*0.5f,sY*2,sX*4,sY*1),button,customButton))
		{
			if(GOdata!=null)
			{
				d.menuState = 4;
			}
			else
			{
				menuState = 4;
			}
		}
		button = "OPTIONS";
		if(menuState == 5)
		{GUI.Label(new Rect(sX*0.5f,sY*3,sX*4,sY*1),button,customLabel);}
		else if(GUI.Button(new Rect(sX*0.5f,sY*3,sX*4,sY*1),button,customButton))
		{
			if(GOdata!=null)
			{
				d.menuState = 5;
			}
			else
			{
				menuState = 5;
			}
		}
		button = "BUY WEAPON";
		if(menuState == 7)
		{GUI.Label(new Rect(sX*0.5f,sY*4,sX*4,sY*1),button,customLabel);}
		else if(GUI.Button(new Rect(sX*0.5f,sY*4,sX*4,sY*1),button,customButton))
		{
			if(GOdata!=null)
			{
				d.menuState = 7;
			}
			else
			{
				menuState = 7;
			}
		}
		button = "BUY EXTRA";
		if(menuState == 8)
		{GUI.Label(new Rect(sX*0.5f,sY*5,sX*4,sY*1),button,customLabel);}
		else if(GUI.Button(new Rect(sX*0.5f,sY*5,sX*4,sY*1),button,customButton))
		{
			if(GOdata!=null)
			{
				d.menuState = 8;
			}
			else
			{
				menuState = 8;
			}
		}
		button = "BUY CREDITS";
		if(menuState == 9)
		{GUI.Label(new Rect(sX*0.5f,sY*6,sX*4,sY*1),button,customLabel);}
		else if(GUI.Button(new Rect(sX*0.5f,sY*6,sX*4,sY*1),button,customButton))
		{
			if(GOdata!=null)
			{
				d.menuState = 9;
			}
			else
			{
				menuState = 9;
			}
		}

		
	}
	
	/// <summary>
	/// Settings screen: the mute toggle sets the global AudioListener volume and saves the choice,
	/// the sign button follows Social.localUser.authenticated, and three buttons open external
	/// pages with Application.OpenURL.
	/// </summary>
	void GUIOptions()
	{
		GUIBackGround();
		GUICornerButton();
	
		GUIMenuColumn();
		
		GUICreditsFooter();
		
		if(GOdata!=null)
		{	
		if(d.volumeMutePower == 0)
		{
			if(GUI.Button(new Rect(sX*6,sY*1,sX*4,sY*1),"MUTE AUDIO",customButton))
			{
				AudioListener.volume=0;
				d.volumeMutePower = 1;
				d.Save ("volumeMutePower",d.volumeMutePower);
			}
		}
		else
		{
			if(GUI.Button(new Rect(sX*6,sY*1,sX*4,sY*1),"ENABLE AUDIO",customButton))
			{
				AudioListener.volume=1;
				d.volumeMutePower = 0;
				d.Save ("volumeMutePower",d.volumeMutePower);
			}
		}
		
		
		if(Social.localUser.authenticated)
		{
			if(GUI.Button(new Rect(sX*11,sY*1,sX*4,sY*1),"SIGN OUT",customButton))
			{
				if(GOdata!=null)
				{
					d.SignOut();
				}
			}
		}
		else
		{
			if(GUI.Button(new Rect(sX*11,sY*1,sX*4,sY*1),"SIGN IN",customButton))
			{
				if(GOdata!=null)
				{
					d.SignInForced();
				}
			}
		}
		}
		
		if(GUI.Button(new Rect(sX*6,sY*3,sX*6,sY*1),"MORE GAMES",customButton))
		{
			Application.OpenURL("https://play.google.com/store/apps/dev?id=DEVELOPER_ID");
		}
		if(GUI.Button(new Rect(sX*6,sY*4,sX*6,sY*1),"FACEBOOK",customButton))
		{
			Application.OpenURL("https://www.facebook.com/FACEBOOK_PAGE/");
		}
		if(GUI.Button(new Rect(sX*6,sY*5,sX*6,sY*1),"SUPPORT DEVELOPER",customButton))
		{
			Application.OpenURL("http://studio.example/p/donations.html");
		}
	}
	
	/// <summary>
	/// Weapon shop paged with PREV and NEXT over weapons 0 to 9. Ownership is a bitmask in
	/// weaponInventory where bit i means weapon i is owned: inventory 5, binary 101, owns weapons 0
	/// and 2.
	/// </summary>
	void GUIBuyWeapons()
	{
		GUIBackGround();
		GUICornerButton();
		
		GUIMenuColumn();
		
		GUICreditsFooter();
		
		GUI.Box(new Rect(sX*6,sY*1,sX*6,sY*4),string.Empty,customBox);
		if(GOdata!=null)
		{
			weaponID = d.weapon;
		}
		GUI.DrawTexture(new Rect(sX*6,sY*1,sX*6,sY*4),weaponTexture[weaponPaginator], ScaleMode.StretchToFill);
		
		if(GUI.Button(new Rect(sX*6,sY*5,sX*2,sY*1),"PREV",customButton))
		{
			weaponPaginator--;
			// Paging wraps around at both ends: PREV from 0 gives 9 and NEXT from 9 gives 0.
			if(weaponPaginator<0)
			{weaponPaginator = 9;}
		}
		if(GUI.Button(new Rect(sX*10,sY*5,sX*2,sY*1),"NEXT",customButton))
		{
			weaponPaginator++;
			if(weaponPaginator>9)
			{weaponPaginator = 0;}
		}		
		
		if(GOdata!=null)
		{
		debugInt = 1;
		// if weapon is not bought yet
		if(((d.weaponInventory>>weaponPaginator)%2)==0)
		{
			// is enough money?
			if(d.soomlaGolds>=weaponCost[weaponPaginator])
			{
				if(GUI.Button(new Rect(sX*13,sY*1,sX*3,sY*1),"BUY",customButton))
				{
					// Adding 2 to the power of the index sets the bit only because the check above
					// proved it clear; adding it again would carry into the next bit.
					d.weaponInventory = d.weaponInventory + (int)(Mathf.Pow(2,weaponPaginator));
					d.Save ("weaponInventory",d.weaponInventory);
					d.GiveGold(weaponCost[weaponPaginator]*-1);
					// A bought weapon is equipped at once and the current rounds are re-split to
					// its clip size.
					TakeWeapon(weaponPaginator);
				}
			}
			else
			{
				// Below the price the BUY button is drawn at half brightness and its click result
				// is ignored.
				GUI.color = Color.white*0.5f;
				GUI.Button(new Rect(sX*13,sY*1,sX*3,sY*1),"BUY",customButton);
				GUI.color = Color.white;
			}
			GUI.Label(new Rect(sX*13,sY*2,sX*3,sY*1),"COST:\n"+weaponCost[weaponPaginator]+"c",customLabel);
		}
		else
		{
			if(weaponPaginator == d.weapon)
			{
				GUI.Label(new Rect(sX*13,sY*2,sX*3,sY*1),"SELECTED",customLabel);
			}
			else
			{
				if(GUI.Button(new Rect(sX*13,sY*2,sX*3,sY*1),"TAKE",customButton))
				{
					TakeWeapon(weaponPaginator);
				}
			}
		}
		GUI.Label(new Rect(sX*13,sY*3,sX*3,sY*1),"CLIP SIZE:\n"+clipsize[weaponPaginator],customLabel);
		
		customLabel.wordWrap = true;
		customLabel.alignment = (TextAnchor.UpperRight);
		GUI.Label(new Rect(sX*12,sY*4,sX*4,sY*4),weaponDescription[weaponPaginator],customLabel);
		customLabel.wordWrap = false;
				
		}
		
	}
	
	/// <summary>
	/// Sells two upgrades. A higher start stage costs (startStage + 10) * 10 credits, 100 at stage
	/// 0 and 130 at stage 3. A life bonus costs (lifeBonus + 2) * 100, so 200 for the first.
	/// </summary>
	void GUIBuyExtras()
	{
		GUIBackGround();
		GUICornerButton();
		
		GUIMenuColumn();
		GUILifedisplay();
		
		GUICreditsFooter();
		
		if(GOdata!=null)
		{	
			int nextStartStageCost = (d.startStage+10)*10;
			customLabel.alignment = (TextAnchor.MiddleLeft);
			GUI.Label(new Rect(sX*6,sY*1,sX*10,sY*1),"Game start at stage "+(d.startStage)+"\n(Increase cost "+nextStartStageCost+" credits)",customLabel);
			if(nextStartStageCost<=d.soomlaGolds)
			{	
				if(GUI.Button(new Rect(sX*6,sY*2,sX*7,sY*1),"INCREASE STARTING STAGE",customButton))
				{
					d.GiveGold(nextStartStageCost*-1);
					// The new start stage takes effect on the next scene load, where Start adds it
					// to the level.
					d.startStage++;
					d.Save ("startStage",d.startStage);
				}
			}
			else
			{
				// Greyed button shown when credits are short; its click does nothing.
				GUI.color = Color.white*0.5f;
				if(GUI.Button(new Rect(sX*6,sY*2,sX*7,sY*1),"INCREASE STARTING STAGE",customButton))
				{}
				GUI.color = Color.white;
			}
			
			int nextLifeBonusCost = (d.lifeBonus+2)*100;
			GUI.Label(new Rect(sX*6,sY*3,sX*10,sY*1),"Game start with "+(d.lifeDefault+d.lifeBonus)+" lifes.\n(Increase cost "+nextLifeBonusCost+" credits)",customLabel);
			if(nextLifeBonusCost<=d.soomlaGolds)
			{
				if(GUI.Button(new Rect(sX*6,sY*4,sX*7,sY*1),"INCREASE STARTING STAGE",customButton))
				{
					d.GiveGold(nextLifeBonusCost*-1);
					d.lifeBonus++;
					d.Save ("lifeBonus",d.lifeBonus);
				}
			}
			else
			{
				GUI.color = Color.white*0.5f;
				if(GUI.Button(new Rect(sX*6,sY*4,sX*7,sY*1),"INCREASE STARTING STAGE",customButton))
				{}
				GUI.color = Color.white;
			}
		}
	}
	
	/// <summary>
	/// Credit shop: each of the three buttons calls a purchase method on the data object, and sale
	/// badges are drawn over the corners of the second and third buttons.
	/// </summary>
	void GUIBuyCredits()
	{
		GUIBackGround();
		GUICornerButton();
		
		GUIMenuColumn();
		
		GUICreditsFooter();
		
		r = new Rect(sX*10,sY*1.5f,sX*4,sY*1.5f);
		if(GOdata!=null)
		{
		if(GUI.Button(r,"BUY 100 CREDITS",customButton))
		{
			d.SoomlaBuyGold0();
		}

		r = new Rect(sX*8,sY*3.25f,sX*6,sY*1.5f);
		if(GUI.Button(r,"BUY 1000 CREDITS",customButton))
		{
			d.SoomlaBuyGold1();
		}
		
		GUI.color = Color.white;
		r = new Rect(sX*13.25f,sY*3,sX*1,sY*1);
		GUI.DrawTexture(r,ui_sale50,ScaleMode.StretchToFill);


		r = new Rect(sX*6,sY*5,sX*8,sY*1.5f);
		if(GUI.Button(r,"BUY 5000 CREDITS",customButton))
		{
			d.SoomlaBuyGold2();
		}

		GUI.color = Color.white;
		r = new Rect(sX*13.25f,sY*4.75f,sX*1.5f,sY*1.5f);
		GUI.DrawTexture(r,ui_sale80,ScaleMode.StretchToFill);

		}
	}
	
	/// <summary>
	/// Top-left button whose role depends on state: after game over with no lives it starts a new
	/// game, after game over with lives left it returns to the death screen, and otherwise it
	/// resumes play.
	/// </summary>
	void GUICornerButton()
	{
		if(gameIsOver)
		{
			// Relies on life having been refreshed earlier in this GUI pass, which GUIWeaponArt
			// and GUILifedisplay do.
			if(life == 0)
			{
				// start new game
				if(GUI.Button(new Rect(sX*0.5f,sY*1,sX*3,sY*1),"NEW GAME",customButton))
				{
					if(GOdata!=null)
					{
						// A new game restarts at levelBonus with full lives, both saved before the
						// scene reloads.
						d.level = d.levelBonus;
						d.life = d.lifeDefault + d.lifeBonus;
						d.menuState = 1;
						d.Save("level",d.level);
						d.Save("life",d.life);
					}
					// Reloading the scene runs Awake and Start again, which rebuild the stage from
					// the saved data.
					Application.LoadLevel("game");
				}
			}
			else
			{
				if(GUI.Button(new Rect(sX*0.5f,sY*1,sX*3,sY*1),"CONTINUE",customButton))
				{
					// goto die screen
					
					if(GOdata!=null)
					{
						d.menuState = 3;
					}
					else
					{
						menuState = 3;
					}
				}
			}
		}
		else
		{
			if(GUI.Button(new Rect(sX*0.5f,sY*1,sX*3,sY*1),"CONTINUE",customButton))
			{
				gamePaused = false;
				if(GOdata!=null)
				{
					d.menuState = 1;
				}
				else
				{
					menuState = 1;
				}
			}
		}
	}
	
	void GUIMainMenu()
	{
		GUIBackGround();
		// show title
		GUI.Box(new Rect(sX*4,sY*1,sX*8,sY*1),title,customBox);
		GUIWeaponArt();
		GUICornerButton();
		
		// show stat
		customLabel.alignment = (TextAnchor.MiddleLeft);
		customLabel.fontSize = (int)(sH*0.05f);
		GUI.Label(new Rect(sX*6,sY*3,sX*8,sY*1),"Kills: "+ killsinthissession,customLabel);
		if(GOdata!=null)
		{
			GUI.Label(new Rect(sX*6,sY*3.5f,sX*8,sY*1),"Total Kills: "+ d.totalkills,customLabel);
			GUI.Label(new Rect(sX*6,sY*4,sX*8,sY*1),"Highest stage: "+ d.highestLevel,customLabel);
		}
		
		// leader board
		if(Social.localUser.authenticated)
		{
			if(GUI.Button(new Rect(sX*6,sY*5,sX*6,sY*1),"LEADERBOARDS",customButton))
			{
				if(GOdata!=null)
				{
					d.ShowLeaderboard();
				}
			}
		}
		else
		{
			if(GUI.Button(new Rect(sX*6,sY*5,sX*6,sY*1),"SIGN IN",customButton))
			{
				if(GOdata!=null)
				{
					d.SignIn();
				}
			}
		}
		
		GUIMenuColumn();
		GUILifedisplay();
		GUICreditsFooter();
	}
	
	/// <summary>
	/// Death screen. With no lives left it offers a full restart or a paid retry of the current
	/// level; otherwise the stored level is left unchanged and "Restart Stage" replays it.
	/// </summary>
	void GUIDie()
	{
		GUI.Box(new Rect(sX*4,sY*1,sX*8,sY*1),title,customBox);
		
		customLabel.alignment = (TextAnchor.MiddleCenter);
		customLabel.fontSize = (int)(sH*0.1f);
		// menu button
		if(GUI.Button(new Rect(sX*0.5f,sY*1,sX*3,sY*1),"Menu",customButton))
		{
			gamePaused = true;
			if(GOdata!=null)
			{
				d.menuState = 4;
			}
			else
			{
				menuState = 4;
			}
		}
		if(GOdata!=null)
		{life = d.life;}
		
		if(life<1)
		{
			GUI.Label(new Rect(sX*4,sY*2,sX*8,sY*1),"Game Over",customLabel);
			
			// restart game
			customButton.fontSize = (int)(sH*0.075f);
			if(GUI.Button(new Rect(sX*5,sY*3,sX*6,sY*1.5f),"Restart",customButton))
			{
				if(GOdata!=null)
				{
					d.level = d.levelBonus;
					d.life = d.lifeDefault + d.lifeBonus;
					d.menuState = 1;
					d.Save("level",d.level);
					d.Save("life",d.life);
				}
				Application.LoadLevel("game");
			}
			customLabel.fontSize = (int)(sH*0.075f);
			if(GOdata!=null)
			{
				customLabel.alignment = (TextAnchor.MiddleCenter);
				customLabel.fontSize = (int)(sH*0.05f);
				GUI.Label(new Rect(sX*4,sY*4.5f,sX*8,sY*1),"or try again this stage",customLabel);
				
				// The retry price grows with the stored level: level 4 costs 43 credits. Paying
				// sets life to 1 and reloads the same level.
				tryAgainCost = (d.level*10)+3;
				if(d.soomlaGolds>=tryAgainCost)
				{
					if(GUI.Button(new Rect(sX*5,sY*5.5f,sX*6,sY*1.5f),tryAgainCost+" credits",customButton))
					{
						d.GiveGold(tryAgainCost*-1);
						// set life to 1
						d.life = 1;
						d.Save ("life",d.life);
						Application.LoadLevel("game");
					}
				}
				else
				{
					GUI.color = Color.white*0.5f;
					GUI.Button(new Rect(sX*5,sY*5.5f,sX*6,sY*1.75f),"Try again\n("+tryAgainCost+" credits)",customButton);
					GUI.color = Color.white;
				}
				GUI.Label(new Rect(sX*4,sY*7,sX*8,sY*1),"Credits: "+d.soomlaGolds,customLabel);
			}			
		}
		else
		{
			GUI.Label(new Rect(sX*4,sY*2,sX*8,sY*1),"Stage Failed!",customLabel);
			
			GUI.color = Color.white;
			customLabel.alignment = (TextAnchor.LowerRight);
			customLabel.fontSize = (int)(sH*0.075f);
			if(GOdata!=null)
			{life = d.life;}
			GUI.Label(new Rect(sX*4,sY*3,sX*8,sY*0.75f),"(You have "+life+" more life)",customLabel);
			GUI.Label(new Rect(sX*12.5f,sY*3,sX*3,sY*0.75f),"Life: " + life,customLabel);
			
			// restart stage button
			customButton.fontSize = (int)(sH*0.075f);
			if(GUI.Button(new Rect(sX*5,sY*4,sX*6,sY*1.5f),"Restart Stage",customButton))
			{
				if(GOdata!=null)
				{
					d.menuState = 1;
				}
				Application.LoadLevel("game");					
			}
		}
		customButton.fontSize = (int)(sH*0.05f);
	}
	
	/// <summary>
	/// The credit amount shown matches the d.level + 2 already paid in Update, since the level has
	/// not been raised yet at that point.
	/// </summary>
	void GUIWon()
	{
		GUI.Box(new Rect(sX*4,sY*1,sX*8,sY*1),title,customBox);
		
		customLabel.alignment = (TextAnchor.MiddleCenter);
		customLabel.fontSize = (int)(sH*0.1f);
		GUI.Label(new Rect(sX*4,sY*2,sX*8,sY*1),"Stage clean",customLabel);
		customLabel.fontSize = (int)(sH*0.075f);
		if(GOdata!=null)
		{
			GUI.Label(new Rect(sX*4,sY*7,sX*8,sY*1),"+"+(d.level+2)+" credits",customLabel);
		}
		
		// next stage button
		customButton.fontSize = (int)(sH*0.075f);
		if(GUI.Button(new Rect(sX*5,sY*4,sX*6,sY*1.5f),"NEXT STAGE",customButton))
		{
			// if in the game
			if(GOdata!=null)
			{
				// The level is raised, posted to leaderboard 1 and saved, and highestLevel follows
				// it; menuState 1 makes the reloaded scene start unpaused.
				d.level ++;
				d.Leaderboard(1,d.level);
				d.Save ("level",d.level);
				
				if(d.level > d.highestLevel)
				{
					d.highestLevel = d.level;
					d.Save ("highestLevel",d.highestLevel);
				}
				
				d.menuState = 1;
			}
			
			Application.LoadLevel("game");
		}
		customButton.fontSize = (int)(sH*0.05f);
	}
	
	/// <summary>
	/// In-play HUD: title, Menu button, zombies remaining, a flashing RELOAD button, clip and ammo
	/// counters and lives.
	/// </summary>
	void GUIIngame()
	{
		// display title
		GUI.Box(new Rect(sX*4,sY*1,sX*8,sY*1),title,customBox);
		// menu button
		if(GUI.Button(new Rect(sX*0.5f,sY*1,sX*3,sY*1),"Menu",customButton))
		{
			gamePaused = true;
			if(GOdata!=null)
			{
				d.menuState = 4;
			}
			else
			{
				menuState = 4;
			}
		}
			
			// display zombie count
			customLabel.alignment = (TextAnchor.MiddleCenter);
			customLabel.fontSize = (int)(sH*0.1f);
			// Pending plus alive on both sides, which is the number still to kill.
			GUI.Label(new Rect(sX*4,sY*2,sX*8,sY*1),"Zombies: " + (zombies + zombiesOnLeft.Count + zombiesOnRight.Count),customLabel);
			
			// reload
			GUI.color = Color.white*Mathf.Abs(Mathf.Sin(Time.time*5f));
			// RELOAD appears only when the loaded clip is empty and a spare one remains; it moves
			// one spare clip in, filled to the clip size of weaponID.
			if(clip > 0)
			{
				if(ammo==0)
				{
					customButton.fontSize = (int)(sH*0.075f);
					if(GUI.Button(new Rect(sX*6,sY*3,sX*4,sY*1),"RELOAD!",customButton))
					{
						// reload gun audio
						audio.PlayOneShot(soundReload);
						clip --;
						ammo = clipsize[weaponID];
						
						
					}
					customButton.fontSize = (int)(sH*0.05f);
				}
			}
			GUI.color = Color.white;
			
			GUI.Box(new Rect(sX*12.5f,sY*1,sX*3,sY*2),string.Empty,customBox);
			GUIWeaponArt();
			customLabel.fontSize = (int)(sH*0.05f);
			// Red marks no spare clips left; the ammo count below blinks red when the loaded clip
			// is empty.
			if(clip>0)
			{GUI.color = Color.black;}
			else
			{GUI.color = Color.red;}
			customLabel.alignment = (TextAnchor.UpperRight);
			GUI.Label(new Rect(sX*12,sY*1,sX*3,sY*2),"Clip: " + clip,customLabel);
			
			customLabel.fontSize = (int)(sH*0.075f);
			customLabel.alignment = (TextAnchor.LowerLeft);
			if(ammo>0)
			{GUI.color = Color.black;}
			else
			{GUI.color = Color.red * Mathf.Abs(Mathf.Sin(Time.time*5f));}
			GUI.Label(new Rect(sX*13,sY*1,sX*3,sY*2),""+ammo,customLabel);
			
			
			GUI.color = Color.white;
			// life
			customLabel.alignment = (TextAnchor.LowerRight);
			customLabel.fontSize = (int)(sH*0.075f);			
			if(GOdata!=null)
			{life = d.life;}
			GUI.Label(new Rect(sX*12.5f,sY*3,sX*3,sY*0.75f),"Life: " + life,customLabel);
	}
	
	/// <summary>
	/// Styles are rebuilt from the skin on every call, so font and alignment changes made by one
	/// screen do not carry into the next call.
	/// </summary>
	void OnGUI ()
	{
		GUI.skin = gsk;
		
		customButton = new GUIStyle("button");
		customBox = new GUIStyle("box");
		customLabel = new GUIStyle("label");
		customLabel.font = fn;
		customLabel.wordWrap = false;
		customLabel.fontSize = (int)(sH*0.05f);
		
		customBox.font = fn;
		customBox.wordWrap = false;
		customBox.fontSize = (int)(sH*0.05f);
		customButton.font = fn;
		customButton.wordWrap = false;
		customButton.fontSize = (int)(sH*0.05f);
		customButton.alignment = (TextAnchor.MiddleCenter);
		
		if(GOdata!=null)
		{
			// The data object's state takes precedence over the local field.
			menuState = d.menuState;
		}
		// The in-play HUD is drawn before the fade overlays and every other screen after them, so
		// menus stay readable on top of a fade-out.
		switch(menuState)
		{
			case 1:
			{// 1=ingame
				GUIIngame();		
				break;
			}
			case 2:
			{
				break;
			}
			default:
			{
				break;
			}
		}
		
		if(fadeIn)
		{
			GUI.color = new Color ( 0, 0, 0, alpha );
			GUI.DrawTexture(new Rect(0,0,sW,sH),white, ScaleMode.StretchToFill);
			// Moves alpha by fadeSpeed in the direction set by the last fade start; both overlays
			// share this alpha.
			alpha += fadeDir * fadeSpeed;
			if(alpha < 0.01f)
			{fadeIn = false;}
		}
		
		if(fadeOut)
		{
			GUI.color = new Color ( 0, 0, 0, alpha );
			GUI.DrawTexture(new Rect(0,0,sW,sH),white, ScaleMode.StretchToFill);	
			alpha += fadeDir * fadeSpeed;
			if(alpha > 1f)
			{}
		}
		
		GUI.color = Color.white;
		switch(menuState)
		{
			case 1:
			{// 1=ingame
				break;
			}
			case 2:
			{
				GUIWon();		
				break;
			}
			case 3:
			{
				GUIDie();		
				break;
			}
			case 4:
			{
				GUIMainMenu();		
				break;
			}
			case 5:
			{
				GUIOptions();		
				break;
			}
			case 6:
			{
				break;
			}
			case 7:
			{
				GUIBuyWeapons();		
				break;
			}
			case 8:
			{
				GUIBuyExtras();		
				break;
			}
			case 9:
			{
				GUIBuyCredits();		
				break;
			}
			default:
			{
				GUIStartMenu();	
				break;
			}
		}
    }
}
