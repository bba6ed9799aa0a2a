/*
 * Describes nonlinear static load cases and their option objects, and writes them into a model
 * through the ETABSv1 cSapModel API. AddToModel first creates the case by name. Every later setter
 * (loads, mass source, geometric nonlinearity, initial case and the optional control objects)
 * addresses the case by that same name, so it must already exist. The staged-construction subclass
 * follows the same sequence through StaticNonlinearStaged. It then adds stage definitions, after
 * which each stage writes its own details by its 1-based stage number. Each option object keeps
 * its own defaults and writes itself to the case it is given.
 */
using ETABSv1;
using System.Collections.Generic;
using System.Linq;
using ZenviNia.Structure;

namespace ZenviNia.Structure.SAP
{
    public class SAPLoadCaseNonLinear : SAPLoadCase
    {
        /// <summary>
        /// When this is null, AddToModel makes no SetInitialCase call and ToString reports the
        /// initial condition as "Zero".
        /// </summary>
        internal SAPLoadCaseNonLinear InitialCase = null;
        internal SAPFullLoadApplicationControl LoadApplicationControl = null;
        internal SAPNonLinearSolutionOptions SolutionOptions = null;
        internal SAPTargetForceOptions TargetForceOptions = null;
        /// <summary>
        /// No initializer is given here, so a case built without this argument keeps the enum's
        /// default value. AddToModel sends that value shifted up by one.
        /// </summary>
        internal SAPHingeUnloading HingeUnloading;
        internal SAPMassSource MassSource = null;
        /// <summary>
        /// No constructor sets this. It reaches the model only if it is assigned before AddToModel
        /// runs, and only in the non-staged path.
        /// </summary>
        public SAPResultsSavedOptions mResultsSaved = null;
        /// <summary>
        /// Sent to the model as the enum's integer value.
        /// </summary>
        internal SAPGeometricNonLinearity GeometricNonlinearity = SAPGeometricNonLinearity.PDeltaLargeDisp;
        public SAPLoadCaseNonLinear() : base() { }
        public SAPLoadCaseNonLinear(string name) : base(name) { }

