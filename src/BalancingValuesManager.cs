/// <summary>
/// Reads the balancing values from the JSON file named BalancingValues on first access and caches
/// them. The setter replaces the cache and prevents that load. A default result from a failed load
/// is cached too and is never retried.
/// </summary>
public static class BalancingValuesManager
{

    private const string BalancingValuesFilename = "BalancingValues";
    private static BalancingValues _balancingValues;
    private static bool _alreadyLoaded;

    public static BalancingValues BalancingValues
    {
        get
        {
            if (!_alreadyLoaded)
            {
                _balancingValues = JsonSaveSystem.Load<BalancingValues>(BalancingValuesFilename);
                _alreadyLoaded = true;
            }
            return _balancingValues;
        }
        set
        {
            _balancingValues = value;
            _alreadyLoaded = true;
        }
    }
}
