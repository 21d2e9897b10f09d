/// <summary>
/// Characters of the assassination mode. The values index arrays (DeathController weapons,
/// JailScene and ArmyGroupController jail prefabs), so the order must match them.
/// </summary>
public enum PlayerController
{
    YellowKiller,
    Clown,
    GreenDrinkSteward,
    RedDrinkSteward,
    Woman,
    BlackKiller,
}
