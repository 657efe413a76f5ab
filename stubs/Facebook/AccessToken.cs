// Stand-in for the social SDK's access token: the token text, its granted permissions and the
// token of the signed-in user.
namespace Facebook.Unity {
  using System.Collections.Generic;

  public class AccessToken {
    internal AccessToken(string tokenString, IEnumerable<string> permissions) {
      TokenString = tokenString;
      Permissions = permissions;
    }

    /// <summary>The signed-in user's token, or null when signed out.</summary>
    public static AccessToken CurrentAccessToken { get; internal set; }

    public string TokenString { get; private set; }

    public IEnumerable<string> Permissions { get; private set; }
  }
}
