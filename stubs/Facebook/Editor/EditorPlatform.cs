// Stand-in for the social SDK's editor namespace, which SDK files import. There is no editor
// here, so the namespace holds just this marker.
namespace Facebook.Unity.Editor {
  internal static class EditorPlatform {
  }
}
