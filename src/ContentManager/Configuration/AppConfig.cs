namespace ContentManager.Configuration
{
    public static class AppConfig
    {
        /// <summary>
        /// The program's name, used as the caption of its messages and in printouts.
        /// </summary>
        public static string Title { get; set; }
    }
}
