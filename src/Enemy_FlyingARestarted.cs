/*
 * Runs a flying enemy that wakes when the player comes within 10 units, then flies straight at
 * them and turns its sprite to face them. A repeating check every half second sets the awake flag
 * and the particle trail. FixedUpdate moves the enemy and passes the awake and dead flags to the
 * animator. If the player lands on it from above, the player is bounced up, and 0.15 s later iDied
 * credits the kill, sets the restart trigger's flag and destroys the enemy; any other contact with
 * the player calls the player's death.
 */
using UnityEngine;

public class Enemy_FlyingARestarted : MonoBehaviour {

	public float speed;
	public Animator AnimatorController;
	public GameObject MySpriteOBJ;
	public ParticleSystem ParticleTrail;
	public AudioSource EnemyDiesAudio;

	private NinjaMovementScript PlayerScript;
	private bool EnemyAwake;
	private bool EnemyDead;

	private Vector3 MySpriteOriginalScale;
	private float AwakeDistance = 10f;
	private TriggerEnemyRestart _triggerEnemyRestart;

	private void Awake()
	{
		_triggerEnemyRestart = FindObjectOfType<TriggerEnemyRestart>();
	}

	// Use this for initialization
	void Start () 
	{
		PlayerScript = FindObjectOfType<NinjaMovementScript>();
		InvokeRepeating("CheckPlayerDistance", .5f, .5f);
		MySpriteOriginalScale = MySpriteOBJ.transform.localScale;
		// Starts with a negative x scale so the sprite is mirrored until the chase code flips it
		// toward the player.
		MySpriteOBJ.transform.localScale = new Vector3(-MySpriteOriginalScale.x, MySpriteOBJ.transform.localScale.y, 1);
		ParticleTrail.emissionRate = 0;
	}
	
	void FixedUpdate () {

		// Velocity is cleared every step so collisions and forces cannot push the enemy; it moves
		// only by setting its position directly.
		GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		if(EnemyAwake && !EnemyDead && !PlayerScript.Invisible)
		{
			float step = speed * Time.deltaTime;
			transform.position = Vector3.MoveTowards(transform.position, PlayerScript.transform.position, step);

			// The two checks cannot both fire in one step, because the first needs the enemy right
			// of the player and the second needs it left.
			if(MySpriteOBJ.transform.localScale.x > 0)
			{
				if(transform.position.x > PlayerScript.transform.position.x)
				{
					MySpriteOBJ.transform.localScale = new Vector3(-MySpriteOriginalScale.x, MySpriteOBJ.transform.localScale.y, 1);
				}
			}

			if(MySpriteOBJ.transform.localScale.x < 0)
			{
				if(transform.position.x < PlayerScript.transform.position.x)
				{
					MySpriteOBJ.transform.localScale = new Vector3(MySpriteOriginalScale.x, MySpriteOBJ.transform.localScale.y, 1);
				}
			}
		}

		AnimatorController.SetBool("Awake", EnemyAwake);
		AnimatorController.SetBool("Dead", EnemyDead);

	}

	void OnCollisionEnter2D(Collision2D coll) 
	{
		if (coll.gameObject.tag == "Player" && !EnemyDead)
		{
			// The normal's x must be strictly between -1 and 1, so a purely sideways hit never
			// counts as a stomp.
			if(coll.contacts[0].normal.x > -1f && coll.contacts[0].normal.x < 1f)
			{
				// A normal of (0, -1) passes and kills the enemy; one of (0.9, -0.2) fails, so the
				// player dies instead.
				if(coll.contacts[0].normal.y < -.35)
				{
					if(EnemyDiesAudio != null)  EnemyDiesAudio.Play();
					ParticleTrail.emissionRate = 0;
					coll.rigidbody.AddForce(new Vector2(0, 1500));
					GetComponent<Rigidbody2D>().AddForce(new Vector2(0, -200));
					EnemyDead = true;
					Debug.Log("Monster died");
					Invoke("iDied", .15f);
					// Returning here skips the player's death call below.
					return; 
				}
			}
			PlayerScript.API_NinjaDies();
		}    
	}

	void iDied()
	{
		PlayerScript.NinjaKilledEnemy();
		_triggerEnemyRestart.isCanRestart = true;
		Destroy(gameObject);
	}

	void CheckPlayerDistance()
	{
		// If the player is not yet known, it is looked up and the distance test waits for the next
		// tick.
		if(PlayerScript == null) PlayerScript = FindObjectOfType<NinjaMovementScript>();
		else
		{
			if(Vector3.Distance(transform.position, PlayerScript.transform.position) <= AwakeDistance && !EnemyAwake)
			{
				EnemyAwake = true;
				ParticleTrail.emissionRate = 15;
			}

			if(Vector3.Distance(transform.position, PlayerScript.transform.position) > AwakeDistance && EnemyAwake)
			{
				EnemyAwake = false;
				ParticleTrail.emissionRate = 0;
			}
		}
	}


}
