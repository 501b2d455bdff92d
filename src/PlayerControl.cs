/*
 * Moves and turns the player from WASD input and handles dodging and pausing. FixedUpdate maps the
 * keys onto world x/z turned by 45°, then sets the rigidbody velocity, the Animator's Direction
 * integer, the sprite and the body rotation. Update starts Dodge on Jump and toggles pause on
 * Escape, swapping the PlayerUI and Pause objects. Dodge works with PlayerHealth through its
 * invincible flag.
 */
using UnityEngine;
using System.Collections;

public class PlayerControl : MonoBehaviour {

	public float moveMag = 5f;
	public float dodgeMag = 15f;
	public float dodgeDuration = .5f;

	private GameObject pauseScreen;
	public bool pause;

	public Vector3 mousePos;
	public Vector3 objectPos;
	public float angle;
	public bool rotate;

	/// <summary>
	/// Must hold at least eight sprites, indices 0 to 7, one per facing.
	/// </summary>
	public Sprite[] directions;
	
	public bool faceMouse;
	
	private Vector3 vel;
	
	private Animator anim;

	private SpriteRenderer rend;

	public float dX;
	public float dZ;
	private float xVel;
	private float zVel;

	private PlayerHealth ph;
	
	private GameObject playerUI;
	
	// Use this for initialization
	void Start () {
		faceMouse = false;
		anim = GetComponent<Animator>();
		anim.SetInteger("Direction", 0);
		ph = GetComponent<PlayerHealth>();
		playerUI = GameObject.FindGameObjectWithTag("PlayerUI");
		pauseScreen = GameObject.FindGameObjectWithTag("Pause");

		rend = GetComponent<SpriteRenderer>();

		pause = false;
		dX = 0;
		dZ = 0;

	}
	
	void FixedUpdate () {
		
		// Reading the current velocity first keeps its y, so falling carries over; only x and z
		// are replaced below.
		vel = rigidbody.velocity;
		
		// W wins over S and D wins over A when both are held, so each axis is always -1, 0 or 1.
		if (Input.GetKey(KeyCode.W)){
			dZ = 1;
			
		}else if (Input.GetKey(KeyCode.S)){
			dZ = -1;
			
		}else{
			
			dZ = 0;
			
		}
		
		if (Input.GetKey(KeyCode.D)){
			dX = 1;
			
		}else if (Input.GetKey(KeyCode.A)){
			dX = -1;
			
		}else{
			
			dX = 0;
		}

		mousePos = Input.mousePosition;
		
		objectPos = Camera.main.WorldToScreenPoint(transform.position);
		
		Vector3 dir = mousePos - objectPos;
		
		dir.Normalize();
		
		
		angle = Vector3.Angle (dir, transform.TransformDirection(Vector3.forward));
		
		if (faceMouse == true){
			Debug.Log ("rotated");
		}
		
		
		
		if(pause == false){
			
			
			// W gives (1, 1), D gives (1, -1) and W+D gives (1, 0). With moveMag 5, W alone moves
			// at about 7.07 units per second but W+D at 5.
			if (dX == 0 && dZ == 1){
				
				xVel = 1;
				zVel = 1;
				
				anim.SetInteger("Direction", 1);
				
				
				
			}else if (dX == 0 && dZ == -1){
				
				xVel = -1;
				zVel = -1;
				
				anim.SetInteger("Direction", 2);
				
				
				
			}else if (dX == 1 && dZ == 0){
				
				
				xVel = 1;
				zVel = -1;
				
				anim.SetInteger("Direction", 3);
				
				
				
			}else if (dX == -1 && dZ == 0){
				
				
				xVel = -1;
				zVel = 1;
				
				anim.SetInteger("Direction", 4);
				
				
			}else if (dX == 1 && dZ == 1){
				
				xVel = 1;
				zVel = 0;
				
				anim.SetInteger("Direction", 5);

				
				
			}else if (dX == -1 && dZ == 1){
				
				
				xVel = 0;
				zVel = 1;
				
				anim.SetInteger("Direction", 6);
				
				
				
			}else if (dX == 1 && dZ == -1){
				
				
				xVel = 0;
				zVel = -1;
				
				anim.SetInteger("Direction", 7);
				
			}else if (dX == -1 && dZ == -1){
				
				xVel = -1;
				zVel = 0;
				
				anim.SetInteger("Direction", 8);
				

			}else{
				
				xVel = 0;
				zVel = 0;
				
				anim.SetInteger("Direction", 0);
				
				
			}
			
			vel.x = xVel *moveMag;
			vel.z = zVel *moveMag;
			
			rigidbody.velocity = vel;

			// With no key held, no branch matches and the last sprite and rotation stay. Because
			// the axes are only -1, 0 or 1, the <= and >= tests act as equality, and the last
			// branch only catches D+S.
			if (dX == 0 && dZ == 1){
				//Facing North
				
				rend.sprite = directions[0];
				
				rigidbody.rotation = Quaternion.Euler(new Vector3(0,225,0));
				
				
			}else if(dX <= -1 && dZ == 1){
				//Facing North West
				rend.sprite = directions[1];
				
				rigidbody.rotation = Quaternion.Euler(new Vector3(0,180,0));
				
				
			}else if(dX == -1 && dZ == 0){
				
				//Facing West
				rend.sprite = directions[2];
				
				rigidbody.rotation = Quaternion.Euler(new Vector3(0,135,0));
				
			}else if(dX == -1 && dZ <= -1){
				
				//Facing South West
				rend.sprite = directions[3];
				
				rigidbody.rotation = Quaternion.Euler(new Vector3(0,90,0));
				
				
				
			}else if(dX == 1 && dZ == 0){
				
				//Facing East
				rend.sprite = directions[6];
				
				rigidbody.rotation = Quaternion.Euler(new Vector3(0,315,0));
				
			}else if(dX == 1 &&dZ == 1){
				
				
				//Facing North East
				rend.sprite = directions[7];
				
				rigidbody.rotation = Quaternion.Euler(new Vector3(0,270,0));
				
			}else if(dX == 0 && dZ == -1){
				//Facing South
				
				rend.sprite = directions[4];
				
				rigidbody.rotation = Quaternion.Euler(new Vector3(0,45,0));
				
			}else if(dX == 1 && dZ >= -1){
				
				//Facing South East
				
				rend.sprite = directions[5];
				
				rigidbody.rotation = Quaternion.Euler(new Vector3(0,360,0));
				
			}
		}
		
		
	}

	// Presses are read here, once a frame: a frame may run no physics step, or several.
	void Update () {

		if(pause == false && Input.GetButtonDown("Jump")){

				StartCoroutine(Dodge());
	
		}

		// This is checked outside the pause check so that Escape can also unpause.
		if (Input.GetKeyDown(KeyCode.Escape)){
			
			pause = !pause;
		}
		if (pause == false){
			playerUI.SetActive(true);
			pauseScreen.SetActive(false);
		}else{
			playerUI.SetActive(false);
			pauseScreen.SetActive(true);
		}
	}

	/// <summary>
	/// The player is invincible for dodgeDuration and only then moved in one jump by the latest
	/// horizontal velocity times dodgeMag: with W held, moveMag 5 and dodgeMag 15, that is 75 units
	/// along both x and z.
	/// </summary>
	IEnumerator Dodge(){
		ph.invincible = true;
		yield return new WaitForSeconds(dodgeDuration);
		vel.y = 0;
		transform.position += vel * dodgeMag;
		ph.invincible = false;
	}

}
