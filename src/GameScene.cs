/// <summary>
/// Where the current level is: the palace lobby or the jail scene.
/// </summary>
public enum GameScene
{
    Lobby,
    Jail,
}
