/*
 * An enemy that wakes when the player comes near, chases them while awake and turns its sprite to
 * face them. A repeating distance check sets the shared EnemyAwake flag, and FixedUpdate reads it
 * to move the enemy and feed the animator. A player who lands on top kills the enemy; any other
 * contact with the player kills the player. After a stomp, iDied runs 0.15 s later to report the
 * kill and remove the enemy.
 */
using UnityEngine;

public class FinalTutorialEnemy : MonoBehaviour 
{
    public float speed;
    private NinjaMovementScript PlayerScript;
    private bool EnemyAwake;
    private bool EnemyDead;
    /// <summary>
    /// Wake radius in world units; CheckPlayerDistance compares against it every half second.
    /// </summary>
    private float AwakeDistance = 10f;
    public Animator AnimatorController;
    public GameObject MySpriteOBJ;
    /// <summary>
    /// Unflipped sprite scale; facing is switched by writing +x or -x of this value.
    /// </summary>
    private Vector3 MySpriteOriginalScale;
    public ParticleSystem ParticleTrail;
    public AudioSource EnemyDiesAudio;

    void Start()
    {
        // Requires an object tagged "Player" with a NinjaMovementScript, otherwise this line
        // throws.
        PlayerScript = GameObject.FindGameObjectWithTag("Player").GetComponent<NinjaMovementScript>();
        // First check after 0.5 s, then every 0.5 s, so waking or sleeping can lag by up to half a
        // second.
        InvokeRepeating("CheckPlayerDistance", 0.5f, 0.5f);
        MySpriteOriginalScale = MySpriteOBJ.transform.localScale;
        // Starts the sprite with its x scale negated, which the facing logic in FixedUpdate treats
        // as facing left.
        MySpriteOBJ.transform.localScale = new Vector3(-MySpriteOriginalScale.x, MySpriteOBJ.transform.localScale.y,1);
        // The trail stays off until the enemy wakes.
        ParticleTrail.emissionRate = 0;
    }

    void FixedUpdate()
    {
        // Clears any physics velocity each step, so the enemy moves only by the MoveTowards below.
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        // A dead enemy or an Invisible player stops the chase, but animator flags are still
        // updated below.
        if(EnemyAwake && !EnemyDead && !PlayerScript.Invisible)
        {
            // MoveTowards never overshoots, so the enemy stops on the player's position rather
            // than passing it.
            float step = speed * Time.deltaTime;
            transform.position = Vector3.MoveTowards(transform.position, PlayerScript.transform.position, step);

            // Each branch flips only when the player is on the far side; the second check reads
            // the scale the first may just have set.
            if(MySpriteOBJ.transform.localScale.x > 0)
            {
                if(transform.position.x > PlayerScript.transform.position.x)
                {
                    MySpriteOBJ.transform.localScale = new Vector3(-MySpriteOriginalScale.x, MySpriteOBJ.transform.localScale.y,1);
                }
            }
            
            if(MySpriteOBJ.transform.localScale.x < 0)
            {
                if(transform.position.x < PlayerScript.transform.position.x)
                {
                    MySpriteOBJ.transform.localScale = new Vector3(MySpriteOriginalScale.x, MySpriteOBJ.transform.localScale.y,1);
                }
            }

        }

		// Sent every physics step so the animator follows the flags set by the distance check and
		// the stomp.
		AnimatorController.SetBool("Awake",EnemyAwake);
		AnimatorController.SetBool("Dead",EnemyDead);
    }
    
    void OnCollisionEnter2D(Collision2D coll)
    {
        if(coll.gameObject.tag == "Player")
        {
            // Contacts after the stomp are ignored, so the 0.15 s before removal cannot kill the
            // enemy twice or kill the player.
            if(!EnemyDead)
            {
                // Counts as a stomp only if the contact normal has y below -0.35 and x strictly
                // inside (-1, 1); for example (0, -1) passes, while (1, 0) and (0.9, -0.2) fall to
                // the else branch.
                if(coll.contacts[0].normal.x > -1f && coll.contacts[0].normal.x < 1f && coll.contacts[0].normal.y < -0.35f)
                {
                    if(EnemyDiesAudio != null)
                    {
                        EnemyDiesAudio.Play();
                    }
                    ParticleTrail.emissionRate = 0;
                    // Bounces the player upward while pushing the enemy down.
                    coll.rigidbody.AddForce(new Vector2(0,1500));
                    GetComponent<Rigidbody2D>().AddForce(new Vector2(0,-200));
                    EnemyDead = true;
                    Invoke("iDied", 0.15f);
                }
                else
                {
                    PlayerScript.API_NinjaDies();
                }
            }
        }
    }

    void iDied()
    {
        if(Room0.This != null)
        {
            Room0.This.Killed();
        }
        // Reports the kill to Room0 when it exists, and to the player, before the object is
        // destroyed.
        PlayerScript.NinjaKilledEnemy();
        Destroy(gameObject);
    }

    void CheckPlayerDistance()
    {
        // Inclusive at exactly 10 units; the two checks never both pass, so the flag and trail
        // change at most once per call.
        if(Vector3.Distance(transform.position,PlayerScript.transform.position) <= AwakeDistance)
        {
            if(!EnemyAwake)
            {
                EnemyAwake = true;
                ParticleTrail.emissionRate = 15;
            }
        }
        if(Vector3.Distance(transform.position,PlayerScript.transform.position) > AwakeDistance)
        {
            if(EnemyAwake)
            {
                EnemyAwake = false;
                ParticleTrail.emissionRate = 0;
            }
        }
    }

}
