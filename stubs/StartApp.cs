// Stand-in for the StartApp ad SDK, which can't be had here: no advert is fetched or shown; each call
// prints one line saying what it was asked to do.
namespace StartApp
{
    public static class StartAppWrapper
    {
        public enum BannerType { AUTOMATIC }

        public enum BannerPosition { BOTTOM }

        public static void init()
        {
            System.Console.WriteLine("ad init");
        }

        public static void loadAd()
        {
            System.Console.WriteLine("ad load");
        }

        public static void showAd()
        {
            System.Console.WriteLine("ad show");
        }

        public static void addBanner(BannerType type, BannerPosition position)
        {
            System.Console.WriteLine("banner add " + position);
        }

        public static void removeBanner(BannerPosition position)
        {
            System.Console.WriteLine("banner remove " + position);
        }
    }
}
