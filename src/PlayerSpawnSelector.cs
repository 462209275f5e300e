/*
 * When a stage is selected, places each active player on a different random spawn point of that
 * stage and assigns its character. Players beyond Game.PlayerCount are removed.
 */
using System.Collections.Generic;
using System.Linq;
using Player;
using UnityEngine;

public class PlayerSpawnSelector : MonoBehaviour
{
    private List<Vector3> _spawnpoints;
    
    public PlayerActor[] Players;
    
    private void Awake()
    {
        StageSelector.OnStageSelected += OnStageSelected;   
    }

    void OnDestroy()
    {
        StageSelector.OnStageSelected -= OnStageSelected;
    }

    private void OnStageSelected(Stage stage)
    {
        _spawnpoints = stage.GetPlayerSpawnPoints();
        AssignCharacter();
    }

    private void AssignCharacter() {

        foreach (var player in Players.Take(Game.PlayerCount)) {
            // Each chosen point is removed from the list, so the stage must offer at least as many
            // spawn points as there are active players.
            var randomlyPickedSpawn = Random.Range(0, _spawnpoints.Count);

            player.transform.position = _spawnpoints[randomlyPickedSpawn];
            _spawnpoints.RemoveAt(randomlyPickedSpawn);

            var character = Game.PlayerToCharacter[player.PlayerId]; 
            player.SetCharacter(character);
        }

        foreach (var player in Players.Skip(Game.PlayerCount)) {
            player.SetCharacter(Characters.None);
        }
    }
}
