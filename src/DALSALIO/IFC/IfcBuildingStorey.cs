/*
 * Models a building storey that stores one elevation, written and read after the inherited spatial
 * fields. It also keeps a named construction plane in the active Rhino document at that height.
 * Creating a storey attaches it to its building and gives it a local placement at (0,0,elevation);
 * repair recovers the elevation from that placement. Renaming the storey or changing its elevation
 * replaces the named plane. Any exception from the Rhino calls is caught and dropped, so the
 * stored value still changes.
 */
using ZenviNia.GGRhino;
using ZenviNia.Structure;
using Rhino;
using Rhino.DocObjects;
using Rhino.Geometry;
using System.Collections.Generic;
using System;

namespace ZenviNia.IFC
{
    public class IfcBuildingStorey : IfcSpatialStructureElement
    {
        internal static string keyword = "IFCBUILDINGSTOREY";
        public override string KeyWord
        {
            get
            {
                return keyword;
            }
        }

        internal double mElevation;
        /// <summary>
        /// Named construction plane last added for this storey; it stays null until Elevation or
        /// Name is set.
        /// </summary>
        internal ConstructionPlane mConstructionPlane;

        public double Elevation
        {
            get
            {
                return mElevation;
            }
            set
            {
                // The value is stored before Rhino is touched, so it is kept even if the plane
                // update throws.
                mElevation = value;
                try
                {
                    // The old plane is removed by its stored name when known; otherwise it is
                    // removed by looking up the storey name.
                    if (mConstructionPlane != null)
                    {
                        RhinoDoc.ActiveDoc.NamedConstructionPlanes.Delete(mConstructionPlane.Name);
                    }
                    else
                    {
                        int iFind = RhinoDoc.ActiveDoc.NamedConstructionPlanes.Find(Name);
                        if (iFind >= 0) RhinoDoc.ActiveDoc.NamedConstructionPlanes.Delete(iFind);
                    }
                    // Adds a plane parallel to world XY at z equal to the raw elevation, without
                    // the CAD and SI scaling the Name setter applies.
                    int index = RhinoDoc.ActiveDoc.NamedConstructionPlanes.Add(Name, new Rhino.Geometry.Plane(new Point3d(0, 0, mElevation), Vector3d.XAxis, Vector3d.YAxis));
                    mConstructionPlane = RhinoDoc.ActiveDoc.NamedConstructionPlanes[index];
                }
                catch (Exception e) { }
            }
        }

        public IfcBuildingStorey()
        {
        }

        internal IfcBuildingStorey(IfcBuildingStorey pattern)
            : base(pattern)
        {
            this.mElevation = pattern.mElevation;
        }

        /// <summary>
        /// constructs a new IfcBuildingStorey
        /// </summary>
        public IfcBuildingStorey(IfcBuilding container, string name, double elev)
            : this(container, name, elev, new List<int>())
        {

        }

        internal IfcBuildingStorey(IfcBuilding container, string name, double elev, List<int> genData)
            : base(container.mModel, name, genData)
        {
            // The storey registers with its container before its elevation is set.
            container.addBuildingStorey(this);
            mElevation = elev;
            // Creates a local placement at z = elev and passes this storey to it.
            new IfcLocalPlacement(mModel, new Plane(new Point3d(0, 0, elev), Vector3d.XAxis, Vector3d.YAxis), this, genData);
        }

        internal static void parseFields(IfcBuildingStorey c, List<string> arrFields, ref int ipos)
        {
            IfcSpatialStructureElement.parseFields(c, arrFields, ref ipos);
            // Elevation is the single field after the inherited ones, in the position STPData
            // writes it.
            c.mElevation = UtilityIFC.STPLength(arrFields[ipos++]);
        }

        internal override string STPData()
        {
            return base.STPData() + "," + UtilityIFC.STPValue(mElevation);
        }

