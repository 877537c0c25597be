// Stand-in for the Unity engine's UnityEngine.UI: the project names the namespace (two `using` lines) and
// uses nothing of it; a namespace with no type is not seen from another assembly, so it holds one mark.
namespace UnityEngine.UI
{
    internal static class NamespaceMark { }
}
