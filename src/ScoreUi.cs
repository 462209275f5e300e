/*
 * Builds on Awake a rich-text GUIStyle with 15-point text centred in its area and 5-pixel margins
 * and borders on every side.
 */
using UnityEngine;

public class ScoreUi : MonoBehaviour
{
    private GUIStyle _style;

    public void Awake()
    {
        _style = new GUIStyle()
        {
            richText = true,
            fontSize = 15,
            fontStyle = FontStyle.Normal,
            alignment = TextAnchor.MiddleCenter,
            margin = new RectOffset(5, 5, 5, 5),
            border = new RectOffset(5, 5, 5, 5)
        };
    }
}
