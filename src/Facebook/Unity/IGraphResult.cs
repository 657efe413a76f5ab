/*
 * Result adding a list of objects and a Unity Texture2D to IResult.
 */
namespace Facebook.Unity {
  using System.Collections.Generic;

  public interface IGraphResult : IResult {
    IList<object> ResultList { get; }

    UnityEngine.Texture2D Texture { get; }
  }
}
