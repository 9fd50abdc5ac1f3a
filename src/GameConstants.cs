namespace FourPics
{
    public static class GameConstants
    {
        // The game's store page, the same one that RateManager opens.
        public const string ShareUrl = "http://play.google.com/store/apps/details?id=com.braleto.stereotypo2";
    }
}
