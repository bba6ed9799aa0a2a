/*
 * Models a straight structural analysis member between two point connections and converts it to an
 * element of the internal structure model. The constructors create a topology edge between the two
 * vertices. They then add one relation per end: eccentric if the offset is long enough, plain
 * otherwise, each carrying its end parameters. Parse and STPData read and write the STEP record,
 * and the axis field depends on the schema. RawFrameToStructModel reads the end relations,
 * offsets, releases, material and profile back out into a StructElem. Two small classes bundle the
 * per-end and per-member analysis parameters.
 */
using System;
using System.Collections.Generic;
using Rhino.Geometry;
using ZenviNia;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;

namespace ZenviNia.IFC
{
    public class IfcStructuralCurveMember : IfcStructuralMember
    {
        static internal string CurveMemberKeyWord = StringTable.Get(16504);
        public override string KeyWord { get { return CurveMemberKeyWord; } }

        /// <summary>
        /// mPredefinedType is the curve kind written to STEP. mAxis is the model index of an
        /// IfcDirection, and stays 0 when no valid direction was given.
        /// </summary>
        internal IfcStructuralCurveTypeEnum mPredefinedType;
        internal int mAxis;
        internal IfcStructuralCurveMember() : base() { }
        internal IfcStructuralCurveMember(IfcStructuralCurveMember a) : base(a) { mPredefinedType = a.mPredefinedType; mAxis = a.mAxis; }
        /// <summary>
        /// Delegates with zero offsets, so both ends become plain relations. Vector3d.Unset as the
        /// direction means no axis is created, and null end params become defaults.
        /// </summary>
        internal IfcStructuralCurveMember(IfcStructuralAnalysisModel parent, IfcElement base_, IfcStructuralPointConnection A, IfcStructuralPointConnection B, IfcStructuralCurveTypeEnum type, int id, List<int> index) : this(
            parent, base_, A, new Vector3d(), B, new Vector3d(), type, Vector3d.Unset, null, null, id, index) { }

        public IfcStructuralCurveMember(IfcStructuralAnalysisModel sm, IfcElement physical, IfcStructuralPointConnection A, Vector3d offA,
            IfcStructuralPointConnection B, Vector3d offB, IfcStructuralCurveTypeEnum type, Vector3d dir, StructuralCurveMemberEndParams sp, StructuralCurveMemberEndParams ep, int id) :
            this(sm, physical, A, offA, B, offB, type, dir, sp, ep, id, new List<int>()) { }

        /// <summary>
        /// When a physical element is given, its material profile is used for the member. After
        /// construction, the element is linked back to this member through AssignStructuralMember.
        /// </summary>
        internal IfcStructuralCurveMember(IfcStructuralAnalysisModel parent, IfcElement base_, IfcStructuralPointConnection A, Vector3d offA,
            IfcStructuralPointConnection B, Vector3d offB, IfcStructuralCurveTypeEnum type, Vector3d dir, StructuralCurveMemberEndParams sp, StructuralCurveMemberEndParams ep, int id, List<int> index) : this(parent, A, offA, B, offB, type,
                base_ == null ? null : base_.GetMaterialProfile(), dir, sp, ep, id, index)
        {
            // Runs after the whole constructor chain, so the element receives a fully built member
            // with both end relations in place.
            if (base_ != null) { base_.AssignStructuralMember(this, index); }
        }

        /// <summary>
        /// Builds the edge from the two connections' vertices without an index list, then delegates
        /// with a new empty index list.
        /// </summary>
        internal IfcStructuralCurveMember(IfcStructuralAnalysisModel parent, IfcStructuralPointConnection A, Vector3d offA,
            IfcStructuralPointConnection B, Vector3d offB, IfcStructuralCurveTypeEnum type, IfcMaterialProfile matprop, Vector3d dir, 
            StructuralCurveMemberEndParams sp, StructuralCurveMemberEndParams ep, int id) : this(parent, 
            new IfcEdge(A.GetVertex() as IfcVertex, B.GetVertex() as IfcVertex), A, offA, B, offB, type, matprop, dir, sp, ep, id, new List<int>()){ }

