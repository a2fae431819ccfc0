/// <summary>
/// Names the store's weapon categories, each given one showcase in MenuScene.
/// </summary>
public enum WeaponType2D
{
    SideArms,
    Assault,
    Sniper
}
