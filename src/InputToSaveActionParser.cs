/*
 * Debug keys for the balancing values file. Awake loads it into the public field. Then F5 saves
 * the field, F9 reloads it and F12 deletes the file. Only one key is handled per frame, checked in
 * that order.
 */
using UnityEngine;

public class InputToSaveActionParser : MonoBehaviour {

    private const string DataName = "BalancingValues";

    public BalancingValues BalancingValues;

    public void Awake()
    {
        BalancingValues = JsonSaveSystem.Load<BalancingValues>(DataName);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.F5))
        {
            SavePlayerDataContainer();
        }
        else if (Input.GetKeyDown(KeyCode.F9))
        {
            LoadPlayerDataContainer();
        }
        else if (Input.GetKeyDown(KeyCode.F12))
        {
            // After deletion, the next Load recreates the file from a new default instance.
            JsonSaveSystem.Delete(DataName);
        }
    }

    private void SavePlayerDataContainer()
    {
        JsonSaveSystem.Save(BalancingValues, DataName);
        Debug.Log("Save Successful");
    }

    private void LoadPlayerDataContainer()
    {
        Debug.Log("Load Successful");
        var loadedBalancingValues = JsonSaveSystem.Load<BalancingValues>(DataName);
        BalancingValues = loadedBalancingValues;
        if (loadedBalancingValues.Equals(_balancingValuesBeforeSaving))
        {
            Debug.LogError("corrupted save or no save");
            return;
        }
        
    }

    private BalancingValues _balancingValuesBeforeSaving;
}
