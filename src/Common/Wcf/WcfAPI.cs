namespace GARTARO.C1.Plugins.Common.Wcf
{
    public static class WcfAPI
    {
        /// <summary>
        /// Plugin host processes listen on the loopback address only.
        /// </summary>
        public const string LOCALHOST_IP = "127.0.0.1";

        public static Timeouts Timeouts { get; } = new Timeouts();
    }
}
