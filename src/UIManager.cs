/*
 * Drives the in-game score display and the game-over menu. Each frame it shows the distance score
 * derived from the player's x position. Once the player object is gone, it switches to a game-over
 * state that saves a beaten high score to PlayerPrefs and reveals the menu buttons, whose handlers
 * load other scenes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    private bool gameOver;

    public Text gameOverText, score, Hscore;

    public GameObject SelText;

    private GameObject player;

    public GameObject GameStart, Tutorial;

    private int highScore;
    private string highScoreKey = "Highscore";

    private int curScore;

    public GameObject click;
    private AudioSource clickSource;

    void Start()
    {
        click = GameObject.Find("Click");
        clickSource = click.GetComponent<AudioSource>();

        player = GameObject.FindWithTag("Player");
        
        gameOverText = GameObject.Find("GameOver").GetComponent<Text>();
        score = GameObject.Find("Score").GetComponent<Text>();
        Hscore = GameObject.Find("HighScore").GetComponent<Text>();
        highScore = PlayerPrefs.GetInt(highScoreKey, 0);
    }

    // Update is called once per frame
    void Update()
    {
        // The menu is hidden every frame and shown again below only while gameOver holds, so it
        // stays hidden during play.
        SelText.gameObject.SetActive(false);
        GameStart.gameObject.SetActive(false);
        Tutorial.gameObject.SetActive(false);

        if (gameOver == true) {
            gameOverText.text = "Game Over";
            // After the first save highScore equals curScore, so later frames skip the write.
            if(curScore > highScore)
            {
                highScore = curScore;
                PlayerPrefs.SetInt(highScoreKey, curScore);
                PlayerPrefs.Save();               
            }
            Hscore.text = "Highscore : " + highScore + " m";

            SelText.gameObject.SetActive(true);
            GameStart.gameObject.SetActive(true);
            Tutorial.gameObject.SetActive(true);
        }
        
        // In Unity a destroyed player compares equal to null. Because gameOver is set here, the
        // game-over panel first appears on the next frame, and curScore keeps its last value.
        if (player == null) {
            gameOver = true;
            return;
        }

        // The cast truncates toward zero: for x = 10.5 the sum is 36.33, shown as 36 m.
        curScore = (int)(player.transform.position.x + 25.83f);
        score.text = curScore + " m";
    }

    public void SelectCharacter() {
        clickSource.Play();
        SceneManager.LoadScene("CharacterSelection");
    }
    public void StartGame() {
        clickSource.Play();
        SceneManager.LoadScene("Game");
    }
    public void ViewTutorial() {
        clickSource.Play();
        SceneManager.LoadScene("Tutorial");
    }
}
