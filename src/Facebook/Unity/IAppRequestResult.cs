/*
 * Result adding a RequestID string and a sequence of strings named To.
 */
namespace Facebook.Unity {
  using System.Collections.Generic;

  public interface IAppRequestResult : IResult {
    string RequestID { get; }
    IEnumerable<string> To { get; }
  }
}
