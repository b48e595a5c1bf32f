// Stand-in for the DOTween and LOCALIZATION packages: the game imports these namespaces and calls nothing in them.
namespace DG.Tweening { internal class Placeholder { } }
namespace DG.Tweening.Core { internal class Placeholder { } }
namespace DG.Tweening.Plugins.Options { internal class Placeholder { } }
namespace LOCALIZATION { internal class Placeholder { } }
