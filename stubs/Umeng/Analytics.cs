// Stand-in for the Umeng analytics plug-in's Analytics: records nothing, keeps the key and channel it was started with.
namespace Umeng
{
    public class Analytics
    {
        public static string AppKey { get; private set; }
        public static string ChannelId { get; private set; }

        public static void SetLogEnabled(bool value) { }

        public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
        {
            AppKey = appKey;
            ChannelId = channelId;
        }

        public static void onResume(string appKey, string channelId) { }
        public static void onPause() { }
        public static void onKillProcess() { }
        public static void Event(string eventId) { }
    }
}
