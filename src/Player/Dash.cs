/*
 * Lets a grounded player dash with Button1, the left bumper or the left trigger. Update derives
 * the pre-dash movement direction, runs the dash state machine, turns gravity off while dashing
 * and then records the position. The direction stays frozen during a dash, and the actor moves
 * along its facing at DashSpeed until it covers DashDistance, is knocked back, stunned or killed,
 * the game leaves MainGame and Paused, or a cooldown starts. Hitting another player spawns a
 * knockback area and starts the cooldown, or stuns this player if both were dashing.
 */
using System.Collections;
using UnityEngine;

using Extensions;

using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;

namespace Player {
	public class Dash : MonoBehaviour {
		private PlayerActor _playerActor;
		private PlayerInput _playerInput;
		private Rigidbody _rigidbody;
		private PlayerRotationControl _playerRotationControl;
		private PlayerStun _playerStun;

		private float _cooldownTime = 2.0f;

		private Vector3 _startPosition;
		private Vector3 _lastPosition;
		private Vector3 _direction;

		public event System.Action DashHit;
		public event System.Action OnCooldownStarted;
		public event System.Action OnCooldownFinished;

		public GameObject DashKnockbackAoePrefab;
		public GameObject DashOpposedKnockbackAoePrefab;


		public float CooldownProgress {
			get;
			private set;
		}

		private bool _cooldownIsActive;

		public void Awake() {
			_playerActor = GetComponent<PlayerActor>();
			_playerInput = GetComponent<PlayerInput>();
			_rigidbody = GetComponent<Rigidbody>();
			_playerRotationControl = GetComponent<PlayerRotationControl>();
			_playerStun = GetComponent<PlayerStun>();
			_lastPosition = transform.position;
			_cooldownTime = BalancingValuesManager.BalancingValues.DashCooldownTime;
			CooldownProgress = 1f;
		}

		/// <summary>
		/// UpdateLastPosition must run last, so that next frame's direction is the movement over
		/// exactly one frame.
		/// </summary>
		public void Update() {
			UpdateDirectionIfNotDashing();
			UpdateDashing();
			UpdateAffectedByGravity();
			UpdateLastPosition();
		}

		/// <summary>
		/// Calculates the normalized direction of the latest movement along the x-z axis if the character is not dashing. Otherwise the direction does not get updated.
		/// </summary>
		private void UpdateDirectionIfNotDashing() {
			if (_playerActor.State != PlayerStates.Dashing) {
				_direction = transform.position - _lastPosition;
			}
		}

		private void UpdateDashing() {
			// A dash starts in one frame and first moves on the next; every other non-dashing
			// frame also removes Dashing, keeping it cleared.
			if (!IsDashing() && AreBeginnConditionsSatisfied()) {
				BeginnDashing();
                
			} else if (!IsDashing()) {
				EndDashing();

			} else if (IsDashing() && AreEndConditionsSatisfied()) {
				EndDashing();
				StartCooldown();

			} else {
				UpdateDashDirection();
				MoveAlongDashDirection();
			}
		}

		private bool AreBeginnConditionsSatisfied() {
			// The same Button1 press is also read by JumpMovementControl.
			return _playerActor.State != PlayerStates.Knockbacked && _playerActor.State == PlayerStates.Grounded && _playerActor.State != PlayerStates.Stunned
				&& Game.State == GameStates.MainGame && !_cooldownIsActive && (_playerInput.CurrentInput.Button1WasPressed || _playerInput.CurrentInput.LeftBumperWasPressed || _playerInput.CurrentInput.LeftTriggerWasPressed);
		}

		private void BeginnDashing() {
			_playerActor.State += PlayerStates.Dashing;
			_startPosition = transform.position;
            VoiceClips.Instance.PlayRandomDash(Game.PlayerToCharacter[_playerActor.PlayerId]);
        }

		private bool IsDashing() {
			return _playerActor.State == PlayerStates.Dashing;
		}

		private void EndDashing() {
			_playerActor.State -= PlayerStates.Dashing;
		}

