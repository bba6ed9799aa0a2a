// Stand-in for GH_IO.Serialization: the chunk writer/reader objects and goo save into. A GH_Chunk
// keeps named items and child chunks in memory, so what is written can be read back.
using System;
using System.Collections.Generic;

namespace GH_IO.Serialization
{
    public interface GH_IWriter
    {
        string Name { get; }
        GH_IWriter CreateChunk(string name);
        void SetString(string name, string value);
        void SetInt32(string name, int value);
        void SetDouble(string name, double value);
        void SetBoolean(string name, bool value);
        void SetGuid(string name, Guid value);
    }

    public interface GH_IReader
    {
        string Name { get; }
        GH_IReader FindChunk(string name);
        bool ItemExists(string name);
        string GetString(string name);
        int GetInt32(string name);
        double GetDouble(string name);
        bool GetBoolean(string name);
        Guid GetGuid(string name);
    }

    public class GH_Chunk : GH_IWriter, GH_IReader
    {
        readonly Dictionary<string, object> mItems = new Dictionary<string, object>();
        public List<GH_Chunk> Chunks { get; } = new List<GH_Chunk>();
        public string Name { get; }
        public GH_Chunk(string name) { Name = name; }

        public GH_IWriter CreateChunk(string name) { var c = new GH_Chunk(name); Chunks.Add(c); return c; }
        public GH_IReader FindChunk(string name) { return Chunks.Find(c => c.Name == name); }
        public bool ItemExists(string name) { return mItems.ContainsKey(name); }

        public void SetString(string name, string value) { mItems[name] = value; }
        public void SetInt32(string name, int value) { mItems[name] = value; }
        public void SetDouble(string name, double value) { mItems[name] = value; }
        public void SetBoolean(string name, bool value) { mItems[name] = value; }
        public void SetGuid(string name, Guid value) { mItems[name] = value; }

        public string GetString(string name) { return Get<string>(name); }
        public int GetInt32(string name) { return Get<int>(name); }
        public double GetDouble(string name) { return Get<double>(name); }
        public bool GetBoolean(string name) { return Get<bool>(name); }
        public Guid GetGuid(string name) { return Get<Guid>(name); }

        T Get<T>(string name)
        {
            object o;
            if (!mItems.TryGetValue(name, out o)) throw new KeyNotFoundException("No item '" + name + "' in chunk '" + Name + "'");
            return (T)o;
        }
    }
}
