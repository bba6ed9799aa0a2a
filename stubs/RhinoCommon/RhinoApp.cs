// Stand-in for RhinoCommon's Rhino.RhinoApp: the command line is the console, and the host
// runs headless, so no dialog is ever shown. RunScript interprets nothing: it raises the
// command's Command.BeginCommand and Command.EndCommand events (how the host runs a command).
using System;
using Rhino.Commands;

namespace Rhino
{
    public static class RhinoApp
    {
        static int s_inCommand;

        /// <summary>The stand-in host has no user interface.</summary>
        public static bool IsRunningHeadless { get; set; } = true;

        public static void WriteLine(string message) { Console.WriteLine(message); }
        public static void Write(string message) { Console.Write(message); }

        public static ToolbarFileCollection ToolbarFiles { get; } = new ToolbarFileCollection();
        /// <summary>Raised when the user presses Escape: never, headless, unless the host presses it.</summary>
        public static event EventHandler EscapeKeyPressed;
        public static void PressEscape() { EscapeKeyPressed?.Invoke(null, EventArgs.Empty); }

        /// <summary>The number of commands running (1 while a script's command runs).</summary>
        public static int InCommand() { return s_inCommand; }

        /// <summary>Raises BeginCommand and EndCommand for the script's first word, with leading
        /// '_', '-' and '!' stripped, as the command's English name.</summary>
        public static bool RunScript(string script, bool echo)
        {
            string[] words = (script ?? "").Trim().Split(new[] { ' ', '\t', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return false;
            if (echo) WriteLine(script);
            var args = new CommandEventArgs(words[0].TrimStart('_', '-', '!'));
            s_inCommand++;
            try { Command.Raise(true, args); }
            finally { s_inCommand--; }
            Command.Raise(false, args);
            return true;
        }
    }
}

namespace Rhino
{
    /// <summary>Toolbar files: nothing is shown; a file that exists opens.</summary>
    public class ToolbarFileCollection
    {
        public ToolbarFile Open(string path) { return System.IO.File.Exists(path) ? new ToolbarFile(path) : null; }
    }
    public class ToolbarFile
    {
        internal ToolbarFile(string path) { Path = path; }
        public string Path { get; private set; }
    }
}

namespace Rhino.Commands
{
    public enum Result { Success = 0, Cancel = 1, Nothing = 2, Failure = 3 }

    public class CommandEventArgs : EventArgs
    {
        internal CommandEventArgs(string englishName) { CommandEnglishName = englishName; }
        public string CommandEnglishName { get; private set; }
    }

    public abstract class Command
    {
        public static event EventHandler<CommandEventArgs> BeginCommand;
        public static event EventHandler<CommandEventArgs> EndCommand;
        internal static void Raise(bool begin, CommandEventArgs e)
        {
            var h = begin ? BeginCommand : EndCommand;
            if (h != null) h(null, e);
        }
    }
}
