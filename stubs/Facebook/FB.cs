// Stand-in for the social SDK's static entry point: init, app activation,
// sign-in with read permissions and mobile app invites, all kept in memory.
namespace Facebook.Unity {
  using System;
  using System.Collections.Generic;
  using System.Security.Cryptography;

  public static class FB {
    private static readonly List<Mobile.Invite> invites = new List<Mobile.Invite>();

    public static bool IsInitialized { get; private set; }

    public static bool IsLoggedIn {
      get { return AccessToken.CurrentAccessToken != null; }
    }

    /// <summary>Number of ActivateApp calls since start or the last Reset.</summary>
    public static int ActivationCount { get; private set; }

    /// <summary>When true, the next login is answered as cancelled; the flag is then cleared.</summary>
    public static bool CancelLogin { get; set; }

    /// <summary>
    /// Initialises and calls back at once. On mobile the SDK never hides the game, so
    /// onHideUnity is accepted for the signature but never raised.
    /// </summary>
    public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null) {
      IsInitialized = true;
      if (onInitComplete != null) {
        onInitComplete();
      }
    }

    public static void ActivateApp() {
      ActivationCount++;
    }

    /// <summary>
    /// Signs in with a new random token holding the asked permissions and calls back with the
    /// result. A cancelled login leaves the current sign-in state unchanged.
    /// </summary>
    public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback) {
      if (!IsInitialized) {
        throw new InvalidOperationException("FB.Init must be called before logging in.");
      }
      LoginResult result;
      if (CancelLogin) {
        CancelLogin = false;
        result = new LoginResult(null, true);
      } else {
        var token = new AccessToken(Convert.ToHexString(RandomNumberGenerator.GetBytes(32)),
          new List<string>(permissions ?? new string[0]));
        AccessToken.CurrentAccessToken = token;
        result = new LoginResult(token, false);
      }
      if (callback != null) {
        callback(result);
      }
    }

    /// <summary>Back to the uninitialised, signed-out state, with no activations or invites.</summary>
    public static void Reset() {
      IsInitialized = false;
      AccessToken.CurrentAccessToken = null;
      ActivationCount = 0;
      CancelLogin = false;
      invites.Clear();
    }

    public static class Mobile {
      /// <summary>Every invite sent since start or the last Reset, oldest first.</summary>
      public static IReadOnlyList<Invite> Invites {
        get { return invites; }
      }

      public static void AppInvite(Uri appLinkUrl, Uri previewImageUrl = null) {
        if (appLinkUrl == null) {
          throw new ArgumentNullException(nameof(appLinkUrl));
        }
        invites.Add(new Invite(appLinkUrl, previewImageUrl));
        Console.WriteLine("App invite sent: " + appLinkUrl + (previewImageUrl != null ? " (preview " + previewImageUrl + ")" : ""));
      }

      /// <summary>One sent app invite.</summary>
      public sealed class Invite {
        public Invite(Uri appLinkUrl, Uri previewImageUrl) {
          AppLinkUrl = appLinkUrl;
          PreviewImageUrl = previewImageUrl;
        }

        public Uri AppLinkUrl { get; private set; }
        public Uri PreviewImageUrl { get; private set; }
      }
    }
  }
}
