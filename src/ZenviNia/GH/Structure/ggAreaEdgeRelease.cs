/*
 * Builds an area edge release from Grasshopper inputs and outputs it as a single generic value.
 * SolveInstance creates a new SAPArea.AreaEdgeRelease and reads each input by its index. Each
 * value that is supplied is copied onto the matching Edges, Released or Spring member, and the
 * result is wrapped in a GH_AreaEdgeRelease. The indices in SolveInstance must follow the order in
 * RegisterInputParams. Each solve builds a new object, so nothing carries over between runs.
 */
using System;
using System.Collections.Generic;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Attributes;

using Rhino.Geometry;
using Rhino.DocObjects;
using Rhino.Display;
using Rhino;
using Rhino.Collections;

using ZenviNia.Structure;
using ZenviNia.Structure.SAP;
using ZenviNia.GGRhino;

namespace ZenviNia.GH.Structure
{
    public class ggAreaEdgeRelease: valroLixCompStructureAttributes
    {
        public ggAreaEdgeRelease() : base(valroLix.mPref + "AreaEdgeRelease", "ggER", "Create an Area Edge Release to Apply to an Area Element") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quinary; } }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            // Edge numbers are copied through unchanged, so they stay 1-based as the description
            // says.
            pManager.AddIntegerParameter("Edges", "E", "Optional Edge indices starting at 1, if not provided will apply to all edges", GH_ParamAccess.list);
            pManager.AddBooleanParameter("InShear", "S", "Release In Plane Shear", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Direct", "D", "Release of In Plane Direct Force", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("OutShear", "O", "Release of Out of Plane Shear", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Bending", "B", "Release Bending", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Twisting", "T", "Release Twisting", GH_ParamAccess.item, false);
            // These numeric inputs reuse the names and nicknames of the boolean inputs at 1 to 5,
            // so only their index and type tell them apart.
            pManager.AddNumberParameter("InShear", "S", "Optional Spring In Plane Shear", GH_ParamAccess.item);
            pManager.AddNumberParameter("Direct", "D", "Optional Spring Direct", GH_ParamAccess.item);
            pManager.AddNumberParameter("OutShear", "O", "Optional Spring Out of Plane Shear", GH_ParamAccess.item);
            pManager.AddNumberParameter("Bending", "B", "Optional Spring Bending", GH_ParamAccess.item);
            pManager.AddNumberParameter("Twisting", "T", "Optional Spring Twisting", GH_ParamAccess.item);
            // The booleans are not marked optional because each has a default of false, so GetData
            // still returns a value when they are unwired.
            pManager[0].Optional = pManager[6].Optional = pManager[7].Optional = pManager[8].Optional = pManager[9].Optional = pManager[10].Optional = true;
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager) { pManager.AddGenericParameter("Area Spring", "S", "Area Spring", GH_ParamAccess.item); }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            SAPArea.AreaEdgeRelease edgeRelease = new SAPArea.AreaEdgeRelease();
            List<int> edges = new List<int>();
            // GetDataList returns false when no edges are supplied, which leaves Edges as the
            // constructor created it.
            if (DA.GetDataList(0, edges))
                edgeRelease.Edges.AddRange(edges);
            // plogic is shared by all five reads, and a property is assigned only when its read
            // succeeds.
            bool plogic = false;
            if (DA.GetData(1, ref plogic))
                edgeRelease.ReleasedInPlaneShear = plogic;
            if (DA.GetData(2, ref plogic))
                edgeRelease.ReleasedInPlaneDirectForce = plogic;
            if (DA.GetData(3, ref plogic))
                edgeRelease.ReleasedOutOfPlaneShear = plogic;
            if (DA.GetData(4, ref plogic))
                edgeRelease.ReleasedBending = plogic;
            if (DA.GetData(5, ref plogic))
                edgeRelease.ReleasedTwisting = plogic;
            // Spring members are set only when a number is wired in, so unset springs keep their
            // constructor values. For example, wiring only Bending to 5.0 sets SpringBending to
            // 5.0 and nothing else.
            double ndbl = 0;
            if (DA.GetData(6, ref ndbl))
                edgeRelease.SpringInPlaneShear = ndbl;
            if (DA.GetData(7, ref ndbl))
                edgeRelease.SpringInPlaneDirectForce = ndbl;
            if (DA.GetData(8, ref ndbl))
                edgeRelease.SpringOutOfPlaneShear = ndbl;
            if (DA.GetData(9, ref ndbl))
                edgeRelease.SpringBending = ndbl;
            if (DA.GetData(10, ref ndbl))
                edgeRelease.SpringTwisting = ndbl;
            // Output 0 is the single generic parameter registered as "Area Spring".
            DA.SetData(0, new GH_AreaEdgeRelease(edgeRelease));
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return base.Write(writer); }
        /// <summary>
        /// Grasshopper uses this GUID to match the component in saved definitions, so it must stay
        /// fixed.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{212e1b43-fed4-4109-b9a8-07b2f33b3537}"); } }
        protected override System.Drawing.Bitmap Icon { get { return valroLix.mAddFE; } }
    }
}
