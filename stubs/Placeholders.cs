// Placeholders for TextMeshPro and DOTween, of which the project only names namespaces in `using`:
// another assembly's namespace is seen only through a type in it.
namespace TMPro
{
    internal class Placeholder;
}

namespace DG.Tweening.Core
{
    internal class Placeholder;
}

namespace DG.Tweening.Core.Enums
{
    internal class Placeholder;
}

namespace DG.Tweening.Plugins.Options
{
    internal class Placeholder;
}
