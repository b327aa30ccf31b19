/*
 * Runs the worm game. OnGUI draws the menus and HUD and moves between them through the startMenu,
 * settings, creditsMenu, gameOver and inRetryMenu flags. Update scores, reads swipes and moves
 * this object left or right at speed2, bouncing it between limits 42 units either side of
 * invisibleWall; worm2 to worm4 each chase the segment ahead. spawnAstroid drops asteroids while
 * gameActive is true. Each hit lowers health, and at zero Update ends the round and saves a beaten
 * high score through SaveSystem.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class wormMovement : MonoBehaviour {
	
	public int highScoreFinal;
	public int highScoreFinalD2;
	public int highScoreFinalD3;
	
	/// <summary>
	/// Set by disableControls1; while true, swipes in Update do not change direction.
	/// </summary>
	public bool disableControls = false;
	
	public bool moveLeft;
	public bool moveRight;
	public float speed2 = 20.0f;
	public int health = 3;
	/// <summary>
	/// score rises 200 each active frame; score2 is the figure shown on screen and trails it (see
	/// Update).
	/// </summary>
	public int score;
	public int score2;
	/// <summary>
	/// 0, 1 or 2; selects the spawn pattern, the asteroid speed and which high score is compared,
	/// shown and saved.
	/// </summary>
	public int difficulty;
	
	public GameObject worm1;
	public GameObject worm2;
	public GameObject worm3;
	public GameObject worm4;
	
	public Texture2D scoreBoard;
	
	public GameObject astroidClone;
	public GameObject astroidSpawnPoint;
	public GameObject astroidSpawnPoint2;
	public GameObject astroidSpawnPoint3;
	public GameObject astroidSpawnPoint4;
	public GameObject astroidSpawnPoint5;
	public GameObject astroidSpawnPoint6;
	public GameObject astroidSpawnPoint7;
	
	
	public bool spawnAnAstroid = true;
	public Coroutine spawnLoop;
	
	public GameObject invisibleWall;
	
	public Texture2D startButton; 	
	public Texture2D creditsButton;
	public Texture2D retryButton; 	
	public Texture2D spaceWormLogo;
	public Texture2D creditsLogo;
	public Texture2D settingsButton;
	public Texture2D exitButton;
	
	public bool startMenu;
	public bool creditsMenu;
	public bool gameActive;
	public bool gameOver;
	
	public Vector2 touch1;
	public Vector2 touch2;
	public bool checkTouch;
	public bool doneCheckingTouch;
	
	public Color wormNormalColor;
	public Color wormHitColor;
	public Texture2D wormNormalTexture;
	public Texture2D wormNormalTexture2;
	public Texture2D wormDeadTexture;
	public Texture2D wormDeadTexture2;
	
	public AudioClip wormHitAstroid;
	public AudioClip wormHitWall;
	public AudioClip wormHitMoved;
	public AudioClip buttonClick;
	
	public Texture2D heart;
	
	public GameObject sparks;
	
	public SaveSystem saveSystem;
	
	public GUIStyle guiFontStyle;
	
	public bool settings;
	
	public float hSliderValue;
	
	/// <summary>
	/// True until Start is pressed; tells the settings back button whether to return to the start
	/// menu or to the game-over screen.
	/// </summary>
	public bool inStartMenu;
	
	public bool inRetryMenu;
	
	public bool extrasMenu;
	
	public GUIStyle styleThumb;

	public virtual void Awake () {
		saveSystem = (SaveSystem) GameObject.Find("wormHead").GetComponent(typeof(SaveSystem));
		inStartMenu = true;
	}
	
	public virtual void FixedUpdate () {
	}
	
	public virtual void Start () {
		startMenu = true;
		guiFontStyle = new GUIStyle();
		guiFontStyle.fontSize = 24;
      	guiFontStyle.normal.textColor = Color.white;
	}
	
	public virtual void OnGUI () {
		// Settings panel. The slider keeps speed2 between 60 and 200. Back saves everything, then
		// returns to the start menu before the first game; otherwise it clears inRetryMenu so the
		// game-over buttons reappear while gameOver is set.
		if (settings == true) {
			GUI.skin.horizontalSliderThumb = styleThumb;
	    	GUI.Label(new Rect(Screen.width/2-145, Screen.height/2-160, 100, 30), "Adjust Worm Speed" + " [ " + speed2 + " ]", guiFontStyle);
	    	speed2 = GUI.HorizontalSlider(new Rect(Screen.width/2-125, Screen.height/2-115, 250, 30), speed2, 60.0f, 200.0f);
	    	GUI.Label(new Rect(Screen.width/2-145, Screen.height/2-85, 100, 30), "Adjust Difficulty" + " [ " + difficulty + " ]", guiFontStyle);
	    	if(GUI.Button(new Rect(Screen.width/2-100, Screen.height/2-30, 64, 64), "0"))
	    		difficulty = 0;
	    	if(GUI.Button(new Rect(Screen.width/2-32, Screen.height/2-30, 64, 64), "1"))
	    		difficulty = 1;
	    	if(GUI.Button(new Rect(Screen.width/2+36, Screen.height/2-30, 64, 64), "2"))
	    		difficulty = 2;
	    	if(GUI.Button(new Rect(Screen.width/2-128, Screen.height/2+50, 256, 64), "back")) {
	    		audio.PlayOneShot(buttonClick);
	    		saveSystem.SaveGame();
	    		if (inStartMenu == true) {
	    			startMenu = true;
	    			settings = false;
	    		} else {
	    			startMenu = false;
	    			settings = false;
	    			inRetryMenu = false;
	    		}
	    	}
	   	}
	    
	    // HUD: the trailing score2 and one heart per remaining health point, up to three; at 0 or
	    // below no heart is drawn.
	    if (startMenu == false){
	    	 GUI.Label(new Rect(10, 3, 480, 20), "" + score2, guiFontStyle);
	    	if (health == 3) {
	    		GUI.DrawTexture(new Rect(5, 30, 32, 32), heart);
				GUI.DrawTexture(new Rect(35, 30, 32, 32), heart);
				GUI.DrawTexture(new Rect(65, 30, 32, 32), heart);
	    	}
	    	if (health == 2) {
				GUI.DrawTexture(new Rect(5, 30, 32, 32), heart);
				GUI.DrawTexture(new Rect(35, 30, 32, 32), heart);
			}
			if (health == 1)
				GUI.DrawTexture(new Rect(5, 30, 32, 32), heart);
		}
	    	
	    if (startMenu) {
			GUI.DrawTexture(new Rect(Screen.width/2-144, 5, 288, 72), spaceWormLogo);
			// Starting a game clears inStartMenu for good and launches the spawn loop, keeping its
			// handle in spawnLoop for replay.
			if(GUI.Button(new Rect(Screen.width/2-128, Screen.height/2-126, 256, 64), startButton)) {
	    		audio.PlayOneShot(buttonClick);
	    		inStartMenu = false;
	    		startMenu = false;
	    		gameActive = true;
				spawnLoop = StartCoroutine(spawnAstroid());
	    	}
			if(GUI.Button(new Rect(Screen.width/2-128, Screen.height/2-20, 256, 64), settingsButton)) {
	    		audio.PlayOneShot(buttonClick);
	    		settings = true;
	    		startMenu = false;
	    	}
			if(GUI.Button(new Rect(Screen.width/2-128, Screen.height/2+86, 256, 64), creditsButton)) {
	    		audio.PlayOneShot(buttonClick);
	    		creditsMenu = true;
	    		startMenu = false;
	    	}
			
		}
		
		if (gameOver == true && inRetryMenu == false) {
			if(GUI.Button(new Rect(Screen.width/2-128, Screen.height/2-70, 256, 64), retryButton)) {
	    		audio.PlayOneShot(buttonClick);
	    		replay();
			}
			if(GUI.Button(new Rect(Screen.width/2-128, Screen.height/2+36, 256, 64), settingsButton)) {
	    		audio.PlayOneShot(buttonClick);
	    		inRetryMenu = true;
	    		settings = true;
			}
			if(GUI.Button(new Rect(Screen.width/2-128, Screen.height/2+142, 256, 64), exitButton))
				Application.Quit();
			
			GUI.DrawTexture(new Rect(Screen.width/2-144, 20, 288, 72), scoreBoard);
			if (difficulty == 0)
				GUI.Label(new Rect(Screen.width/2-20, 80, 480, 20), "" + highScoreFinal, guiFontStyle);
			if (difficulty == 1)
				GUI.Label(new Rect(Screen.width/2-20, 80, 480, 20), "" + highScoreFinalD2, guiFontStyle);
			if (difficulty == 2)
				GUI.Label(new Rect(Screen.width/2-20, 80, 480, 20), "" + highScoreFinalD3, guiFontStyle);
		}
		if (creditsMenu) {
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), creditsLogo);
			if(GUI.Button(new Rect(0, 0, Screen.width, Screen.height), "", GUIStyle.none)) {
				creditsMenu = false;
				startMenu = true;
			}
		}
	}
	
	public virtual void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) 
			Application.Quit();
		
		// score gains 200 per frame and score2 gains 199 while below it, so the display falls one
		// further behind each frame. Example: after two frames score is 400 and score2 is 398.
		// Game over sets score2 to score, so the final figure is exact.
		if (gameActive) {
			score += 200;
			if (score2 < score) {
				score2 += 199;
			}
			// The gameOver check makes this run once even though further hits keep lowering
			// health; only a score above the stored high score for the current difficulty is
			// written and saved.
			if (health <= 0) {
				if (!(gameOver)) {
					renderer.materials[0].mainTexture = wormDeadTexture2;
					renderer.materials[1].mainTexture = wormDeadTexture;
					sparks.SetActive(true);
					gameOver = true;
					gameActive = false;
					score2 = score;
					if (difficulty == 0)
						if (score > highScoreFinal) {
							highScoreFinal = score;
							saveSystem.SaveGame();
						}
					if (difficulty == 1)
						if (score > highScoreFinalD2) {
							highScoreFinalD2 = score;
							saveSystem.SaveGame();
						}
					if (difficulty == 2)
						if (score > highScoreFinalD3) {
							highScoreFinalD3 = score;
							saveSystem.SaveGame();
						}
				}
			}
			
			// Only a single-finger drag steers: a positive horizontal delta sets moving right, a
			// negative one moving left, and a purely vertical drag leaves the direction as it was.
			foreach(Touch touch in Input.touches) {
				if (Input.touchCount == 1) {
		    		if( Input.GetTouch(0).phase == TouchPhase.Moved ) {
						touch2 = Input.GetTouch(0).deltaPosition;
						if (disableControls == false) {
							if (touch2.x > 0) {
								moveLeft = false;
								moveRight = true;
							} else if (touch2.x < 0) {
								moveLeft = true;
								moveRight = false;
							}
						}
					}
				}
			}
		}
		// These bounds run every frame, menus included, so the worm keeps bouncing while idle. The
		// test reads worm1's x while the translate below moves this object.
		if (worm1.transform.position.x > invisibleWall.transform.position.x + 42) {
			audio.PlayOneShot(wormHitWall, 0.5f);
			moveLeft = true;
			moveRight = false;
		}
		if (worm1.transform.position.x < invisibleWall.transform.position.x - 42) {
			audio.PlayOneShot(wormHitWall, 0.5f);
			moveLeft = false;
			moveRight = true;
		}
		if (moveLeft) {
			Vector3 leftForward =  Vector3.left * Time.deltaTime * speed2;
			transform.Translate(leftForward, Space.World);
		} else {
			Vector3 rightForward =  Vector3.right * Time.deltaTime * speed2;
			transform.Translate(rightForward, Space.World);
		}
		
		// Each trailing segment moves toward the one ahead at speed2 only when their x gap exceeds
		// 8, giving up to 8 units of slack. Example: worm1 at x=20 and worm2 at x=10 gives 20 >
		// 18, so worm2 steps right by speed2 times the frame time.
		if (worm1.transform.position.x > worm2.transform.position.x + 8) {
			Vector3 rightForward1 =  Vector3.right * Time.deltaTime * speed2;
			worm2.transform.Translate(rightForward1, Space.World);
		}
		if (worm1.transform.position.x < worm2.transform.position.x - 8) {
			Vector3 leftForward1 =  Vector3.left * Time.deltaTime * speed2;
			worm2.transform.Translate(leftForward1, Space.World);
		}
		
		if (worm2.transform.position.x > worm3.transform.position.x + 8) {
			Vector3 rightForward1 =  Vector3.right * Time.deltaTime * speed2;
			worm3.transform.Translate(rightForward1, Space.World);
		}
		if (worm2.transform.position.x < worm3.transform.position.x - 8) {
			Vector3 leftForward1 =  Vector3.left * Time.deltaTime * speed2;
			worm3.transform.Translate(leftForward1, Space.World);
		}
		
		if (worm3.transform.position.x > worm4.transform.position.x + 8) {
			Vector3 rightForward1 =  Vector3.right * Time.deltaTime * speed2;
			worm4.transform.Translate(rightForward1, Space.World);
		}
		if (worm3.transform.position.x < worm4.transform.position.x - 8) {
			Vector3 leftForward1 =  Vector3.left * Time.deltaTime * speed2;
			worm4.transform.Translate(leftForward1, Space.World);
		}
	}
	
	public virtual IEnumerator spawnAstroid () {
		// The loop condition is checked only after each spawn, so a game ending during the wait
		// still spawns that one asteroid before the loop exits. Difficulty 0 waits 0.4 to 0.8
		// seconds; harder levels wait 0.2 to 0.6.
		while (gameActive) {
			if (difficulty == 0)
				yield return new WaitForSeconds(UnityEngine.Random.Range(0.4f, 0.8f));
			else
				yield return new WaitForSeconds(UnityEngine.Random.Range(0.2f, 0.6f));
			GameObject newAstroid = (GameObject) Instantiate(astroidClone, transform.position, transform.rotation);
			// Integer Range excludes 8, giving 1 to 7, one value per fixed spawn point; on
			// difficulty 0 the asteroid keeps its own speed.
			int randomSpawn = UnityEngine.Random.Range(1,8);
			if (difficulty == 0) {
				switch (randomSpawn) {
				case 1:
					newAstroid.transform.position = astroidSpawnPoint.transform.position;
					break;
				case 2:
					newAstroid.transform.position = astroidSpawnPoint2.transform.position;
					break;
				case 3:
					newAstroid.transform.position = astroidSpawnPoint3.transform.position;
					break;
				case 4:
					newAstroid.transform.position = astroidSpawnPoint4.transform.position;
					break;
				case 5:
					newAstroid.transform.position = astroidSpawnPoint5.transform.position;
					break;
				case 6:
					newAstroid.transform.position = astroidSpawnPoint6.transform.position;
					break;
				case 7:
					newAstroid.transform.position = astroidSpawnPoint7.transform.position;
					break;
				default:
					Debug.Log("default");
					break;
				}
			} else if (difficulty == 1) {
				// Harder levels pick any x between the first and seventh spawn points, keep the
				// first point's y and z, and raise asteroid speed to 250 or 500.
				float randomSpawn2 = UnityEngine.Random.Range(astroidSpawnPoint.transform.position.x, astroidSpawnPoint7.transform.position.x);
				newAstroid.transform.position = new Vector3(randomSpawn2, astroidSpawnPoint.transform.position.y, astroidSpawnPoint.transform.position.z);
				((astroidCollide)newAstroid.GetComponent(typeof(astroidCollide))).speed = 250;
			} else if (difficulty == 2) {
				float randomSpawn3 = UnityEngine.Random.Range(astroidSpawnPoint.transform.position.x, astroidSpawnPoint7.transform.position.x);
				newAstroid.transform.position = new Vector3(randomSpawn3, astroidSpawnPoint.transform.position.y, astroidSpawnPoint.transform.position.z);
				((astroidCollide)newAstroid.GetComponent(typeof(astroidCollide))).speed = 500;
			}
		}
	}
	
	/// <summary>
	/// Swipe steering stays blocked until the wait ends, which is at least one frame later, since a
	/// coroutine resumes in a later frame.
	/// </summary>
	public virtual IEnumerator disableControls1 () {
		disableControls = true;
		yield return new WaitForSeconds(0.01f);
		disableControls = false;
	}
	
	public virtual void replay () {
		// Every object tagged astroid is destroyed, so the new round starts with an empty field.
		GameObject[] destroyObjects = GameObject.FindGameObjectsWithTag("astroid");
		for (int i = 0; i < destroyObjects.Length; i++) {
			if (destroyObjects[i] != null)
				Destroy(destroyObjects[i]);
		}
		renderer.materials[0].mainTexture = wormNormalTexture2;
		renderer.materials[1].mainTexture = wormNormalTexture;
		sparks.SetActive(false);
		score = 0;
		score2 = 0;
		health = 3;
		gameOver = false;
		gameActive = true;
		// Stopping the previous loop first keeps a single spawner running, even if the old one is
		// still inside its wait when gameActive turns true again.
		StopCoroutine(spawnLoop);
		spawnLoop = StartCoroutine(spawnAstroid());
	}
	
	/// <summary>
	/// Tints both materials of worm1 with wormHitColor for 0.1 seconds and plays the hit sound at
	/// 0.2 volume.
	/// </summary>
	public virtual IEnumerator flashHit () {
		audio.PlayOneShot(wormHitAstroid, 0.2f);
		worm1.renderer.materials[0].color = wormHitColor;
		worm1.renderer.materials[1].color = wormHitColor;
		yield return new WaitForSeconds(0.1f);
		worm1.renderer.materials[0].color = wormNormalColor;
		worm1.renderer.materials[1].color = wormNormalColor;
	}
	
	public virtual void OnCollisionEnter (UnityEngine.Collision collision) {
		// Each asteroid contact costs one health; the asteroid's own script destroys it on
		// touching an object tagged wormHead.
		if (collision.gameObject.tag == "astroid") {
			health -= 1;
			StartCoroutine(flashHit());
		}
	}
	
	public virtual void Main () {
	}
}
