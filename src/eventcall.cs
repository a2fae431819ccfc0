/// <summary>
/// The ad placements that the menu's scripts name.
/// </summary>
public enum eventcall
{
    MAIN_MENU_MORE_GAMES,
    SETTING,
    EXIT,
    levelfail
}
