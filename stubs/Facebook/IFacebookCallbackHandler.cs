// Stand-in for the social SDK's base interface for raw native callbacks; the mobile handler
// interface extends it. Nothing here calls into native code, so it adds no members.
namespace Facebook.Unity {
  internal interface IFacebookCallbackHandler {
  }
}
