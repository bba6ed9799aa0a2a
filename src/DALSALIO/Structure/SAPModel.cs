/*
 * Moves a structural model between the data lists in akf and a running SAP2000 instance reached
 * through the ETABSv1 COM API, whose handle is kept in StructModelBase.aks. Import (anp) reads
 * materials, frame and area sections, joints, frames, areas, load patterns, loads, linear static
 * cases and groups, in that order, and converts each value from the application's present units to
 * SI with the reciprocals of the ann factors. Many later steps find their targets by name among
 * entries stored by earlier steps, so the order matters. Export runs the other way: anm sends the
 * sections, and anq sends sections, joints, frames and areas, scaling lengths by the
 * SI-to-application factor from ano. ank writes the text lines in akf.iti to a BIG5 file, and
 * _imodelToMeterMultiplier reads the length unit from the UNITS header of S2K text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Rhino;
using Rhino.Geometry;
using Rhino.Runtime;
using YM = ETABSv1;
using System.Windows.Forms;
using Rg = ZenviNia.Structure;
using SAP = ZenviNia.Structure.SAP;
using Rp = ZenviNia.Structure.Props;

namespace ZenviNia.Structure
{
    /// <summary>
    /// Holds the SAP2000-specific import and export logic on top of StructModelBase. It reads and
    /// fills the shared lists in akf: sections in isd, materials in isw, shells in ise, nodes in
    /// isn, frames in isi, areas in ith, patterns in isz, loads in ita, cases in itc and groups in
    /// itm. It talks to the application only through the static handle StructModelBase.aks, which
    /// every instance shares.
    /// </summary>
    public class SAPModel : StructModelBase
    {
        /// <summary>
        /// Application name returned by the override below. The field is static, so every SAPModel
        /// instance reports the same value, and changing it changes what all of them report.
        /// </summary>
        internal static string anj = "SAP2000";

        /// <summary>
        /// The constructor does no work of its own, so all state comes from the base class. Being
        /// internal, it can only be called from inside this assembly.
        /// </summary>
        internal SAPModel()
        {
        }

        /// <summary>
        /// Reports the application name by returning the static field anj, so the two never differ.
        /// </summary>
        internal override string __n5aa1a393b2c00210e8d853e8()
        {
            return anj;
        }
        /// <summary>
        /// Reports the fixed text s2k as the file extension for this model type. The value has no
        /// leading dot.
        /// </summary>
        internal override string __n2e317a562d19dbc0fddaa4f5()
        {
            return "s2k";
        }
        /// <summary>
        /// Asks for a target path with a save dialog and writes the text lines held in akf.iti
        /// there. Returns false only when the dialog is closed without OK. Otherwise the file is
        /// created or overwritten, because the append flag is false, and true is returned. If the
        /// list is empty, the result is an empty file.
        /// </summary>
        internal bool ank()
        {
            SaveFileDialog lvSaveFileDialog = new SaveFileDialog();
            // akc comes from the base class and decides which file types the dialog offers.
            lvSaveFileDialog.Filter = akc;
            if (lvSaveFileDialog.ShowDialog() == DialogResult.OK)
            {
                // Text is written in BIG5, so the file must be read back with the same encoding.
                System.IO.StreamWriter lvWriter = new System.IO.StreamWriter(lvSaveFileDialog.FileName, false, Encoding.GetEncoding("BIG5"));
                int li = 0;

                // Each entry of iti becomes one line, in order.
                for (; li < akf.iti.Count; ++li)
                    lvWriter.WriteLine(akf.iti[li]);

                // Close flushes the writer's buffer and releases the file. Without it, lines still
                // held in the buffer would not reach the disk.
                lvWriter.Close();
            }
            else
                return false;
            
            // Reached only after every line has been written and the file closed.
            return true;
        }

        //  capture the units directly from the S2K file
        internal override double _imodelToMeterMultiplier(string modelData)
        {
            // The search token includes the opening quote, so a match ends exactly where the unit
            // text begins. The search ignores case under the current culture, so a lowercase units
            // keyword is matched as well.
            string lvToken = "UNITS \"";
            // The parser expects a header such as UNITS "KN-m". The part after the dash is the
            // length unit, and that is what the factor is taken from.
            int pos = modelData.IndexOf(lvToken, StringComparison.CurrentCultureIgnoreCase);
            // -1 signals that no UNITS token was found. Callers have to treat it as "unknown" and
            // not use it as a factor.
            if (pos == -1) return -1;

            // Everything after the opening quote. For UNITS "KN-mm", this starts with KN-mm and
            // runs on through the closing quote to the end of the data.
            string lvTmpStr = modelData.Substring(pos + lvToken.Length);
            // Position of the closing quote within the remainder. If there is no closing quote,
            // IndexOf gives -1 and the Substring call below throws ArgumentOutOfRangeException.
            pos = lvTmpStr.IndexOf("\"");
            // The text between the quotes, for example KN-mm.
            string lvUnitString = lvTmpStr.Substring(0, pos);
           
            // A unit string without a dash has no element at index 1 and throws.
            string[] lvUnits = lvUnitString.Split("-".ToCharArray());
            
            // Only the second dash-separated part is passed on, so KN-mm yields mm. Any further
            // parts in a string with two dashes are ignored. The factor returned comes entirely
            // from Units.getXformUnitToSI.
            return Units.getXformUnitToSI(lvUnits[1]);
            
        }
        /// <summary>
        /// This gets unit factors and refreshes the view, but lvFactors is never used.
        /// </summary>
        internal bool anl()
        {
            // OLE busy alerts stay off while the COM calls run and are turned back on just before
            // returning.
            Rhino.Runtime.HostUtils.DisplayOleAlerts(false);

            // aks is dereferenced right after this, so the method relies on alp leaving a handle
            // in place when none was held.
            if (StructModelBase.aks == null)
                alp(true);

            // GetPresentUnits returns a single combined force-length-temperature value, which is
            // the form ano takes.
            YM.eUnits lvUnit = StructModelBase.aks.SapModel.GetPresentUnits();
            var lvFactors = ano(lvUnit);

            // The view is refreshed while OLE alerts are still off. Alerts are restored only
            // afterwards.
            StructModelBase.aks.SapModel.View.RefreshView(0, false);
            Rhino.Runtime.HostUtils.DisplayOleAlerts(true);
            // Returns true on every path that reaches the end. None of the API results above are
            // checked.
            return true;
        }
        /// <summary>
        /// Pushes every stored frame section to the running application through each section's own
        /// property object. Sections are visited by ID from 1 up to isd.Last. Empty slots and
        /// sections whose text form is empty are skipped, and the view is refreshed at the end.
        /// Returns true on every path that completes.
        /// </summary>
        internal bool anm()
        {
            //Export sections
            Rhino.Runtime.HostUtils.DisplayOleAlerts(false);

            // As in anl, a missing handle is set up through alp(true) before any COM call is made.
            if (StructModelBase.aks == null)
                alp(true);

            #region Update Sections
            // The present units decide the factor handed to each section. In any mm unit set
            // handled by ano, the length factor is 1000.
            YM.eUnits lvUnit = StructModelBase.aks.SapModel.GetPresentUnits();
            var lvFactors = ano(lvUnit);
            // Item2 is the length factor, even though the variable is named as a temperature. It
            // goes into the temperature argument of updateCOM.
            double dAmbientTemperature = lvFactors.Item2;

            //update any new section that may be created in the Rhino application
            int lvLast = akf.isd.Last;
            // Section IDs run from 1 to Last, and empty slots are skipped.
            for (int i = 1; i <= lvLast; i++)
            {
                // Sections are read by ID through the list's indexer, so IDs with no section come
                // back as null and are skipped.
                var lvSect = akf.isd[i];
                if (lvSect == null)
                    continue;
                string lvName = lvSect.ToString();
                // A section whose name string is empty is not exported.
                if (lvName == "")
                    continue;
                // -1 is sent as the colour when the section has none. Otherwise ggBasic.ToRGB
                // turns the colour into the integer the API takes.
                int outColor = -1;
                //get mColor
                if (!lvSect.mColor.IsEmpty)
                    outColor = (int)ggBasic.ToRGB(lvSect.mColor);
                // Each property object writes itself to the application using the section's name,
                // material, colour and aym. The GUID is sent as text, or as an empty string when
                // it is Guid.Empty, so a section with no identity passes none on.
                lvSect.awu.updateCOM(StructModelBase.aks.SapModel,
                    lvSect.mName,
                    lvSect.Material,
                    (int)outColor, dAmbientTemperature,
                    lvSect.aym,
                    (lvSect.mGlobalID == System.Guid.Empty) ? "" : lvSect.mGlobalID.ToString());
            }
            #endregion

            // Here OLE alerts are restored before the view refresh, which is the reverse of the
            // order used in anl.
            Rhino.Runtime.HostUtils.DisplayOleAlerts(true);
            StructModelBase.aks.SapModel.View.RefreshView(0, false);
            return true;
        }

        /// <summary>
        /// This returns SI-to-application factors as (force, length, temperature). Units not listed
        /// keep 1, so N and m are left unscaled.
        /// </summary>
        internal static Tuple<double, double, double> ann(YM.eForce eForce, YM.eLength eLength, YM.eTemperature eTemperature)
        {
            // Force starts at 1. That is the value left for N and for any force unit not tested
            // below. Each factor says how many target units equal one newton: for example, 1 N is
            // 1/9806.65 tonf and 1/9.80665 kgf.
            double dForceFactor = 1;
            if (eForce == YM.eForce.kip)
                dForceFactor = 0.00022480894387;
            else if (eForce == YM.eForce.kN)
                dForceFactor = 1 / 1000.0;
            else if (eForce == YM.eForce.lb)
                dForceFactor = 0.22480894387;
            else if (eForce == YM.eForce.tonf)
                dForceFactor = 1 / 9806.65;
            else if (eForce == YM.eForce.kgf)
                dForceFactor = 1 / 9.80665;

            // Length also defaults to 1, which covers metres. One metre is 100 cm, about 3.28084
            // ft, about 39.37 in and 1000 mm, so a 2 m length becomes 6.56168 when the unit is
            // feet.
            double dLengthFactor = 1;
            if (eLength == YM.eLength.cm)
            {
                dLengthFactor = 100;
            }
            else if (eLength == YM.eLength.ft)
            {
                dLengthFactor = 3.28084;
            }
            else if (eLength == YM.eLength.inch)
            {
                dLengthFactor = 39.3708;
            }
            else if (eLength == YM.eLength.mm)
            {
                dLengthFactor = 1000;
            }

            // The temperature factor is always 1, so temperatures are never converted.
            double dAmbientTemperatureChange = 1;

            // Order is force, length, temperature. anp takes the reciprocals of Item1 and Item2 to
            // bring application values back to SI.
            return new Tuple<double, double, double>(dForceFactor, dLengthFactor, dAmbientTemperatureChange);
        }
        /// <summary>
        /// This has the same meaning as ann but is keyed by the combined unit enum. Any metre-based
        /// or unlisted unit falls to the default of 1.
        /// </summary>
        internal static Tuple<double, double, double> ano(YM.eUnits eUnit)
        {
            // Every branch of the switch assigns all three factors, which satisfies C# definite
            // assignment without initial values. Any new case must also set all three, or the
            // method will not compile.
            double dForceFactor;
            double dLengthFactor;
            double dAmbientTemperatureChange;

            YM.eUnits lvUnit = eUnit;
            switch (lvUnit)
            {
                //english
                case YM.eUnits.lb_in_F:
                    // One newton is about 0.2248 lb and one metre about 39.37 in, so in this set a
                    // 1 m length is written as 39.3708.
                    dForceFactor = 0.22480894387;
                    dLengthFactor = 39.3708;
                    dAmbientTemperatureChange = 1;
                    break;
                case YM.eUnits.lb_ft_F:
                    // Same force factor as lb_in_F, but with feet, where 1 m is about 3.28084 ft.
                    // A 10 m span becomes 32.8084.
                    dForceFactor = 0.22480894387;
                    dLengthFactor = 3.28084;
                    dAmbientTemperatureChange = 1;
                    break;
                case YM.eUnits.kip_in_F:
                    // kip: 1 N is about 0.000224809 kip.
                    dForceFactor = 0.00022480894387;
                    dLengthFactor = 39.3708;
                    dAmbientTemperatureChange = 1;
                    break;
                case YM.eUnits.kip_ft_F:
                    // Kip with feet: a 10 kN force becomes about 2.248 kip, and a 3 m length about
                    // 9.84 ft.
                    dForceFactor = 0.00022480894387;
                    dLengthFactor = 3.28084;
                    dAmbientTemperatureChange = 1;
                    break;

                //metric
                case YM.eUnits.kN_mm_C:
                    // kN: 1 N is 1/1000 kN.
                    dForceFactor = 1 / 1000.0;
                    // Lengths are multiplied by 1000 here, so 2.5 m is written as 2500.
                    dLengthFactor = 1000;
                    dAmbientTemperatureChange = 1;
                    break;
                case YM.eUnits.kN_cm_C:
                    // Centimetre version of kN_mm_C: 2.5 m is written as 250, and 4000 N becomes 4
                    // kN.
                    dForceFactor = 1 / 1000.0;
                    dLengthFactor = 100;
                    dAmbientTemperatureChange = 1;
                    break;

                case YM.eUnits.kgf_mm_C:
                    dForceFactor = 1;
                    dLengthFactor = 1000;
                    dAmbientTemperatureChange = 1;
                    break;
                case YM.eUnits.kgf_cm_C:
                    dForceFactor = 1;
                    dLengthFactor = 100;
                    dAmbientTemperatureChange = 1;
                    break;

                case YM.eUnits.N_mm_C:
                    dForceFactor = 1;
                    dLengthFactor = 1000;
                    dAmbientTemperatureChange = 1;
                    break;
                case YM.eUnits.N_cm_C:
                    dForceFactor = 1;
                    dLengthFactor = 100;
                    dAmbientTemperatureChange = 1;
                    break;

                case YM.eUnits.Ton_mm_C:
                    dForceFactor = 1;
                    dLengthFactor = 1000;
                    dAmbientTemperatureChange = 1;
                    break;
                case YM.eUnits.Ton_cm_C:
                    dForceFactor = 1;
                    dLengthFactor = 100;
                    dAmbientTemperatureChange = 1;
                    break;
                    
                default:
                    dForceFactor = 1;
                    dLengthFactor = 1;
                    dAmbientTemperatureChange = 1;
                    break;
            }

            return new Tuple<double, double, double>(dForceFactor, dLengthFactor, dAmbientTemperatureChange);
        }

        /// <summary>
        ///  Import the model from the analysis application into the data lists, converting from the application's present units
        /// </summary>
        internal void anp(StructObj.STATUS a, string filename)
        {
            // Scratch values shared by many API calls below. name holds the current object name,
            // sString1 the material or property name returned by each getter, and sItem1 and
            // sItem2 pairs of names such as a frame's two end joints.
            string name = "";
            string path = filename;
            string sString1 = "";
            string sFileName = "", sNotes = "", sGUID = "";
            string sItem1 = "", sItem2 = "";

            // Warnings stay suppressed for the whole import and are switched back on as its last
            // step.
            ggBasic.warningsOLE(false);

            #region Open SAP Model
            // With no handle, alp(false) sets one up, and the file comes from filename or, when
            // that is empty, from a file dialog. If a handle is already held, a given filename is
            // opened. An empty filename then means the model already open in the application is
            // imported as it is.
            if (StructModelBase.aks == null)
            {
                // alp(false) is used here and alp(true) in the export paths. The flag difference
                // is not shown.
                alp(false);
                if (String.IsNullOrEmpty(path))
                {
                    //  Open a dialog and ask for the file to open
                    OpenFileDialog lvDialog = new OpenFileDialog();
                    lvDialog.CheckFileExists = true;
                    // The filter lists only files whose extension is mFileExtension.
                    lvDialog.Filter = "SAP2000 Outputfile (." + mFileExtension + ")|*." + mFileExtension;
                    // Cancelling ends the import before anything has been read or added.
                    if (lvDialog.ShowDialog() != DialogResult.OK)
                        return;
                    path = lvDialog.FileName;
                }
                // The null-conditional call skips OpenFile when alp left no handle. The check that
                // follows catches that case.
                StructModelBase.aks?.SapModel.File.OpenFile(path);
            }
            else if (!String.IsNullOrEmpty(filename))
            {
                StructModelBase.aks.SapModel.File.OpenFile(filename);
            }
            #endregion
            // If alp leaves aks null, the file was not opened and the import stops here.
            if (StructModelBase.aks == null)
            {
                MessageBox.Show(CurrentApp + " is not running."
                    , "ERROR",
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            // GetModelFilename(true) includes the folder path in the logged name.
            ggBasic.printMessage("Importing model " + StructModelBase.aks.SapModel.GetModelFilename(true));

            // These values are only seeds for the ref parameters. GetPresentUnits_2 overwrites
            // them with the application's current units.
            YM.eForce eForce = YM.eForce.kN;
            YM.eLength eLength = YM.eLength.mm;
            YM.eTemperature eTemperature = YM.eTemperature.C;
            StructModelBase.aks.SapModel.GetPresentUnits_2(ref eForce, ref eLength, ref eTemperature);

            Tuple<double, double, double> lvFactors = ann(eForce, eLength, eTemperature);
            // ann returns factors that go from SI into the application's units, so their
            // reciprocals take the application's values back to SI. In kN-mm, Item2 is 1000, so
            // dLength becomes 0.001 and 2500 mm becomes 2.5.
            double dLength = 1.0 / lvFactors.Item2;
            // With kN, Item1 is 1/1000, so dForce is 1000 and 3 kN becomes 3000 N. For N, ann
            // leaves the factor at 1, so those values pass through unscaled.
            double dForce = 1.0 / lvFactors.Item1;
            // Mass density factor: force is divided by 9.8061 to turn a weight into a mass and by
            // length cubed for volume. For example, in kN-mm units dForce is 1000 and dLength is
            // 0.001, so the factor is 1000 / 9.8061 / 1e-9.
            double dMass = dForce / 9.8061 / dLength / dLength / dLength;

            // Outputs shared by all the frame-section getters: t3 is the depth, t2 the width, tf
            // the flange thickness, tw the web thickness, t2b and tfb the bottom flange width and
            // thickness, and dis the gap in double shapes.
            double t3 = 0, t2 = 0, tf = 0, tw = 0, t2b = 0, tfb = 0, dis = 0;
            double dThickness = 0;
            double lvX = 0, lvY = 0, lvZ = 0;
            int nCount = 0;
            int nColor = 0;
            int nSSHysType = 0;
            // Material IDs are handed out in one running sequence, steel first and then concrete.
            // With three steel materials, the first concrete material gets ID 4.
            int lvMatID = 1;
            // id carries over from one frame-section kind to the next, so each akf.isd.ify call
            // starts from the last value it returned.
            int id = 1;
            // One-element placeholders. The API replaces them through the ref parameter with
            // arrays of the size it returns.
            string[] MyArrayStr = new string[1];
            string[] lvAutoList = new string[1];

            #region Materials
            //Steel
            if (StructModelBase.aks.SapModel.PropMaterial.GetNameList(ref nCount, ref MyArrayStr, YM.eMatType.Steel) == 0)
            {
                // dTemp is 0 and is passed as the temperature argument to every material getter.
                double Fy = 0, Fu = 0, EFy = 0, EFu = 0, dTemp = 0, StrainHardening = 0, StrainMaxStress = 0, StrainRupture = 0, FinalSlope = 0;
                int SSType = 0;
                for (int j = 0; j < nCount; j++)
                {
                    name = (string)MyArrayStr.GetValue(j);

                    StructModelBase.aks.SapModel.PropMaterial.GetOSteel_1(name, ref Fy, ref Fu, ref EFy, ref EFu, ref SSType, ref nSSHysType,
                        ref StrainHardening, ref StrainMaxStress, ref StrainRupture, ref FinalSlope, dTemp);

                    double E = 0;
                    double U = 0;
                    double A = 0;
                    double G = 0;
                    double weight = 0;
                    double mass = 0;
                    // E, U, A and G are the elastic modulus, Poisson's ratio, the thermal
                    // coefficient and the shear modulus. Weight is weight per unit volume.
                    StructModelBase.aks.SapModel.PropMaterial.GetMPIsotropic(name, ref E, ref U, ref A, ref G, dTemp);
                    StructModelBase.aks.SapModel.PropMaterial.GetWeightAndMass(name, ref weight, ref mass, dTemp);

                    // Moduli are stresses, so they take dForce over dLength squared. In kN-mm, E =
                    // 200 kN/mm² becomes 200 × 1000 / 0.000001 = 2e11 Pa. U and A pass unscaled,
                    // weight goes through dMass, and the last argument is 0.
                    Rg.SAP.SapMaterial lvmat = new Rg.SAP.SapMaterial(
                        lvMatID++,
                        name,
                        E * dForce / dLength / dLength,
                        U,
                        G * dForce / dLength / dLength,
                        weight * dMass,
                        A,
                        0);

                    // mStatus takes the status passed in as a, as does every object this import
                    // creates.
                    lvmat.mStatus = a;
                    lvmat.apy = StructMaterial.MaterialTypes.STEEL;
                    // atk stores the material in akf.isw, where sections later find it by name
                    // through ati.
                    akf.isw.atk(lvmat);
                }
            }
            // The name array is reset to one slot before the next list call fills it.
            MyArrayStr = new string[1];
            //  Concrete
            nCount = StructModelBase.aks.SapModel.PropMaterial.Count(YM.eMatType.Concrete);
            if (StructModelBase.aks.SapModel.PropMaterial.GetNameList(ref nCount, ref MyArrayStr, YM.eMatType.Concrete) == 0)
            {
                for (int j = 0; j < nCount; j++)
                {
                    name = (string)MyArrayStr.GetValue(j);

                    double E = 0;
                    double U = 0;
                    double A = 0;
                    double G = 0;
                    double weight = 0;
                    double mass = 0;
                    double dTemp = 0;
                    StructModelBase.aks.SapModel.PropMaterial.GetMPIsotropic(name, ref E, ref U, ref A, ref G, dTemp);
                    StructModelBase.aks.SapModel.PropMaterial.GetWeightAndMass(name, ref weight, ref mass, dTemp);

                    Rg.SAP.SapMaterial lvmat = new Rg.SAP.SapMaterial(
                        lvMatID++,
                        name,
                        E * dForce / dLength / dLength,
                        U,
                        G * dForce / dLength / dLength,
                        weight * dMass,
                        A,
                        0);
                    lvmat.mStatus = a;
                    lvmat.apy = StructMaterial.MaterialTypes.CONCRETE;
                    akf.isw.atk(lvmat);
                }
            }
            MyArrayStr = new string[1];
            #endregion

            #region Frame sections
            //  I sections
            if (StructModelBase.aks.SapModel.PropFrame.GetNameList(ref nCount, ref MyArrayStr, YM.eFramePropType.I) == 0)
            {
                for (int j = 0; j < nCount; j++)
                {
                    name = (string)MyArrayStr.GetValue(j);
                    if (StructModelBase.aks.SapModel.PropFrame.GetISection(name, ref sFileName, ref sString1, ref t3, ref t2,
                        ref tf, ref tw, ref t2b, ref tfb,
                        ref nColor, ref sNotes, ref sGUID) == 0)
                    {
                        // The value ify returns becomes this section's ID and the starting point
                        // for the next call.
                        id = akf.isd.ify(id);
                        // Color.FromArgb(int) reads nColor as a packed 32-bit ARGB value.
                        Rg.SAP.SAPSect sect = new Rg.SAP.SAPSect(id, name, sString1, 
                            "", System.Drawing.Color.FromArgb(nColor));

                        // The section counts as tapered only when the bottom flange width or
                        // thickness differs from the top.
                        if (t2b == t2 && tfb == tf)
                            //  Non Taper
                            sect.awu = new Rp.StructIProperties(name, t3 * dLength, t2 * dLength, tw * dLength, tf * dLength, 0);
                        else
                            //  Taper
                            sect.awu = new Rp.StructTapIProperties(name, t3 * dLength, t2 * dLength, t2b * dLength, tw * dLength,
                                tw * dLength, tf * dLength, tfb * dLength);

                        // axb is cleared, and axc holds the property object's text form. The same
                        // two steps follow for every geometric section kind below.
                        sect.axb = false;
                        sect.axc = sect.awu.ToString();
                        sect.mStatus = a;

                        //Established Material -> Properties links
                        if (!String.IsNullOrEmpty(sString1))
                        {
                            StructMaterial lvMat = akf.isw.ati(sString1);
                            if (lvMat!=null)
                                sect.awt = lvMat.mID;
                        }
                        // A section is added only when its getter succeeded. A failed getter
                        // leaves no entry for that name.
                        akf.isd.Add(sect);
                    }
                }
            }

            //  nChannel
            if (StructModelBase.aks.SapModel.PropFrame.GetNameList(ref nCount, ref MyArrayStr, YM.eFramePropType.Channel) == 0)
            {
                for (int j = 0; j < nCount; j++)
                {
                    name = (string)MyArrayStr.GetValue(j);
                    // When GetChannel fails, the name is skipped before ify is called, so no ID is
                    // used for it.
                    if (StructModelBase.aks.SapModel.PropFrame.GetChannel(name, ref sFileName, ref sString1, ref t3, ref t2,
                        ref tf, ref tw,
                        ref nColor, ref sNotes, ref sGUID) == 0)
                    {
                        id = akf.isd.ify(id);
                        Rg.SAP.SAPSect sect = new Rg.SAP.SAPSect(id, name, sString1, "", System.Drawing.Color.FromArgb(nColor));
                        sect.awu = new Rp.StructChannelProperties("", t3 * dLength, t2 * dLength, tw * dLength, tf * dLength);
                        sect.axb = false;
                        sect.axc = sect.awu.ToString();
                        sect.mStatus = a;
                        if (!String.IsNullOrEmpty(sString1))
                        {
                            StructMaterial lvMat = akf.isw.ati(sString1);
                            if (lvMat != null)
                                sect.awt = lvMat.mID;
                        }
                        akf.isd.Add(sect);
                    }
                }
            }

            //   nTee
            if (StructModelBase.aks.SapModel.PropFrame.GetNameList(ref nCount, ref MyArrayStr, YM.eFramePropType.T) == 0)
            {
                for (int j = 0; j < nCount; j++)
                {
                    name = (string)MyArrayStr.GetValue(j);
                    if (StructModelBase.aks.SapModel.PropFrame.GetTee(name, ref sFileName, ref sString1,
                        ref t3, ref t2, ref tf, ref tw,
                        ref nColor, ref sNotes, ref sGUID) == 0)
                    {
                        id = akf.isd.ify(id);
                        Rg.SAP.SAPSect sect = new Rg.SAP.SAPSect(id, name, sString1, "", System.Drawing.Color.FromArgb(nColor));
                        // As for the tapered I, tw is given for two arguments of the tee
                        // properties.
                        sect.awu = new Rp.StructTapTeeProperties(name, t3 * dLength, t2 * dLength, 
                            tw * dLength,
                            tw * dLength,
                            tf * dLength);
                        sect.axb = false;
                        sect.axc = sect.awu.ToString();
                        sect.mStatus = a;
                        if (!String.IsNullOrEmpty(sString1))
                        {
                            StructMaterial lvMat = akf.isw.ati(sString1);
                            if (lvMat != null)
                                sect.awt = lvMat.mID;
                        }
                        akf.isd.Add(sect);
                    }
                }
            }

            //  nAngle
            if (StructModelBase.aks.SapModel.PropFrame.GetNameList(ref nCount, ref MyArrayStr, YM.eFramePropType.Angle) == 0)
            {
                for (int j = 0; j < nCount; j++)
                {
                    name = (string)MyArrayStr.GetValue(j);
                    if (StructModelBase.aks.SapModel.PropFrame.GetAngle(name, ref sFileName, ref sString1, ref t3, ref t2,
                        ref tf, ref tw, ref nColor, ref sNotes, ref sGUID) == 0)
                    {
                        id = akf.isd.ify(id);
                        Rg.SAP.SAPSect sect = new Rg.SAP.SAPSect(id, name, sString1, "", System.Drawing.Color.FromArgb(nColor));
                        // Angle properties take depth, width, web thickness and flange thickness,
                        // each converted to metres.
                        sect.awu = new Rp.StructAngleProperties(name, t3 * dLength, t2 * dLength, tw * dLength, tf * dLength);
                        sect.axb = false;
                        sect.axc = sect.awu.ToString();
                        sect.mStatus = a;
                        if (!String.IsNullOrEmpty(sString1))
                        {
                            StructMaterial lvMat = akf.isw.ati(sString1);
                            if (lvMat != null)
                                sect.awt = lvMat.mID;
                        }
                        akf.isd.Add(sect);
                    }
                }
            }

            //  nDbl_Angle
            if (StructModelBase.aks.SapModel.PropFrame.GetNameList(ref nCount, ref MyArrayStr, YM.eFramePropType.DblAngle) == 0)
            {
                for (int j = 0; j < nCount; j++)
                {
                    name = (string)MyArrayStr.GetValue(j);
                    // Double-angle getters also return the gap dis, which is converted to metres
                    // along with the other dimensions.
                    if (StructModelBase.aks.SapModel.PropFrame.GetDblAngle(name, ref sFileName, ref sString1, ref t3, ref t2,
                        ref tf, ref tw, ref dis, ref nColor, ref sNotes, ref sGUID) == 0)
                    {
                        id = akf.isd.ify(id);
                        Rg.SAP.SAPSect sect = new Rg.SAP.SAPSect(id, name, sString1, 
                            "", System.Drawing.Color.FromArgb(nColor));
                        // Double angle: the API width t2 spans both legs plus the gap dis. One leg
                        // is (t2 - dis) / 2; for example, t2 = 210 and dis = 10 give 100.
                        sect.awu = new Rp.StructAngleDoubleProperties(name, t3 * dLength, (t2 - dis) / 2 * dLength, tw * dLength, tf * dLength, dis * dLength);
                        sect.axb = false;
                        sect.axc = sect.awu.ToString();
                        sect.mStatus = a;
                        if (!String.IsNullOrEmpty(sString1))
                        {
                            StructMaterial lvMat = akf.isw.ati(sString1);
                            if (lvMat != null)
                                sect.awt = lvMat.mID;
                        }
                        akf.isd.Add(sect);
                    }
                }
            }
            //  nTube
            if (StructModelBase.aks.SapModel.PropFrame.GetNameList(ref nCount, ref MyArrayStr, YM.eFramePropType.Box) == 0)
            {
                for (int j = 0; j < nCount; j++)
                {
                    name = (string)MyArrayStr.GetValue(j);
                    // Box sections are read through GetTube and stored as rectangular hollow
                    // properties.
                    if (StructModelBase.aks.SapModel.PropFrame.GetTube(name, ref sFileName, ref sString1, ref t3, ref t2,
                        ref tf, ref tw, ref nColor, ref sNotes, ref sGUID) == 0)
                    {
                        id = akf.isd.ify(id);
                        Rg.SAP.SAPSect sect = new Rg.SAP.SAPSect(id, name, sString1, "", System.Drawing.Color.FromArgb(nColor));
                        sect.awu = new Rp.StructRHSProperties(name, t3 * dLength, t2 * dLength, tw * dLength, tf * dLength);
                        sect.axb = false;
                        sect.axc = sect.awu.ToString();
                        sect.mStatus = a;
                        if (!String.IsNullOrEmpty(sString1))
                        {
                            StructMaterial lvMat = akf.isw.ati(sString1);
                            if (lvMat != null)
                                sect.awt = lvMat.mID;
                        }
                        akf.isd.Add(sect);
                    }
                }
            }

            //  nPipe
            if (StructModelBase.aks.SapModel.PropFrame.GetNameList(ref nCount, ref MyArrayStr, YM.eFramePropType.Pipe) == 0)
            {
                for (int j = 0; j < nCount; j++)
                {
                    name = (string)MyArrayStr.GetValue(j);
                    // A pipe returns only its outside diameter, in t3, and its wall thickness, in
                    // tw.
                    if (StructModelBase.aks.SapModel.PropFrame.GetPipe(name, ref sFileName, ref sString1, ref t3, ref tw,
                        ref nColor, ref sNotes, ref sGUID) == 0)
                    {
                        id = akf.isd.ify(id);
                        Rg.SAP.SAPSect sect = new Rg.SAP.SAPSect(id, name, sString1, "", System.Drawing.Color.FromArgb(nColor));
                        sect.awu = new Rp.StructCHSProperties(name, t3 * dLength, tw * dLength);
                        sect.axb = false;
                        sect.axc = sect.awu.ToString();
                        sect.mStatus = a;
                        if (!String.IsNullOrEmpty(sString1))
                        {
                            StructMaterial lvMat = akf.isw.ati(sString1);
                            if (lvMat != null)
                                sect.awt = lvMat.mID;
                        }
                        akf.isd.Add(sect);
                    }

                }
            }

            //  nRectangular
            if (StructModelBase.aks.SapModel.PropFrame.GetNameList(ref nCount, ref MyArrayStr, YM.eFramePropType.Rectangular) == 0)
            {
                for (int j = 0; j < nCount; j++)
                {
                    name = (string)MyArrayStr.GetValue(j);
                    // Solid rectangles use only depth t3 and width t2.
                    if (StructModelBase.aks.SapModel.PropFrame.GetRectangle(name, ref sFileName, ref sString1, ref t3, ref t2,
                        ref nColor, ref sNotes, ref sGUID) == 0)
                    {
                        id = akf.isd.ify(id);
                        Rg.SAP.SAPSect sect = new Rg.SAP.SAPSect(id, name, sString1, "", System.Drawing.Color.FromArgb(nColor));
                        sect.awu = new Rp.StructRectProperties(name, t3 * dLength, t2 * dLength);
                        sect.axb = false;
                        sect.axc = sect.awu.ToString();
                        sect.mStatus = a;
                        if (!String.IsNullOrEmpty(sString1))
                        {
                            StructMaterial lvMat = akf.isw.ati(sString1);
                            if (lvMat != null)
                                sect.awt = lvMat.mID;
                        }
                        akf.isd.Add(sect);
                    }
                }
            }

            //  nCircular
            if (StructModelBase.aks.SapModel.PropFrame.GetNameList(ref nCount, ref MyArrayStr, YM.eFramePropType.Circle) == 0)
            {
                for (int j = 0; j < nCount; j++)
                {
                    name = (string)MyArrayStr.GetValue(j);
                    // A circle has a single dimension, its diameter in t3.
                    if (StructModelBase.aks.SapModel.PropFrame.GetCircle(name, ref sFileName, ref sString1, ref t3, ref nColor, ref sNotes, ref sGUID) == 0)
                    {
                        id = akf.isd.ify(id);
                        Rg.SAP.SAPSect sect = new Rg.SAP.SAPSect(id, name, sString1, "", System.Drawing.Color.FromArgb(nColor));
                        sect.awu = new Rp.StructCircProperties(name, t3 * dLength);
                        sect.axb = false;
                        sect.axc = sect.awu.ToString();
                        sect.mStatus = a;
                        if (!String.IsNullOrEmpty(sString1))
                        {
                            StructMaterial lvMat = akf.isw.ati(sString1);
                            if (lvMat != null)
                                sect.awt = lvMat.mID;
                        }
                        akf.isd.Add(sect);
                    }
                }
            }

            //  nDbl_Channel
            if (StructModelBase.aks.SapModel.PropFrame.GetNameList(ref nCount, ref MyArrayStr, YM.eFramePropType.DbChannel) == 0)
            {
                for (int j = 0; j < nCount; j++)
                {
                    name = (string)MyArrayStr.GetValue(j);
                    if (StructModelBase.aks.SapModel.PropFrame.GetDblChannel(name, ref sFileName, ref sString1, ref t3, ref t2, ref tf, ref tw,
                        ref dis, ref nColor, ref sNotes, ref sGUID) == 0)
                    {
                        id = akf.isd.ify(id);
                        Rg.SAP.SAPSect sect = new Rg.SAP.SAPSect(id, name, sString1, "", System.Drawing.Color.FromArgb(nColor));
                        // Double channel uses the same split: one channel width is (t2 - dis) / 2,
                        // and dis is passed as the gap.
                        sect.awu = new Rp.StructChannelDoubleProperties(name, t3 * dLength, (t2 - dis) / 2 * dLength, tw * dLength, tf * dLength, 0, 0, dis * dLength);
                        sect.axb = false;
                        sect.axc = sect.awu.ToString();
                        sect.mStatus = a;
                        if (!String.IsNullOrEmpty(sString1))
                        {
                            StructMaterial lvMat = akf.isw.ati(sString1);
                            if (lvMat != null)
                                sect.awt = lvMat.mID;
                        }
                        akf.isd.Add(sect);
                    }
                }
            }

            //  nAuto
            if (StructModelBase.aks.SapModel.PropFrame.GetNameList(ref nCount, ref MyArrayStr, YM.eFramePropType.Auto) == 0)
            {
                // nn receives the size of the auto list, and lvAutoStart the name of its starting
                // section.
                int nn = 0;
                string lvAutoStart = "";
                for (int j = 0; j < nCount; j++)
                {
                    name = (string)MyArrayStr.GetValue(j);
                    // The id is reserved before GetAutoSelectSteel, so an entry skipped by
                    // continue still advances the id search.
                    id = akf.isd.ify(id);
                    if (StructModelBase.aks.SapModel.PropFrame.GetAutoSelectSteel(name, ref nn, ref lvAutoList, ref lvAutoStart, ref sNotes, ref sGUID) == 0)
                    {
                        if (String.Compare(lvAutoStart, "Program Determined", true)==0)
                        {
                            // When the starting section is "Program Determined", the middle entry
                            // of the auto list is used instead. With nn = 5, that is index 2.
                            lvAutoStart = lvAutoList[nn / 2];
                        }

                        // The start section is found by name, so it must be one of the kinds
                        // imported above. Otherwise the message below is logged and the entry is
                        // skipped.
                        Rg.SAP.SAPSect lvEntry = akf.isd.getByName(lvAutoStart);
                        if (lvEntry == null)
                        {
                            ggBasic.printMessage( "SAPModel reference to member sections " + lvAutoStart);
                            continue;
                        }
                        // lvEntry.awt keeps its default when the member section had no resolvable
                        // material. The isw lookup and lvMat.mName then rely on that default.
                        Rg.SAP.SapMaterial lvMat = akf.isw[lvEntry.awt];
                        Rg.SAP.SAPSect lvSect = new Rg.SAP.SAPSect(id, name,lvMat.mName,
                            "",lvEntry.mColor);
                        // The auto section shares the member section's property object by
                        // reference and does not copy it.
                        lvSect.awu = lvEntry.awu;
                        lvSect.axb = false;
                        lvSect.axc = lvSect.awu.ToString();
                        lvSect.mStatus = a;
                        akf.isd.Add(lvSect);
                    }
                }
            }

            //  nNonPrism
            if (StructModelBase.aks.SapModel.PropFrame.GetNameList(ref nCount, ref MyArrayStr, YM.eFramePropType.Variable) == 0)
            {
                int nn = 0;
                string[] lvStartSect = new string[0];
                string[] lvEndSect = new string[0];
                double[] lvLengths = new double[0];
                int[] lvTypes = new int[0];
                int[] lvEI33 = new int[0];
                int[] lvEI22 = new int[0];

                for (int j = 0; j < nCount; j++)
                {
                    name = (string)MyArrayStr.GetValue(j);
                    if (StructModelBase.aks.SapModel.PropFrame.GetNonPrismatic(name, ref nn, ref lvStartSect, ref lvEndSect, ref lvLengths, ref lvTypes, ref lvEI33, ref lvEI22,
                        ref nColor, ref sNotes, ref sGUID) == 0)
                    {
                        id = akf.isd.ify(id);
                        // These lists are sized by the segment count nn. The two variation lists
                        // use nCount only as an initial capacity, which does not limit how many
                        // entries they hold.
                        var lvStartSections = new List<ZenviNia.Structure.Props.IStructCrossSectProfile>(nn);
                        var lvEndSections = new List<ZenviNia.Structure.Props.IStructCrossSectProfile>(nn);
                        var lvIsFirst = new List<bool>(nn);
                        var lvStartVariations = new List<SAP.SapSectNonPrismatic.Variation>(nCount);
                        var lvEndVariations = new List<SAP.SapSectNonPrismatic.Variation>(nCount);

                        for (int k = 0; k < nn; ++k)
                        {
                            // Segment end sections are looked up by name among the sections
                            // already imported. Non-prismatic properties must therefore stay after
                            // all the prismatic kinds.
                            lvStartSections.Add((ZenviNia.Structure.Props.IStructCrossSectProfile)akf.isd.getByName(lvStartSect[k]));
                            lvEndSections.Add((ZenviNia.Structure.Props.IStructCrossSectProfile)akf.isd.getByName(lvEndSect[k]));
                            // Convert.ToBoolean maps any non-zero type code to true and 0 to
                            // false.
                            lvIsFirst.Add( Convert.ToBoolean( lvTypes[k]));
                            // The API variation codes are 1-based and the Variation enum is
                            // 0-based, hence the minus one.
                            lvStartVariations.Add((SAP.SapSectNonPrismatic.Variation)(lvEI33[k] - 1));
                            lvEndVariations.Add((SAP.SapSectNonPrismatic.Variation)(lvEI22[k] - 1));
                        }

                        // The non-prismatic entry is created with null as its third argument. No
                        // material link, colour, axc text or status is set on it here.
                        SAP.SapSectNonPrismatic lvEntry = new SAP.SapSectNonPrismatic(id, name, null,
                        lvStartSections,
                        lvEndSections, new List<double>(lvLengths), lvIsFirst, lvStartVariations, lvEndVariations);

                        akf.isd.Add(lvEntry);
                    }
                }
            }

            //  nJoist
            if (StructModelBase.aks.SapModel.PropFrame.GetNameList(ref nCount, ref MyArrayStr, YM.eFramePropType.Joist) == 0)
            {
                for (int j = 0; j < nCount; j++)
                {
                    name = (string)MyArrayStr.GetValue(j);
                    id = akf.isd.ify(id);

                    //  Joist data not imported this way
                    Rg.SAP.SAPSect edf = new Rg.SAP.SAPSect(id, name, sString1, "", System.Drawing.Color.FromArgb(nColor));
                    edf.awu = new Rp.StructBaseProperties("", 0, 0, 0, 0, 0, 0);

                    edf.axb = false;
                    edf.axc = edf.awu.ToString();
                    edf.mStatus = a;
                    if (!String.IsNullOrEmpty(sString1))
                    {
                        StructMaterial lvMat = akf.isw.ati(sString1);
                        if (lvMat != null)
                            edf.awt = lvMat.mID;
                    }
                    akf.isd.Add(edf);
                }
            }

            //  nCold_L
            if (StructModelBase.aks.SapModel.PropFrame.GetNameList(ref nCount, ref MyArrayStr, YM.eFramePropType.Cold_L) == 0)
            {
                for (int j = 0; j < nCount; j++)
                {
                    name = (string)MyArrayStr.GetValue(j);
                    if (StructModelBase.aks.SapModel.PropFrame.GetAngle(name, ref sFileName, ref sString1, ref t3, ref t2,
                        ref tf, ref tw, ref nColor, ref sNotes, ref sGUID) == 0)
                    {
                        id = akf.isd.ify(id);
                        Rg.SAP.SAPSect sect = new Rg.SAP.SAPSect(id, name, sString1, "", System.Drawing.Color.FromArgb(nColor));
                        sect.awu = new Rp.StructAngleProperties(name, t3 * dLength, t2 * dLength, tw * dLength, tf * dLength);
                        sect.axb = false;
                        sect.axc = sect.awu.ToString();
                        sect.mStatus = a;
                        if (!String.IsNullOrEmpty(sString1))
                        {
                            StructMaterial lvMat = akf.isw.ati(sString1);
                            if (lvMat != null)
                                sect.awt = lvMat.mID;
                        }
                        akf.isd.Add(sect);
                    }
                }
            }

            //  nGeneral
            if (StructModelBase.aks.SapModel.PropFrame.GetNameList(ref nCount, ref MyArrayStr, YM.eFramePropType.General) == 0)
            {
                // Outputs of GetGeneral. Only area, torsion, I22, I33, As2 and As3 are used below.
                // The section moduli, plastic moduli and radii of gyration are read but not
                // stored.
                double gT3 = 0, gT2 = 0, gArea = 0, gAs2 = 0, gAs3 = 0, gTorsion = 0, gI22 = 0, gI33 = 0,
                    gS22 = 0, gS33 = 0, gZ22 = 0, gZ33 = 0, gR22 = 0, gR33 = 0;
                for (int j = 0; j < nCount; j++)
                {
                    name = (string)MyArrayStr.GetValue(j);
                    if (StructModelBase.aks.SapModel.PropFrame.GetGeneral(name, ref sFileName, ref sString1, ref gT3, ref gT2, ref gArea, ref gAs2, ref gAs3,
                        ref gTorsion, ref gI22, ref gI33, ref gS22, ref gS33, ref gZ22, ref gZ33, ref gR22, ref gR33,
                        ref nColor, ref sNotes, ref sGUID) == 0)
                    {
                        id = akf.isd.ify(id);
                        Rg.SAP.SAPSect sect = new Rg.SAP.SAPSect(id, name, sString1, "", System.Drawing.Color.FromArgb(nColor));
                        // Areas take length squared and inertias length to the fourth, as the
                        // geometric kinds above take length.
                        double l2 = dLength * dLength, l4 = l2 * l2;
                        // Arguments in order: area, I33, I22, torsion constant, As2, As3. In
                        // kN-mm, an area of 5000 mm² times l2 = 1e-6 gives 0.005 m².
                        sect.awu = new Rp.StructBaseProperties(name, gArea * l2, gI33 * l4, gI22 * l4, gTorsion * l4, gAs2 * l2, gAs3 * l2);
                        sect.axb = false;
                        sect.axc = sect.awu.ToString();
                        sect.mStatus = a;
                        if (!String.IsNullOrEmpty(sString1))
                        {
                            StructMaterial lvMat = akf.isw.ati(sString1);
                            if (lvMat != null)
                                sect.awt = lvMat.mID;
                        }
                        akf.isd.Add(sect);
                    }
                }
            }
            #endregion Frame Sections

            #region Area Sections
            // Each area section becomes a SAPShell in akf.ise, with the next free ID given by
            // atg(1).
            if (StructModelBase.aks.SapModel.PropArea.GetNameList(ref nCount, ref MyArrayStr, 0) == 0)
            {
                for (int j = 0; j < nCount; ++j)
                {
                    name = (string)MyArrayStr.GetValue(j);

                    // These are seeds for the ref type outputs. Only the shell type vv2 is kept in
                    // the shell entry.
                    YM.eWallPropType vv0 = YM.eWallPropType.AutoSelectList;
                    YM.eSlabType vv1 = YM.eSlabType.Slab;
                    YM.eShellType vv2 = YM.eShellType.Layered;
                    YM.eDeckType vv3 = YM.eDeckType.SolidSlab;

                    // GetWall, GetSlab and GetDeck are tried in turn. A name that none of the
                    // three accepts produces no shell entry.
                    if (StructModelBase.aks.SapModel.PropArea.GetWall(name, ref vv0, ref vv2, ref sString1,
                        ref dThickness, ref nColor, ref sNotes, ref sGUID) == 0)
                    {
                        // Shell thickness is stored in SI, both as membrane and as bending
                        // thickness.
                        Rg.SAP.SAPShell lvsect = new Rg.SAP.SAPShell(akf.ise.atg(1), name, vv2, false, sString1, 0,
                            dThickness * dLength, dThickness * dLength, System.Drawing.Color.FromArgb(nColor), (Rg.SAP.SAPShell.PROP_SHELL_MOD)null);
                        lvsect.mStatus = a;
                        akf.ise.atk(lvsect);
                    }
                    else if (StructModelBase.aks.SapModel.PropArea.GetSlab(name, ref vv1, ref vv2, ref sString1,
                        ref dThickness, ref nColor, ref sNotes, ref sGUID) == 0)
                    {
                        Rg.SAP.SAPShell lvsect = new Rg.SAP.SAPShell(akf.ise.atg(1), name, vv2, false, sString1, 0,
                            dThickness * dLength, dThickness * dLength, System.Drawing.Color.FromArgb(nColor), (Rg.SAP.SAPShell.PROP_SHELL_MOD)null);
                        lvsect.mAreaType = Rg.SAP.SAPShell.AreaType.Slab;
                        lvsect.mStatus = a;
                        akf.ise.atk(lvsect);
                    }
                    else if (StructModelBase.aks.SapModel.PropArea.GetDeck(name, ref vv3, ref vv2, ref sString1,
                        ref dThickness, ref nColor, ref sNotes, ref sGUID) == 0)
                    {
                        Rg.SAP.SAPShell lvsect = new Rg.SAP.SAPShell(akf.ise.atg(1), name, vv2, false, sString1, 0,
                            dThickness * dLength, dThickness * dLength, System.Drawing.Color.FromArgb(nColor), (Rg.SAP.SAPShell.PROP_SHELL_MOD)null);
                        lvsect.mAreaType = Rg.SAP.SAPShell.AreaType.Slab;
                        lvsect.mStatus = a;
                        akf.ise.atk(lvsect);
                    }
                }
            }
            #endregion

            #region Nodes, Restraints
            MyArrayStr = new string[1];
            List<SapNode> lvNewNodes = new List<SapNode>();
            int lvID;

            // Each point becomes a SapNode in metres. Its API name is kept in mName, so frames,
            // areas, loads and groups can find it by name later.
            if (StructModelBase.aks.SapModel.PointObj.GetNameList(ref nCount, ref MyArrayStr) == 0)
            {
                for (int j = 0; j < nCount; j++)
                {
                    name = (string)MyArrayStr.GetValue(j);
                    // Coordinates are requested in the Global system. A point whose coordinates
                    // cannot be read is left out entirely.
                    if (StructModelBase.aks.SapModel.PointObj.GetCoordCartesian(name, ref lvX, ref lvY, ref lvZ, "Global") == 0)
                    {
                        // Some nodes are named with letters, we should
                        //   convert them to numbers and retain numbers
                        if (name.StartsWith("ELPOINT"))
                        {
                            string intstr = "";
                            // The digits are read from index 5, which falls inside the "ELPOINT"
                            // prefix. A name such as ELPOINT12 hits the non-digit 'I' first, so
                            // lvID ends at -1.
                            for (int ii = 5; ii < name.Length; ++ii)
                            {
                                char chi = name[ii];
                                if (!char.IsDigit(chi))
                                    break;
                                intstr += chi;
                            }
                            if (!Int32.TryParse(intstr, out lvID))
                                lvID = -1;
                        }
                        else if (!Int32.TryParse(name, out lvID))
                            lvID = -1;

                        SapNode lvNode = new SapNode(lvID,
                            new Point3d(lvX * dLength, lvY * dLength, lvZ * dLength));
                        lvNode.mName = name;
                        lvNode.mStatus = a;

                        // The six restraint flags are passed to the constructor in slot order 0 to
                        // 5. anq writes them back in the same order: X, Y, Z, XX, YY, ZZ.
                        bool[] pos = new bool[6];
                        // The length check stops the six reads below from running past an array of
                        // a different size.
                        if (StructModelBase.aks.SapModel.PointObj.GetRestraint(name, ref pos) == 0 && pos.Length == 6)
                        {
                            lvNode.anr = new StructNodeRestraint(
                                (bool)pos.GetValue(0),
                                (bool)pos.GetValue(1),
                                (bool)pos.GetValue(2),
                                (bool)pos.GetValue(3),
                                (bool)pos.GetValue(4),
                                (bool)pos.GetValue(5));
                        }
                        // A node keeps its numeric name as its ID only when that ID is still free.
                        // Otherwise it waits for a renumbering pass after the loop.
                        if (lvID != -1 && akf.isn[lvID] == null)
                            akf.iue(lvNode);
                        else
                            lvNewNodes.Add(lvNode);
                    }
                }
            }
            // Numbering starts at 1 only after every node with its own ID is in place, so new IDs
            // cannot take a slot one of them needs.
            int lvNextID = 1;
            for (int ij = 0; ij < lvNewNodes.Count; ++ij)
            {
                var lvNode = lvNewNodes[ij];
                // atg is seeded with the last ID handed out, so each search continues from there
                // instead of from 1.
                lvNextID = lvNode.mID = akf.isn.atg(lvNextID);
                akf.isn.atk(lvNode);
            }
            #endregion

            #region Frames
            // Each frame becomes a SAPElem. Its end nodes and section are linked by name lookups
            // against what was imported above.
            MyArrayStr = new string[1];
            List<SAPElem> lvNewFrames = new List<SAPElem>();
            if (StructModelBase.aks.SapModel.FrameObj.GetNameList(ref nCount, ref MyArrayStr) == 0)
            {
                for (int j = 0; j < nCount; j++)
                {
                    name = (string)MyArrayStr.GetValue(j);
                    // The digits after the 7-character "ELEMENT" prefix become the frame ID.
                    // ELEMENT42A gives 42; a bare prefix gives -1.
                    if (name.StartsWith("ELEMENT"))
                    {
                        //  Sap outputs each element as ELEMENTxx... Handle this here
                        string intstr = "";
                        for (int ii = 7; ii < name.Length; ++ii)
                        {
                            char chi = name[ii];
                            if (!char.IsDigit(chi))
                                break;
                            intstr += chi;
                        }
                        if (!Int32.TryParse(intstr, out lvID))
                            lvID = -1;
                    }
                    else
                    {
                        if (!Int32.TryParse(name, out lvID))
                            lvID = -1;
                    }

                    // The placeholder end nodes and section (-2, -3, -4) remain when the joint or
                    // section lookups below fail.
                    SAPElem lvElem = new SAPElem(lvID, -2, -3, -4);
                    lvElem.mName = name;
                    lvElem.mStatus = a;
                    
                    // A GUID string the Guid constructor cannot parse throws. The catch then
                    // leaves mGlobalID at its existing value.
                    if (StructModelBase.aks.SapModel.FrameObj.GetGUID(name, ref sGUID) == 0)
                    {
                        try
                        {
                            if (!String.IsNullOrEmpty(sGUID))
                                lvElem.mGlobalID = new Guid(sGUID);
                        }
                        catch (System.Exception) { }
                    }
                    // End joint names resolve through isn.atf. A joint that cannot be found is
                    // logged, and its slot keeps the placeholder.
                    if (StructModelBase.aks.SapModel.FrameObj.GetPoints(name, ref sItem1, ref sItem2) == 0)
                    {
                        SapNode lvJoint = akf.isn.atf(sItem1);
                        if (lvJoint == null)
                            ggBasic.printMessage( "SAP2000 reference to joint '" + sItem1);
                        else
                            lvElem.afk[0] = lvJoint.mID;

                        lvJoint = akf.isn.atf(sItem2);
                        if (lvJoint == null)
                            ggBasic.printMessage( "SAP2000 reference to joint '" + sItem2);
                        else
                            lvElem.afk[1] = lvJoint.mID;
                    }
                    // The section name resolves against akf.isd. On success, afl gets that
                    // section's ID.
                    if (StructModelBase.aks.SapModel.FrameObj.GetSection(name, ref sItem1, ref sItem2) == 0)
                    {
                        Rg.SAP.SAPSect lvSct = akf.isd.getByName(sItem1);
                        if (lvSct != null)
                            lvElem.afl = lvSct.mID;
                        else
                            ggBasic.printMessage( "SAP2000 reference to frame section '"
                                + sItem1 + "' which is not present in member "
                                + sItem2);
                    }
                    //Local Axes
                    double dAngle = 0;
                    bool bHave = true;
                    // Only the angle is kept. bHave is returned but not read.
                    if (StructModelBase.aks.SapModel.FrameObj.GetLocalAxes(name, ref dAngle, ref bHave) == 0)
                    {
                        lvElem.qqi = dAngle;
                    }

                    //insertion point
                    int ePointi = 0; bool bMirroring2 = false, bMirroringC = false; string scNS = "";
                    double[] e1 = new double[3];
                    double[] e2 = new double[3];
                    // The return code is not checked. On failure ePointi stays 0 and is still cast
                    // into the Cardinal enum. The mirror flags, offsets e1 and e2, and the
                    // coordinate system name are not stored.
                    StructModelBase.aks.SapModel.FrameObj.GetInsertionPoint(name, ref ePointi, ref bMirroring2, ref bMirroringC, ref e1, ref e2, ref scNS);
                    lvElem.aif = (SAP.SAPSect.Cardinal)ePointi;
                    // This is the same rule as for nodes: a frame with an unparsed or already-used
                    // ID is renumbered after all named IDs have been placed.
                    if (lvID == -1 || akf.isi[lvID] != null)
                        lvNewFrames.Add(lvElem);
                    else
                        akf.iud(lvElem);
                }
            }

            // Reset so frame numbering starts from 1, separately from the node pass.
            lvNextID = 1;
            for (int ij = 0; ij < lvNewFrames.Count; ++ij)
            {
                var lvElem = lvNewFrames[ij];
                // The running lvNextID makes ID searches among new frames continue upward rather
                // than restarting at 1.
                lvNextID = lvElem.mID = akf.isi.atg(lvNextID);
                // iud adds the frame under its newly assigned ID.
                akf.iud(lvElem);
            }
            #endregion

            #region Areas
            List<Rg.SAP.SAPArea> lvDeckAreas = new List<Rg.SAP.SAPArea>();

            MyArrayStr = new string[1];
            if (StructModelBase.aks.SapModel.AreaObj.GetNameList(ref nCount, ref MyArrayStr) == 0)
            {
                for (int j = 0; j < nCount; j++)
                {
                    name = (string)MyArrayStr.GetValue(j);
                    // Each area takes the next free ID in akf.ith. It starts with property -1 and
                    // four zero joint slots until the calls below fill them.
                    Rg.SAP.SAPArea lvArea = new Rg.SAP.SAPArea(akf.ith.atg(1), -1, new int[4])
                    {
                        Name = name, mStatus = a
                    };

                    string[] lvJoints = new string[0];
                    string lvAreaGUID = "";

                    // The return code is ignored. An empty GUID leaves mGlobalID unset, and a
                    // malformed one is swallowed by the catch.
                    StructModelBase.aks.SapModel.AreaObj.GetGUID(name, ref lvAreaGUID);
                    try
                    {
                        if (!String.IsNullOrEmpty(lvAreaGUID))
                            lvArea.mGlobalID = new Guid(lvAreaGUID);
                    }
                    catch (System.Exception) { }

                    // If GetPoints fails, afn keeps its default, and afk stays at the 4-slot array
                    // given to the constructor.
                    int nJoints = 3;
                    if (StructModelBase.aks.SapModel.AreaObj.GetPoints(name, ref nJoints, ref lvJoints) == 0)
                    {
                        // A quad reports 4 and a triangle 3, and the joint array is sized to
                        // match.
                        lvArea.afn = nJoints;
                        // The joint array is resized to the count the API reports. Joints that are
                        // not found keep 0.
                        lvArea.afk = new int[nJoints];
                        for (int k = 0; k < nJoints; ++k)
                        {
                            SapNode lvEntry = akf.isn.atf((string)lvJoints.GetValue(k));
                            if (lvEntry != null)
                                lvArea.afk[k] = lvEntry.mID;
                        }
                    }

                    //  Get section property
                    if (StructModelBase.aks.SapModel.AreaObj.GetProperty(name, ref sItem1) == 0)
                    {
                        // Areas whose property is named Deck are collected and added with no
                        // area property, so loads and groups still find them later.
                        if (String.Compare(sItem1, "Deck", true)==0)
                        {
                            lvDeckAreas.Add(lvArea);
                            akf.iub(lvArea);
                            continue;
                        }
                        // Other property names resolve against the shell entries in akf.ise. An
                        // unknown name leaves afl at -1.
                        Rg.SAP.SAPAreaProp lvProp = akf.ise.atf(sItem1);
                        if (lvProp != null)
                            lvArea.afl = lvProp.mID;
                    }
                    // Areas are added even when their property could not be found or read.
                    akf.iub(lvArea);
                }
            }
            #endregion

            #region Load Patterns
            // For each pattern, the type and the self-weight multiplier are read, and the pattern
            // gets the next free ID in akf.isz.
            MyArrayStr = new string[1];
            if (StructModelBase.aks.SapModel.LoadPatterns.GetNameList(ref nCount, ref MyArrayStr) == 0)
            {
                for (int j = 0; j < nCount; j++)
                {
                    name = (string)MyArrayStr.GetValue(j);
                    YM.eLoadPatternType lvTyper = YM.eLoadPatternType.Other;
                    StructModelBase.aks.SapModel.LoadPatterns.GetLoadType(name, ref lvTyper);
                    // If this call fails, the multiplier stays 0, so the pattern carries no self
                    // weight.
                    double lvSelfWeight = 0;
                    StructModelBase.aks.SapModel.LoadPatterns.GetSelfWTMultiplier(name, ref lvSelfWeight);
                    Rg.SAP.SAPLoadPattern lvPattern = new Rg.SAP.SAPLoadPattern(akf.isz.atg(1), name, lvTyper, lvSelfWeight);
                    lvPattern.mStatus = a;
                    akf.isz.atk(lvPattern);
                }
            }
            #endregion

            #region Loads
            //Point Loads
            MyArrayStr = new string[1];
            // Placeholders for the parallel output arrays. Entry j of every array describes the
            // same load.
            string[] LPat = new string[1]; 
            string[] CSys = new string[1];
            int[] lvSteps = new int[1];
            int[] myType = new int[1];
            double[] f1 = new double[1], f2 = new double[1], f3 = new double[1], m1 = new double[1], m2 = new double[1], m3 = new double[1];
            int lvLoadID = 1;
            // Point forces come back as parallel arrays: joint name, pattern name, step and
            // coordinate system sit at the same index as the six components.
            if (StructModelBase.aks.SapModel.PointObj.GetLoadForce("", ref nCount, ref MyArrayStr, ref LPat, ref lvSteps, ref CSys,
                ref f1, ref f2, ref f3, ref m1, ref m2, ref m3, YM.eItemType.Group) == 0)
            {
                for (int j = 0; j < nCount; ++j)
                {
                    name = (string)MyArrayStr.GetValue(j);
                    Rg.SAP.SAPLoadPattern lvPattern = akf.isz.atf((string)LPat.GetValue(j));
                    SapNode lvNode = akf.isn.atf(name);
                    
                    // lvPattern and lvNode are used without a null check. A load whose pattern or
                    // joint name was not imported stops the import at this line.
                    SapPointLoad lvPointLoad = new SapPointLoad(lvPattern.mID, lvNode.mID,
                        dForce * new Vector3d((double)f1.GetValue(j), (double)f2.GetValue(j), (double)f3.GetValue(j)),
                        dForce * dLength * new Vector3d((double)m1.GetValue(j), (double)m2.GetValue(j), (double)m3.GetValue(j))
                   );
                    // Load IDs share a single running search across point and area loads, so the
                    // two kinds never collide.
                    lvLoadID = lvPointLoad.mID = akf.ita.atg(lvLoadID);
                    akf.ita.atk(lvPointLoad);
                }
            }

            //Shell Loads
            if (StructModelBase.aks.SapModel.AreaObj.GetLoadUniform("", ref nCount, ref MyArrayStr, ref LPat, ref CSys, ref myType, ref f1, YM.eItemType.Group) == 0)
            {
                // Uniform shell loads are force per area, so they take dForce over dLength
                // squared. In kN-m, 2 kN/m2 becomes 2000.
                double dShellLoadFactor = dForce / dLength / dLength;
                for (int j = 0; j < nCount; ++j)
                {
                    name = (string)MyArrayStr.GetValue(j);
                    Rg.SAP.SAPLoadPattern lvPattern = akf.isz.atf((string)LPat.GetValue(j));
                    Rg.SAP.SAPArea lvArea = akf.ith.atf(name);
                    // mType is the direction code the API gives for this uniform load.
                    int mType = (int)myType.GetValue(j);
                    // Direction codes 1 to 3 are the area's local axes and 4 to 6 global X, Y and Z.
                    // Every other value, including gravity directions, maps to global Z.
                    AXIS lvRefGC = (mType == 2 || mType == 5) ? AXIS.Y :
                        (mType == 1 || mType == 4) ? AXIS.X : AXIS.Z;
                    // lvArea and lvPattern are not null-checked. This covers names that failed to
                    // import.
                    SAPLoadAreaUniform lvAreaLoad = new SAPLoadAreaUniform(lvArea.mID, lvPattern.mID,
                        dShellLoadFactor *(double)f1.GetValue(j), mType <= 3 ? StructLoads.AxisReference.LOCAL : StructLoads.AxisReference.GLOBAL, false, lvRefGC);
                    lvLoadID = lvAreaLoad.mID = akf.ita.atg(lvLoadID);
                    akf.ita.atk(lvAreaLoad);
                }
            }
            #endregion

            #region Load Cases
            MyArrayStr = new string[1];
            // Only linear static load cases are imported. Other case types are not read.
            if (StructModelBase.aks.SapModel.LoadCases.GetNameList(ref nCount, ref MyArrayStr, YM.eLoadCaseType.LinearStatic) == 0)
            {
                for (int j = 0; j < nCount; j++)
                {
                    string lvNme = (string)MyArrayStr.GetValue(j);
                    int lvCmbs = 0;
                    string[] lvLoadTypes = new string[0];
                    string[] lvLoadNames = new string[0];
                    double[] lvSc = new double[0];
                    // lvLoadTypes is filled, but only the load names and scale factors are used.
                    StructModelBase.aks.SapModel.LoadCases.StaticLinear.GetLoads(lvNme,
                        ref lvCmbs, ref lvLoadTypes, ref lvLoadNames, ref lvSc);
                    // The number passed is only a capacity. The lists grow by one for each matched
                    // pattern.
                    List<double> lvFactrs = new List<double>(lvCmbs);
                    List<Rg.SAP.SAPLoadPattern> lvNMES = new List<Rg.SAP.SAPLoadPattern>(lvCmbs);
                    for (int s = 0; s < lvCmbs; ++s)
                    {
                        Rg.SAP.SAPLoadPattern lvPatEntry = akf.isz.ati((string)lvLoadNames.GetValue(s));
                        // A missing pattern is dropped with its factor, so names and factors line
                        // up by index.
                        if (lvPatEntry != null)
                        {
                            lvNMES.Add(lvPatEntry);
                            lvFactrs.Add((double)lvSc.GetValue(s));
                        }
                    }
                    // A case is added even when none of its patterns resolved, and then its lists
                    // are empty.
                    Rg.SAP.SAPLoadCase lvCase = new Rg.SAP.SAPLoadCase(lvNme, lvNMES, lvFactrs);
                    lvCase.mID = akf.itc.atg(1);
                    lvCase.mStatus = a;
                    akf.itc.atk(lvCase);
                }
            }
            #endregion

            #region Groups
            // Each group's members are looked up among the imported joints, frames and areas by
            // name.
            MyArrayStr = new string[1];
            if (StructModelBase.aks.SapModel.GroupDef.GetNameList(ref nCount, ref MyArrayStr) == 0)
            {
                for (int j = 0; j < nCount; ++j)
                {
                    name = (string)MyArrayStr.GetValue(j);
                    int nGrpMems = 0;
                    string[] sObjTypes = new string[] { };
                    int[] nObjItems = new int[] { };
                    // The return code is not checked. On failure nGrpMems stays 0 and the group is
                    // created with no members.
                    StructModelBase.aks.SapModel.GroupDef.GetAssignments(name, ref nGrpMems, ref nObjItems, ref sObjTypes);
                    List<StructObj> lvMembers = new List<StructObj>();
                    for (int k = 0; k < nGrpMems; ++k)
                    {
                        // An entry that fails to cast or look up is skipped, and the rest of the
                        // group is still read.
                        try
                        {
                            // The type code comes from nObjItems and the object name from
                            // sObjTypes at the same index.
                            int itm = (int)nObjItems.GetValue(k);
                            string grp = sObjTypes.GetValue(k) as string;
                            // The object type codes handled are 1 for point, 2 for frame and 5 for
                            // area. Any other code is ignored.
                            if (itm == 1)
                            {
                                StructNode lvNode = akf.ism.atf(grp);
                                if (lvNode != null)
                                    lvMembers.Add(lvNode);
                            }
                            else if (itm == 2)
                            {
                                SAPElem lvElem = akf.isi.atf(grp);
                                if (lvElem != null)
                                    lvMembers.Add(lvElem);
                            }
                            else if (itm == 5)
                            {
                                Rg.SAP.SAPArea lvArea = akf.ith.atf(grp);
                                if (lvArea != null)
                                    lvMembers.Add(lvArea);
                            }
                        }
                        catch (System.Exception) { }
                    }
                    
                    // Each group gets the next free ID in akf.itm, even when it has no members.
                    Rg.SAP.SapGroup lvGrp = new Rg.SAP.SapGroup(akf.itm.atg(1), name, lvMembers);
                    akf.itm.atk(lvGrp);
                }
            }
            #endregion

            // This runs only on the normal path. Earlier returns leave OLE warnings switched off.
            ggBasic.warningsOLE(true);
        }

        /// <summary>
        /// Export the sections, nodes, elements and areas to the running application
        /// </summary>
        internal void anq()
        {
            // Writes all sections, joints, frames and areas from akf to the running application,
            // scaling lengths by the SI-to-application factor for its present units. The order is
            // sections, then joints with their restraints, then frames, then areas, each through
            // its own COM call or updateCOM.
            int i = 0;
            string name = "";

            ggBasic.warningsOLE(false);
            if (StructModelBase.aks == null)
                alp(true);

            // Only the length factor, Item2, is used in this method. Forces are not scaled here.
            YM.eUnits lvUnit = StructModelBase.aks.SapModel.GetPresentUnits();
            var lvFactors = ano(lvUnit);
            int lvLast = akf.isd.Last;

            // This is the same section loop as in anm, passing the length factor to each property
            // object.
            for (int EM_kk = 1; EM_kk <= lvLast; ++EM_kk)
            {
                SAP.SAPSect EM_curSect = akf.isd[EM_kk];
                if (EM_curSect == null)
                    continue;
                string lvname = EM_curSect.ToString();
                if (lvname == "")
                    continue;

                var outColor = -1;
                //get mColor
                if (!EM_curSect.mColor.IsEmpty)
                    outColor = (int)ggBasic.ToRGB(EM_curSect.mColor);
                EM_curSect.awu.updateCOM(StructModelBase.aks.SapModel,
                    EM_curSect.mName,
                    EM_curSect.Material, (int)outColor, lvFactors.Item2,
                    EM_curSect.aym,
                    (EM_curSect.mGlobalID == System.Guid.Empty) ? "" : EM_curSect.mGlobalID.ToString());
            }
            StructModelBase.aks.SapModel.GetPresentCoordSystem();

            // qqn bounds the node IDs visited. IDs with no node are skipped.
            lvLast = akf.isn.qqn;
            for (i = 1; i <= lvLast; ++i)
            {
                SapNode isn = akf.isn[i];
                if (isn == null)
                    continue;
                // qqj holds the node position in metres.
                Point3d lvPoint = isn.qqj;
                name = isn.mName;

                // Coordinates are multiplied by the length factor, so in kN-mm, 2.5 m becomes
                // 2500. The node's name is passed by ref and may be changed to whatever name the
                // application assigns.
                StructModelBase.aks.SapModel.PointObj.AddCartesian(lvPoint.X * lvFactors.Item2,
                    lvPoint.Y * lvFactors.Item2,
                    lvPoint.Z * lvFactors.Item2,
                    ref isn.mName, isn.mName,
                    "Global",
                     true, 0);
                //  Add restraint
                var lvNodeRestraint = isn.anr;
                if (lvNodeRestraint != null)
                {
                    // A restraint is set only when at least one DOF is fixed. Fully free nodes are
                    // not written.
                    if (lvNodeRestraint.X || lvNodeRestraint.Y || lvNodeRestraint.Z
                        || lvNodeRestraint.XX || lvNodeRestraint.YY || lvNodeRestraint.ZZ)
                    {
                        bool[] Testarray = new bool[6]{
                        lvNodeRestraint.X,
                        lvNodeRestraint.Y,
                        lvNodeRestraint.Z,
                        lvNodeRestraint.XX, 
                        lvNodeRestraint.YY, 
                        lvNodeRestraint.ZZ };
                        // name was read before AddCartesian, so this uses the pre-add name even if
                        // the application renamed the point.
                        StructModelBase.aks.SapModel.PointObj.SetRestraint(name, ref Testarray, StructObj.mObjectItem);
                    }
                }
            }

            lvLast = akf.isi.qqn;
            for (i = 1; i <= lvLast; ++i)
            {
                SAP.SAPElem isi = akf.isi[i];
                if (isi == null) continue;
                // Each frame writes itself to the application, given the length factor.
                isi.updateCOM(StructModelBase.aks.SapModel, lvFactors.Item2);
            }

            lvLast = akf.ith.qqn;
            for (i = 1; i <= lvLast; ++i)
            {
                SAP.SAPArea area = akf.ith[i];
                if (area == null)
                    continue;
                area.updateCOM(StructModelBase.aks.SapModel, lvFactors.Item2);
            }

            // Warnings come back on before the view is refreshed.
            ggBasic.warningsOLE(true);
            StructModelBase.aks.SapModel.View.RefreshView(0, false);
        }

        /// <summary>
        /// These values follow the numbering of the application's unit enumeration.
        /// </summary>
        public enum UNITS : int
        {
            /// <summary>
            /// Each name reads force, length, temperature. The F sets use imperial units, and the C
            /// sets use metric units.
            /// </summary>
            lb_in_F = 1,
            lb_ft_F = 2,
            kip_in_F = 3,
            kip_ft_F = 4,
            kN_mm_C = 5,
            kN_m_C = 6,
            kgf_mm_C = 7,
            kgf_m_C = 8,
            N_mm_C = 9,
            N_m_C = 10,
            Ton_mm_C = 11,
            Ton_m_C = 12,
            kN_cm_C = 13,
            kgf_cm_C = 14,
            N_cm_C = 15,
            Ton_cm_C = 16,
        }
    }
}
