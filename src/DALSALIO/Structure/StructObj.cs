using System;
using System.Drawing;
using Rhino;
using Rhino.DocObjects;

namespace ZenviNia.Structure
{
    /// <summary>
    /// Root of every object of the structural model: its id, name and status, the Rhino object
    /// drawn for it (Guid), and the model it belongs to.
    /// </summary>
    public abstract class StructObj : IStructObj
    {
        /// <summary>
        /// Where an object comes from: NEW until stored, VIRTUALGH when made by a Grasshopper
        /// component, DOC/EXTERNAL when read from a document or from the analysis program.
        /// </summary>
        public enum STATUS { NEW, OK, CHANGED, ACTIVE, DOC, LOCAL, INTERNAL, EXTERNAL, VIRTUALEXT, VIRTUALGH }

        /// <summary>
        /// Item type of the analysis program's calls that act on one named object.
        /// </summary>
        internal const ETABSv1.eItemType DefaultItemType = ETABSv1.eItemType.Objects;
        /// <summary>
        /// User-string key marking Rhino objects drawn from a Grasshopper-generated model.
        /// </summary>
        internal static string mGHgenKey = "GHgen";

        public int ID { get; set; }
        /// <summary>
        /// The id under the name the analysis side uses.
        /// </summary>
        internal int Index { get { return ID; } set { ID = value; } }
        public string Name { get; set; } = "";
        /// <summary>
        /// The object's name in the analysis program, and the name it had there before a rename.
        /// </summary>
        internal string UniqueName = "", mOldName = "";
        internal STATUS Status;
        /// <summary>
        /// The Rhino object drawn for this one; mUuid3d is its 3D (extruded) drawing.
        /// </summary>
        public Guid Guid { get; set; }
        internal Guid mUuid3d;
        /// <summary>
        /// Text id with the options of the record this object was read from.
        /// </summary>
        internal string mSID = "";
        /// <summary>
        /// Keyword that starts this object's text record.
        /// </summary>
        internal string mKeyWord = "";
        internal bool mDummy;
        internal int mGroupID;
        internal Color mColor = Color.Empty;
        /// <summary>
        /// The model whose data store holds this object; null until stored.
        /// </summary>
        internal StructureModel ProjectContext;

        protected StructObj() { }
        protected StructObj(int id) { ID = id; }
        protected StructObj(int id, string name) : this(id) { Name = name ?? ""; }
        protected StructObj(int id, string name, Color col) : this(id, name) { mColor = col; }
        protected StructObj(IStructObj a) : this(a as StructObj) { }
        /// <summary>
        /// Copies identity, status, colour and owner; the copy is drawn as the same object.
        /// </summary>
        protected StructObj(StructObj a)
        {
            if (a == null)
                return;
            ID = a.ID; Name = a.Name; Status = a.Status; Guid = a.Guid; mUuid3d = a.mUuid3d;
            mSID = a.mSID; mDummy = a.mDummy; mGroupID = a.mGroupID; mColor = a.mColor; ProjectContext = a.ProjectContext;
        }

        /// <summary>
        /// Splits a text record into trimmed fields at the record delimiter, commas or tabs; a
        /// record with none of these is split at spaces ("Node, 3, 1.5" and "Node 3 1.5" both
        /// give {"Node", "3", "1.5"}).
        /// </summary>
        internal static string[] getFields(string str)
        {
            if (str == null)
                return null;
            string[] f = str.Split(new[] { StringTable.Get(8327), ",", "\t" }, StringSplitOptions.None);
            if (f.Length == 1)
                f = str.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < f.Length; i++)
                f[i] = f[i].Trim();
            return f;
        }

        /// <summary>
        /// The fields every record starts with: "0", id, Rhino guid (empty when none), name,
        /// text id and the dummy flag.
        /// </summary>
        internal virtual string ToBaseString()
        {
            return "0," + ID + "," + (Guid == Guid.Empty ? "" : Guid.ToString()) + "," + Name + "," + mSID + "," + (mDummy ? 1 : 0);
        }

        public override string ToString()
        {
            return ToBaseString();
        }

        /// <summary>
        /// Reads back the fields written by ToBaseString.
        /// </summary>
        protected virtual void initFromFields(string[] fields)
        {
            ID = int.Parse(fields[1]);
            Guid g;
            if (Guid.TryParse(fields[2], out g))
                Guid = g;
            Name = fields[3];
            mSID = fields[4];
            mDummy = fields[5] != "0";
        }

        /// <summary>
        /// The attribute field of a record: the colour, NO_RGB when none.
        /// </summary>
        internal string getObjAtts()
        {
            return ggBasic.colorString(mColor);
        }

        /// <summary>
        /// Names the Rhino object after this one, keeps this object's record on it, and sets its
        /// colour when it has one.
        /// </summary>
        internal void setObjectAtts(ObjectAttributes atts)
        {
            atts.Name = genName();
            atts.SetUserString(StructureModel.mUserStringKey, ToString());
            if (!mColor.IsEmpty)
            {
                atts.ColorSource = ObjectColorSource.ColorFromObject;
                atts.ObjectColor = mColor;
            }
        }

        /// <summary>
        /// The name, or when empty one made of the prefix and the id.
        /// </summary>
        public virtual string genName()
        {
            return string.IsNullOrEmpty(Name) ? genNamePref() + ID : Name;
        }

        public virtual string genNamePref()
        {
            return StructureModel.mLayerName + "_";
        }

        /// <summary>
        /// Deletes the Rhino object drawn for this one; true when there was none to delete.
        /// </summary>
        public virtual bool deleteObj()
        {
            return deleteObj(RhinoDoc.ActiveDoc);
        }

        /// <summary>
        /// removeHigher also deletes what is built on this object; subclasses holding such
        /// drawings override it.
        /// </summary>
        public virtual bool deleteObj(bool removeHigher)
        {
            return deleteObj();
        }

        internal bool deleteObj(RhinoDoc doc)
        {
            if (doc == null || Guid == Guid.Empty)
                return true;
            bool done = doc.Objects.Delete(Guid, true);
            Guid = Guid.Empty;
            return done;
        }

        /// <summary>
        /// Attributes shared by the objects a component creates.
        /// </summary>
        public class StructAtts
        {
            internal int mLowID = 1;
            internal string mName = "";
            internal int mGroup;
            internal Color mCol = Color.Empty;
            internal bool mDummy;
            internal Guid mGlobalID;
            public string Name { get { return mName; } set { mName = value; } }

            public StructAtts() { }

            public StructAtts(int lowID, string name, int group, Color col, bool dummy)
            {
                mLowID = lowID; mName = name; mGroup = group; mCol = col; mDummy = dummy;
            }
        }
    }
}
