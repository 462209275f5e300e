/*
 * Shows the current round number in this object's Text, set once at Awake.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class Headline : MonoBehaviour
	{
        private void Awake()
        {
            GetComponent<Text>().text = Game.Round.ToString();
        }
	}
}
