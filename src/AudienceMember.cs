/*
 * Drives one audience figure's Animator from game events and from its own transitions. Awake rolls
 * a random happy variant and subscribes to the static Score events, whose handlers set a freshly
 * rolled happy or sad variant and fire a trigger. Update polls layer 0, and when a transition into
 * Idle or IdleAlt starts, a coroutine rolls that state's variant once.
 */
using System.Collections;
using UnityEngine;

public class AudienceMember : MonoBehaviour 
{
	private const string RandomHappy = "RandHappy";
	private const int HappyCount = 3;

	private const string RandomIdle = "RandIdle";
	private const int IdleCount = 4;

	private const string RandomIdleAlt = "RandIdleAlt";
	private const int IdleAltCount = 4;

	private const string RandomSad = "RandSad";
	private const int SadCount = 2;

	private Animator _animator;


	/// <summary>
	/// Guards stop Update from starting a new coroutine on every frame of one transition; each
	/// stays set while its coroutine runs.
	/// </summary>
	private bool _alreadyTransitioningToIdle;
	private bool _alreadyTransitioningToIdleAlt;

	private void Awake()
	{
		_animator = GetComponent<Animator>();
		// Random.Range with int arguments excludes the upper bound, so this gives 0, 1 or 2,
		// stored as a float parameter.
		_animator.SetFloat(RandomHappy, Random.Range(0, HappyCount));
		Score.OnPlayerScored += HandlePlayerScored;
		Score.OnPlayerSuicide += HandlePlayerSuicide;
	}

	private void OnDestroy()
	{
		// Score's events are static, so without this they would keep calling into a destroyed
		// component.
		Score.OnPlayerScored -= HandlePlayerScored;
		Score.OnPlayerSuicide -= HandlePlayerSuicide;
	}

	private void HandlePlayerSuicide()
	{
		_animator.SetFloat(RandomSad, Random.Range(0, SadCount));
		_animator.SetTrigger("startSad");
	}

	private void HandlePlayerScored()
	{
		_animator.SetFloat(RandomHappy, Random.Range(0, HappyCount));
		_animator.SetTrigger("startHappy");
	}

	public void HandleIdle()
	{
		_animator.SetFloat(RandomIdle, Random.Range(0, IdleCount));
	}

	private void Update()
	{
		if (IsTransitioningToIdle() && !_alreadyTransitioningToIdle)
		{
			StartCoroutine(HandleTransitionToIdle());
		}

		if (IsTransitioningToIdleAlt() && !_alreadyTransitioningToIdleAlt)
		{
			StartCoroutine(HandleTransitionToIdleAlt());
		}

	}

	private bool IsTransitioningToIdle()
	{
		return _animator.IsInTransition(0) && _animator.GetNextAnimatorStateInfo(0).IsName("Idle");
	}

	private IEnumerator HandleTransitionToIdle()
	{
		_alreadyTransitioningToIdle = true;
		_animator.SetFloat(RandomIdle, Random.Range(0, IdleCount));
		// The flag clears only once the transition has ended, so the next entry into Idle rolls a
		// new variant.
		yield return new WaitUntil(() => !IsTransitioningToIdle());
		_alreadyTransitioningToIdle = false;
	}

	private bool IsTransitioningToIdleAlt()
	{
		return _animator.IsInTransition(0) && _animator.GetNextAnimatorStateInfo(0).IsName("IdleAlt");
	}

	private IEnumerator HandleTransitionToIdleAlt()
	{
		_alreadyTransitioningToIdleAlt = true;
		_animator.SetFloat(RandomIdleAlt, Random.Range(0, IdleAltCount));
		yield return new WaitUntil(() => !IsTransitioningToIdleAlt());
		_alreadyTransitioningToIdleAlt = false;
		
	}
}
