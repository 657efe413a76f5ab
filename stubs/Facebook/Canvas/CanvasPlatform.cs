// Stand-in for the social SDK's web-canvas namespace, which SDK files import. The game runs on
// mobile only, so the namespace holds just this marker.
namespace Facebook.Unity.Canvas {
  internal static class CanvasPlatform {
  }
}
