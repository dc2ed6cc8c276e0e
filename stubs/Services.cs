// Stand-ins for the outside services, not the services: Unity Ads, the AdMob and Game Center
// plug-ins and the vehicle physics asset's VehicleDamage. Each writes what it is asked to do.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions { public Action<ShowResult> resultCallback; }

    public static class Advertisement
    {
        // How the viewer ends an ad; a test may set another.
        public static ShowResult result = ShowResult.Finished;
        static bool initialized;
        public static void Initialize(string gameId, bool testMode) { initialized = true; Console.WriteLine("Advertisement.Initialize " + gameId); }
        public static bool IsReady(string placementId = null) { return initialized; }
        public static void Show(ShowOptions options) { Show(null, options); }
        public static void Show(string placementId = null, ShowOptions options = null)
        {
            Console.WriteLine("Advertisement.Show " + (placementId ?? "video"));
            if (options != null && options.resultCallback != null) options.resultCallback(result);
        }
    }
}

public class AdmobPlugin
{
    static string interstitial;
    public static void CreateInterstitial(string unitId, bool testing) { interstitial = unitId; Console.WriteLine("AdmobPlugin.CreateInterstitial " + unitId); }
    public static void ShowInterstitial() { Console.WriteLine("AdmobPlugin.ShowInterstitial " + interstitial); }
}

public class KTGameCenter
{
    static KTGameCenter shared = new KTGameCenter();
    public static KTGameCenter SharedCenter() { return shared; }
    public void Authenticate() { Console.WriteLine("KTGameCenter.Authenticate"); }
    public void ShowLeaderboard(string id) { Console.WriteLine("KTGameCenter.ShowLeaderboard " + id); }
    public void SubmitScore(int score, string id) { Console.WriteLine("KTGameCenter.SubmitScore " + score + " " + id); }
}

namespace EVP
{
    public class VehicleDamage : UnityEngine.MonoBehaviour
    {
        public void Repair() { Console.WriteLine("VehicleDamage.Repair " + gameObject.name); }
    }
}
