/*
 * Pulls a structural model out of the running ETABS instance into this program's model registry.
 * ImportModel reads the model's present units, turns them into one ScaleFactors set, and passes
 * that set with the caller's status to a fixed sequence of loaders. ImportMaterials walks the
 * ETABS material lists type by type, scales stiffness and weight, and adds a SapMaterial to
 * ModelRegistry.Materials for each name read without error. ImportSections then loads frame and
 * area sections and pier and spandrel labels, and many steps record failures in the shared
 * warnings list instead of stopping.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Rhino;

using ETABSv1;
using Eto.Forms;

namespace ZenviNia.Structure
{
    public partial class StructureAnalysisModel : StructureModel
    {
        #region Import element/model methods
        /// <summary>
        /// Runs the whole import and returns true once the sequence completes. Exceptions from
        /// ImportMaterials, ImportSections, LoadPoints or ImportObjects are not caught here and
        /// leave the method. Every other loader is wrapped so that its failure only adds a warning
        /// and the next step still runs. The options argument goes only to ImportObjects.
        /// </summary>
        internal bool ImportModel(StructObj.STATUS status, ImportOptions options, List<string> warnings)
        {            
            // Set at the start of every import, before any of the loaders below run.
            mImportTolerance = 1e-05;
            cSapModel sapModel = EtabsApi.SapModel;
            ggBasic.printMessage("Connected to ETABS - Active model file " + EtabsApi.SapModel.GetModelFilename(true));
            
            // These starting values are placeholders; GetPresentUnits_2 overwrites all three
            // through ref with the units the ETABS model is currently using.
            eForce fu = eForce.kN;
            eLength fl = eLength.mm;
            eTemperature ft = eTemperature.C;
            sapModel.GetPresentUnits_2(ref fu, ref fl, ref ft);
            ScaleFactors f = GetScaleFactors(fu, fl, ft);
            // The loaders get the reciprocals of GetScaleFactors' results: with f.LengthFactor of
            // 0.001, m is 1000, and newton is likewise 1 over f.ForceFactor.
            double m = 1 / f.LengthFactor;
            double newton = 1 / f.ForceFactor;
            // Mass factor is the force factor divided by 9.8061 and by the length factor cubed;
            // with newton and m both 1 this gives about 0.10198.
            double kg = newton / 9.8061 / m / m / m;
            // Stress converts as force over length squared; this value is stored in StressFactor, while the
            // material conversions below build their own factor from ForceFactor and LengthFactor.
            double pa = newton / m / m;
            // This set, not f, is what every loader below receives.
            ScaleFactors ff = new ScaleFactors() { LengthFactor = m, ForceFactor = newton, MassFactor = kg, StressFactor = pa };
            // Materials and sections run first and unguarded, so an exception escaping either ends
            // the import before any points or objects are read.
            ImportMaterials(ff, status, warnings);//Materials
            ImportSections(ff, status, warnings);
            try
            {
                LoadBuildingData(ff, status);
            }
            catch (Exception e) { warnings.Add("Property Frame failure " + e.Message); }

            // LoadPoints and ImportObjects take the warnings list but are called without a try
            // here, so their exceptions reach the caller.
            LoadPoints(ff, status, warnings);
            try
            {
                LoadDiaphragms(ff, status);
            }
            catch (Exception e) { warnings.Add("Loading failure " + e.Message); }
            ImportObjects(ff, status, options, warnings);
            try
            {
                ImportAnalysisData(ff, status);
            }
            catch (Exception e) { warnings.Add("Envelope load patterns failure " + e.Message); }
            try
            {
                ImportLoads(ff, status);
            }
            catch (Exception e) { warnings.Add("Load Combination failure " + e.Message); }
            try
            {
                ImportGroups(ff, status);
            }
            catch (Exception e) { warnings.Add("Load Combination responses failure " + e.Message); }
            // Runs after the last loader whether or not any step added a warning.
            ggBasic.warningsOLE(true);
            return true;
        }
        /// <summary>
        /// Reads the ETABS materials of seven types in a fixed order: steel, concrete, aluminum,
        /// cold-formed, rebar, tendon and no-design. index is shared by all the loops, so registry
        /// numbers run on across types: two steel and one concrete material get 1, 2 and 3. Returns
        /// true when it finishes; exceptions from Count or GetNameList are not caught.
        /// </summary>
        private bool ImportMaterials(ScaleFactors ff, StructObj.STATUS status, List<string> warnings)
        {
            string name = "";
            int num = 0, index = 1;
            string[] names = new string[1];
            // These outputs are shared by every loop and refilled by each ETABS call. t stays 0
            // and is passed as the last argument of most calls. This m is the mass output of
            // GetWeightAndMass, not ImportModel's length value.
            double e = 0, u = 0, a = 0, c = 0, t = 0, m = 0, w = 0;
            int color = 0;
            names = new string[1];
            // A return of 0 is the API's success code. num and names are replaced through ref with
            // the count and the name array, so the one-element starting array only fills the ref
            // parameter.
            if (EtabsApi.SapModel.PropMaterial.GetNameList(ref num, ref names, eMatType.Steel) == 0)
            {
                double fy = 0, fu = 0, eh = 0, efh = 0, epfu = 0, eps = 0, eprup = 0, slope = 0;
                int shape = 0;
                // The whole steel loop sits inside one try, so the first failing steel name adds a
                // warning and the remaining steel names are skipped.
                try
                {
                    for (int i = 0; i < num; i++)
                    {
                        name = (string)names.GetValue(i);
                        EtabsApi.SapModel.PropMaterial.GetOSteel_1(name,
                            ref fy, ref fu, ref eh, ref efh, ref shape, ref color, ref epfu, ref eps, ref eprup, ref slope, t);
                        EtabsApi.SapModel.PropMaterial.GetMPIsotropic(name, ref e, ref u, ref a, ref c, t);
                        EtabsApi.SapModel.PropMaterial.GetWeightAndMass(name, ref w, ref m, t);
                        // Modulus and shear modulus are force over length squared, so each is
                        // scaled by ForceFactor over LengthFactor squared; weight uses MassFactor.
                        SAP.SapMaterial sm = new SAP.SapMaterial(index++, name, 
                            e * ff.ForceFactor / ff.LengthFactor / ff.LengthFactor, u, c * ff.ForceFactor / ff.LengthFactor / ff.LengthFactor, w * ff.MassFactor, a, 0);
                        sm.Status = status;
                        sm.mType = StructMaterial.MaterialTypes.STEEL;
                        ModelRegistry.Materials.Add(sm);
                    }
                }
                catch (Exception r) { warnings.Add("Retrieval material " + name + " failed " + r.Message); }
            }            
            names = new string[1];
            // Count presets num before the list call, and GetNameList then sets it again through
            // ref.
            num = EtabsApi.SapModel.PropMaterial.Count(eMatType.Concrete);
            if (EtabsApi.SapModel.PropMaterial.GetNameList(ref num, ref names, eMatType.Concrete) == 0)
            {
                for (int i = 0; i < num; i++)
                {
                    name = (string)names.GetValue(i);
                    // For this type and the ones after it, the try is per material, so one failing
                    // name is reported and the loop moves on to the next.
                    try
                    {
                        EtabsApi.SapModel.PropMaterial.GetMPIsotropic(name, ref e, ref u, ref a, ref c, t);
                        EtabsApi.SapModel.PropMaterial.GetWeightAndMass(name, ref w, ref m, t);
                        SAP.SapMaterial sm = new SAP.SapMaterial(index++, name, 
                            e * ff.ForceFactor / ff.LengthFactor / ff.LengthFactor, u, c * ff.ForceFactor / ff.LengthFactor / ff.LengthFactor, w * ff.MassFactor, a, 0);
                        sm.Status = status;
                        sm.mType = StructMaterial.MaterialTypes.CONCRETE;
                        ModelRegistry.Materials.Add(sm);
                    }
                    catch (Exception r) { warnings.Add("Retrieval material " + name + " failed " + r.Message); }

                }
            }
            names = new string[1];
            num = EtabsApi.SapModel.PropMaterial.Count(eMatType.Aluminum);
            if (EtabsApi.SapModel.PropMaterial.GetNameList(ref num, ref names, eMatType.Aluminum) == 0)
            {
                for (int i = 0; i < num; i++)
                {
                    name = (string)names.GetValue(i);
                    try
                    {
                        // Aluminum and cold-formed calls leave out the final argument that the
                        // other types pass as t.
                        EtabsApi.SapModel.PropMaterial.GetMPIsotropic(name, ref e, ref u, ref a, ref c);
                        EtabsApi.SapModel.PropMaterial.GetWeightAndMass(name, ref w, ref m, t);
                        SAP.SapMaterial sm = new SAP.SapMaterial(index++, name, 
                            e * ff.ForceFactor / ff.LengthFactor / ff.LengthFactor, u, c * ff.ForceFactor / ff.LengthFactor / ff.LengthFactor, w * ff.MassFactor, a, 0);
                        sm.Status = status;
                        sm.mType = StructMaterial.MaterialTypes.ALUMINIUM;
                        ModelRegistry.Materials.Add(sm);
                    }
                    catch (Exception r) { warnings.Add("Retrieval material " + name + " failed " + r.Message); }

                }
            }
            names = new string[1];
            // num is not preset here; GetNameList sets it for cold-formed and for each later type.
            if (EtabsApi.SapModel.PropMaterial.GetNameList(ref num, ref names, eMatType.ColdFormed) == 0)
            {
                for (int i = 0; i < num; i++)
                {
                    name = (string)names.GetValue(i);
                    try
                    {
                        EtabsApi.SapModel.PropMaterial.GetMPIsotropic(name, ref e, ref u, ref a, ref c);
                        EtabsApi.SapModel.PropMaterial.GetWeightAndMass(name, ref w, ref m, t);
                        SAP.SapMaterial sm = new SAP.SapMaterial(index++, name,
                            e * ff.ForceFactor / ff.LengthFactor / ff.LengthFactor, u, c * ff.ForceFactor / ff.LengthFactor / ff.LengthFactor, w * ff.MassFactor, a, 0);
                        sm.Status = status;
                        // Cold-formed materials, like rebar and tendon below, are registered with
                        // the STEEL type.
                        sm.mType = StructMaterial.MaterialTypes.STEEL;
                        ModelRegistry.Materials.Add(sm);
                    }
                    catch (Exception r) { warnings.Add("Retrieval material " + name + " failed " + r.Message); }

                }
            }
            names = new string[1];
            if (EtabsApi.SapModel.PropMaterial.GetNameList(ref num, ref names, eMatType.Rebar) == 0)
            {
                for (int i = 0; i < num; i++)
                {
                    name = (string)names.GetValue(i);
                    try
                    {
                        EtabsApi.SapModel.PropMaterial.GetMPIsotropic(name, ref e, ref u, ref a, ref c, t);
                        EtabsApi.SapModel.PropMaterial.GetWeightAndMass(name, ref w, ref m, t);
                        SAP.SapMaterial sm = new SAP.SapMaterial(index++, name, 
                            e * ff.ForceFactor / ff.LengthFactor / ff.LengthFactor, u, c * ff.ForceFactor / ff.LengthFactor / ff.LengthFactor, w * ff.MassFactor, a, 0);
                        sm.Status = status;
                        sm.mType = StructMaterial.MaterialTypes.STEEL;
                        ModelRegistry.Materials.Add(sm);
                    }
                    catch (Exception r) { warnings.Add("Retrieval material " + name + " failed " + r.Message); }

                }
            }
            names = new string[1];
            if (EtabsApi.SapModel.PropMaterial.GetNameList(ref num, ref names, eMatType.Tendon) == 0)
            {
                for (int i = 0; i < num; i++)
                {
                    name = (string)names.GetValue(i);
                    try
                    {
                        EtabsApi.SapModel.PropMaterial.GetMPIsotropic(name, ref e, ref u, ref a, ref c, t);
                        EtabsApi.SapModel.PropMaterial.GetWeightAndMass(name, ref w, ref m, t);
                        SAP.SapMaterial sm = new SAP.SapMaterial(index++, name,
                            e * ff.ForceFactor / ff.LengthFactor / ff.LengthFactor, u, c * ff.ForceFactor / ff.LengthFactor / ff.LengthFactor, w * ff.MassFactor, a, 0);
                        sm.Status = status;
                        sm.mType = StructMaterial.MaterialTypes.STEEL;
                        ModelRegistry.Materials.Add(sm);
                    }
                    catch (Exception r) { warnings.Add("Retrieval material " + name + " failed " + r.Message); }

                }
            }
            names = new string[1];
            if (EtabsApi.SapModel.PropMaterial.GetNameList(ref num, ref names, eMatType.NoDesign) == 0)
            {
                for (int i = 0; i < num; i++)
                {
                    name = (string)names.GetValue(i);
                    try
                    {
                        EtabsApi.SapModel.PropMaterial.GetMPIsotropic(name, ref e, ref u, ref a, ref c, t);
                        EtabsApi.SapModel.PropMaterial.GetWeightAndMass(name, ref w, ref m, t);
                        SAP.SapMaterial sm = new SAP.SapMaterial(index++, name, 
                            e * ff.ForceFactor / ff.LengthFactor / ff.LengthFactor, u, c * ff.ForceFactor / ff.LengthFactor / ff.LengthFactor, w * ff.MassFactor, a, 0);
                        sm.Status = status;
                        // No-design materials are registered as UNDEF.
                        sm.mType = StructMaterial.MaterialTypes.UNDEF;
                        ModelRegistry.Materials.Add(sm);
                    }
                    catch (Exception r) { warnings.Add("Retrieval material " + name + " failed " + r.Message); }

                }
            }
            return true;
        }
        /// <summary>
        /// Frame and area sections are loaded with the warnings list and no try here, so their
        /// exceptions go to ImportModel's caller. Returns true when it finishes.
        /// </summary>
        private bool ImportSections(ScaleFactors ff, StructObj.STATUS status, List<string> warnings)
        {

            LoadFrameSections(ff, status, warnings);
            LoadAreaSections(ff, status, warnings);
            try
            {
                // These three share one catch: if NoOpImport throws, neither label loader runs,
                // and if pier labels fail, spandrel labels are skipped, with a single warning for
                // all.
                NoOpImport(ff, status);
                LoadPierLabels(ff, status);
                LoadSpandrelLabels(ff, status);
            }
            catch (Exception r) { warnings.Add("Retrieval joint constraints (rigid) failed " + r.Message); }
            return true;
        }
        #endregion Import element/model methods
    }
}