        /// <summary>
        /// This form leaves MassSource null, so AddToModel skips the mass-source call.
        /// </summary>
        public SAPLoadCaseNonLinear(string name, SAPGeometricNonLinearity geomNonLin, SAPLoadCaseNonLinear initial, SAPFullLoadApplicationControl loadCtrl,  SAPNonLinearSolutionOptions solveOpt, SAPTargetForceOptions targetForceOpt, SAPHingeUnloading hingeUnloading,  List<SAPLoadPattern> patterns, List<double> factors) : base(name, patterns, factors)
        {
            GeometricNonlinearity = geomNonLin;
            InitialCase = initial;
            LoadApplicationControl = loadCtrl;
            SolutionOptions = solveOpt;
            TargetForceOptions = targetForceOpt;
            HingeUnloading = hingeUnloading;
        }
        public SAPLoadCaseNonLinear(string name, SAPGeometricNonLinearity geomNonLin, SAPLoadCaseNonLinear initial, SAPFullLoadApplicationControl loadCtrl,  
          SAPNonLinearSolutionOptions solveOpt, SAPTargetForceOptions targetForceOpt, SAPHingeUnloading hingeUnloading, 
          SAPMassSource sAPMassSource, List<SAPLoadPattern> patterns, List<double> factors)
            : base(name, patterns, factors)
        {
            MassSource = sAPMassSource;
            GeometricNonlinearity = geomNonLin;
            InitialCase = initial;
            LoadApplicationControl = loadCtrl;
            SolutionOptions = solveOpt;
            TargetForceOptions = targetForceOpt;
            HingeUnloading = hingeUnloading;
        }
        /// <summary>
        /// Spaces are removed from the name and the results-saved label is followed by no value.
        /// For example, a case named "Push X" with no initial case gives "NonLinear
        /// Analysis:\tPushX\tResults Saved:\t\tInitial Condition:\tZero".
        /// </summary>
        public override string ToString()
        {
            string sng = this is SAPLoadCaseStagedConstruction ? "Saved Results:\t" : "Results Saved:\t";
            return "NonLinear Analysis:\t" + Name.Replace(" ", "") + "\t" + sng + "\tInitial Condition:\t" + (InitialCase == null ? "Zero" : InitialCase.Name);
        }
        internal override bool AddToModel(cSapModel m_model, double m_dScale)
        {
            // This must come first, because every later call finds the case by Name.
            int res = m_model.LoadCases.StaticNonlinear.SetCase(Name);
            // Builds three parallel arrays with one entry per pattern/factor pair. For example,
            // pairs (Dead, 1.0) and (Live, 0.5) give loadName {Dead, Live}, loadType {Load, Load}
            // and sf {1.0, 0.5}.
            if (ConditionsAndFactors.Count > 0)
            {
                int count = ConditionsAndFactors.Count;
                string[] loadType = new string[count];
                string[] loadName = new string[count];
                double[] sf = new double[count];
                for (int i = 0; i < count; i++)
                {
                    PatternAndFactor paf = ConditionsAndFactors[i];
                    // paf.Pattern is the key into the registry's load patterns. The API receives
                    // the pattern's Name.
                    SAPLoadPattern lp = ProjectContext.ModelRegistry.LoadPatterns[paf.Pattern];
                    loadName[i] = lp.Name;
                    loadType[i] = "Load";
                    sf[i] = paf.mScaleFactor;
                }
                // The arrays are passed by ref because the ETABSv1 method signature takes them
                // that way.
                m_model.LoadCases.StaticNonlinear.SetLoads(Name, count, ref loadType, ref loadName, ref sf);
            }
            if (MassSource != null)
            {
                m_model.LoadCases.StaticNonlinear.SetMassSource(Name, MassSource.Name);
            }
            m_model.LoadCases.StaticNonlinear.SetGeometricNonlinearity(Name, (int)GeometricNonlinearity);
            if (InitialCase != null)
            {
                m_model.LoadCases.StaticNonlinear.SetInitialCase(Name, InitialCase.Name);
            }
            // Optional controls are skipped when null, so the model keeps whatever it already has
            // for those settings.
            if(LoadApplicationControl != null)
            {
                LoadApplicationControl.ApplyLoadControl(m_model, Name);
            }
            if(SolutionOptions != null)
            {
                SolutionOptions.ApplySolutionControl(m_model, Name, false);
            }
            if(TargetForceOptions != null)
            {
                TargetForceOptions.ApplyTargetForce(m_model, Name, false);
            }
            if(mResultsSaved != null)
            {
                m_model.LoadCases.StaticNonlinear.SetResultsSaved(Name, mResultsSaved.mSaveMultiple, mResultsSaved.mMinSavedStates, mResultsSaved.mMaxSavedStates, mResultsSaved.mPositiveOnly);
            }
            
            // The enum's integer value is shifted up by one before sending. For example, a member
            // with value 0 is sent as 1.
            m_model.LoadCases.StaticNonlinear.SetHingeUnloading(Name, (int)HingeUnloading + 1);
            return true;
        }
    }
    /// <summary>
    /// Staged construction reuses the nonlinear settings but is built with base(name), so it has no
    /// patterns or factors. LoadApplicationControl and mResultsSaved are never used here.
    /// </summary>
    public class SAPLoadCaseStagedConstruction : SAPLoadCaseNonLinear
    {
        public enum ResultsSaved
        {
            End_of_final_stage = 0,
            End_of_each_stage = 1,
            Start_and_end_of_each_stage = 2
        }
        /// <summary>
        /// Sent as the enum's integer value: 0, 1 or 2 in the order declared.
        /// </summary>
        internal ResultsSaved StagesResultsSaved;
        internal List<SAPStage> Stages = new List<SAPStage>();
        internal bool MaterialPropTimeDependent = true;
        public SAPLoadCaseStagedConstruction(string name, SAPGeometricNonLinearity geomNonLin, SAPLoadCaseNonLinear initial, SAPNonLinearSolutionOptions solveOpt, SAPTargetForceOptions targetForceOpt, SAPHingeUnloading hingeUnloading, SAPMassSource sAPMassSource, List<SAPStage> stages, ResultsSaved resultsaved, bool matPropTimeDependent)
          : base(name)
        {
            
            MaterialPropTimeDependent = matPropTimeDependent;
            MassSource = sAPMassSource;
            GeometricNonlinearity = geomNonLin;
            InitialCase = initial;
            SolutionOptions = solveOpt;
            TargetForceOptions = targetForceOpt;
            HingeUnloading = hingeUnloading;
            Stages = stages;
            StagesResultsSaved = resultsaved;
        }
        internal override bool AddToModel(cSapModel m_model, double m_dScale)
        {
            // Follows the same create-then-configure order as the base class, but through the
            // StaticNonlinearStaged interface. It passes staged=true to the option objects so they
            // write to the staged case.
            int res = m_model.LoadCases.StaticNonlinearStaged.SetCase(Name);
            if (MassSource != null)
            {
                res = m_model.LoadCases.StaticNonlinearStaged.SetMassSource(Name, MassSource.Name);
            }
            m_model.LoadCases.StaticNonlinearStaged.SetGeometricNonlinearity(Name, (int)GeometricNonlinearity);
            if (InitialCase != null)
            {
                m_model.LoadCases.StaticNonlinearStaged.SetInitialCase(Name, InitialCase.Name);
            }
            if (SolutionOptions != null)
            {
                SolutionOptions.ApplySolutionControl(m_model, Name, true);
            }
            if (TargetForceOptions != null)
            {
                TargetForceOptions.ApplyTargetForce(m_model, Name, true);
            }
            m_model.LoadCases.StaticNonlinearStaged.SetHingeUnloading(Name, (int)HingeUnloading + 1);
            // Sends the stage results choice, with both following arguments fixed at 1.
            m_model.LoadCases.StaticNonlinearStaged.SetResultsSaved(Name, (int)StagesResultsSaved, 1, 1);
            m_model.LoadCases.StaticNonlinearStaged.SetMaterialNonlinearity(Name, MaterialPropTimeDependent);
            // Builds parallel arrays with one entry per stage, in list order. An empty Stages list
            // sends a count of 0 and empty arrays.
            int nms = Stages.Count;
            double[] dur = new double[nms];
            bool[] span = new bool[nms];
            string[] name = new string[nms];
            string[] notes = new string[nms];
            for(int i = 0; i < nms; i++)
            {
                SAPStage stage = Stages[i];
                dur[i] = stage.Duration;
                span[i] = stage.Output;
                name[i] = stage.Name;
                notes[i] = stage.Comment;
            }
            // A nonzero return ends the method with false before any per-stage details are
            // written.
            int ret = m_model.LoadCases.StaticNonlinearStaged.SetStageDefinitions_2(Name, Stages.Count, ref dur, ref span, ref name, ref notes);
            if (ret != 0)
                return false;
            // Stage numbers start at 1, so Stages[0] is written as stage 1.
            for(int i = 0; i < nms; i++)
            {
                Stages[i].updateCOM(m_model, Name, i+1);
            }
            return true;
        }
    }
    /// <summary>
    /// Holds the solver iteration limits and tolerances for a nonlinear case. Defaults apply when
    /// the parameterless constructor is used.
    /// </summary>
    public class SAPNonLinearSolutionOptions
    {
        internal int MaxTotalSteps = 200;
        internal int MaxFailedSubSteps = 50;
        internal int MaxIterCS = 10;
        internal int MaxIterNR = 40;
        internal int MaxLineSearchPerIter = 20;
        internal double TolConvD = 0.0001;
        internal double TolEventD = 0.01;
        internal double TolLineSearch = 0.1;
        internal double LineSearchStepFactor = 1.618;
        internal bool UseEventStepping = true;
        public SAPNonLinearSolutionOptions() : base()
        {

        }
        /// <summary>
        /// The parameters come in the same order the API call takes them, which is not the order
        /// the fields are declared in.
        /// </summary>
        public SAPNonLinearSolutionOptions(int maxTotalSteps, int maxFailedSubSteps, int maxIterCS, int maxIterNR, double tolConvD, 
            bool useEventStepping, double tolEventD, int maxLineSearchPerlter, double tolLineSearch, double lineSearchStepFact) : this()
        {
            MaxTotalSteps = maxTotalSteps;
            MaxFailedSubSteps = maxFailedSubSteps;
            MaxIterCS = maxIterCS;
            MaxIterNR = maxIterNR;
            TolConvD = tolConvD;
            UseEventStepping = useEventStepping;
            TolEventD = tolEventD;
            MaxLineSearchPerIter = maxLineSearchPerlter;
            TolLineSearch = tolLineSearch;
            LineSearchStepFactor = lineSearchStepFact;
            
        }
        /// <summary>
        /// The staged flag picks the StaticNonlinearStaged or StaticNonlinear interface. The same
        /// values go to either one.
        /// </summary>
        internal bool ApplySolutionControl(cSapModel m_Model, string name, bool staged)
        {
            if(staged)
                m_Model.LoadCases.StaticNonlinearStaged.SetSolControlParameters(name, MaxTotalSteps, MaxFailedSubSteps, MaxIterCS, MaxIterNR, TolConvD, UseEventStepping, TolEventD, MaxLineSearchPerIter, TolLineSearch, LineSearchStepFactor);
            else
                m_Model.LoadCases.StaticNonlinear.SetSolControlParameters(name, MaxTotalSteps, MaxFailedSubSteps, MaxIterCS, MaxIterNR, TolConvD, UseEventStepping, TolEventD, MaxLineSearchPerIter, TolLineSearch, LineSearchStepFactor);
            return true;
        }
    }
    /// <summary>
    /// Holds the target-force iteration settings. NoStop defaults to false because it has no
    /// initializer.
    /// </summary>
    public class SAPTargetForceOptions
    {
        internal int MaxIter = 10;
        internal double TolConvF = 0.01;
        internal double AccelFactor = 1;
        internal bool NoStop;
        public SAPTargetForceOptions() : base()
        {

        }
        /// <summary>
        /// The tolerance comes before the iteration count here, matching the order of the API call
        /// below.
        /// </summary>
        public SAPTargetForceOptions(double tolConvF, int maxIter, double accelFact, bool noStop) : this()
        {
            TolConvF = tolConvF;
            MaxIter = maxIter;
            AccelFactor = accelFact;
            NoStop = noStop;
        }
        /// <summary>
        /// Writes the values to the staged or non-staged case depending on staged.
        /// </summary>
        internal bool ApplyTargetForce(cSapModel m_Model, string name, bool staged)
        {
            if(staged)
                m_Model.LoadCases.StaticNonlinearStaged.SetTargetForceParameters(name, TolConvF, MaxIter, AccelFactor, NoStop);
            else
                m_Model.LoadCases.StaticNonlinear.SetTargetForceParameters(name, TolConvF, MaxIter, AccelFactor, NoStop);
            return true;
        }
    }
    /// <summary>
    /// Read only by the non-staged AddToModel, which passes all four values to SetResultsSaved.
    /// </summary>
    public class SAPResultsSavedOptions
    {
        public bool mSaveMultiple = false;
        public int mMinSavedStates = 10;
        public int mMaxSavedStates = 100;
        public bool mPositiveOnly = true;
    }
    public class SAPFullLoadApplicationControl
    {
        /// <summary>
        /// The values start at 0, and ApplyLoadControl sends each one plus 1. For example, U1 is
        /// sent as 1 and R3 as 6.
        /// </summary>
        public enum DOF
        {
            U1 = 0,
            U2 = 1,
            U3 = 2,
            R1 = 3,
            R2 = 4,
            R3 = 5
        }
        internal IStructNode Monitor;
        internal DOF Dof;
        public SAPFullLoadApplicationControl() : base() { }
        public SAPFullLoadApplicationControl(IStructNode monitor, DOF dof)
        {
            Monitor = monitor;
            Dof = dof;
        }
        /// <summary>
        /// Requires Monitor to be set, because its Name is read. The parameterless constructor
        /// leaves it null.
        /// </summary>
        internal virtual bool ApplyLoadControl(cSapModel m_Model, string loadCase)
        {
            m_Model.LoadCases.StaticNonlinear.SetLoadApplication(loadCase, 1, 1, 0, 1, (int)Dof + 1, Monitor.Name, "");
            return true;
        }
    }
    public class SAPDisplacementLoadApplicationControl : SAPFullLoadApplicationControl
    {
        internal bool ConjugateDisp = false;
        internal double Displacement;
        public SAPDisplacementLoadApplicationControl(bool conjugateDisp, double displacement, IStructNode monitor, DOF dof) : base(monitor, dof)
        {
            ConjugateDisp = conjugateDisp;
            Displacement = displacement;
        }
        /// <summary>
        /// Sends a different control type than the base class, along with the target Displacement.
        /// ConjugateDisp true is passed as 1 and false as 2.
        /// </summary>
        internal override bool ApplyLoadControl(cSapModel m_Model, string loadCase)
        {
            m_Model.LoadCases.StaticNonlinear.SetLoadApplication(loadCase, 2, ConjugateDisp ? 1 : 2, Displacement, 1, (int)Dof + 1, Monitor.Name, "");
            return true;
        }
    }
}
