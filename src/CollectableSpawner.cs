/*
 * Spawns cooler box pickups while Game.State is MainGame, at points from the stage last reported
 * by StageSelector. Each round lasts MatchLength plus one second. Every 0.25 seconds it reads
 * SpawnRate and places at most one box at a point not yet used in that round. The next round asks
 * the stage for its points again.
 */
using System.Collections;
using System.Collections.Generic;
using Extensions;
using UnityEngine;

public class CollectableSpawner : MonoBehaviour
{
    
    [HideInInspector]
    public List<SpawnTimeValue> SpawnTimeValues = new List<SpawnTimeValue>();
    public float MatchLength = 60f;
    public AnimationCurve SpawnRate;
    private Stage _stage;
    public GameObject CoolerBoxPrefab;

    public struct SpawnTimeValue
    {
        public SpawnTimeValue(float time, float value)
        {
            Time = time;
            Value = value;
        }

        public float Time;
        public float Value;
    }

    private void Awake()
    {
        StageSelector.OnStageSelected += OnOnStageSelected;
    }
    
    private void OnDestroy()
    {
        StageSelector.OnStageSelected -= OnOnStageSelected;
    }
    
    private void OnOnStageSelected(Stage stage)
    {
        _stage = stage;
    }
    
    IEnumerator Start()
    {
        // The stage-selected event must fire before this state is reached, because the loop reads
        // _stage as soon as it starts.
        yield return new WaitUntil(()=>Game.State == GameStates.MainGame);
        float startTime;

        while (Game.State == GameStates.MainGame)
        {
            var spawnPoints = _stage.GetCollectableSpawnPoints();
            int spawnedCollectableCount = 0;
            startTime = Time.timeSinceLevelLoad;
            System.Func<float> currentTimeProgress = () => Time.timeSinceLevelLoad - startTime;

            while (currentTimeProgress() <= MatchLength+1f && Game.State == GameStates.MainGame)
            {
                // Elapsed time goes through Remap with ranges 0..MatchLength and 0..1 before the
                // curve is read. The floored curve value is the total number of boxes wanted so
                // far, so a value of 2.7 means 2.
                var newCollectableCountTarget = Mathf.FloorToInt(SpawnRate.Evaluate(currentTimeProgress().Remap(0,MatchLength,0,1)));

                if (spawnedCollectableCount < newCollectableCountTarget)
                {
                    int randomIndex = Random.Range(0, spawnPoints.Count);
                    // When the target is exactly 1, the first listed point is used instead of a
                    // random one.
                    if (newCollectableCountTarget == 1)
                    {
                        randomIndex = 0;
                    }
                    var possiblePosition = spawnPoints[randomIndex];
                    // Each used point is removed, so boxes never share a position within a round.
                    // The stage must supply at least as many points as the highest floored curve
                    // value.
                    spawnPoints.RemoveAt(randomIndex);
                    var spawnedCollectable = Instantiate(CoolerBoxPrefab);
                    spawnedCollectable.transform.position = possiblePosition;
                    spawnedCollectableCount++;
                }

                yield return new WaitForSeconds(0.25f);
            }
        }
    }
    
    /// <summary>
    /// In the editor, draws cyan spheres at the selected stage's spawn points and restores the
    /// previous gizmo color.
    /// </summary>
    private void OnDrawGizmos()
    {
        var oldColor = Gizmos.color;
        Gizmos.color = Color.cyan;
        if (_stage != null)
        {
            foreach (var position in _stage.GetCollectableSpawnPoints())
            {
                Gizmos.DrawSphere(position, 0.25f);
            }
        }
        Gizmos.color = oldColor;
    }
}
