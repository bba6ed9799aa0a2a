/*
 * Represents an area element outlined by a polyline and draws it into the active Rhino document.
 * The reading constructor copies the outline and resolves each distinct vertex to a node ID
 * through the model. getFace turns the outline into a planar Brep, or hands back the outline curve
 * when no planar face can be made. draw2D and draw3D use that result: each first deletes its
 * previously drawn object, then adds a new one after moving the geometry by mXformToCAD, storing
 * the returned ID in mGlobalID or mUuid3d. The 3D body is the face thickened along its normal by
 * an override or property thickness.
 */
using System;
using System.Collections.Generic;
using Rhino.Geometry;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.SAP;
using ZenviNia.Structure.Props;

using ZenviNia;
using ZenviNia.Structure;
using gg = ZenviNia.GGRhino.GGRhino;
using Geom = Rhino.Geometry;

namespace ZenviNia.Structure
{
    /// <summary> 構造体面クラス。</summary>
    /// 
    /// <date>2017/11/21 8:42:24 </date>
    public class StructArea : StructObj, IStructArea
    {
        /// <summary>
        /// Outline of the area; getFace works on a copy, so drawing never changes it.
        /// </summary>
        internal Polyline mPolyline;
        /// <summary>
        /// A value of 0 or less makes draw3D skip the property lookup.
        /// </summary>
        internal int mPropertyID;
        /// <summary>
        /// A positive value takes precedence over the property thickness in draw3D.
        /// </summary>
        internal double mThicknessOverride;
        internal StructArea.POS mPosition;
        internal double mOffsetValue;
        internal wm mExtension;

        /// <summary> Gets the face. </summary>
        /// <value> The face. </value>
        public Brep Face
        {
            // Each read builds a new face from the outline, so moving it by mXformToCAD leaves the
            // stored polyline in its own coordinates.
            get
            {
                Curve perim = null;
                var face = getFace(ref perim);
                if (face == null) return null;
                face.Transform(gg.mXformToCAD);
                return face;
            }
        }

        internal string mLabel = "";
        internal Vector3d mDirection1 = new Vector3d(), mDirection2 = new Vector3d();

        /// <summary>
        /// One node ID per distinct outline vertex, in outline order.
        /// </summary>
        internal List<int> mNodeIDs = new List<int>();

        #region === コンストラクタ ===

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public StructArea()
        {
        }

        /// <summary> Initializes a new instance of the StructArea class. </summary>
        /// <remarks> このコンストラクタは主に読込用。IDはModelから。</remarks>
        /// <date>2017/11/21 8:41:47 </date>
        /// <param name="aID">	The identifier. </param>
        /// <param name="propID">	The property identifier. </param>
        /// <param name="polyline">	The outline polyline. </param>
        /// <param name="sapModel">	The model. </param>
        internal StructArea(int aID, int propID, Polyline polyline, StructModelBase sapModel) : base(aID)
        {
            this.mPropertyID = propID;
            this.mModel = sapModel;
            if (polyline != null)
            {
                this.mPolyline = new Polyline(polyline);
                // A closed polyline repeats its first point at the end, so that point is skipped:
                // a closed square has 5 points, wend is 4, and 4 node IDs are stored.
                int wend = this.mPolyline.Count - (this.mPolyline.IsClosed ? 1 : 0);
                for (int i = 0; i < wend; i++)
                {
                    // Each vertex is passed to mModel.akf.itq and the ID of the returned node is
                    // kept, so mModel must be set before this loop.
                    StructNode sn = this.mModel.akf.itq(this.mPolyline[i]);
                    this.mNodeIDs.Add(sn.mID);
                }
            }
        }

        /// <summary> Duplicates this instance. </summary>
        /// <date>2018-04-07 17:17:29 </date>
        /// <returns> A StructArea. </returns>
        internal virtual StructArea Duplicate()
        {
            // Only the ID, property ID, outline and model carry over; the constructor copies the
            // outline again and rebuilds the node IDs from it.
            return new StructArea(this.mID, this.mPropertyID, this.mPolyline, this.mModel);
        }
        #endregion === コンストラクタ ===


        /// <summary> Parses the given string. </summary>
        /// <date>2017/11/21 8:41:50 </date>
        /// <param name="str"> 解析用文字列 </param>
        /// <returns> a StructArea. </returns>
        internal static StructArea Parse(string str)
        {
            return null;
        }

        /// <summary></summary>
        /// <date>2017/11/21 8:42:00</date>
        public override string ToString()
        {
            return base.ToString() ; 
        }

        #region === Create curve & Brep functions ===
        /// <summary>
        /// Returns a planar Brep from the outline; when none can be made it returns null and sets
        /// perim to the outline curve, and when there is no outline both stay null.
        /// </summary>
        internal virtual Brep getFace(ref Curve perim)
        {
            double tol = Rhino.RhinoDoc.ActiveDoc.ModelAbsoluteTolerance;

            {
                double freq = GGRhino.GGRhino.mScaleFromCAD;
                {
                    if (this.mPolyline != null)
                    {
                        Polyline ln = new Polyline(this.mPolyline);
                        PolylineCurve curve = new PolylineCurve(ln);
                        var aC = new Rhino.Geometry.Curve[] { curve };
                        var aL = new Rhino.Collections.CurveList(aC);
                        // Only the first Brep of the result is returned.
                        var cx = Brep.CreatePlanarBreps(aL);
                        if (cx == null) perim = curve;
                        else return cx[0];
                    }
                }
            }
            new Rhino.Geometry.PolyCurve();
            return null;
        }

        #endregion === Create curve & Brep functions ===

