/// <summary>
/// Scene pieces LevelSceneManager.CreateNextScene adds; the values index its scene prefabs.
/// </summary>
public enum ScenePrefabType
{
    Lobby,
    KingStoryLobby,
}
