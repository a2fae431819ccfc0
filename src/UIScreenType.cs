/// <summary>
/// Names the menu screens; MenuScene names each screen's object after its value.
/// </summary>
public enum UIScreenType
{
    MainMenu,
    LevelSelection,
    Setting,
    Store,
    Loading
}
