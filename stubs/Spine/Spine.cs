// Stand-in for the Spine Unity runtime (Spine.Unity): src/ names it only in using lines, so it holds
// the namespace and nothing more.
namespace Spine.Unity
{
    internal static class Placeholder { }
}
