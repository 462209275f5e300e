/*
 * On Awake, hides all stage objects, shows one chosen at random and announces its Stage component
 * through OnStageSelected.
 */
using System;
using Interfaces;
using UnityEngine;

public class StageSelector : MonoBehaviour
{
    public GameObject[] Stages;

    public static event Action<Stage> OnStageSelected;

    private void Awake()
    {
        foreach (var stageObject in Stages)
        {
            stageObject.SetActive(false);
        }

        var index = UnityEngine.Random.Range(0, Stages.Length);
        Stages[index].SetActive(true);
        var stage = Stages[index].GetComponent<Stage>();

        // Listeners that subscribe after this Awake miss the event.
        if (stage != null && OnStageSelected != null)
        {
            OnStageSelected(stage);
        }
    }
}
