// Stand-in for namespaces the scripts import but use nothing from (UnityEngine.UI, UnityEngine.Assertions, Zero,
// ParticleWorks). C# accepts `using X;` only for a namespace that holds a type, so each holds one unused placeholder.
namespace UnityEngine.UI { internal static class Placeholder { } }

namespace UnityEngine.Assertions { internal static class Placeholder { } }

namespace Zero { internal static class Placeholder { } }

namespace ParticleWorks { internal static class Placeholder { } }
