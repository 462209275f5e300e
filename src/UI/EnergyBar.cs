/*
 * Drives a dash energy bar: each frame the fill image shows the parent Dash's cooldown progress.
 * The full-bar particle effect stops when a cooldown starts and plays again when it finishes.
 */
using System.Linq;
using Player;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
	public class EnergyBar : MonoBehaviour
	{
        #region Private Fields

        private Dash _dash;
        private Image _fillImage;

		#endregion

		public ParticleSystem FullEfftect;

		private void Start () {
            _dash = GetComponentInParent<Dash>();
            // Single throws unless exactly one child Image has a name starting with Bar_Full.
            _fillImage = GetComponentsInChildren<Image>().Single(x => x.name.StartsWith("Bar_Full"));

            _dash.OnCooldownStarted += OnDashCooldownStarted;
            _dash.OnCooldownFinished += OnDashCooldownFinished;
        }

		private void OnDestroy()
		{
            // Comparing with true uses Unity's object bool conversion, so a destroyed or missing
            // Dash is skipped.
            if (_dash == true)
            {
                _dash.OnCooldownStarted -= OnDashCooldownStarted;
                _dash.OnCooldownFinished -= OnDashCooldownFinished;
            }	    
		}

        private void OnDashCooldownStarted()
        {
            if (FullEfftect != null)
            {
                FullEfftect.Stop();
            }
        }

        private void OnDashCooldownFinished()
        {
            if (FullEfftect != null)
            {
                FullEfftect.Play(true);
            }

        }

        private void Update () {
            _fillImage.fillAmount = _dash.CooldownProgress;
		}
	}
}
