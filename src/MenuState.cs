/// <summary>
/// Lists the menu screens and overlays the interface can show.
/// </summary>
public enum MenuState {Title, Difficulty, LevelSelect, Pause, HUD, EndLevel, Question, Celebration, Instructions, AutoSaveHint}
