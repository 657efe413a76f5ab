/*
 * Extends IFacebookCallbackHandler with three mobile completion callbacks, each receiving its
 * outcome as a raw message string.
 */
namespace Facebook.Unity.Mobile {
  using UnityEngine;
  using Facebook.Unity.Canvas;

  internal interface IMobileFacebookCallbackHandler : IFacebookCallbackHandler {
    void OnRefreshCurrentAccessTokenComplete(string message);

    void OnAppInviteComplete(string message);

    void OnFetchDeferredAppLinkComplete(string message);
  }
}