        internal IfcStructuralCurveMember(IfcStructuralAnalysisModel parent, IfcStructuralPointConnection A, Vector3d offA,
            IfcStructuralPointConnection B, Vector3d offB, IfcStructuralCurveTypeEnum type, IfcMaterialProfile matprop, Vector3d dir,
            StructuralCurveMemberEndParams sp, StructuralCurveMemberEndParams ep, int id, List<int> index) : this(parent,
            new IfcEdge(A.GetVertex() as IfcVertex, B.GetVertex() as IfcVertex, index), A, offA, B, offB, type, matprop, dir, sp, ep, id, index)
        { }

        /// <summary>
        /// Main constructor. The base wraps the edge in a topology representation and sets the
        /// material. The body adds both end relations and, if given, the axis.
        /// </summary>
        internal IfcStructuralCurveMember(IfcStructuralAnalysisModel parent, IfcEdge edge, IfcStructuralPointConnection A, Vector3d offA,
            IfcStructuralPointConnection B, Vector3d offB, IfcStructuralCurveTypeEnum type, IfcMaterialProfile matprop, Vector3d dir,
            StructuralCurveMemberEndParams sp, StructuralCurveMemberEndParams ep, int id, List<int> index) : base(parent, new IfcTopologyRepresentation(edge, StringTable.Get(16480), index), matprop, id, index)
        {
            // Null end parameters are replaced by empty ones, so the relations below get null
            // conditions and zero eccentricity rather than failing on a null reference.
            StructuralCurveMemberEndParams sep = sp == null ? new StructuralCurveMemberEndParams() : sp;
            StructuralCurveMemberEndParams eep = ep == null ? new StructuralCurveMemberEndParams() : ep;
            mPredefinedType = type;
            // An offset counts only if it is valid and longer than twice the model tolerance. For
            // example, with tolerance 0.001, an offset of length 0.0015 yields a plain relation,
            // while one of length 0.003 yields an eccentric one.
            if (offA.IsValid && offA.Length > model.Tolerance * 2) {
                IfcRelConnectsWithEccentricity cga = new IfcRelConnectsWithEccentricity(this, A, new IfcConnectionPointEccentricity(model, A.GetVertex() as IfcPointOrVertexPoint, offA, index), index);
                cga.Description = StringTable.Get(16502); cga.AppliedCondition = sep.mBoundaryCondition; cga.AdditionalConditions = sep.mReleased; cga.SupportedLength = sep.mEccentricity; cga.ConditionCoordinateSystem = sep.mEccentricityPlacement;
            } else{ 
                // The start relation is marked with the 16502 description, and the end relation
                // with 16496. The same end parameters are copied whichever relation type is
                // chosen.
                IfcRelConnectsStructuralMember ga = new IfcRelConnectsStructuralMember(this, A, index); ga.Description = StringTable.Get(16502); 
                ga.AppliedCondition = sep.mBoundaryCondition; ga.AdditionalConditions = sep.mReleased; ga.SupportedLength = sep.mEccentricity; ga.ConditionCoordinateSystem = sep.mEccentricityPlacement;
            }
            if (offB.IsValid && offB.Length > model.Tolerance * 2) {
                IfcRelConnectsWithEccentricity cgb = new IfcRelConnectsWithEccentricity(this, B, new IfcConnectionPointEccentricity(model, B.GetVertex() as IfcPointOrVertexPoint, offB, index), index);
                cgb.Description = StringTable.Get(16496); cgb.AppliedCondition = eep.mBoundaryCondition; cgb.AdditionalConditions = eep.mReleased; cgb.SupportedLength = eep.mEccentricity; cgb.ConditionCoordinateSystem = eep.mEccentricityPlacement;
            }else{ 
                IfcRelConnectsStructuralMember gb = new IfcRelConnectsStructuralMember(this, B, index); gb.Description = StringTable.Get(16496); 
                gb.AppliedCondition = eep.mBoundaryCondition; gb.AdditionalConditions = eep.mReleased; gb.SupportedLength = eep.mEccentricity; gb.ConditionCoordinateSystem = eep.mEccentricityPlacement;
            }
            // An invalid direction leaves mAxis at 0. getDirection then returns Vector3d.Unset,
            // provided no IfcDirection is found at that index.
            if (dir.IsValid) { mAxis = IfcDirection.Create(model, dir, index).Index; }
        }

