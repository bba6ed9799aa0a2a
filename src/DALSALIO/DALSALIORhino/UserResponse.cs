using Rhino;
using Rhino.Commands;

namespace ZenviNia.GGRhino
{
    /// <summary>
    /// Whether the user pressed Escape in Rhino since the flag was last reset.
    /// </summary>
    internal class UserResponse
    {
        internal bool mEscaped;

        internal UserResponse()
        {
            RhinoApp.EscapeKeyPressed += (s, e) => mEscaped = true;
        }

        internal void resetEscape()
        {
            mEscaped = false;
        }

        /// <summary>
        /// Cancel after an Escape (said on the command line when report is set), else Success.
        /// </summary>
        internal Result getResult(bool report)
        {
            if (!mEscaped)
                return Result.Success;
            if (report)
                ggBasic.printMessage("Escape pressed: the drawing of the model may be incomplete");
            return Result.Cancel;
        }
    }
}
