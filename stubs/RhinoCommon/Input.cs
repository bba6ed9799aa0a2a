// Stand-in for RhinoCommon's command-line input (Rhino.Input.GetResult, Rhino.Input.Custom
// GetBaseClass, GetOption, OptionToggle, CommandLineOption). Headless: there is no user, so Get
// answers from GetBaseClass.Answers, which the host fills beforehand, and Cancel when it is empty.
using System;
using System.Collections.Generic;

namespace Rhino.Input
{
    public enum GetResult { NoResult = 0, Cancel = 1, Nothing = 2, Option = 3 }
}

namespace Rhino.Input.Custom
{
    public class OptionToggle
    {
        public OptionToggle(bool initialValue, string offValue, string onValue) { CurrentValue = initialValue; }
        public bool CurrentValue { get; set; }
    }

    public class CommandLineOption
    {
        internal CommandLineOption(int index) { Index = index; }
        /// <summary>The index returned when the option was added (from 1).</summary>
        public int Index { get; private set; }
    }

    public abstract class GetBaseClass
    {
        /// <summary>The host's part: answers taken in turn by Get. A GetResult is returned as it is;
        /// an int picks the option added with that index (a toggle flips) and returns Option.</summary>
        public static readonly Queue<object> Answers = new Queue<object>();

        readonly List<Tuple<CommandLineOption, OptionToggle>> m_options = new List<Tuple<CommandLineOption, OptionToggle>>();
        CommandLineOption m_picked;
        bool m_acceptNothing;

        public void SetCommandPrompt(string prompt) { }
        public void AcceptNothing(bool enable) { m_acceptNothing = enable; }
        public void ClearCommandOptions() { m_options.Clear(); }
        public int AddOptionToggle(string englishName, ref OptionToggle toggleValue)
        {
            var o = new CommandLineOption(m_options.Count + 1);
            m_options.Add(Tuple.Create(o, toggleValue));
            return o.Index;
        }
        public CommandLineOption Option() { return m_picked; }

        internal GetResult Answer()
        {
            m_picked = null;
            if (Answers.Count == 0) return GetResult.Cancel;
            object a = Answers.Dequeue();
            if (a is GetResult) return (GetResult)a == GetResult.Nothing && !m_acceptNothing ? GetResult.Cancel : (GetResult)a;
            var picked = a is int ? m_options.Find(t => t.Item1.Index == (int)a) : null;
            if (picked == null) return GetResult.Cancel;
            m_picked = picked.Item1;
            if (picked.Item2 != null) picked.Item2.CurrentValue = !picked.Item2.CurrentValue;
            return GetResult.Option;
        }
    }

    public class GetOption : GetBaseClass
    {
        public GetResult Get() { return Answer(); }
    }
}
