/*
 * Result type that adds an AccessToken to the IResult members.
 */
namespace Facebook.Unity {
  public interface IAccessTokenRefreshResult : IResult {

    AccessToken AccessToken { get; }
  }
}
