/*
 * Holds a typed coordinate system as a Rhino Plane and converts it to and from a space-separated
 * GENERALCOORD text record. Parse splits a string into fields, and parseFields rebuilds the plane
 * from an origin and two direction vectors, optionally scaling the origin. ToString writes the
 * same fields back and inserts mSID after the keyword when it is set.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using System.Runtime.Serialization;

using Rhino.Geometry;

namespace ZenviNia.Structure
{
    /// <summary>
    /// Class defining structural axes - base class
    /// </summary>
    [DataContract]
    public class StructAxis : StructObj, IStructAxis
    {
        internal STRUCTAXISTYPE mType;

        public Plane Axis { get { return mPlane; } }

        /// <summary>
        /// Starts as Plane.Unset, so an axis made by the default constructor has no valid plane
        /// until one is assigned.
        /// </summary>
        internal Plane mPlane = Plane.Unset;

        #region constructors
        /// <summary>Default constructor</summary>
        public StructAxis() { }

        /// <summary>Full constructor with node parameters</summary>
        internal StructAxis(int id, string name, STRUCTAXISTYPE type, Plane plane)
        {
            ID = id; Name = name;
            mType = type;
            mPlane = plane;
        }
        #endregion

        internal static new StructAxis Parse(string str)
        {
            return parseFields(getFields(str));
        }
        internal static new StructAxis parseFields(string[] arrText)
        {
            return parseFields(arrText, 1d);
        }
        /// <summary>
        /// Field layout: 0 keyword, 1 id, 2 name, 3 STRUCTAXISTYPE name, 4-6 origin, 7-9 x
        /// direction, 10-12 second in-plane direction. Only the origin is multiplied by scale, so
        /// with scale 1000 an origin field of 2.5 becomes 2500 while the directions stay as
        /// written. A non-numeric field or an unknown type name makes the parse calls throw.
        /// </summary>
        internal static new StructAxis parseFields(string[] arrText, double scale)
        {
            if (arrText == null) return null;
            // The body tests arrText[0], not arrText[i], so it returns on the first pass when the
            // keyword matches. An array with a single field never enters the loop and yields null.
            for (int i = 1; i <= arrText.GetUpperBound(0); i++)
                if (string.Compare(TextTools.getKeyWord(arrText[0]), "GENERALCOORD", true) == 0)
                {
                    Point3d origin = new Point3d(
                        double.Parse(arrText[4], ggBasic.emptyCulture) * scale,
                        double.Parse(arrText[5], ggBasic.emptyCulture) * scale,
                        double.Parse(arrText[6], ggBasic.emptyCulture) * scale);
                    Vector3d vx = new Vector3d(
                        double.Parse(arrText[7], ggBasic.emptyCulture),
                        double.Parse(arrText[8], ggBasic.emptyCulture),
                        double.Parse(arrText[9], ggBasic.emptyCulture));
                    Vector3d vz = new Vector3d(
                        double.Parse(arrText[10], ggBasic.emptyCulture),
                        double.Parse(arrText[11], ggBasic.emptyCulture),
                        double.Parse(arrText[12], ggBasic.emptyCulture));
                    // The third vector is passed as the plane's y direction. This matches
                    // ToString, which writes mPlane.YAxis into the same three fields.
                    Plane plane = new Plane(origin, vx, vz);
                    StructAxis axis = new StructAxis(int.Parse(arrText[1]), arrText[2],
                        (STRUCTAXISTYPE)Enum.Parse(typeof(STRUCTAXISTYPE), arrText[3]), plane);
                    return axis;

                }
            return null;

        }

        /// <summary>Output as string</summary>
        public override string ToString()
        {
            string outstr = "GENERALCOORD";

            if (mSID != "" || Status == STATUS.VIRTUALGH)
            {
                if (Status == STATUS.VIRTUALGH)
                {
                    // This rewrites mSID itself, so the prefix removal persists after the call and
                    // is not limited to the output string.
                    mSID = TextTools.replaceText(mSID, "from " + StructureModel.VIRTUALGHPREFIX, "from ");
                }

                outstr += " " + mSID;
            }

            Point3d origin = mPlane.Origin;
            Vector3d vx = mPlane.XAxis;
            Vector3d vz = mPlane.YAxis;

            outstr += " " +
               ID + " " +
               Name + " " +
               mType.ToString() + " " +
               origin.X.ToString(ggBasic.emptyCulture) + " " +
               origin.Y.ToString(ggBasic.emptyCulture) + " " +
               origin.Z.ToString(ggBasic.emptyCulture) + " " +
               vx.X.ToString(ggBasic.emptyCulture) + " " +
               vx.Y.ToString(ggBasic.emptyCulture) + " " +
               vx.Z.ToString(ggBasic.emptyCulture) + " " +
               vz.X.ToString(ggBasic.emptyCulture) + " " +
               vz.Y.ToString(ggBasic.emptyCulture) + " " +
               vz.Z.ToString(ggBasic.emptyCulture);

            return outstr;
        }
    }

}
