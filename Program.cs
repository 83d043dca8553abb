// The start, the host's part: builds the scene Scene, then plays it by typed commands.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// LoadScene runs this builder after clearing all objects, and only then wakes the active ones, so
// every reference set here is in place before any Awake runs.
SceneManager.scenes["Scene"] = () =>
{
	var player = new GameObject { tag = "Player" };
	player.AddComponent<Collider>();
	var control = player.AddComponent<GameControl>();
	control.playerTransform = player.transform;
	control.playerAnimator = player.AddComponent<Animator>();
	control._audioSource = player.AddComponent<AudioSource>();
	control.scoreText = player.AddComponent<Text>();
	control.scoreText.text = "0";
	control.resetButton = new GameObject();
	control.resetButton.SetActive(false);
	// Bit 8 (value 256) matches the layer given to each zombie below, so the click raycast can hit
	// only zombies.
	control.layerMask = new LayerMask { value = 1 << 8 };
	control.zombiesArray = new Transform[5];
	for (int i = 0; i < 5; i++)
	{
		var zombie = new GameObject { layer = 8 };
		zombie.AddComponent<Rigidbody>();
		zombie.AddComponent<Animator>();
		zombie.AddComponent<Collider>();
		var script = zombie.AddComponent<ZombieScript>();
		script.target = player.transform;
		script.speed = 2;
		control.zombiesArray[i] = zombie.transform;
	}
};
SceneManager.LoadScene("Scene");

for (string line; (line = Console.ReadLine()) != null;)
{
	string[] word = line.Split(' ');
	if (word[0] == "start") GameControl.control.StartGame();
	if (word[0] == "reset" && GameControl.control.resetButton.activeInHierarchy) GameControl.control.ResetGame();
	// This is set on every line, so a click lasts only for the single frame its command runs.
	Input.mouseDown = word[0] == "click";
	if (Input.mouseDown) Input.mousePosition = new Vector3(float.Parse(word[1]), float.Parse(word[2]), 0);
	// A wait of 1.5 gives 15 frames of a tenth of a second each, and any other command advances
	// one frame.
	for (int frames = word[0] == "wait" ? (int)Math.Round(float.Parse(word[1]) * 10) : 1; frames > 0; frames--) GameObject.Frame();
	GameControl control = GameControl.control;
	// Prints, for example, score 3 1.0,2.5 4.0,0.0, with the x,z position of each active zombie,
	// plus game over once the reset button is shown.
	Console.WriteLine("score " + control.scoreText.text + string.Concat(control.zombiesArray.Where(z => z.gameObject.activeInHierarchy).Select(z => $" {z.position.x:0.0},{z.position.z:0.0}")) + (control.resetButton.activeInHierarchy ? " game over" : ""));
}
