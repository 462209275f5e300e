/*
 * Runs the round-start overlay as a coroutine. It shows the canvas, waits for the intro animation
 * to report it finished, then waits for any button or key. It then triggers the countdown
 * animation, waits for that to finish, sets the game to MainGame so pausing becomes possible, and
 * deactivates itself.
 */
using System.Collections;
using UnityEngine;
using InControl;

namespace UI
{
	public class RoundBeginn : MonoBehaviour
	{
		#region Private Fields
		private bool _roundBeginningDisplayFinished;
		private bool _roundBeginningCountdownFinished;
		#endregion
		
		#region Unity

		public AudioSource Splash;

		public AudioSource CountDown;

		private IEnumerator Start()
		{
			GetComponent<CanvasGroup>().alpha = 1.0f;
			yield return new WaitUntil(() => _roundBeginningDisplayFinished);
			yield return new WaitUntil(() => (InputManager.ActiveDevice.AnyButton.IsPressed || InputManager.AnyKeyIsPressed));
			GetComponent<Animator>().SetTrigger("startRoundBeginningCountdown");
			yield return new WaitUntil(() => _roundBeginningCountdownFinished);
			Game.State = GameStates.MainGame;
			gameObject.SetActive(false);
		}
		#endregion

		#region Animation Events
		
		/// <summary>
		/// Reached by name from animation events; renaming these breaks the clips' callbacks.
		/// </summary>
		private void OnRoundBeginningDisplayFinished()
		{
			_roundBeginningDisplayFinished = true;
		}
		
		private void OnRoundBeginningCountdownFinished()
		{
			_roundBeginningCountdownFinished = true;
		}

	    private void PlaySplash()
	    {
	        Splash.Play();
	    }

        private void PlayeCountDown()
        {
            CountDown.Play();
        }
		#endregion
	}
}
