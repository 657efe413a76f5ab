// Stand-in for the social SDK's native (desktop) namespace, which SDK files import. The game runs
// on mobile only, so the namespace holds just this marker.
namespace Facebook.Unity.Native {
  internal static class NativePlatform {
  }
}
