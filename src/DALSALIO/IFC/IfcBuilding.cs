/*
 * Represents a building in the IFC spatial structure. It reads and writes three attributes of its
 * own after the inherited ones: the reference-height elevation, the terrain elevation and a
 * postal-address link. It links itself into a parent through IfcRelAggregates, and it finds or
 * creates its storeys. STPData and parseFields must emit and consume fields in the same order, so
 * that a written entity parses back. The postal address is held only as a step id and is resolved
 * through mModel.allObjects when read. createStorey keeps the last storey it returned in
 * mCurrentStorey, so a repeated request for the same name skips the scan.
 */
using System.Collections.Generic;
using ZenviNia.GGRhino;
using System;

namespace ZenviNia.IFC
{
    public class IfcBuilding : IfcSpatialStructureElement
    {
        /// <summary>
        /// Appends the three building fields after the base fields, in the order parseFields reads
        /// them; the address is written as a link to its step id.
        /// </summary>
        internal override string STPData()
        {
            return string.Concat(new[]
            {
                base.STPData(),
                "," + UtilityIFC.STPValue(mElevationOfRefHeight),
                "," + UtilityIFC.STPValue(mElevationOfTerrain),
                "," + UtilityIFC.Step.LinkToString(mIfcPostalAddress)
                });
        }

        /// <summary>
        /// Fills a new building from the parameter list of one entity definition, starting at field
        /// 0.
        /// </summary>
        internal static IfcBuilding Parse(string strDef)
        {
            IfcBuilding r = new IfcBuilding();
            int ipos = 0;
            parseFields(r, UtilityIFC.ExtractParameters(strDef), ref ipos);
            return r;
        }

        internal static void parseFields(IfcBuilding b, List<string> arrFields, ref int ipos)
        {
            // Base fields come first and advance ipos, so the three reads below start right after
            // them.
            IfcSpatialStructureElement.parseFields(b, arrFields, ref ipos);

            // Each read takes one field and advances ipos; if the list holds fewer fields than
            // expected, indexing throws.
            b.mElevationOfRefHeight = UtilityIFC.STPLength(arrFields[ipos++]);
            b.mElevationOfTerrain = UtilityIFC.STPLength(arrFields[ipos++]);

            // The address is kept as an integer step id, not as an object reference.
            b.mIfcPostalAddress = (int)UtilityIFC.STPValue(arrFields[ipos++]);
        }

        // constructors:
        internal IfcBuilding()
        {
        }

        /// <summary>
        /// Inherited state is copied by the base constructor; the address id still points at the
        /// same address entity in the model.
        /// </summary>
        internal IfcBuilding(IfcBuilding pattern)
            : base(pattern)
        {
            this.mElevationOfRefHeight = pattern.mElevationOfRefHeight; ;
            this.mElevationOfTerrain = pattern.mElevationOfTerrain;
            this.mIfcPostalAddress = pattern.mIfcPostalAddress;
        }

        // new object wrappers:
        /// <summary>
        /// Constructs a new building entity and adds it to the given STPModelData
        /// </summary>
        public IfcBuilding(STPModelData m, string name)
            : this(m, name, null)
        {
        }

        /// <summary>
        /// Builds a new building object within an existing site
        /// </summary>
        public IfcBuilding(IfcSite site, string name)
            : this(site, name, null, new List<int>())
        {
        }

        /// <summary>
        /// constructs a new building entity and adds it to the given STPModelData with additional options
        /// </summary>
        public IfcBuilding(STPModelData m, string name, IfcRepresentationItem optRep)
            : this(m, name, optRep, new List<int>())
        {
        }

        /// <summary>
        /// Passes this building to a new IfcRelAggregates; unlike the site and parent constructors,
        /// it neither registers with a parent nor creates a postal address.
        /// </summary>
        internal IfcBuilding(STPModelData m, string name, IfcRepresentationItem optRep, List<int> genData)
            : base(m, name, optRep, genData)
        {
            new IfcRelAggregates(mModel, "Decomposition", "SiteToBuilding", this, genData);
        }

        /// <summary>
        /// Creates a new building object inside of a site
        /// </summary>
        internal IfcBuilding(IfcSite site, string name, IfcRepresentationItem optRep, List<int> genData)
            : base(site.mModel, name, optRep, genData)
        {
            decompose(site, genData);
        }

        internal IfcBuilding(IfcBuilding parent, string name, IfcRepresentationItem optRep, List<int> genData)
            : base(parent.mModel, name, optRep, genData)
        {
            decompose(parent, genData);
        }

        /// <summary>
        /// Shared by the site and parent-building constructors. It creates the aggregation relation
        /// and registers this building as a spatial child of parent. The loop body runs at most
        /// once, because sp is set to null, and is skipped for a null parent. Finally it creates an
        /// empty NOTDEFINED postal address and keeps its step id.
        /// </summary>
        void decompose(IfcSpatialElement parent, List<int> genData)
        {
            new IfcRelAggregates(mModel, "Decomposition", "SiteToBuilding", this, genData);
            IfcSpatialElement sp = parent;
            while (sp != null)
            {
                sp.addSpatialChild(this);
                sp = null;
            }
            mIfcPostalAddress = new IfcPostalAddress(mModel, IfcAddressTypeEnum.NOTDEFINED, "", "", "", null, "", "", "", "", "",genData).mStepId;
        }

