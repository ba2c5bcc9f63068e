namespace Common
{
    public static class Define
    {
        /// <summary>
        /// The other apps in the title's app list; each has an icon under
        /// Resources/Textures/icon/AppList. Placeholders: the real list is not known.
        /// </summary>
        public static readonly string[] APP_NAMES = { "alpha", "beta", "gamma" };

        /// <summary>
        /// The store ids of APP_NAMES, in the same order.
        /// </summary>
        public static readonly string[] APP_GOOGLE_PLAY_STORE_IDS = { "com.example.alpha", "com.example.beta", "com.example.gamma" };

        /// <summary>
        /// The characters, each with its own light colour. Placeholders.
        /// </summary>
        public static readonly string[] CHARACTOR_NAMES =
        {
            "Chara01", "Chara02", "Chara03", "Chara04", "Chara05", "Chara06",
            "Chara07", "Chara08", "Chara09", "Chara10", "Chara11", "Chara12"
        };
    }
}
