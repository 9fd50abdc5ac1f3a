/*
 * Identifies each screen of the app; NotSet, as the first member, is the default value.
 */
namespace FourPics
{
    public enum ScreenName
    {
        NotSet,
        MainMenu,
        Albums,
        LevelInfo,
        Game,
        Hints,
        LevelCompleted,
        RateGame,
        Shop,
        RemoveAds,
        YourReward,
        Settings,
        SelectLanguage,
        DailyBonus
    }
}
