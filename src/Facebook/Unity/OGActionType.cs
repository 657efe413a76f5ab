/*
 * Three action kinds, SEND, ASKFOR and TURN, numbered zero to two.
 */
namespace Facebook.Unity {
  public enum OGActionType {
    SEND,
    ASKFOR,
    TURN
  }
}
