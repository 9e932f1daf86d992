// Stand-in for the DOTween and Unity Ads plug-ins: only `using` lines name these namespaces. C# needs a public type
// in a namespace before another assembly can import it, so each holds one empty marker class.
namespace DG.Tweening
{
    public static class DOTween
    {
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
    }
}