        internal static IfcBuildingStorey Parse(string strDef)
        {
            IfcBuildingStorey result = new IfcBuildingStorey();
            int ipos = 0;
            parseFields(result, UtilityIFC.ExtractParameters(strDef), ref ipos);
            return result;
        }

        /// <summary>
        /// return all structural grids contained in this storey
        /// a storey can contain multiple relationships with its child structures
        /// so structures are stored in this child grids list
        /// </summary>
        internal List<IfcGrid> getGrids()
        {
            List<IfcGrid> arrGridsVisited = new List<IfcGrid>();

            // Walks each containment relation and keeps only products that are IfcGrid; the result
            // is empty if there are none.
            for (int iRel = 0; iRel < mContainsElements.Count; ++iRel)
            {
                List<IfcProduct> arrProdsVisited = mContainsElements[iRel].RelatedElements;
                for (int iP = 0; iP < arrProdsVisited.Count; ++iP)
                {
                    IfcGrid grdVisited = arrProdsVisited[iP] as IfcGrid;

                    if (grdVisited != null)
                        arrGridsVisited.Add(grdVisited);
                }
            }
            return arrGridsVisited;
        }

        internal override bool isDuplicate(STPEntity e)
        {
            IfcBuildingStorey s = e as IfcBuildingStorey;
            // A non-storey is never a duplicate. For storeys, elevations must differ by no more
            // than the model tolerance before the base check runs. With a tolerance of 0.001,
            // elevations 3.0 and 3.0005 go on to the base check; 3.0 and 3.01 do not.
            if (s == null || Math.Abs(mElevation - s.mElevation) > mModel.Tolerance) return false;
            return base.isDuplicate(e);
        }

        internal bool addSpace(IfcSpace s)
        {
            return this.addSpatialChild(s);
        }

        public override string Name
        {
            set
            {
                // Null or empty names are ignored entirely, leaving the old name and plane in
                // place.
                if (!string.IsNullOrEmpty(value))
                {
                    base.Name = value;
                    try
                    {
                        if (mConstructionPlane != null)
                        {
                            RhinoDoc.ActiveDoc.NamedConstructionPlanes.Delete(mConstructionPlane.Name);
                        }
                        // The plane height is the elevation times mScaleToCAD times ScaleSI, with
                        // ScaleSI taken as 1 when there is no model. For example, elevation 3 with
                        // ScaleSI 1000 and mScaleToCAD 0.001 gives z = 3.
                        int index = RhinoDoc.ActiveDoc.NamedConstructionPlanes.Add(Name, new Rhino.Geometry.Plane(new Point3d(0, 0, mElevation * GGRhino.GGRhino.mScaleToCAD * (mModel == null ? 1 : mModel.ScaleSI)), Vector3d.XAxis, Vector3d.YAxis));
                        mConstructionPlane = RhinoDoc.ActiveDoc.NamedConstructionPlanes[index];
                    }
                    catch (Exception e) { }
                }
            }
        }

        public override void extractStructureAnalysis(StructureModel sm, Transform tr)
        {
            // Adds a level under a key from maxIndex(1), with the elevation converted by ScaleSI,
            // before continuing with the base extraction.
            int key = sm.ModelRegistry.Levels.maxIndex(1);
            {
                BuildingStory newStory = new BuildingStory(key, Name, mElevation * mModel.ScaleSI);
                sm.ModelRegistry.Levels.Add(newStory);
            }
            base.extractStructureAnalysis(sm, tr);
        }

        internal override void repair()
        {
            // With a placement, the elevation is reset to the Z of the origin transformed by it,
            // and the loop body runs once. Without a placement, mElevation is left unchanged. A
            // placement translating by (5,2,3.2) gives an elevation of 3.2.
            IfcObjectPlacement objPlace = Placement;
            while (objPlace != null)
            {
                Point3d pt = Point3d.Origin;
                pt.Transform(objPlace.Transform);
                mElevation = pt.Z;
                objPlace = null;
            }
            base.repair();
        }
    }
}
