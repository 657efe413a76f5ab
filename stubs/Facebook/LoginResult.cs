// Stand-in for the social SDK's login result: the granted token, or a cancelled answer.
namespace Facebook.Unity {
  using System.Collections.Generic;

  internal sealed class LoginResult : ILoginResult {
    private readonly ResultContainer container;

    internal LoginResult(AccessToken accessToken, bool cancelled) {
      AccessToken = accessToken;
      var dictionary = new Dictionary<string, object>();
      if (cancelled) {
        dictionary["cancelled"] = true;
      } else {
        dictionary["access_token"] = accessToken.TokenString;
        dictionary["permissions"] = string.Join(",", accessToken.Permissions);
      }
      container = new ResultContainer(dictionary);
      Cancelled = cancelled;
    }

    public AccessToken AccessToken { get; private set; }

    /// <summary>Always null: a login here either succeeds or is cancelled.</summary>
    public string Error {
      get { return null; }
    }

    public IDictionary<string, object> ResultDictionary {
      get { return container.ResultDictionary; }
    }

    public string RawResult {
      get { return container.RawResult; }
    }

    public bool Cancelled { get; private set; }
  }
}