		private bool AreEndConditionsSatisfied() {
        return Vector2.Distance(_startPosition.xz(), transform.position.xz()) >= BalancingValuesManager.BalancingValues.DashDistance
            || _playerActor.State == PlayerStates.Knockbacked || _playerActor.State == PlayerStates.Dead || _playerActor.State == PlayerStates.Stunned
            || (Game.State != GameStates.MainGame && Game.State != GameStates.Paused)
            || _cooldownIsActive;
		}

		private void StartCooldown() {
			// The guard allows one cooldown at a time. A hit starts the cooldown in
			// OnCollisionEnter; when the next Update ends the dash because the cooldown is active,
			// this second call is skipped.
			if (!_cooldownIsActive) {
				StartCoroutine(DashCooldown());
			}
		}
		
		private IEnumerator DashCooldown() {
			_cooldownIsActive = true;
			CooldownProgress = 0f;
			if (OnCooldownStarted != null) {
				OnCooldownStarted();
			}
			var startTime = Time.timeSinceLevelLoad;
			// A 2 s cooldown started at 10 s since level load loops until 12 s, then sets progress
			// to exactly 1.
			var endTime = Time.timeSinceLevelLoad + _cooldownTime;
			while (Time.timeSinceLevelLoad <= endTime) {
				CooldownProgress = Time.timeSinceLevelLoad.Remap(startTime, endTime, 0.0f, 1.0f);
				yield return new WaitForEndOfFrame();
			}
			CooldownProgress = 1.0f;
			if (OnCooldownFinished != null) {
				OnCooldownFinished();
			}
			_cooldownIsActive = false;
		}

		private void UpdateDashDirection() {
			// Standing still before the dash leaves a zero direction, so the current facing is
			// kept.
			var rotationDirection = Mathf.Approximately(_direction.magnitude, 0f) ? transform.forward : _direction.normalized;
			_playerRotationControl.RotateTowardsDirection(rotationDirection.xz());
		}

		private void MoveAlongDashDirection() {
			var movementVector = transform.forward * BalancingValuesManager.BalancingValues.DashSpeed * Time.deltaTime;
			_rigidbody.MovePosition(_rigidbody.position + movementVector);
		}

	    private void UpdateAffectedByGravity() {
	        _rigidbody.useGravity = _playerActor.State != PlayerStates.Dashing;
	    }

    private void UpdateLastPosition() {
			_lastPosition = transform.position;
		}

		private void OnCollisionEnter(Collision collision) {
			if (_playerActor.State != PlayerStates.Dashing || !collision.gameObject.CompareTag ("Player")) {
				return;
			}
			var otherPlayerActor = collision.gameObject.GetComponent<PlayerActor> ();
        // When both players are dashing, this side spawns the opposed area and stuns itself for
        // that area's lifetime without starting a cooldown.
        if (otherPlayerActor != null && otherPlayerActor.State == PlayerStates.Dashing) {
				// dash is opposed
				CreateKnockback(collision, DashOpposedKnockbackAoePrefab);
				_playerStun.Stun(BalancingValuesManager.BalancingValues.DashOpposedKnockbackAoeLifetime);
			} else {
            Debug.Log("normal with  " + otherPlayerActor.PlayerId);
				CreateKnockback(collision, DashKnockbackAoePrefab);
				StartCooldown();
			}
			if (DashHit != null) {
				DashHit();
			}
		}

		private void CreateKnockback(Collision collision, GameObject aoePrefab) {
        GameObject dashKnockbackAoeObject = Instantiate(aoePrefab, transform.position, Quaternion.identity);
        DashKnockbackAoe dashKnockbackAoe = dashKnockbackAoeObject.GetComponent<DashKnockbackAoe>();
        // The layer index converts to a LayerMask whose value is that index; KnockbackReceiver
        // shifts 1 by it to get the attacker's mask.
        dashKnockbackAoe.OriginalPlayerLayerMask = gameObject.layer;
        dashKnockbackAoe.OriginalCollision = collision;
    }
}
}
