/// <summary>
/// Story scenes LevelSceneManager.StartStoryScene shows; the values index its story objects.
/// </summary>
public enum StorySceneType
{
    King,
    Love,
    WC,
}
