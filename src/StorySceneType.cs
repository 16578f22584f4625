/// <summary>
/// Ending kinds; the value indexes LevelSceneManager's ending titles, so order matters.
/// </summary>
public enum StorySceneType { WC, Love, GreenDrink, RedDrink }
