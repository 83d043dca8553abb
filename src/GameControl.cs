/*
 * Runs a shooting round over a fixed pool of zombies, hidden at wake-up. StartGame starts a
 * coroutine that activates random pooled zombies at intervals, and a tween that raises the shared
 * speed multiplier. A left click casts a camera ray, kills the zombie it hits on the layer mask
 * and adds a point. GameOver stops spawning and the tween and halts every active zombie.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameControl : MonoBehaviour
{
	/// <summary>
	/// Static instance set in Awake; ZombieScript reads generalSpeed and the pool through it.
	/// </summary>
	public static GameControl control;

	public Transform[] zombiesArray;
	/// <summary>
	/// Zombies free to spawn: SpawnZombies removes each one it activates, and ZombieScript adds it
	/// back after its removal delay.
	/// </summary>
	[HideInInspector] public List<Transform> zombiesAvailable = new List<Transform>();
	[HideInInspector] public float generalSpeed = 1f;
	public Transform playerTransform;
	public LayerMask layerMask;

	public Text scoreText;
	public GameObject resetButton;

	bool gameStarted;

	int currentScore;

	public Animator playerAnimator;
	bool shooting;

	public AudioClip shootClip;
	public AudioSource _audioSource;

	void Awake()
	{
		control = this;
		
		foreach (Transform zombie in zombiesArray)
		{
			zombie.gameObject.SetActive(false);
			zombiesAvailable.Add(zombie);
		}
	}

	void Start()
	{}

	public void StartGame()
	{
		StartCoroutine("SpawnZombies");
		// Ramps generalSpeed linearly from 1 to 3 over 20 seconds through UpdateGeneralSpeed;
		// zombies read it only when enabled.
		iTween.ValueTo(this.gameObject, iTween.Hash("time", 20f, "from", 1f, "to", 3f, "easetype", "linear", "onupdate", "UpdateGeneralSpeed"));
		gameStarted = true;
	}

	void UpdateGeneralSpeed (float val)
	{
		generalSpeed = val;
	}

	public void ResetGame()
	{
		SceneManager.LoadScene("Scene");
	}
	
	public void GameOver()
	{
		gameStarted = false;
		StopCoroutine("SpawnZombies");
		resetButton.SetActive(true);

		foreach (Transform zombie in zombiesArray)
		{
			if(zombie.gameObject.activeInHierarchy)
			{
				zombie.gameObject.SendMessage("StopZombie");
			}
		}

		iTween.Stop(this.gameObject);
	}
	
	void Update()
	{
		// The shooting flag blocks further clicks for one second after any shot, hit or miss.
		if(Input.GetMouseButtonDown(0) && !shooting && gameStarted)
		{
			_audioSource.PlayOneShot(shootClip);
			RaycastHit hit;
			
			if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 1000, layerMask))
			{
				Transform hitTransform = hit.collider.gameObject.transform;
				playerTransform.LookAt(new Vector3(hitTransform.position.x, playerTransform.position.y, hitTransform.position.z));
				hit.collider.gameObject.SendMessage("KillZombie");

				currentScore ++;
				scoreText.text = currentScore.ToString();
			}

			playerAnimator.SetTrigger("Shoot");

			StartCoroutine("Shooting");
		}
	}

	IEnumerator Shooting ()
	{
		shooting = true;
		yield return new WaitForSeconds(1f);
		shooting = false;
	}

	IEnumerator SpawnZombies()
	{
		while(true)
		{
			if (zombiesAvailable.Count > 0)
			{
				int zombieIndex = Random.Range(0, zombiesAvailable.Count);
				zombiesAvailable[zombieIndex].gameObject.SetActive(true);
				// Placed at a random x between -40 and 40 at z 15, then removed from the list so
				// it cannot be picked again while active.
				zombiesAvailable[zombieIndex].position = new Vector3(Random.Range(-40f, 40f), 0, 15);
				zombiesAvailable.RemoveAt(zombieIndex);
			}
			yield return new WaitForSeconds(Random.Range(.5f, 2f));
		}
	}
}
