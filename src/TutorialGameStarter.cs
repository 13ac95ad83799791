/*
 * Tutorial-scene button handler: StartGame plays the click sound from the object named Click,
 * which is found in Start, and then loads the Home scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TutorialGameStarter : MonoBehaviour
{
    public GameObject click;
    private AudioSource clickSource;

    void Start()
    {
        click = GameObject.Find("Click");
        clickSource = click.GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void StartGame() {
        clickSource.Play();
        SceneManager.LoadScene("Home");
    }
}