        #region === DrawVector Functions ===
        /// <summary>
        /// Draws the area as a face, or as its outline when no face can be made, and returns false
        /// only when neither exists.
        /// </summary>
        internal bool draw2D()
        {
            //! Drawing Functions
            this.deleteObj();
            Curve perim = null;
            Brep face = this.getFace(ref perim);
            Rhino.DocObjects.ObjectAttributes a1 = Rhino.RhinoDoc.ActiveDoc.CreateDefaultAttributes();
            // The object name joins StructModelBase.akd, ggstkOb and the ID, and the user string
            // under StructModelBase.ake holds ToString().
            a1.Name = StructModelBase.akd + ggstkOb + this.mID;
            //! create user string
            a1.SetUserString(StructModelBase.ake, this.ToString());
            a1.LayerIndex = StructModelBase.ajr.ivc.LayerIndex;

            if (face != null)
            {
                // The face is moved into CAD coordinates just before it is added, and mGlobalID
                // keeps the ID of the new object.
                face.Transform(GGRhino.GGRhino.mXformToCAD);
                this.mGlobalID = Rhino.RhinoDoc.ActiveDoc.Objects.AddBrep(face, a1);
                return true;
            }
            else if (perim != null)
            {
                perim.Transform(GGRhino.GGRhino.mXformToCAD);
                this.mGlobalID = Rhino.RhinoDoc.ActiveDoc.Objects.AddCurve(perim, a1);
                return true;
            }
            else ggBasic.printMessage("Error!Null value diatected while drawing area object  ID=" + this.mID.ToString() + " ... " + this.ToString());
            return false;
        }

        /// <summary>
        /// Draws the area as a solid of the face thickened by the resolved thickness, and returns
        /// false when there is no face, the thickness is not positive, or Rhino rejects the object.
        /// </summary>
        internal bool draw3D()
        {
            //! Drawing 3d parts...
            this.delete3D();
            Curve perim = null;
            Brep face = this.getFace(ref perim);
            if (face == null) return false;
                
            //! Thickness
            double th = 0;
            int layerIndex = StructModelBase.ajr.ivc.LayerIndex;
            // Thickness order: a positive override first, then the thickness of the property found
            // through mModel.akf.ise.ate; when neither applies th stays 0 and nothing is drawn.
            if( this.mThicknessOverride > 0d) th = this.mThicknessOverride;
            else if (this.mPropertyID > 0)
            {
                Props.Struct2DProp ap01 = this.mModel.akf.ise.ate(this.mPropertyID);
                if( ap01 !=  null)
                {
                    // With the draw-by-layer option on, the property's 3D layer replaces the
                    // default area layer.
                    if (StructModelBase.ajq.optDraw3DbyLayer) layerIndex = ap01.get3DLayer();
                    th = ap01.mThickness;
                }
            }

            if (face != null && th > 0)
            {
                Rhino.DocObjects.ObjectAttributes a1 = Rhino.RhinoDoc.ActiveDoc.CreateDefaultAttributes();
                a1.Name = StructModelBase.akd + ggstkOb + this.mID;
                //! create user string
                a1.SetUserString(StructModelBase.ake, this.ToString());
                //! Layers
                a1.LayerIndex = layerIndex;
                
                // The normal is taken at the middle of the first face's parameter domain and
                // unitized, so th * n1 has length th.
                Vector3d n1 = face.Faces[0].NormalAt(face.Faces[0].Domain(0).Mid, face.Faces[0].Domain(1).Mid);
                n1.Unitize();

                // The document tolerance is multiplied by mScaleFromCAD because the face has not
                // yet been moved by mXformToCAD.
                face = aea.jko(face, th * n1, true, Rhino.RhinoDoc.ActiveDoc.ModelAbsoluteTolerance * GGRhino.GGRhino.mScaleFromCAD);
                face.Transform(GGRhino.GGRhino.mXformToCAD);

                this.mUuid3d = Rhino.RhinoDoc.ActiveDoc.Objects.AddBrep(face, a1);
                // AddBrep returns Guid.Empty when Rhino does not accept the object.
                if(this.mUuid3d == Guid.Empty)
                {
                    ggBasic.printMessage("Faield to draw Area :" + this.mID.ToString());
                    return false;
                }
                return true;
            }

            if (this.mUuid3d == Guid.Empty)
                ggBasic.printMessage("Faield to draw Area :" + this.mID.ToString());
            return false;
        }


        //! 面積要素の３次元要素を削除
        internal bool delete3D()
        {
            // Deletes the object whose ID is stored in mUuid3d, with the quiet flag set, and
            // returns false when no object is deleted.
            return Rhino.RhinoDoc.ActiveDoc.Objects.Delete(this.mUuid3d, true);
        }
        #endregion === DrawVector Functions ===

        #region スパ

        /// <summary>カスタム要素クラス</summary>
        public class StructAreaAtts : StructObj.StructAtts
        {
            /// <summary>
            /// The span angle
            /// </summary>
            internal double mSpanAngle;

            /// <summary>
            /// The coefficient
            /// </summary>
            internal double mCoefficient;


            /// <summary>カスタム要素クラスのインスタンスを生成します。</summary>
            public StructAreaAtts()
            {
            }
            /// <summary>カスタム要素クラスのインスタンスを生成します。</summary>
            /// <param name="name">The name.</param>
            public StructAreaAtts(int lowID, string name, int group, System.Drawing.Color col, bool dummy, double spanAng, double coeff) :
                base(lowID, name, group, col, dummy)
            {
                // Adds a span angle and a coefficient to the base attributes that the base
                // constructor stores.
                this.mSpanAngle = spanAng;
                this.mCoefficient = coeff;
            }

        }
        #endregion
        public enum POS { CENT, ABOV, BELO }
    }
}
