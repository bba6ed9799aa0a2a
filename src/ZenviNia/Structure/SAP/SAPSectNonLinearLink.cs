namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Data shared by the nonlinear link properties: per degree of freedom (U1, U2, U3, R1, R2,
    /// R3) whether it is active, fixed and nonlinear, with its effective stiffness and damping;
    /// the distances of the shear springs from the J end, mass and rotational inertias, and the
    /// length and area the properties are defined for.
    /// </summary>
    public abstract class SAPSectNonLinearLink : SAPSectLink
    {
        internal bool[] mDOF, mFixed, mNonLinear;
        internal double[] mKe, mCe;
        internal double mDJ2, mDJ3, mMass, mRot1, mRot2, mRot3, mSpringLength, mSpringArea;

        protected SAPSectNonLinearLink(int id, string name, bool[] dof, bool[] fixity, bool[] nonlinear, double[] ke, double[] ce, double dj2, double dj3, double massM,
            double rot1MLL, double rot2MLL, double rot3MLL, double springLength, double springArea, string notes) : base(id, name)
        {
            mDOF = dof; mFixed = fixity; mNonLinear = nonlinear; mKe = ke; mCe = ce; mDJ2 = dj2; mDJ3 = dj3; mMass = massM;
            mRot1 = rot1MLL; mRot2 = rot2MLL; mRot3 = rot3MLL; mSpringLength = springLength; mSpringArea = springArea; mSapNotes = notes;
        }

        /// <summary>
        /// Writes the weight (mass times g) and mass, the rotational inertias and the length and
        /// area the link is defined for, in model units; true when both are taken.
        /// </summary>
        internal override bool ApplyToModel(ETABSv1.cSapModel m, StructureAnalysisModel.BakeOptions options, StructureAnalysisModel.BakeFactory factory)
        {
            double l = options.lengthScale, f = options.forceScale;
            return m.PropLink.SetWeightAndMass(Name, mMass * 9.80665 * f, mMass * f / l, mRot1 * f * l, mRot2 * f * l, mRot3 * f * l) == 0
                && m.PropLink.SetSpringData(Name, mSpringLength * l, mSpringArea * l * l) == 0;
        }
    }
}
