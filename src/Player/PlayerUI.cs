/*
 * Shows the launcher's ammunition as a row of animated icons and keeps the panel turned toward the
 * camera.
 */
using System.Linq;
using UnityEngine;

namespace Player
{
    public class PlayerUI : MonoBehaviour
    {
        public Animator[] WaterBombIcons;

        private WaterbombLauncherControl _launcher;

        // Use this for initialization
        void Start()
        {
            _launcher = GetComponentInParent<WaterbombLauncherControl>();
            _launcher.OnWaterbombAmmunitionGain += OnOnWaterbombAmmunitionGain;
            _launcher.OnWaterbombAmmunitionLoss += OnOnWaterbombAmmunitionLoss;
        }

        void OnDestroy()
        {
            _launcher.OnWaterbombAmmunitionGain -= OnOnWaterbombAmmunitionGain;
            _launcher.OnWaterbombAmmunitionLoss -= OnOnWaterbombAmmunitionLoss;
        }

        private void OnOnWaterbombAmmunitionGain(int ammo)
        {
            // The launcher raises this event before storing the new value, so Ammunition still
            // holds the old count here. Going from 1 to 3 skips icon 0 and triggers icons 1 and 2.
            WaterBombIcons
                .Skip(_launcher.Ammunition)
                .Take(ammo-_launcher.Ammunition)
                .ToList()
                .ForEach(x => x.SetTrigger("OnWaterbombGain"));
        }

        private void OnOnWaterbombAmmunitionLoss(int ammo) {
            // Likewise on loss, going from 3 to 2 skips two icons and triggers only icon 2.
            WaterBombIcons
                .Skip(ammo)
                .Take(_launcher.Ammunition - ammo)
                .ToList()
                .ForEach(x => x.SetTrigger("OnWaterbombLoss"));
        }

        // Update is called once per frame
        void Update()
        {
            // Matches the camera's rotation instead of pointing at the camera's position, so the
            // panel stays parallel to the view plane.
            transform.LookAt( transform.position + Camera.main.transform.rotation * Vector3.forward,
                Camera.main.transform.rotation * Vector3.up);
        }

    }
}
