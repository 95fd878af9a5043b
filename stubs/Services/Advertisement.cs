// Stand-in for the engine's ad service (UnityEngine.Advertisements): ads are ready only when ServicesStandIn.adsReady; a shown ad finishes at once.
namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public System.Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static void Initialize(string gameId, bool testMode)
        {
        }

        public static bool IsReady(string zone)
        {
            return ServicesStandIn.adsReady;
        }

        public static void Show(string zone, ShowOptions options)
        {
            ShowResult result = IsReady(zone) ? ShowResult.Finished : ShowResult.Failed;
            if (options != null && options.resultCallback != null) options.resultCallback(result);
        }
    }
}
