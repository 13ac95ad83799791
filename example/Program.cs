/*
 * Runs the game scene headlessly, one frame at a time. It moves the player right at a fixed speed
 * until the score text reads the target distance, then counts the obstacle clones it saw along the
 * way. Next it drops a spike on the player and prints the death sound, game-over texts and visible
 * menu. Finally it presses each menu button and the tutorial start, printing the scene each one
 * makes active.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The target comes from the first argument, or 100 if there is none; an argument that is not a
// number makes int.Parse throw.
int metres = args.Length > 0 ? int.Parse(args[0]) : 100;
var spawn = Scenes.Game();
var player = GameObject.Find("Player");
var ui = GameObject.Find("UI").GetComponent<UIManager>();
string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;
var spawned = new HashSet<GameObject>();
// The test is a text match, so the target must appear exactly as the score label writes it; for
// example, 100 must read "100 m".
while (Text("Score") != metres + " m")
{
    // The player moves 0.15 units per frame with y and z held at 0, which at 60 steps a second is
    // 9 units a second.
    player.transform.position = new Vector3(player.transform.position.x + 0.15f, 0f, 0f);
    Engine.Step(1f / 60);
    // A set is used so that a clone staying in Engine.objects across many frames is counted once.
    spawned.UnionWith(Engine.objects.Where(o => o.name.EndsWith("(Clone)")));
}
Console.WriteLine("Score: " + Text("Score"));
foreach (var kind in spawned.GroupBy(o => o.name)) Console.WriteLine(kind.Key + ": " + kind.Count());

// Placing the spike at the player's position and stepping once lets its Start run before the
// contact.
var spike = GameObject.Instantiate(spawn.spike, player.transform.position, Quaternion.identity);
Engine.Step(1f / 60);
Engine.Contact(spike, player);
for (int i = 0; i < 3; i++) Engine.Step(1f / 60);
Console.WriteLine("Death sound: " + GameObject.Find("Death").GetComponent<AudioSource>().isPlaying);
Console.WriteLine(Text("GameOver") + ", " + Text("HighScore"));
Console.WriteLine("Menu: " + string.Join(", ", new[] { "SelText", "GameStart", "Tutorial" }.Where(n => GameObject.Find(n) != null)));

// Each press loads a new scene, which clears every object, but the held ui reference can still be
// called.
foreach (var press in new Action[] { ui.SelectCharacter, ui.StartGame, ui.ViewTutorial })
{
    press();
    Console.WriteLine(press.Method.Name + " -> " + SceneManager.GetActiveScene().name);
}
// A fresh tutorial scene is built, and one step runs the starter's Start before StartGame is
// called.
var starter = Scenes.Tutorial();
Engine.Step(1f / 60);
starter.StartGame();
Console.WriteLine("Tutorial -> " + SceneManager.GetActiveScene().name);
