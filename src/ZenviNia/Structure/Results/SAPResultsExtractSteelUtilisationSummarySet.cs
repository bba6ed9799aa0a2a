/*
 * Collects steel design summaries for the frames in ObjectIds into one
 * SAPResultsSetSteelUtilisationSummary. For each frame the steel summary call is made with its
 * name. On a zero return, the first item's location, ratio, ratio type name and combo are
 * appended, along with the design section. All returned error and warning strings are added as
 * well. The highest and lowest ratios seen are tracked and stored as mMax and mMin. Failed frames
 * only print a message and are left out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ETABSv1;
using ZenviNia.Structure.SAP;

namespace ZenviNia.Structure.Results
{
    public class SAPResultsExtractSteelUtilisationSummarySet : ResultsExtract
    {
        public SAPResultsExtractSteelUtilisationSummarySet(List<int> ids, StructureAnalysisModel model) : base(ids, model) { }
        internal override object ExtractResults(cSapModel db, string casecombo, string eleKey)
        {
            string[] frameNames = new string[1];
            int[] ratioType = new int[1];
            double[] ratios = new double[1];
            double[] locations = new double[1];
            string[] combo = new string[1];
            string[] errorSummaries = new string[1];
            string[] warningSummaries = new string[1];
            int numberItems = 1;
            SAPResultsSetSteelUtilisationSummary rs = new SAPResultsSetSteelUtilisationSummary();
            // These seeds set the result when no frame succeeds: mMax stays 0 and mMin stays 1000.
            // With ratios 0.4 and 0.9, the result is max 0.9 and min 0.4.
            double maxRatio = 0, minRatio = 1000;
            for (int i = 0; i < ObjectIds.Count; i++)
            {
                SAPFrame wire = Model.ModelRegistry.Elements2[ObjectIds[i]] as SAPFrame;
                if (db.DesignSteel.GetSummaryResults(wire.Name, ref numberItems, ref frameNames, ref ratios, ref ratioType, ref locations, ref combo, ref errorSummaries, ref warningSummaries, eItemType.Object) == 0)
                {
                    string designSection = "";
                    rs.mIDs.Add(ObjectIds[i]);
                    // Only item 0 is recorded per frame, even when the call reports more than one
                    // item.
                    rs.mLocation.Add(locations[0]);
                    double ratio= ratios[0];
                    rs.mRatio.Add(ratio);
                    if (ratio > maxRatio)
                        maxRatio = ratio;
                    if (ratio < minRatio)
                        minRatio = ratio;
                    // The returned ratio type is treated as 1-based, and 1 is subtracted to index
                    // the enum, so a returned 1 maps to the enum's first member.
                    rs.mRatioType.Add(((SAPResultsSetFramUtilisationSummary.RatioType)(ratioType[0] - 1)).ToString());
                    rs.mCases.Add(combo[0]);
                    // The whole arrays are appended, so mErrorSummaries and mWarningSummaries can
                    // hold more or fewer entries than mIDs and cannot be matched to frames by
                    // index.
                    if (errorSummaries != null && errorSummaries.Length > 0)
                        rs.mErrorSummaries.AddRange(errorSummaries);
                    if(warningSummaries !=null && warningSummaries.Length >0)
                        rs.mWarningSummaries.AddRange(warningSummaries);
                    db.DesignSteel.GetDesignSection(wire.Name, ref designSection);
                    rs.mDesignSections.Add(designSection);
                }
                else
                    ggBasic.printMessage(StringTable.Lookup(1774) + wire.Name);
            }
            rs.mMax = maxRatio;
            rs.mMin = minRatio;
            return rs;
        }
        internal List<object> ExtractSteelObjects(cSapModel db, string casecombo, string eleKey) { return null; }
    }
    
}
