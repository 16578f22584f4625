/// <summary>
/// Where the assassination level stands: Lobby at each start, Jail after a capture.
/// </summary>
public enum GameScene { Lobby, Jail }
