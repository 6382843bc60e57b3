// Stand-in for UnityEngine namespaces that src imports without calling anything from them (Playables, Animations, Assertions, iOS, SocialPlatforms(.Impl)): each exists, empty.
namespace UnityEngine.Playables
{
    static class NamespaceMarker { }
}

namespace UnityEngine.Animations
{
    static class NamespaceMarker { }
}

namespace UnityEngine.Assertions
{
    static class NamespaceMarker { }
}

namespace UnityEngine.iOS
{
    static class NamespaceMarker { }
}

namespace UnityEngine.SocialPlatforms
{
    static class NamespaceMarker { }
}

namespace UnityEngine.SocialPlatforms.Impl
{
    static class NamespaceMarker { }
}
