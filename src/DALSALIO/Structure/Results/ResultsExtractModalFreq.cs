/*
 * Reads the modal results of one load case through the cSapModel API and packs them into a
 * ResultSetModalFreq. ExtractResults calls, in order, ModalPeriod, ModalParticipatingMassRatios,
 * ModalParticipationFactors and ModeShape, each refilling the shared numberresults, stepType,
 * modes and period through ref. The case is looked up in Model.ModelRegistry by ResultCaseIndex,
 * both set by the constructor that takes a SAPLoadCase. Mode shape rows become deformed node
 * positions, with one point list per mode.
 */
using System.Collections.Generic;
using Rhino.Geometry;
using ETABSv1;

using ZenviNia.Structure.SAP;
namespace ZenviNia.Structure.Results
{
    public class ResultsExtractModalFreq : ResultsExtract
    {
        public ResultsExtractModalFreq()
        {

        }

        public ResultsExtractModalFreq(SAPLoadCase resultcase)
        {
            ResultCaseIndex = resultcase.ID;
            // If ProjectContext is not a StructureAnalysisModel, Model is null.
            Model = resultcase.ProjectContext as StructureAnalysisModel;
        }
        internal override object ExtractResults(cSapModel model, string forceUnit, string lengthUnit)
        {
            // Clears any earlier output selection before reading this case's results.
            model.Results.Setup.DeselectAllCasesAndCombosForOutput();
            SAPLoadCase ml = Model.ModelRegistry.LoadCases[ResultCaseIndex];
            if (ml == null)
            {
                return null;
            }
            int numberresults = 0;
            // Each API call takes results2 by ref and may replace it, so it is rebuilt with the
            // case name before every call.
            string[] results2 = new string[1] { ml.Name };
            // All output arrays start empty; the API returns filled arrays through ref.
            string[] stepType = new string[0];
            double[] modes = new double[0];
            double[] period = new double[0];
            double[] freq = new double[0];
            double[] cfreq = new double[0];
            double[] eign = new double[0];

            double[] UX = new double[0];
            double[] UY = new double[0];
            double[] UZ = new double[0];
            double[] RX = new double[0];
            double[] RY = new double[0];
            double[] RZ = new double[0];

            double[] modalMass = new double[0];
            double[] modalStiff = new double[0];

            double[] SumUX = new double[0];
            double[] SumUY = new double[0];
            double[] SumUZ = new double[0];
            double[] SumRX = new double[0];
            double[] SumRY = new double[0];
            double[] SumRZ = new double[0];

            double[] U1 = new double[0];
            double[] U2 = new double[0];
            double[] U3 = new double[0];
            double[] R1 = new double[0];
            double[] R2 = new double[0];
            double[] R3 = new double[0];

            // Returns per mode the frequency, circular frequency and eigenvalue; modes and period
            // are overwritten again by the two calls after it.
            model.Results.ModalPeriod(ref numberresults, ref results2,
                                  ref stepType, ref modes, ref period,
                                  ref freq, ref cfreq, ref eign);
            results2 = new string[1] { ml.Name };
            model.Results.ModalParticipatingMassRatios(ref numberresults, ref results2,
                    ref stepType, ref modes, ref period,
                    ref UX, ref UY, ref UZ, ref SumUX, ref SumUY, ref SumUZ, ref RX, ref RY, ref RZ, ref SumRX, ref SumRY, ref SumRZ);

            List<Vector3d> vectorMassParticipatingRatio = new List<Vector3d>();
            List<Vector3d> vectorRotationMassParticipatingRatio = new List<Vector3d>();
            List<Vector3d> vectorMassAccumalativeParticipatingRatio = new List<Vector3d>();
            List<Vector3d> vectorRotationMassAccumalativeParticipatingRatio = new List<Vector3d>();
            // Packs the X, Y and Z parts of each mode row into one Vector3d, keeping index i
            // aligned across the four lists.
            for (int i = 0; i < numberresults; ++i)
            {
                vectorMassParticipatingRatio.Add(new Vector3d(UX[i], UY[i], UZ[i]));
                vectorRotationMassParticipatingRatio.Add(new Vector3d(RX[i], RY[i], RZ[i]));
                vectorMassAccumalativeParticipatingRatio.Add(new Vector3d(SumUX[i], SumUY[i], SumUZ[i]));
                vectorRotationMassAccumalativeParticipatingRatio.Add(new Vector3d(SumRX[i], SumRY[i], SumRZ[i]));
            }
            results2 = new string[1] { ml.Name };

            double[] perx = new double[0];
            double[] pery = new double[0];
            double[] perz = new double[0];

            double[] perrx = new double[0];
            double[] perry = new double[0];
            double[] perrz = new double[0];

            // Resets numberresults and gives the modal mass and stiffness; its modes and period
            // are the ones handed to ResultSetModalFreq.
            model.Results.ModalParticipationFactors(ref numberresults, ref results2,
                                     ref stepType, ref modes, ref period,
                                     ref perx, ref pery, ref perz,
                                     ref perrx, ref perry, ref perrz,
                                     ref modalMass, ref modalStiff);

            List<Vector3d> vectorParticipationTranslationFactors = new List<Vector3d>();
            List<Vector3d> vectorParticipationRotationFactors = new List<Vector3d>();
            for (int i = 0; i < numberresults; ++i)
            {
                vectorParticipationTranslationFactors.Add(new Vector3d(perx[i], pery[i], perz[i]));
                vectorParticipationRotationFactors.Add(new Vector3d(perrx[i], perry[i], perrz[i]));
            }
            // Restricts output to this case alone, so ModeShape returns only its rows.
            model.Results.Setup.DeselectAllCasesAndCombosForOutput();
            model.Results.Setup.SetCaseSelectedForOutput(ml.Name, true);
            string[] node = new string[0];
            string[] obj = new string[0];
            string[] loadCases = new string[0];

            // This call overwrites numberresults. Its mode numbers, one per node row, go into
            // rowModes, so modes keeps one entry per mode for ResultSetModalFreq.
            double[] rowModes = new double[0];
            // A return of 0 is taken as success; any other value leaves PointMode empty.
            int outRet = model.Results.ModeShape(StringTable.Get(11751), eItemTypeElm.GroupElm, ref numberresults,
                 ref obj, ref node, ref loadCases, ref stepType, ref rowModes,
                             ref U1, ref U2, ref U3, ref R1, ref R2, ref R3);
            List<List<Point3d>> PointMode = new List<List<Point3d>>();
            if (outRet == 0)
            {
                List<Point3d> points = new List<Point3d>();
                // Rows are grouped by mode number: for row modes 1,1,1,2,2 the first list closes
                // with three points when mode 2 appears, and the second is added after the loop.
                int modenumber = (int)rowModes[0];
                for (int i = 0; i < numberresults; ++i)
                {
                    int newModeValue = (int)rowModes[i];
                    if (newModeValue != modenumber)
                    {
                        modenumber = newModeValue;
                        PointMode.Add(points);
                        points = new List<Point3d>();
                    }

                    string nodename = node[i];
                    // Nodes not found by name are skipped, so a mode's list can hold fewer points
                    // than its rows.
                    StructNode node2 = Model.ModelRegistry.Nodes.getByName(nodename);
                    if (node2 != null)
                    {
                        // Deformed position is the model point moved by the translations U1, U2
                        // and U3.
                        points.Add(node2.mModelPt + new Vector3d(U1[i], U2[i], U3[i]));
                    }
                }
                // Adds the last mode's list, which the loop never closes.
                PointMode.Add(points);
            }
            return new ResultSetModalFreq(ml.Name, modes, period, freq, cfreq,
                eign, modalMass, modalStiff, vectorParticipationTranslationFactors,
                vectorParticipationRotationFactors,
                vectorMassParticipatingRatio, vectorMassAccumalativeParticipatingRatio,
                vectorRotationMassParticipatingRatio, vectorRotationMassAccumalativeParticipatingRatio,
                PointMode
                );
        }


    }
}
