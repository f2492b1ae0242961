namespace Lorsavio
{
    /// <summary>
    /// possible states the game can be in
    /// </summary>
    public enum GameState
    {
        /// <summary>
        /// Order sets the underlying values, so adding a state in the middle renumbers those after
        /// it.
        /// </summary>
        MainMenu,
        DungeonMakerMenu,
        CreateLevel,
        PlayLevel,
        GameOver,
        Win,
    }
}
