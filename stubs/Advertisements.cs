// Stand-in for Unity Ads (UnityEngine.Advertisements): one empty type so that the namespace the project
// names exists; no call is made into it.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
    }
}
