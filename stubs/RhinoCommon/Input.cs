// Stand-in for RhinoCommon's command-line input (Rhino.Input.GetResult, Rhino.Input.Custom
// GetBaseClass, GetOption, GetObject, GetString, the options). Headless: there is no user, so Get
// answers from GetBaseClass.Answers, which the host fills beforehand, and Cancel when it is empty.
using System;
using System.Collections.Generic;

namespace Rhino.Input
{
    public enum GetResult { NoResult = 0, Cancel = 1, Nothing = 2, Option = 3, Object = 7, String = 8 }
}

namespace Rhino.Input.Custom
{
    public class OptionToggle
    {
        public OptionToggle(bool initialValue, string offValue, string onValue) { CurrentValue = initialValue; }
        public bool CurrentValue { get; set; }
    }

    public class OptionInteger
    {
        readonly int m_lower, m_upper;
        public OptionInteger(int initialValue, int lowerLimit, int upperLimit) { CurrentValue = initialValue; m_lower = lowerLimit; m_upper = upperLimit; }
        public int CurrentValue { get; set; }
        internal void Set(int v) { CurrentValue = Math.Max(m_lower, Math.Min(m_upper, v)); }
    }

    public class CommandLineOption
    {
        internal CommandLineOption(int index) { Index = index; }
        /// <summary>The index returned when the option was added (from 1).</summary>
        public int Index { get; private set; }
        /// <summary>For a list option, the index of the value picked.</summary>
        public int CurrentListOptionIndex { get; internal set; }
    }

    public abstract class GetBaseClass
    {
        /// <summary>The host's part: answers taken in turn by Get. A GetResult is returned as it is;
        /// an int picks the option added with that index (a toggle flips) and returns Option; a
        /// Tuple&lt;int, int&gt; picks an option and gives its value (integer option) or list index;
        /// a string answers GetString; Guids answer GetObject.</summary>
        public static readonly Queue<object> Answers = new Queue<object>();

        readonly List<Tuple<CommandLineOption, object>> m_options = new List<Tuple<CommandLineOption, object>>();
        CommandLineOption m_picked;
        bool m_acceptNothing;
        GetResult m_result = GetResult.NoResult;

        public void SetCommandPrompt(string prompt) { }
        public void AcceptNothing(bool enable) { m_acceptNothing = enable; }
        public void ClearCommandOptions() { m_options.Clear(); }
        int Add(object value, int listIndex = 0)
        {
            var o = new CommandLineOption(m_options.Count + 1) { CurrentListOptionIndex = listIndex };
            m_options.Add(Tuple.Create(o, value));
            return o.Index;
        }
        public int AddOptionToggle(string englishName, ref OptionToggle toggleValue) { return Add(toggleValue); }
        public int AddOptionInteger(string englishName, ref OptionInteger intValue) { return Add(intValue); }
        public int AddOptionList(string englishOptionName, IEnumerable<string> listValues, int listCurrentIndex) { return Add(listValues, listCurrentIndex); }
        public CommandLineOption Option() { return m_picked; }
        /// <summary>Cancel when the last Get was cancelled, else Success.</summary>
        public Rhino.Commands.Result CommandResult() { return m_result == GetResult.Cancel ? Rhino.Commands.Result.Cancel : Rhino.Commands.Result.Success; }

        internal GetResult Answer() { m_result = Take(); return m_result; }
        GetResult Take()
        {
            m_picked = null;
            if (Answers.Count == 0) return GetResult.Cancel;
            object a = Answers.Dequeue();
            if (a is GetResult) return (GetResult)a == GetResult.Nothing && !m_acceptNothing ? GetResult.Cancel : (GetResult)a;
            var pair = a as Tuple<int, int>;
            int index = pair != null ? pair.Item1 : a is int ? (int)a : -1;
            var picked = m_options.Find(t => t.Item1.Index == index);
            if (picked == null) return Other(a);
            m_picked = picked.Item1;
            if (picked.Item2 is OptionToggle toggle) toggle.CurrentValue = !toggle.CurrentValue;
            if (pair != null && picked.Item2 is OptionInteger integer) integer.Set(pair.Item2);
            if (pair != null && picked.Item2 is IEnumerable<string>) m_picked.CurrentListOptionIndex = pair.Item2;
            return GetResult.Option;
        }
        internal virtual GetResult Other(object answer) { return GetResult.Cancel; }
    }

    public class GetOption : GetBaseClass
    {
        public GetResult Get() { return Answer(); }
    }

    /// <summary>Picks objects of the active document: answered by a Guid or a sequence of Guids.</summary>
    public class GetObject : GetBaseClass
    {
        readonly List<Rhino.DocObjects.ObjRef> m_picked = new List<Rhino.DocObjects.ObjRef>();
        public Rhino.DocObjects.ObjectType GeometryFilter { get; set; }
        public bool SubObjectSelect { get; set; }
        public GetResult GetMultiple(int minimumNumber, int maximumNumber) { m_picked.Clear(); return Answer(); }
        public int ObjectCount { get { return m_picked.Count; } }
        public Rhino.DocObjects.ObjRef Object(int index) { return m_picked[index]; }
        internal override GetResult Other(object answer)
        {
            var ids = answer is Guid ? new[] { (Guid)answer } : answer as IEnumerable<Guid>;
            if (ids == null || RhinoDoc.ActiveDoc == null) return GetResult.Cancel;
            foreach (Guid id in ids)
            {
                var o = RhinoDoc.ActiveDoc.Objects.Find(id);
                if (o != null && (GeometryFilter == Rhino.DocObjects.ObjectType.None || (o.ObjectType & GeometryFilter) != 0))
                    m_picked.Add(new Rhino.DocObjects.ObjRef(o));
            }
            return GetResult.Object;
        }
    }

    /// <summary>Asks for a text: answered by a string.</summary>
    public class GetString : GetBaseClass
    {
        string m_text = "";
        public GetResult Get() { return Answer(); }
        public string StringResult() { return m_text; }
        internal override GetResult Other(object answer)
        {
            if (!(answer is string)) return GetResult.Cancel;
            m_text = (string)answer;
            return GetResult.String;
        }
    }
}
