/*
 * Clicks in Update set a flag that the next FixedUpdate turns into an upward speed, while gravity
 * builds a clamped velocity applied straight to the transform. The first Spike contact ends the
 * run once, shows the end screen and hands the body to its Rigidbody2D with a random kick.
 */
using UnityEngine;

public class DotUpPlayerController : MonoBehaviour {

	public DotUpGCExtender gameController;
	public ParticleSystem ps;
	public AudioSource audio;
	public AudioSource audioDeath;
	public Vector3 gravity;
	public Vector3 flapForce;
	Vector3 force = Vector2.zero;
	bool didFlap;
	public float maxSpeed = 5f;
	public bool hasBegun;
	public bool isDead=false;
	public CarJumpCamera cs;
	// Use this for initialization
	void Start () 
    {
		
		

	}
	
	// Update is called once per frame
	void Update () 
    {
		
		if(Input.GetMouseButtonDown(0) && !isDead)
		{

			if(!hasBegun)
			{
				hasBegun = true;
			}
			didFlap = true;

			if(!audio.isPlaying)
			{
				audio.Play();	
			}

		}

	}

	void FixedUpdate()
	{
		if(hasBegun)
		{
			force += gravity * Time.deltaTime;

			if(didFlap)
			{
				didFlap = false;
				// A flap replaces the vertical speed instead of adding to it, so quick repeated
				// clicks never stack.
				force.y = flapForce.y;
			}

			force = Vector3.ClampMagnitude(force, maxSpeed);

			if(!isDead){
			transform.position +=  force * Time.deltaTime;
			}
		}
		
	}
	void OnCollisionEnter2D(Collision2D col)
	{
		if(!isDead && col.transform.tag == "Spike")
		{
			isDead = true;
			//play death sound
			audioDeath.Play();
			gameController.ShowEndGame (gameController.score);
			GetComponent<CircleCollider2D>().enabled = false;
			// The int overload of Random.Range excludes its maximum, so the sideways speed is -2,
			// -1, 0 or 1.
			GetComponent<Rigidbody2D>().velocity = new Vector2(Random.Range(-2,2), 5);
			GetComponent<Rigidbody2D>().gravityScale = 2;
			cs.DoShake();
			BackgroundColorChangeOnDeath.instance.ChangeColor();
		}
	}
}
