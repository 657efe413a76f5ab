/*
 * Callback taking a single boolean, isUnityShown, and returning nothing.
 */
namespace Facebook.Unity {
  public delegate void HideUnityDelegate(bool isUnityShown);
}
