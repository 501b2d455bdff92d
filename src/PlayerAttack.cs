/*
 * Turns mouse and key input into the player's attacks. Q and E cycle the left and right power,
 * capped by the level2 and level3 flags, and the chosen names are written to two UI texts. While
 * the radial menu is closed, Fire1 fires the left power and Fire2 or held LeftShift fires the
 * right one. Each power sits behind its own cooldown flag, which a matching coroutine clears. The
 * attack methods find targets by camera ray, muzzle ray, sphere overlap or spawned projectile,
 * damage EnemyHealth, PropHealth, BossObjectiveHealth or BossHealth, and pass the damage type on
 * to a weakness check.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using UnityEngine.UI;


public class PlayerAttack : MonoBehaviour {

	public Rigidbody basicProjectile;
	public Rigidbody basicProjectile2;
	public Rigidbody explosiveProjectile;

	public Text leftPower;
	public Text rightPower;

	/// <summary>
	/// Highest selectable index per side, recomputed every frame from the level flags.
	/// </summary>
	private int maxLeftIndex;
	private int maxRightIndex;
	
	public float speed = 3f;
	
	public Vector3 mousePos;
	public Vector3 objectPos;
	
	private Vector3 screenPoint;
	
	public Vector3 dir;
	
	public float angle;
	
	/// <summary>
	/// selection picks the left (Fire1) power and selection2 the right (Fire2) one; both range from
	/// 0 to 3.
	/// </summary>
	private int selection;
	private int selection2;

	public bool level2;
	public bool level3;
	
	public Transform muzzle;
	
	private Ray ray;
	
	private RadialMenu rm;


	private bool hitEnemy;
	private Ray hitEnemyCheck;

	private PlayerControl pc;

	/// <summary>
	/// One flag per power, in the order Fire Hands, Push, Flames, Lightning Slash, Fireball,
	/// Lightning Bolt, Ground Charge, Firebomb; true blocks that power until its Cooldown coroutine
	/// resets it.
	/// </summary>
	private bool attackCooldown;
	private bool attackCooldown2;
	private bool attackCooldown3;
	private bool attackCooldown4;
	private bool attackCooldown5;
	private bool attackCooldown6;
	private bool attackCooldown7;
	private bool attackCooldown8;

	// Use this for initialization
	void Start () {
		// Needs an object tagged PlayerUI that carries a RadialMenu; attacks are skipped while its
		// menuActive is true.
		rm = GameObject.FindGameObjectWithTag("PlayerUI").GetComponent<RadialMenu>();
		pc = GetComponent<PlayerControl>();
		pc.faceMouse = false;
		selection = 0;
		selection2 = 0;
		attackCooldown = false;
		attackCooldown2 = false;
		attackCooldown3 = false;
		attackCooldown4 = false;
		attackCooldown5 = false;
		attackCooldown6 = false;
		attackCooldown7 = false;
		attackCooldown8 = false;
	}
	
	// Update is called once per frame
	void Update () {

		objectPos = transform.position;
		
		dir = mousePos - objectPos;
		
		dir.Normalize();
		
		angle = Vector3.Angle (dir, transform.TransformDirection(Vector3.forward));
		
		ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		
		// Depth zero is enough because ScreenPointToRay uses only the x and y of the point; the
		// attack methods cast from this stored position.
		screenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
		
		// Both flags give four powers per side (indices 0 to 3), level2 alone gives three, and
		// neither gives two.
		if (level2 && level3){

			maxLeftIndex = 3;
			maxRightIndex = 3;

		}else if (level2){
			
			maxLeftIndex = 2;
			maxRightIndex = 2;
			
		}else{
			
			maxLeftIndex = 1;
			maxRightIndex = 1;
			
		}

		// Wraps around at the cap: with maxLeftIndex 1, presses go 0, 1, 0. Because of the else, a
		// frame that has a Q press ignores E.
		if (Input.GetKeyDown(KeyCode.Q)){
			if (selection == maxLeftIndex){
				selection = 0;
			}else{
				selection++;
			}
		}else if (Input.GetKeyDown(KeyCode.E)){
			if (selection2 == maxRightIndex){
				selection2 = 0;
			}else{
				selection2++;
			}
		}



		// These labels must stay in step with the branches below that pick the attack for each
		// index.
		if (selection == 0){
			leftPower.text = "Fire Hands";
		}else if (selection == 1){
			leftPower.text = "Push";
		}else if (selection == 2){
			leftPower.text = "Flames";
		}else if (selection == 3){
			leftPower.text = "Lightning Slash";
		}

		if (selection2 == 0){
			rightPower.text = "Fireball";
		}else if (selection2 == 1){
			rightPower.text = "Lightning Bolt";
		}else if (selection2 == 2){
			rightPower.text = "Ground Charge";
		}else if (selection2 == 3){
			rightPower.text = "Firebomb";
		}



		if(rm.menuActive == false){
			if(Input.GetButtonDown("Fire1")){
				if (selection == 0){
					// The flag is set before the attack so that another press during the wait does
					// nothing; Cooldown clears it after one second.
					if (attackCooldown == false){
						attackCooldown = true;
						StartCoroutine(Cooldown(1f));
						// Fire Hands: 100 damage of type 1, which ElementalDamage turns into
						// burning on a weak target.
						PunchAttack(100,1,1f);
						Debug.Log("Fire Hands");
					}
				}else if (selection == 1){
					if (attackCooldown2 == false){
						attackCooldown2 = true;
						StartCoroutine(Cooldown2(1.5f));
						PunchAttack(60,3,1f);
						Debug.Log("Push");
					}
				}else if (selection == 2){
					if (attackCooldown3 == false){
						attackCooldown3 = true;
						StartCoroutine(Cooldown3(1.5f));
						// 40 damage of type 1 to enemies within 10 units whose direction lies
						// inside a 90° cone, that is, within 45° of the axis ConeAttack uses.
						ConeAttack(40, 1, 90f,10f);
						Debug.Log("Flames");
					}
				}else if (selection == 3){
					if (attackCooldown4 == false){
						attackCooldown4 = true;
						StartCoroutine(Cooldown4(2f));
						PunchAttack(150,2,1f);
						Debug.Log("Lightning Slash");
					}
				}
			}
			// GetKey, not GetKeyDown: holding LeftShift fires the right power again each time its
			// cooldown ends.
			if(Input.GetButtonDown("Fire2") || Input.GetKey(KeyCode.LeftShift)){
				if (selection2 == 0){
					if (attackCooldown5 == false){
						attackCooldown5 = true;
						StartCoroutine(Cooldown5(1.5f));
						// Fireball: a basic projectile destroyed on hit; ProjectileAttack reads
						// the radius argument only for explosive projectiles.
						ProjectileAttack(50,1,1,basicProjectile,true);
						Debug.Log ("Fireball");
					}
				}else if (selection2 == 1){
					if (attackCooldown6 == false){
						attackCooldown6 = true;
						StartCoroutine(Cooldown6(3f));
						RaycastAttack(50,2);
						Debug.Log ("Lighting bolt");
					}
				}else if (selection2 == 2){
					if (attackCooldown7 == false){
						attackCooldown7 = true;
						StartCoroutine(Cooldown7(4f));
						AOEAttack(30,2);
						Debug.Log ("Ground charge");
					}
				}else if (selection2 == 3){
					if (attackCooldown8 == false){
						attackCooldown8 = true;
						StartCoroutine(Cooldown8(4f));
						// Firebomb: when the prefab has no Projectile component, ProjectileAttack
						// sets up its ExplosiveProjectile with radius 10.
						ProjectileAttack(40,1,10,explosiveProjectile,true);
						Debug.Log ("Firebomb");
					}
				}
			}
		
		}
	}
	
	/// <summary>
	/// Lightning bolt: pierces a line of enemies from the muzzle toward the object under the
	/// cursor, damaging each one until it reaches something not tagged Enemy.
	/// </summary>
	void RaycastAttack(int damage, int damageType){
		
		ray = Camera.main.ScreenPointToRay(screenPoint);
		
		Debug.DrawLine(ray.origin, ray.direction * 100, Color.green);
		
		RaycastHit hit;
		
		// The mouse ray has a range of 100; if nothing under the cursor lies within it, no attack
		// happens.
		if (Physics.Raycast (ray, out hit, 100f)){
			
			Debug.DrawLine (ray.origin, hit.point, Color.red);
			
			RaycastHit enemyHit;
			
			// Aims at the hit object's pivot rather than the exact hit point, so the muzzle ray
			// passes through that object's position.
			Vector3 dirE = hit.transform.position - muzzle.position;
			
			Debug.DrawRay (muzzle.position, (hit.point - muzzle.position), Color.blue);
			
			// The first thing the muzzle ray meets must be tagged Enemy, so anything else in front
			// blocks the bolt entirely.
			if(Physics.Raycast (muzzle.position, dirE, out enemyHit) && enemyHit.collider.tag == "Enemy"){
				
				RaycastHit[] hits;
				
				// RaycastAll returns hits in no set order and has no length limit here; sorting by
				// distance lets the loop damage the nearest enemies first and stop at the first
				// obstacle.
				hits = Physics.RaycastAll(muzzle.position, dirE);
				
				var objs = from e in hits orderby e.distance select(e);
				
				foreach (RaycastHit objHit in objs){
					
					// Everything beyond the first collider not tagged Enemy is shielded by it.
					if (objHit.collider.tag != "Enemy"){
						Debug.Log ("We hit a wall");
						break;
					}
					
					if(objHit.collider.GetComponent<EnemyHealth>() != null){

						objHit.collider.GetComponent<EnemyHealth>().Hurt(damage);

						ElementalDamage(damageType, objHit.transform.gameObject.GetComponent<EnemyHealth>());
					
					}
					
					if(objHit.collider.GetComponent<PropHealth>() != null){
						
						if(objHit.collider.GetComponent<PropHealth>().enabled == true){

							objHit.collider.GetComponent<PropHealth>().Hurt(damage);
							
						}	
					}
					
					if(objHit.collider.GetComponent<BossObjectiveHealth>() != null){
						objHit.collider.GetComponent<BossObjectiveHealth>().Hurt(damage);
						
						BossObjectiveElementalDamage(damageType, objHit.transform.gameObject.GetComponent<BossObjectiveHealth>());
					}
					
					
					// A BossHealth target also needs a BossObjectiveManager on the same object,
					// and damage lands only while its opening flag is true.
					if(objHit.collider.GetComponent<BossHealth>() != null){
						
						if(objHit.collider.GetComponent<BossObjectiveManager>().opening == true){
							
							objHit.collider.GetComponent<BossHealth>().Hurt(damage);
							
							BossElementalDamage(damageType, objHit.collider.GetComponent<BossHealth>());
							
						}
						
					}
				}
			}
		}
	}

	/// <summary>
	/// Fires one projectile from the muzzle toward the point under the cursor; if the mouse ray
	/// hits nothing within 100 units, nothing is spawned.
	/// </summary>
	void ProjectileAttack(int damage, int damageType, int radius, Rigidbody projectile, bool destroyOnHit){
		
		ray = Camera.main.ScreenPointToRay(screenPoint);
		
		RaycastHit hit;
		
		if (Physics.Raycast (ray, out hit, 100f)){
			
			Vector3 attackDir = hit.point - muzzle.position;
			
			attackDir.Normalize();
			
			// The prefab is cloned at the muzzle and turned to face the aim direction.
			Rigidbody shotProjectile = Instantiate (projectile, muzzle.position, Quaternion.LookRotation(attackDir)) as Rigidbody;

			// Projectile is checked first; a prefab without it must carry ExplosiveProjectile, and
			// only that one receives the radius.
			if(shotProjectile.GetComponent<Projectile>() != null){

				Projectile p = shotProjectile.GetComponent<Projectile>();
				p.destroyOnHit = destroyOnHit;
				p.damage = damage;
				p.damageType = damageType;
			
			}else{

				ExplosiveProjectile ep = shotProjectile.GetComponent<ExplosiveProjectile>();
				ep.damage = damage;
				ep.damageType = damageType;
				ep.radius = radius;
			}
			
			// The vertical part is dropped after scaling, so aiming up or down slows the shot:
			// attackDir (0.6, -0.8, 0) at speed 3 gives a velocity of (1.8, 0, 0).
			Vector3 rigidVel = attackDir*speed;
			
			shotProjectile.velocity = new Vector3(rigidVel.x, 0, rigidVel.z);
			
		}
	}
	
	/// <summary>
	/// Melee attack: the mouse ray picks a point, and a 2-unit ray from the player's own position
	/// toward that point must first meet a solid Enemy-tagged collider, which is the only target.
	/// </summary>
	void PunchAttack(int damage, int damageType, float cooldownTime){

		ray = Camera.main.ScreenPointToRay(screenPoint);
		
		Debug.DrawRay(ray.origin, ray.direction, Color.green);
		
		RaycastHit hit;
		
		if (Physics.Raycast (ray, out hit, 100f)){
			
			RaycastHit attackHit;
			
			Vector3 attackDir = hit.point - transform.position;
			
			attackDir.Normalize();
			
			if(Physics.Raycast (transform.position, attackDir, out attackHit, 2f) && attackHit.collider.tag == "Enemy" && attackHit.collider.isTrigger == false){
				
				if(attackHit.collider.GetComponent<EnemyHealth>() != null){
					
					attackHit.collider.GetComponent<EnemyHealth>().Hurt(damage);

					ElementalDamage(damageType, attackHit.collider.GetComponent<EnemyHealth>());
								
				}
				
				if(attackHit.collider.GetComponent<PropHealth>() != null){
					
					if(attackHit.collider.GetComponent<PropHealth>().enabled == true){

						attackHit.collider.GetComponent<PropHealth>().Hurt(damage);
						
					}	
				}
				
				// Boss objectives only take damage here; no weakness effect is triggered.
				if(attackHit.collider.GetComponent<BossObjectiveHealth>() != null){
					
					attackHit.collider.GetComponent<BossObjectiveHealth>().Hurt(damage);
				}
				
				
				if(attackHit.collider.GetComponent<BossHealth>() != null){
					
					if(attackHit.collider.GetComponent<BossObjectiveManager>().opening == true){
						
						attackHit.collider.GetComponent<BossHealth>().Hurt(damage);

						BossElementalDamage(damageType, attackHit.collider.GetComponent<BossHealth>());
						
					}
					
				}
			}
		}
	}
	
	/// <summary>
	/// Hits every solid Enemy-tagged collider within 10 units of the player; an object with several
	/// such colliders in range is hurt once for each one.
	/// </summary>
	void AOEAttack(int damage, int damageType){
		
		Collider[] hits = Physics.OverlapSphere(transform.position, 10f);
		
		foreach(Collider c in hits){
			
			if (c.tag == "Enemy" && c.isTrigger == false){
				
				if(c.GetComponent<EnemyHealth>() != null){

					c.GetComponent<EnemyHealth>().Hurt(damage);

					ElementalDamage(damageType, c.GetComponent<EnemyHealth>());
				}
				
				if(c.GetComponent<PropHealth>() != null){
					
					if(c.GetComponent<PropHealth>().enabled == true){

						c.GetComponent<PropHealth>().Hurt(damage);
						
					}	
					
				}
				
				if(c.GetComponent<BossObjectiveHealth>() != null){
					
					c.GetComponent<BossObjectiveHealth>().Hurt(damage);
				}
				
				
				if(c.GetComponent<BossHealth>() != null){
					
					if(c.GetComponent<BossObjectiveManager>().opening == true){
						
						c.GetComponent<BossHealth>().Hurt(damage);

						BossElementalDamage(damageType, c.GetComponent<BossHealth>());
						
					}
					
				}
			}
		}
		
	}
	
	/// <summary>
	/// Damages solid Enemy-tagged colliders within range whose direction from the player falls
	/// inside the cone; distance and angle use the collider's transform position, not its surface.
	/// </summary>
	void ConeAttack(int damage, int damageType, float coneAngle, float range){
		
		
		Collider[] hits = Physics.OverlapSphere(transform.position, range);
		
		foreach(Collider c in hits){
			
			if (c.tag == "Enemy" && c.isTrigger == false){
				
				
				Vector3 relativePos = c.transform.position - transform.position;
				
				// The cone is centred on the negated forward axis, the object's backward direction
				// in world space. With coneAngle 90, a target 30° off that axis is hit and one 50°
				// off is not.
				float hitAngle = Vector3.Angle (transform.TransformDirection(Vector3.forward)*-1, relativePos);
				
				if (hitAngle <= (coneAngle * 0.5f)){
					
					if(c.GetComponent<EnemyHealth>() != null){

						c.GetComponent<EnemyHealth>().Hurt(damage);

						ElementalDamage(damageType, c.GetComponent<EnemyHealth>());
					}
					
					if(c.GetComponent<PropHealth>() != null){
						
						if(c.GetComponent<PropHealth>().enabled == true){

							c.GetComponent<PropHealth>().Hurt(damage);
							
						}	
						
					}
					
					if(c.GetComponent<BossObjectiveHealth>() != null){
						
						c.GetComponent<BossObjectiveHealth>().Hurt(damage);

						BossObjectiveElementalDamage(damageType, c.GetComponent<BossObjectiveHealth>());
					}
					
					
					// The second condition is evaluated only when BossHealth exists, and it
					// requires a BossObjectiveManager on the same object.
					if(c.GetComponent<BossHealth>() != null && c.GetComponent<BossObjectiveManager>().opening == true){
						
						c.GetComponent<BossHealth>().Hurt(damage);

						BossElementalDamage(damageType, c.GetComponent<BossHealth>());
						
						
					}
				}
				
			}
			
		}
		
	}

	/// <summary>
	/// Effects happen only when the attack's type equals the target's weakness: 1 sets burning, 2
	/// electric and 3 flung; any other matching value only logs.
	/// </summary>
	void ElementalDamage(int damageType, EnemyHealth eh){
		if (damageType == eh.weakness){
			Debug.Log ("He's weak");

			if (damageType == 1){
				eh.burning = true;
			}else if (damageType == 2){
				eh.electric = true;
			}else if (damageType == 3){
				eh.flung = true;
			}
		}
	}

	/// <summary>
	/// Works like ElementalDamage, but boss objectives have no flung effect, so a matching type 3
	/// only logs.
	/// </summary>
	void BossObjectiveElementalDamage(int damageType, BossObjectiveHealth boh){
		if (damageType == boh.weakness){
			Debug.Log ("He's weak");
			
			if (damageType == 1){
				boh.burning = true;
			}else if (damageType == 2){
				boh.electric = true;
			}
		}
	}

	/// <summary>
	/// The boss version likewise handles only types 1 and 2.
	/// </summary>
	void BossElementalDamage(int damageType, BossHealth bh){
		if (damageType == bh.weakness){
			Debug.Log ("He's weak");
			
			if (damageType == 1){
				bh.burning = true;
			}else if (damageType == 2){
				bh.electric = true;
			}
		}
	}
	
	/// <summary>
	/// These coroutines differ only in the flag they clear; Update passes them 1, 1.5, 1.5, 2, 1.5,
	/// 3, 4 and 4 seconds.
	/// </summary>
	IEnumerator Cooldown(float time){
		
		yield return new WaitForSeconds(time);
		attackCooldown = false;

	}
	IEnumerator Cooldown2(float time){
		
		yield return new WaitForSeconds(time);
		attackCooldown2 = false;
		
	}
	IEnumerator Cooldown3(float time){
		
		yield return new WaitForSeconds(time);
		attackCooldown3 = false;
		
	}
	IEnumerator Cooldown4(float time){
		
		yield return new WaitForSeconds(time);
		attackCooldown4 = false;
		
	}
	IEnumerator Cooldown5(float time){
		
		yield return new WaitForSeconds(time);
		attackCooldown5 = false;
		
	}
	IEnumerator Cooldown6(float time){
		
		yield return new WaitForSeconds(time);
		attackCooldown6 = false;
		
	}
	IEnumerator Cooldown7(float time){
		
		yield return new WaitForSeconds(time);
		attackCooldown7 = false;
		
	}
	IEnumerator Cooldown8(float time){
		
		yield return new WaitForSeconds(time);
		attackCooldown8 = false;
		
	}
}
