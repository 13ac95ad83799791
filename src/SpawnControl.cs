/*
 * Spawns hazards, pickups and platforms at random ahead of the player. Each frame Update rolls one
 * number for every object kind, and a kind spawns when its roll equals 99, so a wider range makes
 * that kind rarer. One shared justSpawnedEnemy flag lets only one spawn happen until a half-second
 * timer clears it. When several rolls hit in the same frame, the order of the checks decides which
 * kind wins. The player is looked up once in Start, and every spawn places its object 40 to 50
 * units to the player's right.
 */
using UnityEngine;

public class SpawnControl : MonoBehaviour
{
    GameObject player;
    public GameObject enemy, jumper, spike, arrow, ramp, portal, platform, spikePit, key, shooter, bullet, axe;

    /// <summary>
    /// Per-frame rolls: each is compared only with 99 and is overwritten on the next frame.
    /// </summary>
    private int spawnEnemy, spawnJumper, spawnSpike, spawnArrow, spawnRamp, spawnPortal, spawnPlatform, spawnSpikePit, spawnKey, spawnShooter, spawnAxe;

    Vector2 pos;
    /// <summary>
    /// Any spawn sets this flag and only the timer clears it, so it gates every kind, not just
    /// enemies.
    /// </summary>
    private bool justSpawnedEnemy = false;

    private float time;


    void Start()
    {
        player = GameObject.FindWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {
        // The timer keeps running whether or not anything spawns, and a spawn does not restart it.
        // So the wait after a spawn can be anything from nearly zero up to about half a second.
        if (time >= 0.5f) {
            justSpawnedEnemy = false;
            time = 0f;
        } else {
            time += Time.deltaTime;
        }

        // The int form of Random.Range excludes the upper bound, so a roll in 0..149 hits 99 with
        // a chance of 1 in 150 per frame. The key, at 1 in 1400, is the rarest.
        spawnEnemy = Random.Range(0, 150);
        spawnJumper = Random.Range(0, 750);
        spawnSpike = Random.Range(0, 300);
        spawnArrow = Random.Range(0, 450);
        spawnRamp = Random.Range(0, 450);
        spawnPortal = Random.Range(0, 900);
        spawnPlatform = Random.Range(0, 650);
        spawnSpikePit = Random.Range(0, 900);
        spawnShooter = Random.Range(0, 1000);
        spawnKey = Random.Range(0, 1400);
        spawnAxe = Random.Range(0, 1200);

        // Once a check spawns, the flag blocks every later check in this frame, so kinds tested
        // earlier take priority.
        if (spawnEnemy == 99 && justSpawnedEnemy == false){
            pos = new Vector2(player.transform.position.x + Random.Range(40f, 50f), -3f);
            Instantiate(enemy, pos, Quaternion.identity);
            justSpawnedEnemy = true;
        }
        if (spawnJumper == 99 && justSpawnedEnemy == false){
            pos = new Vector2(player.transform.position.x + Random.Range(40f, 50f), -3.12f);
            Instantiate(jumper, pos, Quaternion.identity);
            justSpawnedEnemy = true;
        }
        if (spawnSpike == 99 && justSpawnedEnemy == false){
            pos = new Vector2(player.transform.position.x + Random.Range(40f, 50f), Random.Range(0f, -2.5f));
            Instantiate(spike, pos, Quaternion.identity);
            justSpawnedEnemy = true;
        }
        if (spawnArrow == 99 && justSpawnedEnemy == false){
            pos = new Vector2(player.transform.position.x + Random.Range(40f, 50f), Random.Range(0.6f, -3f));
            Instantiate(arrow, pos, Quaternion.identity);
            justSpawnedEnemy = true;
        }
        if (spawnRamp == 99 && justSpawnedEnemy == false){
            pos = new Vector2(player.transform.position.x + Random.Range(40f, 50f), -4.13f);
            Instantiate(ramp, pos, Quaternion.identity);
            justSpawnedEnemy = true;
        }
        if (spawnPortal == 99 && justSpawnedEnemy == false){
            pos = new Vector2(player.transform.position.x + Random.Range(40f, 50f), -3.13f);
            Instantiate(portal, pos, Quaternion.identity);
            justSpawnedEnemy = true;
        }
        if (spawnPlatform == 99 && justSpawnedEnemy == false){
            pos = new Vector2(player.transform.position.x + Random.Range(40f, 50f), Random.Range(-0.5f, 1.5f));
            Instantiate(platform, pos, Quaternion.identity);
            justSpawnedEnemy = true;
        }
        if (spawnSpikePit == 99 && justSpawnedEnemy == false){
            // This roll spawns a jumper at ground height, plus a spike pit 2 units to its right
            // and 1.1 units below it.
            pos = new Vector2(player.transform.position.x + Random.Range(40f, 50f), -3.12f);
            Instantiate(jumper, pos, Quaternion.identity);
            Instantiate(spikePit, pos + new Vector2(2f, -1.1f), Quaternion.identity);
            justSpawnedEnemy = true;
        }
        if (spawnKey == 99 && justSpawnedEnemy == false){
            pos = new Vector2(player.transform.position.x + Random.Range(40f, 50f), -3.13f);
            Instantiate(key, pos, Quaternion.identity);
            justSpawnedEnemy = true;
        }
        if (spawnShooter == 99 && justSpawnedEnemy == false){
            pos = new Vector2(player.transform.position.x + Random.Range(40f, 50f), 1.3f);
            Instantiate(shooter, pos, Quaternion.identity);
            Instantiate(bullet, pos, Quaternion.identity);
            justSpawnedEnemy = true;
        }
        if (spawnAxe == 99 && justSpawnedEnemy == false){
            pos = new Vector2(player.transform.position.x + Random.Range(40f, 50f), Random.Range(-2f, -0.5f));
            Instantiate(axe, pos, Quaternion.identity);
            justSpawnedEnemy = true;
        }
    }
}
