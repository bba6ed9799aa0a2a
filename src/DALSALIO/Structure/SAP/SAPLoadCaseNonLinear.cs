/*
 * Describes a nonlinear static load case and pushes its full setup into the analysis program
 * through updateCOM. The case is created first, then its loads, geometric nonlinearity and initial
 * case are set. Each optional settings object is then given the case name to write its own part:
 * load application, solution control and target force. Hinge unloading is written last.
 */
namespace ZenviNia.Structure.SAP
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public class SAPLoadCaseNonLinear : SAPLoadCase
    {
        /// <summary>
        /// Only this case's name is passed on; its own settings are not sent from here.
        /// </summary>
        internal SAPLoadCaseNonLinear mInitialCase;
        internal SAPFullLoadApplicationControl mLoadControl;
        internal SAPNonLinearSolutionOptions mSolutionOpt;
        internal SAPTargetForceOptions mTargetForceOpt;
        /// <summary>
        /// This default stays in effect with the parameterless constructor; the full constructor
        /// overwrites it.
        /// </summary>
        internal SAPGeometricNonLinearity mGeomNonLin = SAPGeometricNonLinearity.PDeltaLargeDisp;
        internal SAPHingeUnloading mHingeUnloading;

        public SAPLoadCaseNonLinear()
        {
        }

        /// <summary>
        /// Patterns and factors go to the base constructor, which pairs them by index and uses 1.0
        /// for missing factors. Any settings object may be null, and then that part is not sent.
        /// </summary>
        public SAPLoadCaseNonLinear(string name, SAPGeometricNonLinearity geomNonLin, SAPLoadCaseNonLinear initial, SAPFullLoadApplicationControl loadCtrl, SAPNonLinearSolutionOptions solveOpt, SAPTargetForceOptions targetForceOpt, SAPHingeUnloading hingeUnloading, List<SAPLoadPattern> patterns, List<double> factors) : base(name, patterns, factors)
        {
            this.mGeomNonLin = geomNonLin;
            this.mInitialCase = initial;
            this.mLoadControl = loadCtrl;
            this.mSolutionOpt = solveOpt;
            this.mTargetForceOpt = targetForceOpt;
            this.mHingeUnloading = hingeUnloading;
        }

        public override string ToString() =>
            ("LOADCASE " + this.mName.Replace("-Default", "") + " TYPE NONSTATIC");

        /// <summary>
        /// Every call after SetCase refers to the case by name, so SetCase must come first.
        /// mLoadFactors is read by pattern position, so it needs at least as many entries as
        /// mLoadPatterns.
        /// </summary>
        internal override bool updateCOM(ETABSv1.cSapModel model)
        {
            model.LoadCases.StaticNonlinear.SetCase(this.mName);
            if (this.mLoadPatterns.Count > 0)
            {
                string[] textArray2 = new string[this.mLoadPatterns.Count];
                double[] numArray = new double[this.mLoadPatterns.Count];
                string[] textArray3 = new string[this.mLoadPatterns.Count];
                for (int i = 0; i < this.mLoadPatterns.Count; i++)
                {
                    SAPLoadPattern pattern = base.mModel.Data.LoadPatterns[this.mLoadPatterns[i]];
                    textArray2[i] = pattern.mName;
                    textArray3[i] = "Linear Static";
                    numArray[i] = this.mLoadFactors[i];
                }
                model.LoadCases.StaticNonlinear.SetLoads(this.mName, this.mLoadPatterns.Count, ref textArray3, ref textArray2, ref numArray);
            }
            // The enum value is sent unchanged as the program's code.
            model.LoadCases.StaticNonlinear.SetGeometricNonlinearity(this.mName, (int) this.mGeomNonLin);
            if (this.mInitialCase != null)
            {
                model.LoadCases.StaticNonlinear.SetInitialCase(this.mName, this.mInitialCase.mName);
            }
            if (this.mLoadControl != null)
            {
                this.mLoadControl.updateCOM(model, this.mName);
            }
            if (this.mSolutionOpt != null)
            {
                this.mSolutionOpt.updateCOM(model, this.mName);
            }
            if (this.mTargetForceOpt != null)
            {
                this.mTargetForceOpt.updateCOM(model, this.mName);
            }
            // The hinge-unloading enum is zero-based, so its first value is sent as 1.
            model.LoadCases.StaticNonlinear.SetHingeUnloading(this.mName, (int) (this.mHingeUnloading + 1));
            return true;
        }
    }
}
