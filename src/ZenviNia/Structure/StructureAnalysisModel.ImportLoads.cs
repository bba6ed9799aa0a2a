/*
 * Reads load cases, load combinations, applied loads and groups from a connected ETABS model
 * through its API and registers them in ModelRegistry as the application's own objects. Each
 * import lists names, fetches data through parallel ref arrays, maps the API's integer codes onto
 * local enums, and scales values by the given ScaleFactors. Lookups go by name, so patterns,
 * nodes, frames and areas must already be registered. Load cases must be imported before
 * combinations, which resolve cases by name.
 */
using ZenviNia.Structure;
using System;
using Rhino.Geometry;
using ET = ETABSv1;
using System.Collections.Generic;
using ZenviNia.Structure.SAP;
using System.Linq;

namespace ZenviNia.Structure
{
    public partial class StructureAnalysisModel : StructureModel
    {
        /// <summary>
        /// Walks every load case name and builds a static, nonlinear, modal eigen or response
        /// spectrum case, depending on the type the API reports. Buckling cases and any type not
        /// tested here add nothing. The method returns true whether or not the name list could be
        /// read.
        /// </summary>
        bool ImportLoadCases(StructureModel.ScaleFactors sf, StructObj.STATUS t)
        {
            // These are placeholders that the API call replaces through ref; number_names says how
            // many entries to read from the returned array.
            string[] load_case_names = new string[1];
            int number_names = 0;
            string strName = "";
            // A zero return is treated as success; on any other value nothing is imported.
            if ((EtabsApi.SapModel.LoadCases.GetNameList(ref number_names, ref load_case_names, default(ET.eLoadCaseType)) == 0))
            {
                for (int i = 0; i < number_names; i++){
                    strName = (string)load_case_names.GetValue(i);
                    // An exception while reading one case, such as a cast or lookup failure, is
                    // swallowed, so only that case is dropped and the loop moves on to the next
                    // name.
                    try { 
                    ET.eLoadCaseType type = default(ET.eLoadCaseType);
                    int subType = 0;
                    EtabsApi.SapModel.LoadCases.GetTypeOAPI(strName, ref type, ref subType);
                    int number_load_cases = 0;
                    string[] loadName = new string[0];
                    string[] loadPattern = new string[0];
                    double[] sf1 = new double[0];
                    List<SAPLoadPattern> loadPatterns = new List<SAPLoadPattern>();
                    List<double> values = new List<double>();
                    // A linear static case keeps only its non-null pattern entries and appends
                    // each factor together with its pattern, so loadPatterns and values stay
                    // aligned index for index. For example, patterns {A, null, B} with factors
                    // {1.0, 0, 1.5} give [A, B] and [1.0, 1.5].
                    if (type == ET.eLoadCaseType.LinearStatic)
                    {
                        EtabsApi.SapModel.LoadCases.StaticLinear.GetLoads(strName, ref number_load_cases, ref loadName, ref loadPattern, ref sf1);
                        loadPatterns = new List<SAPLoadPattern>();
                        values = new List<double>();
                        for (int j = 0; j < loadPattern.Length; j++)
                            if (loadPattern[j] != null)
                            {
                                loadPatterns.Add(ModelRegistry.LoadPatterns.getByName(loadPattern[j]));
                                values.Add(sf1[j]);
                            }
                        // The ID comes from the registry's maxIndex, evaluated just before Add, so
                        // each new case takes its number in the order the API lists it.
                        ModelRegistry.LoadCases.Add(new SAPLoadCaseStatic(strName, loadPatterns, values) { ID = ModelRegistry.LoadCases.maxIndex(1), Status = t});
                        continue;
                    }
                    else if (type == ET.eLoadCaseType.NonlinearStatic)
                    {
                        // The geometric nonlinearity code is cast to SAPGeometricNonLinearity
                        // without an offset, so both numberings must match. The DOF and hinge
                        // unloading codes below are instead shifted down by one.
                        int gna = 0;
                        EtabsApi.SapModel.LoadCases.StaticNonlinear.GetGeometricNonlinearity(strName, ref gna);
                        SAPGeometricNonLinearity gn = (SAPGeometricNonLinearity)gna;
                        int initCondna = 0;
                        int applyTo = 0;
                        double loadDuration = 0;
                        int numbersteps = 0;
                        int lmna = 0;
                        string ic = "";
                        string obj = "";
                        // obj receives the name of the control node and applyTo its 1-based degree
                        // of freedom. These two values build the load application control on the
                        // next line.
                        EtabsApi.SapModel.LoadCases.StaticNonlinear.GetLoadApplication(strName, ref initCondna, ref lmna, ref loadDuration, ref numbersteps, ref applyTo, ref obj, ref ic);
                        // The DOF is converted from 1-based to 0-based, so an applyTo of 3 becomes
                        // enum value 2.
                        SAPFullLoadApplicationControl ac = new SAPFullLoadApplicationControl(ModelRegistry.Nodes.getByName(obj), (SAPFullLoadApplicationControl.DOF)(applyTo - 1));
                        int naIter = 0;
                        int naEventIter = 0;
                        int IterationType = 0;
                        int maxLinesearchIter = 0;
                        double convTol = 0;
                        bool stopExcessiveDist = false;
                        double stopExcessiveDistFactor = 0;
                        int stopDivergence = 0;
                        double wlFactor = 0;
                        double wlFactorPercent = 0;
                        // The ten solution parameters are passed to SAPNonLinearSolutionOptions in
                        // the same order in which the API returns them.
                        EtabsApi.SapModel.LoadCases.StaticNonlinear.GetSolControlParameters(strName, ref naIter, ref naEventIter, ref IterationType, ref maxLinesearchIter, ref convTol, ref stopExcessiveDist, ref stopExcessiveDistFactor, ref stopDivergence, ref wlFactor, ref wlFactorPercent);
                        SAPNonLinearSolutionOptions so = new SAPNonLinearSolutionOptions(naIter, naEventIter, IterationType, maxLinesearchIter, convTol, stopExcessiveDist, stopExcessiveDistFactor, stopDivergence, wlFactor, wlFactorPercent);
                        double fidef = 0;
                        int targForceMethod = 0;
                        double model_percent = 0;
                        bool reverseIfNeg = false;
                        EtabsApi.SapModel.LoadCases.StaticNonlinear.GetTargetForceParameters(strName, ref fidef, ref targForceMethod, ref model_percent, ref reverseIfNeg);
                        SAPTargetForceOptions targetForce = new SAPTargetForceOptions(fidef, targForceMethod, model_percent, reverseIfNeg);
                        int huna = 0;
                        EtabsApi.SapModel.LoadCases.StaticNonlinear.GetHingeUnloading(strName, ref huna);
                        // The hinge unloading code is also 1-based, so API code 1 maps to enum
                        // value 0.
                        SAPHingeUnloading hu = (SAPHingeUnloading)(huna - 1);
                        string initialCase = "";
                        EtabsApi.SapModel.LoadCases.StaticNonlinear.GetInitialCase(strName, ref initialCase);
                        // Loads are gathered in the same way as for linear static cases: null
                        // pattern entries are skipped and factors stay paired with their patterns.
                        EtabsApi.SapModel.LoadCases.StaticNonlinear.GetLoads(strName, ref number_load_cases, ref loadName, ref loadPattern, ref sf1);
                        loadPatterns = new List<SAPLoadPattern>();
                        values = new List<double>();
                        for (int j = 0; j < loadPattern.Length; j++)
                            if (loadPattern[j] != null)
                            {
                                loadPatterns.Add(ModelRegistry.LoadPatterns.getByName(loadPattern[j]));
                                values.Add(sf1[j]);
                            }
                        // The initial case is found only if it was registered before this one. The
                        // as cast yields null when the named case is not a SAPLoadCaseNonLinear.
                        // An empty name is still passed to getByName, because only null is tested.
                        ModelRegistry.LoadCases.Add(new SAPLoadCaseNonLinear(strName, gn, initialCase == null ? null : ModelRegistry.LoadCases.getByName(initialCase) as SAPLoadCaseNonLinear, ac, so, targetForce, hu, loadPatterns, values) { ID = ModelRegistry.LoadCases.maxIndex(1), Status= t});
                        continue;
                    }
                    else if (type == ET.eLoadCaseType.Buckling)
                        continue;
                    else if (type == ET.eLoadCaseType.Modal)
                    {
                        // Modal cases with subType 2 are not imported; every other modal subtype
                        // becomes an eigen case with only its name.
                        if(subType != 2)
                            ModelRegistry.LoadCases.Add(new SAPLoadCaseModalEigen(strName) { ID = ModelRegistry.LoadCases.maxIndex(1), Status = t });
                        continue;
                    }
                    else if (type == ET.eLoadCaseType.ResponseSpectrum)
                    {
                        // These starting values are what the options receive whenever a Get call
                        // below does not overwrite them.
                        string[] fn = new string[0];
                        string[] function = new string[0];
                        double[] fsf = new double[0];
                        string modalCase = "";
                        int mct = 1;
                        int cmcd = 1;
                        double ccoef = 1;
                        double period = 0;
                        double sfModal = 1;
                        double earthquake_factor = 0;
                        double time = 60;
                        double dampConstant = .05;
                        // loadPattern, fn, sf1, function and fsf come back as parallel arrays with
                        // number_load_cases entries, and the loop below reads them by index j.
                        EtabsApi.SapModel.LoadCases.ResponseSpectrum.GetLoads(strName, ref number_load_cases, ref loadPattern, ref fn, ref sf1, ref function, ref fsf);
                        EtabsApi.SapModel.LoadCases.ResponseSpectrum.GetModalCase(strName, ref modalCase);
                        EtabsApi.SapModel.LoadCases.ResponseSpectrum.GetModalComb(strName, ref mct, ref sfModal, ref period, ref time);
                        EtabsApi.SapModel.LoadCases.ResponseSpectrum.GetDampConstant(strName, ref dampConstant);
                        EtabsApi.SapModel.LoadCases.ResponseSpectrum.GetDirComb(strName, ref cmcd, ref ccoef);
                        EtabsApi.SapModel.LoadCases.ResponseSpectrum.GetEccentricity(strName, ref earthquake_factor);
                        // Both the modal combination type and the directional combination code are
                        // 1-based in the API and are shifted down by one for the local enums.
                        SAPResponseSpectrumModalCombOptions ct = new SAPResponseSpectrumModalCombOptions((SAPResponseSpectrumModalCombOptions.ModalCombType)(mct - 1), sfModal, period, time, (SAPResponseSpectrumModalCombOptions.DirectionalCombination)(cmcd - 1), ccoef);
                        List<SAPResponseSpectrumAppliedLoad> funcs = new List<SAPResponseSpectrumAppliedLoad>();
                        for (int j = 0; j < number_load_cases; j++)
                        {
                            SAPResponseAnalysisAppliedLoad.DIRECTION dir;
                            // The return value of TryParse is ignored. An entry name that does not
                            // parse leaves dir at default(DIRECTION), because TryParse sets its
                            // out value to the default on failure.
                            Enum.TryParse(loadPattern[j], out dir);
                            StructLoads.ResponseSpectra rr = ModelRegistry.ResponseSpectra.getByName(fn[j]);
                            // A function name that is not registered becomes an empty string, and
                            // the applied load is still added.
                            string rsn = rr == null ? "" : rr.Name;
                            funcs.Add(new SAPResponseSpectrumAppliedLoad(rsn, sf1[j], fsf[j], dir));
                        }
                        SAPLoadCaseModal mod = null;
                        // The modal case resolves only if it is already registered as a
                        // SAPLoadCaseModal; otherwise mod stays null.
                        if (modalCase != null)
                            mod = ModelRegistry.LoadCases.getByName(modalCase) as SAPLoadCaseModal;
                        ModelRegistry.LoadCases.Add(new SAPLoadCaseResponseSpectrum(strName, ct, mod, funcs, earthquake_factor, dampConstant) { ID = ModelRegistry.LoadCases.maxIndex(1), Status = t});
                        continue;
                    }
                    }
                    catch 
                    {

                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Imports combinations in two passes over the same name list. The first pass only calls
        /// establishByName for each name. This lets the second pass resolve a combination that
        /// refers to another one listed later.
        /// </summary>
        bool ImportLoadCombinations(StructureModel.ScaleFactors sf, StructObj.STATUS t)
        {
            string[] number_names = new string[1];
            int numberNames = 0;
            string strName = "";
            if (EtabsApi.SapModel.RespCombo.GetNameList(ref numberNames, ref number_names) == 0)
            {
                for (int i = 0; i < numberNames; i++) {
                    strName = (string)number_names.GetValue(i);
                    // The return value is discarded; this pass exists so the getByName lookups of
                    // nested combinations below can find every name.
                    ModelRegistry.LoadCombinations.establishByName(strName);
                }
                for (int i = 0; i < numberNames; i++) {
                    strName = (string)number_names.GetValue(i);
                    StructLoads.StructLoadCaseCombination combo = ModelRegistry.LoadCombinations.establishByName(strName);
                    if (combo != null)
                    {
                        int type = 0;
                        // Nothing assigns this variable before it is stored, so each combination
                        // receives an empty scaleFactorType.
                        string scaleFactorType = "";
                        // The API type code is later cast directly to
                        // StructLoads.StructLoadCaseCombination.Type, so both numberings must
                        // agree.
                        EtabsApi.SapModel.RespCombo.GetTypeOAPI(strName, ref type);
                        int numberCases = 0;
                        ET.eCNameType[] cT = new ET.eCNameType[1];
                        string[] cName = new string[1];
                        double[] SF = new double[1];
                        if (EtabsApi.SapModel.RespCombo.GetCaseList(strName, ref numberCases, ref cT, ref cName, ref SF) == 0)
                        {
                            List<SAPLoadCase> cases = new List<SAPLoadCase>();
                            List<double> caseFactors = new List<double>();
                            List<StructLoads.StructLoadCaseCombination> combos = new List<StructLoads.StructLoadCaseCombination>();
                            List<double> comboFactors = new List<double>();
                            // cT, cName and SF are parallel arrays. Any entry whose type is not
                            // LoadCase is looked up as a combination.
                            for (int j = 0; j < cT.Length; j++) {
                                string cn = cName[j];
                                if (cT[j] == ET.eCNameType.LoadCase) { 
                                    SAPLoadCase lc = ModelRegistry.LoadCases.getByName(cn);
                                    if (lc != null)
                                    {
                                        cases.Add(lc);
                                        caseFactors.Add(SF[j]);
                                    }
                                    else
                                        ggBasic.printMessage(StringTable.Lookup(22555) + strName + StringTable.Lookup(22600) + cn);
                                }
                                else {
                                    StructLoads.StructLoadCaseCombination lcc = ModelRegistry.LoadCombinations.getByName(cn);
                                    if (lcc != null)
                                    {
                                        combos.Add(lcc);
                                        comboFactors.Add(SF[j]);
                                    }
                                    else
                                        ggBasic.printMessage(StringTable.Lookup(22555) + strName + StringTable.Lookup(22626) + cn);
                                }
                            }
                            // Members are stored as registry IDs, in step with the factor lists
                            // that share their index.
                            combo.mCases = cases.ConvertAll(x => x.ID);
                            combo.mFactorsCases = caseFactors;
                            combo.mCombos = combos.ConvertAll(x => x.ID);
                            combo.mFactorsCombos = comboFactors;
                            combo.mType = (StructLoads.StructLoadCaseCombination.Type)type;
                            combo.scaleFactorType = scaleFactorType;
                            combo.Status = t;
                        }
                    }
                }
            }
            // adjustCombos runs even when the name list could not be read.
            ModelRegistry.LoadCombinations.adjustCombos();
            return true;
        }
        /// <summary>
        /// Imports the loads of the group named by the string table entry. It reads point loads on
        /// nodes, uniform area loads, distributed and point frame loads, and frame temperature
        /// loads. It then builds uniform load sets and their area assignments from two database
        /// tables. A single id counter and pattern cache are shared by all the sections.
        /// </summary>
        bool ImportLoads(StructureModel.ScaleFactors sf, StructObj.STATUS t)
        {

            // b and c are reused by every API query below as the item count and object names, and
            // each query overwrites them. The same holds for LoadPat, MyType and F1.
            string[] c = new string[1]; int b = 0;
            string name = "";
            ET.cSapModel SapModel = (EtabsApi.SapModel);
            string[] LoadPat = new string[1];
            string[] CSys = new string[1];
            int[] LCStep = new int[1];
            int[] MyType = new int[1];
            double[] F1 = new double[1];
            double[] F2 = new double[1];
            double[] F3 = new double[1];
            double[] M1 = new double[1];
            double[] M2 = new double[1];
            double[] M3 = new double[1];
            // id is passed to every maxIndex call and updated from its result, so one running
            // counter numbers all loads added here.
            int id = 1;
            // This cache is shared by every section, so each pattern name is resolved at most once
            // per import.
            Dictionary<string, SAPLoadPattern> lps = new Dictionary<string, SAPLoadPattern>();
            if (SapModel.PointObj.GetLoadForce(StringTable.Lookup(22697), ref b, ref c, ref LoadPat, ref LCStep, ref CSys, ref F1, ref F2, ref F3, ref M1, ref M2, ref M3, ET.eItemType.Group) == 0)
            {
                for (int i = 0; i < b; i++)
                {
                    name = (string)c.GetValue(i);
                    SAPLoadPattern lp = GetOrLoadPattern((string)LoadPat.GetValue(i), lps);
                    FrameSection node = ModelRegistry.Nodes.getByName(name);
                    // Forces scale by factorF and moments by factorF times factorL. A node or
                    // pattern missing from the registry throws here and ends the whole import.
                    ModelRegistry.Loads.Add(new StructLoads.StructLoadNode(lp.ID, node.ID, sf.ForceFactor * new Vector3d((double)F1.GetValue(i), (double)F2.GetValue(i), (double)F3.GetValue(i)),
                        sf.ForceFactor * sf.LengthFactor * new Vector3d((double)M1.GetValue(i), (double)M2.GetValue(i), (double)M3.GetValue(i))) { ID = id = ModelRegistry.Loads.maxIndex(id) });
                }
            }
            // Area uniform loads are pressures, so they are scaled by force over length squared.
            if (SapModel.AreaObj.GetLoadUniform(StringTable.Lookup(22693), ref b, ref c, ref LoadPat, ref CSys, ref MyType, ref F1, ET.eItemType.Group) == 0)
            {
                // For example, a ForceFactor of 1000 and a LengthFactor of 1000 give a factor of
                // 0.001.
                double factor = (sf.ForceFactor / sf.LengthFactor / sf.LengthFactor);
                for (int i = 0; i < b; i++)
                {
                    name = (string)c.GetValue(i);
                    SAPLoadPattern lp = GetOrLoadPattern((string)LoadPat.GetValue(i), lps);
                    SAPArea area = ModelRegistry.Areas.getByName(name);
                    int itype = (int)MyType.GetValue(i);
                    StructLoads.AxisReference axisReference = StructLoads.AxisReference.GLOBAL;
                    // This first guess is always overwritten by the chain below.
                    AXIS ax = itype == 1 ? AXIS.X : itype == 2 ? AXIS.Y : AXIS.Z;
                    double factorX = 1;
                    bool projected = false;
                    // Codes 1 to 3 are local axes, 4 to 6 are global axes, and 7 to 9 are
                    // projected global axes. Code 10 is global Z with the sign flipped. Any other
                    // code is projected Z with the sign flipped, so code 11 with a value of 5 is
                    // stored as -5 times the factor.
                    if (itype == 1)
                    {
                        axisReference = StructLoads.AxisReference.LOCAL;
                        ax = AXIS.X;
                    }
                    else if (itype == 2)
                    {
                        axisReference = StructLoads.AxisReference.LOCAL;
                        ax = AXIS.Y;
                    }
                    else if (itype == 3)
                    {
                        axisReference = StructLoads.AxisReference.LOCAL;
                        ax = AXIS.Z;
                    }
                    else if (itype == 4)
                        ax = AXIS.X;
                    else if (itype == 5)
                        ax = AXIS.Y;
                    else if (itype == 6)
                        ax = AXIS.Z;
                    else if (itype == 7)
                    {
                        ax = AXIS.X;
                        projected = true;
                    }
                    else if (itype == 8)
                    {
                        ax = AXIS.Y;
                        projected = true;
                    }
                    else if (itype == 9)
                    {
                        ax = AXIS.Z;
                        projected = true;
                    }
                    else if (itype == 10)
                    {
                        ax = AXIS.Z;
                        factorX = -1;
                    }
                    else
                    {
                        ax = AXIS.Z;
                        factorX = -1;
                        projected = true;
                    }
                    // The stored value is the unit factor times the API value times the sign from
                    // the code.
                    SAPLoadAreaUniform al = new SAPLoadAreaUniform(area.ID, lp.ID, factor * (double)F1.GetValue(i)*factorX, axisReference , projected, ax);
                    al.ID = id = ModelRegistry.Loads.maxIndex(id);
                    ModelRegistry.Loads.Add(al);
                }
            }
            // Fresh empty arrays for the frame queries, which fill them through ref.
            int[] rd = new int[0];
            double[] rx = new double[0];
            double[] ry = new double[0];
            double[] MinF = new double[0];
            double[] MaxF = new double[0];
            // Distributed frame loads are scaled by force over length. rd is read per item as
            // refType, and a value of 2 switches the direction to XX, YY or ZZ.
            if (SapModel.FrameObj.GetLoadDistributed(StringTable.Lookup(22693), ref b, ref c, ref LoadPat, ref rd, ref CSys, ref MyType, ref rx, ref ry, ref MinF, ref MaxF, ref F1, ref F2, ET.eItemType.Group) == 0)
            {
                double factor = sf.ForceFactor / sf.LengthFactor;
                for (int i = 0; i < b; i++)
                {
                    name = (string)c.GetValue(i);
                    SAPLoadPattern lp = GetOrLoadPattern((string)LoadPat.GetValue(i), lps);
                    SAPFrame bs = ModelRegistry.Elements2.getByName(name) as SAPFrame;
                    int itype = (int)MyType.GetValue(i);
                    bool projected = false;
                    StructLoads.AxisReference axisReference = StructLoads.AxisReference.GLOBAL;
                    DIRECTION ct = DIRECTION.X;
                    double factorX = 1;
                    int refType = (int)rd.GetValue(i);
                    // Unlike the area chain, codes 7 to 9 and 11 share the projected branch. A
                    // code above 11 ends up projected with ct left at X.
                    if (itype == 1)
                    {
                        axisReference = StructLoads.AxisReference.LOCAL;
                        ct = DIRECTION.X;
                    }
                    else if (itype == 2)
                    {
                        axisReference = StructLoads.AxisReference.LOCAL;
                        ct = DIRECTION.Y;
                    }
                    else if (itype == 3)
                    {
                        axisReference = StructLoads.AxisReference.LOCAL;
                        ct = DIRECTION.Z;
                    }
                    else if (itype == 4)
                        ct = DIRECTION.X;
                    else if (itype == 5)
                        ct = DIRECTION.Y;
                    else if (itype == 6)
                        ct = DIRECTION.Z;
                    else if (itype == 10)
                    {
                        ct = DIRECTION.Z;
                        factorX = -1;
                    }
                    else
                    {
                        projected = true;
                        if (itype == 7)
                            ct = DIRECTION.X;
                        else if (itype == 8)
                            ct = DIRECTION.Y;
                        else if (itype == 9)
                            ct = DIRECTION.Z;
                        else if (itype == 11)
                        {
                            ct = DIRECTION.Z;
                            factorX = -1;
                        }
                    }
                    // This mapping applies to both local and global directions.
                    if (refType == 2)
                    {
                        if (ct == DIRECTION.X)
                            ct = DIRECTION.XX;
                        else if (ct == DIRECTION.Y)
                            ct = DIRECTION.YY;
                        else if (ct == DIRECTION.Z)
                            ct = DIRECTION.ZZ;
                    }
                    StructLoads.StructLoad al = null;
                    // myType and cSys are multiplied by LengthFactor and passed as the two
                    // positions, so they are handled as lengths; x and y are the values tested
                    // next.
                    double myType = (double)MinF.GetValue(i), cSys = (double)MaxF.GetValue(i), x = (double)rx.GetValue(i), y = (double)ry.GetValue(i); double factor1 = (double)F1.GetValue(i), factor2 = (double)F2.GetValue(i);
                    // A load becomes a UDL only when x is about 0, y is about 1 and both values
                    // match within 1e-5. For example, x=0, y=1 and F1=F2=2 give a UDL of 2 times
                    // the factor, while y=0.5 gives a trapezoid.
                    if (x < .000000001 && Math.Abs(y - 1.0) < 0.000000001 && Math.Abs(factor1 - factor2) < 0.00001)
                        al = new StructLoads.StructLoadBeamUDL(lp.ID, bs.ID, axisReference, projected, ct, factor * factor1 * factorX);
                    else
                        al = new StructLoads.StructLoadBeamTrapezoid(lp.ID, bs.ID, axisReference, projected, ct, myType * sf.LengthFactor, factor * factor1 * factorX, cSys * sf.LengthFactor, factor * factor2 * factorX);
                    al.ID = id = ModelRegistry.Loads.maxIndex(id);
                    ModelRegistry.Loads.Add(al);
                }
            }
            // Point frame loads reuse rx, MinF and F1. The position in MinF is scaled by
            // LengthFactor and the value by ForceFactor alone.
            if (SapModel.FrameObj.GetLoadPoint(StringTable.Lookup(22693), ref b, ref c, ref LoadPat, ref rd, ref CSys, ref MyType, ref rx, ref MinF, ref F1, ET.eItemType.Group) == 0)
            {
                double factor = sf.ForceFactor;
                for (int i = 0; i < b; i++)
                {
                    name = (string)c.GetValue(i);
                    SAPLoadPattern lp = GetOrLoadPattern((string)LoadPat.GetValue(i), lps);
                    SAPFrame bs = ModelRegistry.Elements2.getByName(name) as SAPFrame;
                    int itype = (int)MyType.GetValue(i);
                    bool projected = false;
                    StructLoads.AxisReference axisReference = StructLoads.AxisReference.GLOBAL;
                    DIRECTION ct = DIRECTION.X;
                    int refType = (int)rd.GetValue(i);
                    double factorX = 1;
                    // This follows the distributed chain, except that any code other than 7 or 8
                    // in the projected branch becomes Z. Code 11 is also negated.
                    if (itype == 1)
                    {
                        axisReference = StructLoads.AxisReference.LOCAL;
                        ct = DIRECTION.X;
                    }
                    else if (itype == 2)
                    {
                        axisReference = StructLoads.AxisReference.LOCAL;
                        ct = DIRECTION.Y;
                    }
                    else if (itype == 3)
                    {
                        axisReference = StructLoads.AxisReference.LOCAL;
                        ct = DIRECTION.Z;
                    }
                    else if (itype == 4)
                        ct = DIRECTION.X;
                    else if (itype == 5)
                        ct = DIRECTION.Y;
                    else if (itype == 6)
                        ct = DIRECTION.Z;
                    else if (itype == 10)
                    {
                        ct = DIRECTION.Z;
                        factorX = -1;
                    }
                    else
                    {
                        projected = true;
                        if (itype == 7)
                            ct = DIRECTION.X;
                        else if (itype == 8)
                            ct = DIRECTION.Y;
                        else ct = DIRECTION.Z;
                        if (itype == 11)
                            factorX = -1;
                    }
                    if (refType == 2)
                    {
                        if (ct == DIRECTION.X)
                            ct = DIRECTION.XX;
                        else if (ct == DIRECTION.Y)
                            ct = DIRECTION.YY;
                        else if (ct == DIRECTION.Z)
                            ct = DIRECTION.ZZ;
                    }
                    StructLoads.StructLoadBeamPoint al = new StructLoads.StructLoadBeamPoint(lp.ID, bs.ID, axisReference, projected, ct, (double)MinF.GetValue(i) * sf.LengthFactor, factor * (double)F1.GetValue(i) * factorX);
                    al.ID = id = ModelRegistry.Loads.maxIndex(id);
                    ModelRegistry.Loads.Add(al);
                }
            }
            string[] ls = new string[0];
            // Temperature loads reuse rd for the reference code read below.
            if (SapModel.FrameObj.GetLoadTemperature(StringTable.Lookup(22693), ref b, ref c, ref LoadPat, ref rd, ref F1, ref ls, ET.eItemType.Group) == 0)
            {
                for (int i = 0; i < b; i++)
                {
                    name = (string)c.GetValue(i);
                    SAPLoadPattern lp = GetOrLoadPattern((string)LoadPat.GetValue(i), lps);
                    SAPFrame bs = ModelRegistry.Elements2.getByName(name) as SAPFrame;
                    double value = (double)F1.GetValue(i);
                    int iRef = (int)rd.GetValue(i);
                    // Reference 1 is a temperature, 2 a gradient along local 2, any other along local 3.
                    // Temperature values are stored without unit scaling.
                    StructLoads.StructLoadBeamTemp.TYPE refType = iRef == 1 ? StructLoads.StructLoadBeamTemp.TYPE.TEMP : iRef == 2 ? StructLoads.StructLoadBeamTemp.TYPE.GRAD2 : StructLoads.StructLoadBeamTemp.TYPE.GRAD3;
                    StructLoads.StructLoadBeamTemp al = new StructLoads.StructLoadBeamTemp(lp.ID, bs.ID, value, refType);
                    al.ID = id = ModelRegistry.Loads.maxIndex(id);
                    ModelRegistry.Loads.Add(al);
                }
            }

            // Rows from this table define uniform load sets. Each row that has all three keys adds
            // one pattern value to the set named in it.
            ProjectInfoTable s = new ProjectInfoTable(SapModel);
            s.LoadRowsFromDatabase();
            // Keyed by set name, this dictionary creates each set only once, and the shell table
            // pass below uses it to match assignments.
            Dictionary<string, SAPUniformLoadSet> seperateLoadUniformSets = new Dictionary<string, SAPUniformLoadSet>();
            if (s.Rows.Count > 0)
            {
                // uniformSetID threads through maxIndex for the set registry, in the same way id
                // does for loads.
                int uniformSetID = 1;
                // Set values are pressures and use the same force over length squared scaling as
                // area loads.
                double factor = (sf.ForceFactor / sf.LengthFactor / sf.LengthFactor);
                foreach (TableRow tt in s.Rows)
                {
                    string set = "", lc = "", sf2 = "";
                    if (tt.TryGetValueWithKey(StringTable.Lookup(22713), out set) && tt.TryGetValueWithKey(StringTable.Lookup(22708), out lc) && tt.TryGetValueWithKey(StringTable.Lookup(22720), out sf2))
                    {
                        // The set is registered on first sight of its name, even if none of its
                        // rows later yield a pattern value.
                        if (!seperateLoadUniformSets.TryGetValue(set, out SAPUniformLoadSet sapUniformSet))
                        {
                            sapUniformSet = new SAPUniformLoadSet() { Name = set };
                            sapUniformSet.ID = uniformSetID = ModelRegistry.UniformLoadSets.maxIndex(uniformSetID);
                            ModelRegistry.UniformLoadSets.Add(sapUniformSet);
                            seperateLoadUniformSets[set] = sapUniformSet;
                        }
                        SAPLoadPattern slp = ModelRegistry.LoadPatterns.getByName(lc);
                        // Rows with an unknown pattern or a value that fails to parse are dropped.
                        // double.TryParse here uses the current culture's number format.
                        if (slp != null && double.TryParse(sf2, out double dsf2))
                            sapUniformSet.PatternValues.Add(new SAPUniformLoadSet.PatternAndLoad(slp.ID, dsf2 * factor, set + StringTable.Lookup(22742) + slp.Name));
                    }
                }
            }
            // Rows in this table link an area name to a set name. Only sets created from the
            // previous table resolve, and areas that are not registered are skipped.
            ShellSectionTable m = new ShellSectionTable(SapModel);
            m.LoadRowsFromDatabase();
            if (m.Rows.Count > 0)
                foreach (TableRow j in m.Rows)
                {
                    string pn, setName;
                    if (j.TryGetValueWithKey(StringTable.Lookup(22764), out pn) && j.TryGetValueWithKey(StringTable.Lookup(22753), out setName) && seperateLoadUniformSets.TryGetValue(setName, out SAPUniformLoadSet s3))
                    {
                        SAPArea a0 = ModelRegistry.Areas.getByName(pn);
                        if(a0 != null)
                        {
                            SAPUniformLoadSetAssign ua = new SAPUniformLoadSetAssign(s3.ID, a0.ID);
                            // Each assignment is registered as a load and takes the next number
                            // from the shared id counter.
                            ua.ID = id = ModelRegistry.Loads.maxIndex(id);
                            ModelRegistry.Loads.Add(ua);
                        }
                    }
                }
            return true;
        }
        /// <summary>
        /// Returns the registered pattern for a name and caches the result in map. A null result is
        /// cached as well, so a missing pattern is looked up only once and stays null. A null name
        /// throws from the dictionary.
        /// </summary>
        SAPLoadPattern GetOrLoadPattern(string name, Dictionary<string, SAPLoadPattern> map)
        {
            if(!map.TryGetValue(name, out SAPLoadPattern ret)){
                ret = ModelRegistry.LoadPatterns.getByName(name);
                map[name] = ret;
            }
            return ret;
        }
        /// <summary>
        /// Turns each group into a StructList of registry IDs. Object type 1 is treated as a node,
        /// 2 as a frame and 5 as an area, and other types are ignored. Members not found in the
        /// registry are left out, and the method returns true whether or not groups were read.
        /// </summary>
        bool ImportGroups(StructureModel.ScaleFactors sf, StructObj.STATUS t)
        {
            string[] groupName = new string[1]; int num = 0;
            string name = "";
            if (EtabsApi.SapModel.GroupDef.GetNameList(ref num, ref groupName) == 0)
            {
                for (int ii = 0; ii < num; ii++)
                {
                    name = (string)groupName.GetValue(ii);
                    int number = 0;
                    string[] objName = new string[0];
                    int[] objType = new int[0];
                    EtabsApi.SapModel.GroupDef.GetAssignments(name, ref number, ref objType, ref objName);
                    List<int> nodes = new List<int>();
                    List<int> Bs = new List<int>();
                    List<int> plate = new List<int>();
                    for(int i=0;i<number;i++)
                    {
                        // An exception on one member skips only that member, and the rest of the
                        // group is still collected.
                        try 
                        { 
                        int t2 = (int)objType.GetValue(i);
                        string child = objName.GetValue(i) as string;
                        if (t2 == 1)
                        {
                            StructNode n = ModelRegistry.Nodes.getByName(child);
                            if (n != null)
                                nodes.Add(n.ID);
                        }
                        else if (t2 == 2)
                        {
                            SAPFrame n = ModelRegistry.Elements2.getByName(child) as SAPFrame;
                            if (n != null)
                                Bs.Add(n.ID);
                        }
                        else if (t2 == 5)
                        {
                            SAPArea n = ModelRegistry.Areas.getByName(child);
                            if (n != null)
                                plate.Add(n.ID);
                        }
                        }
                        catch (Exception)
                        {

                        }
                    }

                    // A list is created for every group, including groups that end up with no
                    // resolved members, and each list takes its ID from maxIndex.
                    StructLists.StructList d = new StructLists.StructList(ModelRegistry.Lists.maxIndex(1), name, nodes, Bs, plate);
                    ModelRegistry.Lists.Add(d);

                }
            }
            return true;
        }
    }
}