        /// <summary>
        /// Creates an empty member and fills it from the parameter list of a STEP definition
        /// string.
        /// </summary>
        internal static IfcStructuralCurveMember Parse(string strDef)
        {
            IfcStructuralCurveMember c = new IfcStructuralCurveMember(); int ipos = 0;
            parseFields(c, UtilityIFC.ExtractParameters(strDef), ref ipos);
            return c;
        }

        internal static void parseFields(IfcStructuralCurveMember a, List<string> arrFields, ref int ipos)
        {
            IfcStructuralMember.parseFields(a, arrFields, ref ipos);
            // STEP writes enumerations between dots, so the first and last characters are stripped
            // before Enum.Parse. For example, ".RIGID_JOINED_MEMBER." becomes
            // "RIGID_JOINED_MEMBER". An unknown value throws.
            string s = arrFields[ipos++]; a.mPredefinedType = (IfcStructuralCurveTypeEnum)Enum.Parse(typeof(IfcStructuralCurveTypeEnum), s.Substring(1, s.Length - 2));
            // IFC2x3 records have no axis field, so the position counter advances only for other
            // schemas. This matches the two branches in STPData.
            if (UtilityIFC.ActiveModel.Schema != Schema.IFC2x3) { a.mAxis = UtilityIFC.Step.ParseLink(arrFields[ipos++]); }
        }

        internal override string STPData()
        {
            // For IFC2x3 a fixed string replaces the axis link, keeping the field count in line
            // with what parseFields expects for that schema.
            return base.STPData() + StringTable.Get(14847) + mPredefinedType.ToString() + (model.Schema == Schema.IFC2x3 ? StringTable.Get(12851) : StringTable.Get(15549) + UtilityIFC.Step.LinkToString(mAxis) );
        }

        /// <summary>
        /// Returns the geometry of the first IfcEdge found in any topology representation.
        /// Line.Unset means no such edge exists.
        /// </summary>
        internal Line getLine()
        {
            IfcProductRepresentation pr = Representation; 
            foreach (IfcRepresentation r in pr.Representations)
            {
                IfcTopologyRepresentation tr = r as IfcTopologyRepresentation;
                if (tr == null) { continue; }
                List<IfcRepresentationItem> riarr = tr.ItemsOfType;
                foreach (IfcRepresentationItem ri in riarr) { IfcEdge e = ri as IfcEdge; if (e != null) { return e.geometry(); } }
            }
            return Line.Unset;
        }

        internal Vector3d getDirection()
        {
            IfcDirection r = model.Entities[mAxis] as IfcDirection;
            if (r != null) { return r.Vector; } return Vector3d.Unset;
        }

