/*
 * Moves one pooled zombie toward its target each time it is enabled, at its base speed times
 * GameControl's current multiplier. GameControl sends it messages: KillZombie stops it, plays the
 * kill animation and returns it to the pool after ten seconds, while StopZombie only halts it.
 * Touching a trigger tagged Player ends the game.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ZombieScript : MonoBehaviour
{
	public Transform target;
	public float speed;

	Rigidbody _rigidbody;
	Animator _animator;
	Collider _collider;
	
	void Awake()
	{
		_rigidbody = GetComponent<Rigidbody>();
		_animator = GetComponent<Animator>();
		_collider = GetComponent<Collider>();
	}

	void OnEnable()
	{
		iTween.MoveTo(this.gameObject, iTween.Hash("speed", speed * GameControl.control.generalSpeed, "position", target.position, "easetype", "linear"));
		_collider.enabled = true;
		_animator.SetFloat("Speed", speed * GameControl.control.generalSpeed);
	}

	void Start()
	{}
	
	void Update()
	{
		transform.LookAt(new Vector3(target.position.x, transform.position.y, target.position.z));
		_animator.SetFloat("Speed", _rigidbody.velocity.magnitude);
	}

	void KillZombie()
	{
		iTween.Stop(this.gameObject);
		_animator.SetTrigger("Kill");
		// Disabling the collider keeps the raycast and the player trigger from hitting a dying
		// zombie.
		_collider.enabled = false;
		StartCoroutine(RemoveZombie());
	}

	void StopZombie()
	{
		iTween.Stop(this.gameObject);
		_animator.SetTrigger("Idle");
	}

	IEnumerator RemoveZombie ()
	{
		yield return new WaitForSeconds(10f);
		GameControl.control.zombiesAvailable.Add(this.transform);
		this.gameObject.SetActive(false);
	}

	void OnTriggerEnter (Collider other)
	{
		if(other.tag == "Player")
		{
			GameControl.control.GameOver();
		}
	}
}
