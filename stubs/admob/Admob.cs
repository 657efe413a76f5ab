// Stand-in for the mobile ads plug-in's entry point: one instance that loads interstitial ads and
// shows them when ready, counting every ad shown.
namespace admob {
  using System;

  public class Admob {
    private static Admob instance;
    private bool interstitialReady;

    private Admob() {
    }

    public static Admob Instance() {
      if (instance == null) {
        instance = new Admob();
      }
      return instance;
    }

    /// <summary>Drops the instance, so the next Instance() is uninitialised with nothing loaded or shown.</summary>
    public static void Reset() {
      instance = null;
    }

    public string BannerId { get; private set; }
    public string InterstitialId { get; private set; }
    public bool IsTesting { get; private set; }

    /// <summary>Number of interstitial ads shown by this instance.</summary>
    public int InterstitialsShown { get; private set; }

    public void initAdmob(string bannerId, string interstitialId) {
      BannerId = bannerId;
      InterstitialId = interstitialId;
    }

    public void setTesting(bool testing) {
      IsTesting = testing;
    }

    /// <summary>Loads an interstitial; it is ready at once. Needs initAdmob first.</summary>
    public void loadInterstitial() {
      if (string.IsNullOrEmpty(InterstitialId)) {
        throw new InvalidOperationException("initAdmob must be called with an interstitial id before loading.");
      }
      interstitialReady = true;
    }

    public bool isInterstitialReady() {
      return interstitialReady;
    }

    /// <summary>Shows the loaded interstitial, which is used up; does nothing when none is ready.</summary>
    public void showInterstitial() {
      if (!interstitialReady) {
        return;
      }
      interstitialReady = false;
      InterstitialsShown++;
      Console.WriteLine("Interstitial ad shown" + (IsTesting ? " (test ad)" : ""));
    }
  }
}
