/*
 * Base contract the other result interfaces extend: error text, a string-keyed value dictionary,
 * the raw result text and a cancelled flag.
 */
namespace Facebook.Unity {
  using System.Collections.Generic;
  using Facebook.Unity.Mobile;
  using Facebook.Unity.Native;
  using Facebook.Unity.Editor;

  public interface IResult {
    string Error { get; }

    IDictionary<string, object> ResultDictionary { get; }

    string RawResult { get; }

    bool Cancelled { get; }
  }
}
