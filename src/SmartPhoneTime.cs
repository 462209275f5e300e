/*
 * Shows the local clock once at Start as zero-padded hours and minutes, e.g. 9:05 becomes 09:05.
 */
using UnityEngine;
using UnityEngine.UI;

public class SmartPhoneTime : MonoBehaviour
{

    public Text timeText;

    private void Start()
    {
        var hour = System.DateTime.Now.Hour;
        var minute = System.DateTime.Now.Minute;

        timeText.text = string.Format("{0:00}:{1:00}", hour, minute);
    }

}
