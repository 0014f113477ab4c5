/*
 * Moves the player back and forth across the screen, reversing direction on each click, and kills
 * it on spikes. Start puts the two bound transforms on the screen's left and right edges at the
 * player's own height. It then sets a speed so that one crossing takes movementSpeed seconds.
 * Trigger hits drive the rest: a Left or Right edge teleports the player to the opposite bound,
 * and Terrain updates the score. Spike ends the run through GlobalGameGUI and the spawner's static
 * instance.
 */
using UnityEngine;

public class FlatFlappyPlayer : MonoBehaviour
{
    public float movementSpeed = 5f;
    public bool isAlive = true;
    private Vector2 direction = Vector2.right;
    public AudioSource audio;
    public Transform leftTranBound;
    public Transform rightTranBound;
    private Transform targetTran;
    public SpriteRenderer lineSpriteRenderer;
    private float relativeWorldWidthSize;
    private int score;

    void Start()
    {
        targetTran = leftTranBound;
        leftTranBound.position = Camera.main.ScreenToWorldPoint(new Vector2(0,0));
        rightTranBound.position = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, 0));
	    // Only x comes from the screen edge, while y and z are copied from the player, so the edge
	    // teleports keep the player's height.
	    Vector3 tempPos = transform.position;
	    tempPos.x = leftTranBound.position.x;
	    leftTranBound.position = tempPos;
        tempPos = transform.position;
        tempPos.x = rightTranBound.position.x;
        rightTranBound.position = tempPos;
	    relativeWorldWidthSize = Mathf.Abs(leftTranBound.position.x-rightTranBound.position.x);
        // Speed is width divided by movementSpeed, so a 10-unit-wide view with the default 5 gives
        // 2 units per second, a 5-second crossing.
        GetComponent<Rigidbody2D>().velocity = direction * relativeWorldWidthSize /movementSpeed;

    }

    void Update() {
        if (isAlive && Input.GetMouseButtonDown(0))
        {
            ChangeDirection();
            audio.Play();
        }
    }

    void LateUpdate()
    {
        if (isAlive)
        {
        }
    }

    void ChangeDirection()
    {
        // Negating the direction keeps the speed and only flips its sign.
        direction = -direction;
        GetComponent<Rigidbody2D>().velocity = direction * relativeWorldWidthSize /movementSpeed;
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        Debug.Log(col.transform.tag);
        if (col.transform.tag == "Spike" && isAlive)
        {
            isAlive = false;
            GetComponent<BoxCollider2D>().enabled = false;
            GetComponent<AudioSource>().Play();
            // The integer overload of Random.Range excludes its maximum, so the sideways launch is
            // a whole number from -3 to 2.
            GetComponent<Rigidbody2D>().velocity = new Vector3(Random.Range(-3,3), 10, 0);
            GetComponent<Rigidbody2D>().gravityScale = 2;
            GlobalGameGUI.Instance.ActivateEndScreen(1);
            FlatFlappySpawner.instance.DisableAllPipes();
        }
        else if (col.transform.tag == "Terrain" && isAlive)
        {
            StartCoroutine(GlobalGameGUI.Instance.UpdateScoreText());
        }
        // These edge checks do not test isAlive, so wrapping still happens after death.
        if (col.transform.tag == "Left")
        {
            transform.position = rightTranBound.position;
        }
        if (col.transform.tag == "Right")
        {
            transform.position = leftTranBound.position;
        }
    }
}
