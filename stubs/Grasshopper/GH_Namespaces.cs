// Stand-in for Grasshopper's canvas, attribute, special-object, type-hint, transform and undo
// namespaces: the source imports them but uses nothing in them, so each holds one empty type.
namespace Grasshopper.GUI { public sealed class GH_Skin { } }
namespace Grasshopper.GUI.Canvas { public sealed class GH_Canvas { } }
namespace Grasshopper.Kernel.Attributes { public abstract class GH_Attributes { } }
namespace Grasshopper.Kernel.Special { public sealed class GH_Panel { } }
namespace Grasshopper.Kernel.Parameters.Hints { public interface IGH_TypeHint { } }
namespace Grasshopper.Kernel.Types.Transforms { public interface ITransform { } }
namespace Grasshopper.Kernel.Undo.Actions { public abstract class GH_UndoAction { } }
