using Player;

/// <summary>
/// None is 0, so sprite arrays index a character at its value minus 1.
/// </summary>
public enum Characters
{
    None,
    Green,
    Orange,
    Red,
    Blue
}

public enum GameStates
{
    None,
    RoundBeginn,
    MainGame,
    RoundEnd,
    GameFinished,
    Paused
}

public enum MenuState
{
	Starting,
	Shelf01,
	Shelf02,
	Shelf03,
	Shelf04,
	Quit,
	CharacterSelect,
	ArenaSelect,
	Options
}
