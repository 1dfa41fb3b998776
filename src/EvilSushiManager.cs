/*
 * Moves an enemy along a path of marker objects as a state machine. Entering the far zone (IDLE to
 * FARENTER) starts the crow bubble and turns the enemy toward the player. Entering the near zone
 * then makes it fly to the next marker over that marker's timeToReach, after which it returns to
 * IDLE. At the last marker, a ColliderHit switches to END and plays the ko animation; once that
 * stops, it calls AddItem on the player each frame until the level is finished. Reset returns it
 * to the first marker, and StartTimer lets waitingTime accumulate.
 */
using UnityEngine;

public class EvilSushiManager : MonoBehaviour {

	/// <summary>
	/// The three arrays are parallel: Start requires equal lengths and stops setup early otherwise.
	/// </summary>
	public GameObject[] balizePath;
	public float[] timeToReach;
	public float[] timeToWait;

	private float waitingTime;
	private int currentBalize;
	private float currentTime;
	private int state;
	private Vector3 oldPosition;

	enum SUSHISTATE {
		IDLE,
		FARENTER,
		NEARENTER,
		MOVE,
		END
	}


	private static EvilSushiManager instance;
	public static EvilSushiManager Instance {
		get{ return instance;}
	}

	/// <summary>
	/// True once the enemy stands on the final marker, where ColliderHit becomes effective.
	/// </summary>
	public bool IsAtEnd {
		get{ if (currentBalize == balizePath.Length - 1)
				return true;
			else
				return false;
		}
	}

	void Awake()
	{
		if(instance == null)
			instance = this;
	}

	private bool timerPaused;

	// Use this for initialization
	void Start () {
		
		if (balizePath.Length == 0) {
			Debug.Log("Aucune balise spécifiée pour l'EvilSushi");
			return;
		}

		if (balizePath.Length != timeToReach.Length) {
			Debug.Log("Aucun timer de transition spécifiée pour l'EvilSushi");
			return;
		}

		if (balizePath.Length != timeToWait.Length) {
			Debug.Log("Aucun timer de transition spécifiée pour l'EvilSushi");
			return;
		}


		animation.wrapMode = WrapMode.Loop;
		animation.Play ("flyloop");

		transform.position = balizePath [0].transform.position;

		if (currentBalize != balizePath.Length - 1)
			transform.LookAt (balizePath [currentBalize + 1].transform.position);

		state = (int)SUSHISTATE.IDLE;
		waitingTime = 0.0f;

		// waitingTime stays frozen until StartTimer is called.
		timerPaused = true;
	}

	public void EnterFarZone(){
		if (state == (int)SUSHISTATE.IDLE) {
			CrowBubbleManager.Instance.StartAnimation ();

			state = (int)SUSHISTATE.FARENTER;
			transform.LookAt(PlayerStatus.Instance.transform.position);

		}
	}

	public void EnterNearZone(){
		if (state == (int)SUSHISTATE.FARENTER) {
			state = (int) SUSHISTATE.NEARENTER;

			if (currentBalize != balizePath.Length - 1)
				transform.LookAt (balizePath [currentBalize + 1].transform.position);
		}
	}

	public void ColliderHit(Collider currentCollider){
		// Hits before the final marker are ignored.
		if(currentBalize == balizePath.Length-1){
			transform.LookAt (balizePath [0].transform.position);
			state = (int)SUSHISTATE.END;

			animation.wrapMode = WrapMode.Once;
			animation.Play ("ko");

			// Making the collider a trigger stops it from blocking physically after the knockout.
			currentCollider.isTrigger = true;
			
			//Lancement de l'animation de sushi KO
		}
	}

	//A appeler au moment où la tomate touche à priori
	public void Reset(){
		transform.position = balizePath [0].transform.position;
		currentBalize = 0;
		
		if (currentBalize != balizePath.Length - 1)
			transform.LookAt (balizePath [currentBalize + 1].transform.position);
		
		state = (int)SUSHISTATE.IDLE;
		waitingTime = 0.0f;

		timerPaused = true;
	}

	//A appeler à la fin du fondu du level
	public void StartTimer(){
		timerPaused = false;
	}

	void Update () {

		if (LevelStatus.Instance.IsWaiting) {
				return;
		}

		if (!timerPaused) {
			if (state == (int)SUSHISTATE.IDLE || state == (int)SUSHISTATE.FARENTER) {
				waitingTime += Time.deltaTime;
			}
		}

		switch (state) {

		//Suit l'ogre
		case (int)SUSHISTATE.FARENTER:
				transform.LookAt (PlayerStatus.Instance.transform.position);
				break;
		// NEARENTER lasts a single frame: it records the start point and resets the clock for
		// MOVE.
		case (int)SUSHISTATE.NEARENTER:

				//On prépare le départ au cas où il arrive au prochain tour

				if (currentBalize != balizePath.Length-1)
					transform.LookAt(balizePath[currentBalize + 1].transform.position);


				state = (int)SUSHISTATE.MOVE;

				oldPosition = transform.position;
				currentTime = 0.0f;
				break;

		case (int)SUSHISTATE.MOVE:

				if (currentBalize != balizePath.Length - 1) {
					
					// timeToReach is indexed by destination, so entry 0 is not read here; with
					// timeToReach[1] = 2, one second in puts the enemy halfway from oldPosition to
					// marker 1.
					transform.position = Vector3.Lerp(oldPosition, balizePath[currentBalize + 1].transform.position, currentTime / timeToReach[currentBalize + 1]);
					
					currentTime += Time.deltaTime;
					
					if(currentTime > timeToReach[currentBalize + 1])
					{
						state = (int) SUSHISTATE.IDLE;
						
						currentBalize ++;
						
						// On arriving at the final marker it faces the player instead of a next
						// marker.
						if (currentBalize != balizePath.Length-1)
							transform.LookAt(balizePath[currentBalize + 1].transform.position);
						else
							transform.LookAt(PlayerStatus.Instance.transform.position);
						
						waitingTime = 0.0f;

					}
				}
				//On lance le regard en direction de l'ogre
				else
					transform.LookAt(PlayerStatus.Instance.transform.position);
				break;
		case (int)SUSHISTATE.END:
				// AddItem runs once the KO animation has finished, until the level is done.
				if(!animation.isPlaying && PlayerStatus.Instance.State != (int)PLAYER_STATE.LEVEL_FINISHED)
				{
					PlayerStatus.Instance.AddItem();
				}
				break;
		}
	}
}