        /// <summary>
        /// Only members with exactly two point connections among their relations are converted.
        /// Anything else returns false and adds nothing to the structure model.
        /// </summary>
        internal bool RawFrameToStructModel(StructureModel strmod, ref int maxid)
        {
            List<IfcRelConnectsStructuralMember> elmParts = mConnectedBy; List<IfcStructuralPointConnection> lpt = new List<IfcStructuralPointConnection>();
            foreach(IfcRelConnectsStructuralMember sep in elmParts){ IfcStructuralPointConnection spt = sep.RelatedStructuralConnection as IfcStructuralPointConnection;
                if(spt == null){continue;} lpt.Add(spt); }
            if(lpt.Count == 2){
                StructElem mem = new StructElem();
                // maxid is refreshed from the element registry through maxIndex and serves as the
                // default element id. It is passed by ref, so the caller sees the updated value.
                maxid = strmod.ModelRegistry.Elements2.maxIndex(maxid);
                int idm, idn = maxid;
                // A positive integer Name, or failing that Description, is used as the id if that
                // registry slot is empty. For example, Name "12" with Elements2[12] null gives id
                // 12; Name "A" with Description "7" taken falls back to maxid.
                if (int.TryParse(Name, out idm) && idm > 0 && strmod.ModelRegistry.Elements2[idm] == null) { idn = idm; }
                else if (int.TryParse(Description, out idm) && idm > 0 && strmod.ModelRegistry.Elements2[idm] == null) { idn = idm; }
                // The chosen id is written to both the new element and this member's mID.
                mID = mem.ID = idn;
                // Without a Name, the element name is a fixed prefix followed by the id.
                mem.Name = !string.IsNullOrEmpty(Name) ? Name : StringTable.Get(16508) + mID;

                // Create material
                IfcMaterialSelect ms = MaterialSelect;
                // Falls back to the material of the physical element from the element relation
                // when the member has none of its own.
                if(ms == null && mConnectsStructuralElement != null){
                    IfcElement igrx = mConnectsStructuralElement.getRelatingElement();if(igrx != null){ms = igrx.MaterialSelect;}
                } IfcMaterialProfile msp = ms as IfcMaterialProfile;if(msp == null){ IfcMaterialProfileSetUsage mssu = ms as IfcMaterialProfileSetUsage;
                    // A profile set usage or profile set is reduced to a single material profile.
                    // If none results, the material is taken directly and the profile comes from
                    // profile associations, where the last one found wins.
                    if(mssu != null) { msp = mssu.ForProfileSet.GetMaterialProfile(); } else {
                        IfcMaterialProfileSet mss = ms as IfcMaterialProfileSet; if(mss != null){ msp = mss.GetMaterialProfile(); } } }
                IfcMaterial im = null; IfcProfileDef profdef = null; string matname = "";
                if(msp != null){ im = msp.Material; profdef = msp.Profile; matname = msp.Name; }
                else{ im = ms as IfcMaterial; foreach(IfcRelAssociates ra in associations){ IfcRelAssociatesProfileDef rapd = ra as IfcRelAssociatesProfileDef; if(rapd != null){ profdef = rapd.RelatingProfileDefinition.ProfileDefinition; matname = profdef == null ? rapd.RelatingProfileDefinition.Name : profdef.Name; } } }
                // A section is created or found only when a name was resolved. Its properties and
                // material are filled only when a profile and material exist, and its id becomes
                // the element's property id.
                if(!string.IsNullOrEmpty(matname)){ var sct = strmod.ModelRegistry.Sections.establishByName(matname); if (profdef != null) sct.mSectProps = profdef.GetProperties(); if (im != null) sct.Material = im.Name; mem.mPropID = sct.ID; }

                // The start node and its offsets and releases are taken from the relation of
                // lpt[0], the end from lpt[1]. Offsets and release arrays stay null unless some
                // end supplies one.
                mem.mKeyWord = mKeyWord; mem.mNodes = new System.Int32[2];
                // Nodes are read from the relations of the two point connections in lpt.
                IfcRelConnectsStructuralMember sd = elmParts.Find(r => r.RelatedStructuralConnection == lpt[0]); IfcRelConnectsWithEccentricity cg = sd as IfcRelConnectsWithEccentricity; mem.mNodes[0] = lpt[0].mID;
                // An eccentric start relation always creates the offset array. A non-point
                // constraint gives a zero start offset, and the end slot is zero until filled
                // below.
                if(cg != null){IfcConnectionPointEccentricity itmp = cg.ConnectionConstraint as IfcConnectionPointEccentricity; mem.mOffsets = new Vector3d[]{ (itmp == null) ? new Vector3d(0.0, 0.0, 0.0) : itmp.Eccentricity, new Vector3d(0.0, 0.0, 0.0)}; } 
                IfcBoundaryNodeCondition cond = sd.AppliedCondition as IfcBoundaryNodeCondition;
                if(cond != null){ mem.mReleases= new StructElementRelease[]{cond.GetRelease(), (new StructElementRelease()) }; }
                // lpt was built from elmParts, so Find returns a relation here, and
                // sd.AppliedCondition can be read safely.
                sd = elmParts.Find(r => r.RelatedStructuralConnection == lpt[1]); mem.mNodes[1] = lpt[1].mID; cg = sd as IfcRelConnectsWithEccentricity;
                // The end offset either fills slot 1 of an existing array or creates a new one
                // with a zero start offset.
                if(cg != null){IfcConnectionPointEccentricity itmp = cg.ConnectionConstraint as IfcConnectionPointEccentricity; if(itmp != null ) {if (mem.mOffsets == null){ mem.mOffsets = new Vector3d[]{new Vector3d(0.0, 0.0, 0.0), itmp.Eccentricity}; } else { mem.mOffsets[1] = itmp.Eccentricity; } }  }
                cond = sd.AppliedCondition as IfcBoundaryNodeCondition;
                // The same pattern applies to releases: fill slot 1 if the start created the
                // array, otherwise create it with a default start release.
                if(cond != null){ if(mem.mReleases != null){ mem.mReleases[1] = cond.GetRelease(); } else { mem.mReleases= new StructElementRelease[]{ (new StructElementRelease()), cond.GetRelease()}; } }
                // Uses the stored axis direction, or Vector3d.Unset when no IfcDirection exists at
                // mAxis.
                mem.mOrientVector = getDirection();
                strmod.ModelRegistry.addElement(mem); return true;
            } return false;
        }
    }

