/*
 * Represents a uniform distributed load on frames and converts it between three forms: a FRAMELOAD
 * text record, a call into the analysis program and an IFC linear force. The direction code, load
 * type and coordinate system come from StructLoadDist.getDirCode. The target frames come from the
 * list text handled by StructLoad.
 */
namespace ZenviNia.Structure.StructLoads
{
    using ZenviNia.IFC;
    using Rhino.Geometry;
    using System;
    using System.Collections.Generic;

    public class StructLoadBeamUDL : StructLoadDist
    {
        public StructLoadBeamUDL(string list, int caseID, AxisReference axis, bool proj, DIRECTION dir, double load) : base(list, caseID, axis, proj, dir, load)
        {
        }

        /// <summary>
        /// A uniform load on one frame.
        /// </summary>
        public StructLoadBeamUDL(int caseID, int elem, AxisReference axis, bool proj, DIRECTION dir, double load) : this(elem.ToString(), caseID, axis, proj, dir, load)
        {
            // Recorded so that Element can find the single frame.
            mAppliedTo = elem;
        }

        /// <summary>
        /// Sent over the whole length; a force per length scales by forceFactor / lenFactor, a
        /// moment per length by forceFactor.
        /// </summary>
        internal override bool AddToModel(ETABSv1.cSapModel model, double lenFactor, double forceFactor)
        {
            int dir = getDirCode(out int type, out string csys);
            // A force per length is divided by the length factor and a moment per length is not: a
            // load of 2 with forceFactor 10 and lenFactor 4 gives 5 as a force and 20 as a moment.
            double v = base.mLoad * forceFactor / (type == 1 ? lenFactor : 1);
            // Equal start and end values over relative distances 0 to 1 make the load uniform
            // along the whole frame. Replace is false, so the load is added to any loads already
            // there.
            return applyToEach((name, pattern) => model.FrameObj.SetLoadDistributed(name, pattern, type, dir, 0, 1, v, v, csys, true, false, StructObj.DefaultItemType));
        }

        /// <summary>
        /// The frame of a load on one frame; null for a list load or outside a model.
        /// </summary>
        internal ZenviNia.Structure.Elements.StructElem Element()
        {
            return ProjectContext?.ModelRegistry.Elements2[mAppliedTo];
        }

        internal static StructLoadBeamUDL Parse(string str) => 
            parseFields(getFields(str));

        /// <summary>
        /// The keyword check ignores case. Enum texts must match the member names, and a malformed
        /// number or enum throws an exception instead of returning null.
        /// </summary>
        internal static StructLoadBeamUDL parseFields(string[] fields)
        {
            if (fields == null)
            {
                return null;
            }
            string keyWord = TextTools.getKeyWord(fields[0]);
            string str2 = "FRAMELOAD";
            if (string.Compare(keyWord, str2, true) != 0)
            {
                return null;
            }
            // Seven fields hold the keyword, list, case, axis, projection, direction and value.
            // Any other count is read as the eight-field form with a name at index 1, which throws
            // if fewer than eight fields arrive.
            if (fields.Length == 7)
            {
                // PROJ must be an ACCEPT name, and only YES turns projection on.
                StructLoadBeamUDL load = new StructLoadBeamUDL(fields[1], int.Parse(fields[2]), (AxisReference) Enum.Parse(typeof(AxisReference), fields[3]), ((ACCEPT) Enum.Parse(typeof(ACCEPT), fields[4])) == ACCEPT.YES, (DIRECTION) Enum.Parse(typeof(DIRECTION), fields[5]), double.Parse(fields[6], ggBasic.ni));
                load.mSID = TextTools.parseSID(fields[0]);
                return load;
            }
            StructLoadBeamUDL loadd = new StructLoadBeamUDL(fields[2], int.Parse(fields[3]), (AxisReference) Enum.Parse(typeof(AxisReference), fields[4]), ((ACCEPT) Enum.Parse(typeof(ACCEPT), fields[5])) == ACCEPT.YES, (DIRECTION) Enum.Parse(typeof(DIRECTION), fields[6]), double.Parse(fields[7], ggBasic.ni));
            loadd.mSID = TextTools.parseSID(fields[0]);
            loadd.Name = fields[1];
            return loadd;
        }

        public override string ToString()
        {
            string str = "FRAMELOAD";
            // For a virtual load, this strips "VIRTUAL" from the stored SID itself, so calling
            // ToString changes the object.
            if ((base.mSID != "") || (base.Status == StructObj.STATUS.VIRTUALGH))
            {
                if (base.Status == StructObj.STATUS.VIRTUALGH)
                {
                    base.mSID = TextTools.replaceText(base.mSID, "VIRTUAL", "");
                }
                str = str + " SID=" + base.mSID;
            }
            str = str + " NAME=" + this.Name;
            return (str + " LIST=" + this.mList + " CASE=" + base.mCaseId + " AXIS=" + this.mAxisRef.ToString() + " PROJ=" + (this.mProjected ? ACCEPT.YES.ToString() : ACCEPT.NO.ToString()) + " DIR=" + this.mDirection.ToString() + " VALUE=" + base.mLoad.ToString(ggBasic.ni));
        }

        internal override void genIFC(IfcStructuralAnalysisModel sam, IfcStructuralLoadCase lc, List<int> genData)
        {
            // Only X, Y and Z feed the force vector, and only XX, YY and ZZ the moment vector; any
            // other direction leaves both at zero. For example, Y with a load of 3 gives force (0,
            // 3, 0) and no moment.
            Vector3d u = base.mLoad * ((this.mDirection == DIRECTION.X) ? Vector3d.XAxis : ((this.mDirection == DIRECTION.Y) ? Vector3d.YAxis : ((this.mDirection == DIRECTION.Z) ? Vector3d.ZAxis : Vector3d.Zero)));
            Vector3d vectord2 = base.mLoad * ((this.mDirection == DIRECTION.XX) ? Vector3d.XAxis : ((this.mDirection == DIRECTION.YY) ? Vector3d.YAxis : ((this.mDirection == DIRECTION.ZZ) ? Vector3d.ZAxis : Vector3d.Zero)));
            IfcStructuralLoadLinearForce force = new IfcStructuralLoadLinearForce(sam.Unit, this.Name, u, vectord2, genData);
            // The flag passed before the projection flag is the inverse of mAverage.
            lc.addLinearLoad(this.Name, base.getCurveMembers(), force, !this.mAverage, this.mProjected, genData);
        }
    }
}
