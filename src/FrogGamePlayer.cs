/*
 * Drives a frog that hops up a column of terrain parts and dies on spikes. Input is read in Update
 * only while a downward ray hits Terrain. A click sets an upward force, and landing while falling
 * sets a sideways force toward the last part's direction. FixedUpdate applies gravity to that
 * force and writes it as velocity. Terrain triggers spawn the next part, add score and set the
 * direction. A Spike trigger kills the frog once and shows the end screen.
 */
using UnityEngine;

public class FrogGamePlayer : MonoBehaviour
{
    public Vector3 jumpspeed;
    public Vector2 deadForce = new Vector2(0f, 5f);
    public float movementSpeed = 4f;
    private bool isAlive = true;
    private Vector2 force = Vector2.zero;

    public float gravityScale;
    public float maxGravityScale = 10;
    private Rigidbody2D myRig;
    public float rayLength;
    public SpriteRenderer mySpriteRenderer;
    public ParticleSystem psDeath; 
    public AudioSource jumpSound;
    public AudioSource deathSound;
    private Vector2 forceToAddOnGrounded = Vector2.zero;
    public FrogGameSpawner spawner;
    private RaycastHit2D hit;

    void Start()
    {
        myRig = GetComponent<Rigidbody2D>();
    }

    void Update() {
        if (isAlive && IsGrounded()) {
            // The frog moves sideways only when it is grounded and falling. A jump sets x to 0, so
            // the jump itself goes straight up.
            if (force.y < 0) {
                force.x = forceToAddOnGrounded.x;
            }
            if (Input.GetMouseButtonDown(0)) {
                jumpSound.Play();
                force.x = 0;
                force.y = jumpspeed.y;
            }
        }
    }

    void FixedUpdate() {
            // Inside FixedUpdate, deltaTime is the fixed step. For example, gravityScale 20 with a
            // 0.02 step gives -0.4 per step, down to a fall speed of maxGravityScale. Velocity is
            // written only while alive.
            force.y -= Time.deltaTime * gravityScale;
            force.y = Mathf.Max(force.y, -maxGravityScale);

            if (isAlive)
            {
                myRig.velocity = force;
            }
    }

    bool IsGrounded() {
        hit = Physics2D.Raycast(transform.position, Vector2.down, rayLength);
        // hit.transform is null when the ray hits nothing, and that case is checked before the
        // tag.
        if (hit.transform && hit.transform.tag == "Terrain") {
            return true;
        }
        return false;
    }

    void OnTriggerEnter2D(Collider2D col) {//spawn
        switch (col.transform.tag) {
            case "Terrain":
                // Each Terrain part entered adds one more part to the column and one score update.
                spawner.SpawnTerrainPart();
                StartCoroutine(GlobalGameGUI.Instance.UpdateScoreText());

                // A Left part sends the frog left. A part without a FrogGameTerrainPart counts as
                // Right.
                if (col.GetComponent<FrogGameTerrainPart>() && col.GetComponent<FrogGameTerrainPart>().myTerrainStyle == FrogGameTerrainPart.TerrainStyle.Left) {
                    forceToAddOnGrounded.x = -movementSpeed;
                }
                else {
                    forceToAddOnGrounded.x = movementSpeed;
                }
                break;
            case "Spike":
                if (isAlive)
                {
                    isAlive = false;
                    deathSound.Play();
                    mySpriteRenderer.enabled = false;
                    psDeath.Play();
                    GetComponent<BoxCollider2D>().enabled = false;
                    GlobalGameGUI.Instance.ActivateEndScreen(1f);
                    // The shake is skipped if the main camera has no CarJumpCamera.
                    if (Camera.main.GetComponent<CarJumpCamera>())
                        Camera.main.GetComponent<CarJumpCamera>().DoShake();
                }
	            break;
        }
    }
}
