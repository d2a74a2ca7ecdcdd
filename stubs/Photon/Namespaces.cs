// Stand-in for Photon's namespaces that the scripts import but use nothing from (Photon, Photon.MatchMaking). C#
// accepts `using X;` only for a namespace that holds a type, so each holds one unused placeholder.
namespace Photon { internal static class Placeholder { } }

namespace Photon.MatchMaking { internal static class Placeholder { } }
