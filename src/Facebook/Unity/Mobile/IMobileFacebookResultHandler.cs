/*
 * Same three mobile completions as IMobileFacebookCallbackHandler, but each takes a
 * ResultContainer instead of a raw string, extending IFacebookResultHandler.
 */
namespace Facebook.Unity.Mobile {
  using UnityEngine;

  internal interface IMobileFacebookResultHandler : IFacebookResultHandler {
    void OnRefreshCurrentAccessTokenComplete(ResultContainer resultContainer);

    void OnAppInviteComplete(ResultContainer resultContainer);

    void OnFetchDeferredAppLinkComplete(ResultContainer resultContainer);
  }
}
