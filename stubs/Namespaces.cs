// Stand-in for the namespaces of the Facebook SDK and of Photon's low-level library
// (ExitGames.Client.Photon): the game only names them in using directives.
namespace Facebook.Unity
{
    internal static class NamespaceMarker { }
}

namespace ExitGames.Client.Photon
{
    internal static class NamespaceMarker { }
}
