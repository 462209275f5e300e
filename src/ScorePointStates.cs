/// <summary>
/// Which animation ScorePoint triggers: a point lost or gained, earlier or just now.
/// </summary>
public enum ScorePointStates
{
    None,
    AlreadyLost,
    JustLost,
    AlreadyGained,
    JustGained
}
