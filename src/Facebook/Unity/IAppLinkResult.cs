/*
 * Result type adding three link strings and a string-keyed dictionary of extra values to IResult.
 */
namespace Facebook.Unity {
  using System.Collections.Generic;

  public interface IAppLinkResult : IResult {
    string Url { get; }
    string TargetUrl { get; }
    string Ref { get; }
    IDictionary<string, object> Extras { get; }
  }
}
