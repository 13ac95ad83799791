/*
 * A hazard that randomly takes one of two colours and physics layers at start. It removes itself
 * once it is more than 50 units behind the player, and it kills the player on contact.
 */
using UnityEngine;

public class SpikeController : MonoBehaviour
{
    private GameObject player;
    private int hotOrCold;
    private Color blue = new Color(0f, 0.92f, 0.97f, 1f);
    private Color orange = new Color(0.97f, 0.56f, 0.07f, 1f);
    private SpriteRenderer sr;
    public GameObject dead;
    private AudioSource deadSource;

    void Start()
    {
        dead = GameObject.Find("Death");
        deadSource = dead.GetComponent<AudioSource>();

        player = GameObject.FindWithTag("Player");
        // The int range excludes 2, so there are even odds: 0 gives blue on layer 8 and 1 gives
        // orange on layer 9.
        hotOrCold = Random.Range(0, 2);
        sr = gameObject.GetComponent<SpriteRenderer>();
        if (hotOrCold == 0) {
            sr.color = blue;
            gameObject.layer = 8;
        } else {
            sr.color = orange;
            gameObject.layer = 9;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (gameObject.transform.position.x < player.transform.position.x - 50f) {
            Destroy(gameObject);
        }
    }

    void OnCollisionEnter2D(Collision2D other) {
        if (other.gameObject.tag == "Player") {
            // The death sound comes from the scene object named Death, which is found in Start,
            // not from this spike or the player.
            deadSource.Play();
            Destroy(other.gameObject);
        }
    }
}