    /// <summary>
    /// Per-end data copied onto the end relation: boundary condition, released condition, supported
    /// length, and the coordinate system for the condition.
    /// </summary>
    public class StructuralCurveMemberEndParams
    {
        internal IfcBoundaryCondition mBoundaryCondition;
        internal IfcStructuralConnectionCondition mReleased;
        internal double mEccentricity;
        internal IfcAxis2Placement3D mEccentricityPlacement;
        internal StructuralCurveMemberEndParams() { }
        internal StructuralCurveMemberEndParams(IfcBoundaryCondition bc, IfcStructuralConnectionCondition released, double eccentricity, IfcAxis2Placement3D ecc){
            mBoundaryCondition = bc; mReleased = released; mEccentricity = eccentricity; mEccentricityPlacement = ecc;
        }
    }

    /// <summary>
    /// Analysis Parameter Class for IfcStructuralMember
    /// </summary>
    public class StructuralCurveMemberParams
    {
        /// <summary>
        /// Defaults give an undefined curve type and empty end parameters, so a default instance
        /// never holds null end parameters.
        /// </summary>
        internal IfcStructuralCurveTypeEnum mCurveType = IfcStructuralCurveTypeEnum.NOTDEFINED;
        internal StructuralCurveMemberEndParams mStartParams = new StructuralCurveMemberEndParams();
        internal StructuralCurveMemberEndParams mEndParams = new StructuralCurveMemberEndParams();

        internal int mAllowHinge = 1, mBoundaries = 1, mSubSpan = 1;
        internal double mImperfection = 0.0;

        internal List<Point3d> mControlPoints = new List<Point3d>();
        internal List<Curve> mDiaphragms = new List<Curve>();

        internal StructuralCurveMemberParams() { }
        /// <summary>
        /// Null end parameters keep the defaults. cpt and diaph must not be null, because
        /// List.AddRange throws ArgumentNullException; their items are copied into the lists owned
        /// here.
        /// </summary>
        internal StructuralCurveMemberParams(IfcStructuralCurveTypeEnum ct, StructuralCurveMemberEndParams sep, StructuralCurveMemberEndParams eep,
            int allowhing, int boundaries, int subspan, double imperfection, List<Point3d> cpt, List<Curve> diaph)
        {
            mCurveType = ct;
            if (sep != null) { mStartParams = sep; }
            if (eep != null) { mEndParams = eep; }
            mAllowHinge = allowhing;
            mBoundaries = boundaries;
            mSubSpan = subspan;
            mImperfection = imperfection;
            mControlPoints.AddRange(cpt);
            mDiaphragms.AddRange(diaph);

        }
    }
}
