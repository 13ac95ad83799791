/*
 * Builds the two test scenes by hand right after loading each one, because loading only empties
 * the object list. Game creates the player, two sounds, three texts and the UI with its three menu
 * objects. It also creates a SpawnControl whose public fields are all filled with inactive empty
 * prefabs, then adds components to spike and spikePit. Tutorial creates only a click sound and the
 * starter.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    public static SpawnControl Game()
    {
        SceneManager.LoadScene("Game");
        new GameObject("Player") { tag = "Player" }.transform.position = new Vector3(-25.83f, 0f, 0f);
        new GameObject("Death").AddComponent<AudioSource>();
        new GameObject("Click").AddComponent<AudioSource>();
        foreach (var name in new[] { "GameOver", "Score", "HighScore" }) new GameObject(name).AddComponent<Text>();
        var ui = new GameObject("UI").AddComponent<UIManager>();
        ui.SelText = new GameObject("SelText");
        ui.GameStart = new GameObject("GameStart");
        ui.Tutorial = new GameObject("Tutorial");
        var spawn = new GameObject("SpawnControl").AddComponent<SpawnControl>();
        // SetValue throws unless every public field of SpawnControl can hold a GameObject.
        // Inactive prefabs are skipped by Find and Step until Instantiate clones them active.
        foreach (var field in typeof(SpawnControl).GetFields())
        {
            var prefab = new GameObject(field.Name);
            prefab.SetActive(false);
            field.SetValue(spawn, prefab);
        }
        spawn.spike.AddComponent<SpriteRenderer>();
        spawn.spike.AddComponent<SpikeController>();
        spawn.spikePit.AddComponent<SpikePitController>();
        // The three child sprites are copied whenever spikePit is cloned, because cloning walks
        // the children.
        for (int i = 0; i < 3; i++) new GameObject("spikes").AddComponent<SpriteRenderer>().transform.parent = spawn.spikePit.transform;
        return spawn;
    }

    public static TutorialGameStarter Tutorial()
    {
        SceneManager.LoadScene("Tutorial");
        new GameObject("Click").AddComponent<AudioSource>();
        return new GameObject("TutorialGameStarter").AddComponent<TutorialGameStarter>();
    }
}
