/*
 * Four share dialog modes; AUTOMATIC is first, so it is the default.
 */
namespace Facebook.Unity {
  public enum ShareDialogMode {
    AUTOMATIC,
    NATIVE,
    WEB,
    FEED
  }
}
