/// <summary>
/// The page the player is on, kept in StaticVariables.mGamePage.
/// </summary>
public enum eGamePage
{
    SPLASH_AD_Page,
    Title,
    ThemeSelection,
    LevelSelection,
    GamePlay,
    Store,
    Settings,
    GunSelection,
    Game_LevelSelect,
    Game_GunSelect
}
