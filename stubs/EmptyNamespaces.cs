// Stand-ins for the Facebook SDK and Unity Ads (not served by any registry): only their namespaces,
// which PlayersManager names in a using directive and never calls.
namespace Facebook.Unity
{
}

namespace UnityEngine.Advertisements
{
}
