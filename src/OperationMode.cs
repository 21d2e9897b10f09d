/// <summary>
/// Whether the player is the assassin (Attack, the start of a level) or the king (Defense, once a
/// KingController takes over).
/// </summary>
public enum OperationMode
{
    Attack,
    Defense,
}
