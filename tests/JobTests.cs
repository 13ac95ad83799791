/*
 * Checks the game against the engine stub. Each test builds a fresh scene through Scenes, advances
 * frames with Engine.Step and forces hits with Engine.Contact. It then checks names, layers,
 * colours, texts, sounds and the active scene. The tests share static state (the object list, the
 * active scene and the saved-settings file), so parallel running is turned off for the assembly.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    /// <summary>
    /// This is the player's start x, the same value set in Scenes.Game.
    /// </summary>
    const float playerX = -25.83f;

    static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;
    static AudioSource Audio(string name) => GameObject.Find(name).GetComponent<AudioSource>();

    /// <summary>
    /// The clone is placed at y -3, and one step lets its Start run before the caller checks it.
    /// </summary>
    static GameObject Place(GameObject prefab, float x)
    {
        var clone = GameObject.Instantiate(prefab, new Vector2(x, -3f), Quaternion.identity);
        Engine.Step(1f / 60);
        return clone;
    }

    /// <summary>
    /// Twenty clones are placed at x 0. Across them, the layers seen must be exactly 8 and 9, and
    /// the first clone's layer decides which colour every child sprite must carry, inactive ones
    /// included. Its contact with the player must start the death sound and destroy the player,
    /// which the overloaded == reports as null.
    /// </summary>
    static void AssertSidesAndKills(GameObject prefab)
    {
        var placed = Enumerable.Range(0, 20).Select(i => Place(prefab, 0f)).ToList();
        Assert.Equal(new[] { 8, 9 }, placed.Select(s => s.layer).Distinct().OrderBy(l => l));
        var obstacle = placed[0];
        var side = obstacle.layer == 8 ? new Color(0f, 0.92f, 0.97f, 1f) : new Color(0.97f, 0.56f, 0.07f, 1f);
        Assert.All(obstacle.GetComponentsInChildren<SpriteRenderer>(true), s => Assert.Equal(side, s.color));
        var player = GameObject.Find("Player");
        Engine.Contact(obstacle, player);
        Assert.True(Audio("Death").isPlaying);
        Assert.True(player == null);
    }

    [Fact]
    public void SpawnerClonesEachObstacleAheadAtMostOncePerTimer()
    {
        Scenes.Game();
        var seen = new HashSet<GameObject>();
        var timers = new HashSet<int>();
        // 40000 steps of 0.25 s simulate 10000 s, during which the player never moves.
        for (int frame = 0; frame < 40000; frame++)
        {
            Engine.Step(0.25f);
            // Calling seen.Add inside the filter makes each clone count only on the frame it first
            // appears.
            var clones = Engine.objects.Where(o => o.name.EndsWith("(Clone)") && seen.Add(o)).Select(o => o.transform).ToArray();
            if (clones.Length == 0) continue;
            // (frame + 1) / 3 groups the frames into 0.75 s windows; frames 2, 3 and 4 all give 1.
            // A second spawn in the same window fails this assertion.
            Assert.True(timers.Add((frame + 1) / 3));
            Assert.InRange(clones[0].position.x, playerX + 40f, playerX + 50f);
            var names = string.Join(" ", clones.Select(c => c.gameObject.name.Replace("(Clone)", "")));
            // Several clones in one frame are allowed only as a jumper with a spikePit or a
            // shooter with a bullet, in that order.
            Assert.True(clones.Length == 1 || names == "jumper spikePit" || names == "shooter bullet", names);
        }
        Assert.Equal(12, seen.Select(o => o.name).Distinct().Count());
    }

    [Fact]
    public void SpikeTakesASideAtRandomAndKillsThePlayer()
    {
        AssertSidesAndKills(Scenes.Game().spike);
    }

    [Fact]
    public void SpikePitColoursEveryChildSpriteAndKillsThePlayer()
    {
        AssertSidesAndKills(Scenes.Game().spikePit);
    }

    [Fact]
    public void ObstaclesKillOnlyThePlayerAndGoOnlyOnceMoreThan50Behind()
    {
        var spawn = Scenes.Game();
        var rock = new GameObject("Rock");
        foreach (var prefab in new[] { spawn.spike, spawn.spikePit })
        {
            Engine.Contact(Place(prefab, 0f), rock);
            Assert.True(Place(prefab, playerX - 50.5f) == null);
            Assert.True(Place(prefab, playerX - 49.5f) != null);
        }
        Assert.False(Audio("Death").isPlaying);
        Assert.True(rock != null);
    }

    [Fact]
    public void ScoreShowsTheDistanceRun()
    {
        Scenes.Game();
        // 14.5 minus -25.83 is 40.33 units, which the test expects to show as "40 m".
        GameObject.Find("Player").transform.position = new Vector3(14.5f, 0f, 0f);
        Engine.Step(1f / 60);
        Assert.Equal("40 m", Text("Score"));
    }

    [Fact]
    public void GameOverShowsTheMenuAndSavesOnlyAHigherScore()
    {
        var saved = Path.Combine(System.AppContext.BaseDirectory, "PlayerPrefs.txt");
        // In the first case a stored 30 is beaten by the run's 40, so 40 is shown and written to
        // the file. In the second a stored 50 is kept, and the file, deleted just before, must not
        // reappear. The stored value is set before the scene loads.
        foreach (var (before, after) in new[] { (30, 40), (50, 50) })
        {
            File.Delete(saved);
            PlayerPrefs.SetInt("Highscore", before);
            var spawn = Scenes.Game();
            var player = GameObject.Find("Player");
            player.transform.position = new Vector3(14.5f, 0f, 0f);
            Engine.Step(1f / 60);
            // While the run goes on, the menu must not be found, since Find skips inactive
            // objects.
            Assert.Null(GameObject.Find("SelText"));
            Engine.Contact(Place(spawn.spike, 14.5f), player);
            Engine.Step(1f / 60);
            Engine.Step(1f / 60);
            Assert.Equal("Game Over", Text("GameOver"));
            Assert.Equal("Highscore : " + after + " m", Text("HighScore"));
            Assert.Equal(before < after, File.Exists(saved) && File.ReadAllText(saved).Contains("Highscore=" + after));
            Assert.All(new[] { "SelText", "GameStart", "Tutorial" }, name => Assert.NotNull(GameObject.Find(name)));
        }
    }

    [Fact]
    public void MenuButtonsClickAndLoadTheirScenes()
    {
        foreach (var (button, scene) in new[] { ("SelectCharacter", "CharacterSelection"), ("StartGame", "Game"), ("ViewTutorial", "Tutorial") })
        {
            Scenes.Game();
            Engine.Step(1f / 60);
            var click = Audio("Click");
            // The method is called by name through reflection. The click source held before the
            // call is still readable after the new scene destroys it, and the player must be gone.
            typeof(UIManager).GetMethod(button).Invoke(GameObject.Find("UI").GetComponent<UIManager>(), null);
            Assert.True(click.isPlaying);
            Assert.Equal(scene, SceneManager.GetActiveScene().name);
            Assert.Null(GameObject.Find("Player"));
        }
    }

    [Fact]
    public void TutorialStartClicksAndLoadsHome()
    {
        var starter = Scenes.Tutorial();
        var click = Audio("Click");
        // One step runs the starter's Start before StartGame is called.
        Engine.Step(1f / 60);
        starter.StartGame();
        Assert.True(click.isPlaying);
        Assert.Equal("Home", SceneManager.GetActiveScene().name);
    }
}
