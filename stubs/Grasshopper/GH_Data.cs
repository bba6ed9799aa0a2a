// Stand-in for Grasshopper's data trees (Grasshopper.Kernel.Data): a path {a;b;...} and a tree of
// goo branches kept in path order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel.Types;

namespace Grasshopper.Kernel.Data
{
    public class GH_Path : IComparable<GH_Path>
    {
        public int[] Indices { get; }
        public GH_Path(params int[] indices) { Indices = (int[])indices.Clone(); }
        public int Length { get { return Indices.Length; } }
        public GH_Path AppendElement(int index) { return new GH_Path(Indices.Concat(new[] { index }).ToArray()); }

        public int CompareTo(GH_Path other)
        {
            for (int i = 0; i < Math.Min(Length, other.Length); i++)
                if (Indices[i] != other.Indices[i]) return Indices[i].CompareTo(other.Indices[i]);
            return Length.CompareTo(other.Length);
        }
        public override bool Equals(object obj) { return obj is GH_Path p && CompareTo(p) == 0; }
        public override int GetHashCode() { return Indices.Aggregate(17, (h, i) => h * 31 + i); }
        public override string ToString() { return "{" + string.Join(";", Indices) + "}"; }
    }

    public interface IGH_Structure
    {
        IList<GH_Path> Paths { get; }
        int PathCount { get; }
        int DataCount { get; }
        /// <summary>The branch at a path index, as goo.</summary>
        IReadOnlyList<IGH_Goo> Branch(int index);
        IEnumerable<IGH_Goo> AllData(bool skipNulls);
        void Clear();
    }

    /// <summary>A tree of branches kept in path order; enumerating it gives every item, branch after branch.</summary>
    public class GH_Structure<T> : IGH_Structure, IEnumerable<T> where T : class, IGH_Goo
    {
        readonly List<GH_Path> mPaths = new List<GH_Path>();
        readonly List<List<T>> mBranches = new List<List<T>>();

        public IList<GH_Path> Paths { get { return mPaths.AsReadOnly(); } }
        public IList<List<T>> Branches { get { return mBranches.AsReadOnly(); } }
        public int PathCount { get { return mPaths.Count; } }
        public int DataCount { get { return mBranches.Sum(b => b.Count); } }

        /// <summary>The branch at a path, made empty when missing.</summary>
        public List<T> EnsurePath(GH_Path path)
        {
            int i = mPaths.BinarySearch(path);
            if (i >= 0) return mBranches[i];
            mPaths.Insert(~i, path);
            mBranches.Insert(~i, new List<T>());
            return mBranches[~i];
        }

        public void Append(T data) { Append(data, new GH_Path(0)); }
        public void Append(T data, GH_Path path) { EnsurePath(path).Add(data); }
        public void AppendRange(IEnumerable<T> data, GH_Path path)
        {
            List<T> branch = EnsurePath(path);
            if (data != null) branch.AddRange(data);
        }
        public void Clear() { mPaths.Clear(); mBranches.Clear(); }

        public IReadOnlyList<IGH_Goo> Branch(int index) { return mBranches[index]; }
        public IEnumerable<IGH_Goo> AllData(bool skipNulls) { return this.Where(g => !skipNulls || g != null); }
        public IEnumerator<T> GetEnumerator() { return mBranches.SelectMany(b => b).GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        public override string ToString()
        {
            return string.Join(" ", mPaths.Select((p, i) => p + " [" + string.Join(", ", mBranches[i].Select(g => g == null ? "null" : g.ToString())) + "]"));
        }
    }
}