        /// <summary>
        /// Storeys are attached through the inherited addStorey; its success flag is returned
        /// unchanged.
        /// </summary>
        internal bool addBuildingStorey(IfcBuildingStorey storey)
        {
            return addStorey(storey);
        }

        internal double mElevationOfRefHeight;
        internal double mElevationOfTerrain;

        internal double ElevationOfRefHeight
        {
            get { return mElevationOfRefHeight; }
            set { mElevationOfRefHeight = value; }
        }

        internal double ElevationOfTerrain
        {
            get { return mElevationOfTerrain; }
            set { mElevationOfTerrain = value; }
        }

        internal IfcPostalAddress IfcPostalAddress
        {
            // Looks the id up in the model on every read; if the entry is not an IfcPostalAddress,
            // the as-cast yields null.
            get { return mModel.allObjects[mIfcPostalAddress] as IfcPostalAddress; }
            // Assigning null stores 0 as the id.
            set { mIfcPostalAddress = (value != null ? value.mStepId : 0); }
        }

        internal int mIfcPostalAddress;

        /// <summary>
        /// Last storey returned by createStorey, used as a one-entry cache for name lookups.
        /// </summary>
        private IfcBuildingStorey mCurrentStorey;

        /// <summary>
        /// Rebuilt from the child aggregations on every access, so editing the returned list does
        /// not change the building.
        /// </summary>
        public List<IfcBuildingStorey> BuildingStories
        {
            get
            {
                return getBuildingStoreys();
            }
        }

        /// <summary>
        /// Finds a storey by name, ignoring case, or creates one at elevation 0. For example, after
        /// createStorey("Level 1"), a call with "LEVEL 1" matches mCurrentStorey and returns at
        /// once. A call with "Level 2" scans all storeys and creates a new one if none matches.
        /// </summary>
        internal IfcBuildingStorey createStorey(string name)
        {
            // Removing stepPrpFlag first lets names that carry that marker compare equal to the
            // stored names.
            name = name.Replace(UtilityIFC.stepPrpFlag, "");
            IfcBuildingStorey sb = mCurrentStorey;
            if (sb == null || String.Compare(name, mCurrentStorey.Name, true) != 0)
            {
                List<IfcBuildingStorey> st = getBuildingStoreys();

                for (int i = 0; i < st.Count; ++i)
                {
                    // mCurrentStorey is overwritten during the scan; if nothing matches, it is
                    // replaced below by the new storey.
                    mCurrentStorey = st[i];
                    if (String.Compare(mCurrentStorey.Name, name, true) == 0)
                    {
                        return mCurrentStorey;
                    }
                }
                // The new storey adds itself to this building in its constructor, so later
                // getBuildingStoreys calls include it.
                mCurrentStorey = new IfcBuildingStorey(this, name, 0, new List<int>());
            }
            return mCurrentStorey;
        }

        /// <summary>
        /// Collects storeys from every relation in mChildRelags. Relations whose Description ends
        /// with "Container" contribute every related element that is a storey. Duplicates across
        /// relations are not removed.
        /// </summary>
        internal List<IfcBuildingStorey> getBuildingStoreys()
        {
            List<IfcBuildingStorey> storeys = new List<IfcBuildingStorey>();
            foreach (IfcRelAggregates rel in mChildRelags)
            {
                if (rel.Description.EndsWith("Container"))
                {
                    foreach (int id in rel.RelatedSpatialElements)
                    {
                        IfcBuildingStorey foundStorey = mModel.allObjects[id] as IfcBuildingStorey;
                        if (foundStorey != null) storeys.Add(foundStorey);
                    }
                    continue;
                }
                // For other relations the first related element decides: an empty relation, or one
                // whose first element is not a storey, is skipped entirely.
                if (rel.RelatedSpatialElements.Count <= 0) continue;
                IfcBuildingStorey bldSt = mModel.allObjects[rel.RelatedSpatialElements[0]] as IfcBuildingStorey;
                if (bldSt == null) continue;
                storeys.Add(bldSt);
                for (int i = 1; i < rel.RelatedSpatialElements.Count; ++i)
                {
                    bldSt = mModel.allObjects[rel.RelatedSpatialElements[i]] as IfcBuildingStorey;
                    if (bldSt != null) storeys.Add(bldSt);
                }
            }
            return storeys;
        }

        /// <summary>
        /// Returns false without exporting when the building has no shapes; otherwise it returns
        /// the result of the shared representation export.
        /// </summary>
        internal bool extractIFCBuildingFloorPlan(string layer, string tag, IfcGeometricRepresentationItem.IFCRepMapExport outputMode)
        {
            List<IfcRepresentationItem> shapes = getShapes();
            if (shapes.Count <= 0) return false;
            return IfcGeometricRepresentationItem.extractIFCRepresentationItemsEx(shapes, layer, tag, outputMode);
        }

        /// <summary>
        /// Entity keyword reported by KeyWord for this type.
        /// </summary>
        internal static string keyword = "IFCBUILDING";
        public override string KeyWord
        {
            get { return keyword; }
        }
    }//IfcBuilding
}
