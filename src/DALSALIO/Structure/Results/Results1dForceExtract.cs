/*
 * Reads frame force results from an ETABS model for the frames listed in ObjectIds under one load
 * case or combination. Extract1dForces first clears and then sets the API's output selection,
 * which stays set on the model after the method returns. It creates one ResultSet1dElements for
 * each enabled component and calls FrameForce once per frame into by-ref arrays shared across
 * frames. For each set it appends a value list and a position list and widens the running max and
 * min. The constructor's flags decide which sets exist, and mOpt decides whether all stations or
 * only the two ends are kept and whether values are signed or magnitudes.
 */
using System;
using System.Collections.Generic;
using ETABSv1;

using Rhino.Geometry;

using ZenviNia.Structure.StructLoads;

namespace ZenviNia.Structure.Results
{
    //Fx,Fy,Fz,Mxx,Myy,Mzz,Max,Min
    /// <summary>
    /// 要提取的数据
    /// </summary>
    public class Results1dForceExtract : ResultsExtract
    {
        /// <summary>
        /// Each flag selects one force component; a result set is built and filled only for the
        /// flags that are true.
        /// </summary>
        internal bool mFx;
        /// <summary>
        /// Each flag is checked once to create its set, and again for every frame in both the
        /// all-stations and the ends-only branches.
        /// </summary>
        internal bool mFy;
        internal bool mFz;
        internal bool mMxx;
        internal bool mMyy;
        internal bool mMzz;
        /// <summary>
        /// mInteresting chooses every station or only the two ends, and mAbsolute chooses
        /// magnitudes or signed values.
        /// </summary>
        internal Structure.Results.Results1DOption mOpt;
        /// <summary>
        /// All six flags keep their default false here, so Extract1dForces creates no result sets
        /// for an instance built this way.
        /// </summary>
        public Results1dForceExtract()
        {
        }
        /// <summary>
        /// The component flags map to the API outputs as Fx to P, Fy to V2, Fz to V3, Mxx to T, Myy
        /// to M2 and Mzz to M3.
        /// </summary>
        public Results1dForceExtract(List<int> elements, int resultcase,
            bool Fx, bool Fy, bool Fz, bool Mxx, bool Myy, bool mZZ,
            Results1DOption opt,
            bool combo, StructureAnalysisModel mb)
            : base(elements, resultcase, combo, mb)
        {
            // The six booleans are copied in parameter order, with mZZ feeding mMzz. The elements,
            // resultcase, combo and mb arguments go to the base constructor instead.
            mFx = Fx;
            mFy = Fy;
            mFz = Fz;
            mMxx = Mxx;
            mMyy = Myy;
            mMzz = mZZ;
            // mOpt is read only inside the frame loop, for mIntermediate and AbsoluteValues, and
            // only for frames that report more than one station.
            mOpt = opt;
        }
        internal override object ExtractResults(cSapModel model, string forceUnit, string lengthUnit)
        {
            return null;
        }
        /// <summary>
        /// Returns one result set per selected component, in the order Fx, Fy, Fz, Mxx, Myy, Mzz.
        /// Returns null if the case or combination is missing or cannot be selected for output.
        /// </summary>
        internal List<object> Extract1dForces(cSapModel model, string forceUnit, string lengthUnit)
        {
            //要输出之前，取消所有工况的选择
            model.Results.Setup.DeselectAllCasesAndCombosForOutput();

            //设置工况组合输出
            #region 设置工况组合输出

            StructLoadAggregate csa;
            // All earlier selections are cleared first, so FrameForce reports only this case or
            // combination and no rows from a case selected by an earlier call.
            int retCombo;
            // IsCombo decides which registry list ResultCaseIndex indexes and which Setup call
            // selects the entry. The same index value therefore names different objects in the two
            // branches.
            if (IsCombo)
            {
                // Combinations are looked up in itb and plain load cases in itc, by the same index
                // mCase.
                csa = Model.ModelRegistry.LoadCombinations[ResultCaseIndex];
                // A missing registry entry returns null without printing any message, unlike a
                // failed selection below.
                if (csa == null)
                {
                    return null;
                }
                // The API looks up the combination by the registry name, so that name has to match
                // the combination's name in the ETABS model.
                retCombo = model.Results.Setup.SetComboSelectedForOutput(csa.Name, true);
                // A nonzero return means the API did not select the combination. The method stops
                // here and no partial data is returned.
                if (retCombo != 0)
                {
                    // The message text is followed directly by the name, with no separator added.
                    ggBasic.printMessage(StringTable.Get(120037) + csa.Name);
                    return null;
                }
            }
            else
            {
                // csa is typed StructLoadAggregate in both branches, and only its Name is used
                // afterwards: for selection, for messages and as the case name of every set.
                csa = Model.ModelRegistry.LoadCases[ResultCaseIndex];
                if (csa == null)
                {
                    return null;
                }
                // A nonzero return means the API did not select the load case, so the method stops
                // before any frame is queried.
                retCombo = model.Results.Setup.SetCaseSelectedForOutput(csa.Name, true);
                // The selection is checked before any set is created, so a failure leaves no
                // half-built sets behind.
                if (retCombo != 0)
                {
                    // Load cases and combinations print different StringTable messages on failure.
                    ggBasic.printMessage(StringTable.Get(12957) +
                        csa.Name);
                    return null;
                }
            }
            #endregion
            // These one-element arrays are passed by ref, and FrameForce resizes them and sets
            // mNumberResults for each frame. The same arrays are reused for every element.
            int mNumberResults = 1;
            string[] Obj = new string[1];
            string[] Elm = new string[1];
            string[] LoadCase = new string[1];
            string[] StepType = new string[1];
            double[] ObjSta = new double[1];
            double[] ElmSta = new double[1];
            double[] StepNum = new double[1];
            // The six force arrays are read by station index from 0 to mNumberResults - 1, so
            // after each call they must hold at least that many entries.
            double[] P = new double[1];
            double[] V2 = new double[1];
            double[] V3 = new double[1];
            double[] T = new double[1];
            double[] M2 = new double[1];
            double[] M3 = new double[1];
            // Each set added here is the same object that the element loop fills later, so the
            // caller sees the running max and min.
            List<ResultSet1dElements> data = new List<ResultSet1dElements>();
            //需要进行计算或者提取数据的对象
            ResultSet1dElements rx = null;
            // Each set stays null unless its flag is true, and every later block tests the same
            // flag before touching its set.
            ResultSet1dElements ry = null;
            ResultSet1dElements rz = null;
            ResultSet1dElements xx = null;
            ResultSet1dElements yy = null;
            ResultSet1dElements zz = null;
            // Every set is built with ObjectIds and csa.Name, so all sets carry the same requested
            // IDs and case name, even when some frames later add no values.
            if (mFx)
            {
                // The label text comes from aev.qms. The unit is the force unit alone.
                rx = new ResultSet1dElements(ObjectIds, csa.Name, StringTable.Get(120239), forceUnit);
                data.Add(rx);
            }
            // The three force sets use forceUnit alone, while the three moment sets below use the
            // joined moment unit.
            if (mFy)
            {
                ry = new ResultSet1dElements(ObjectIds, csa.Name, StringTable.Get(120236), forceUnit);
                data.Add(ry);

            }
            if (mFz)
            {
                rz = new ResultSet1dElements(ObjectIds, csa.Name, StringTable.Get(120233), forceUnit);
                data.Add(rz);
            }
            // The moment sets follow the force sets in data. For example, a caller that enables
            // only Fz and Mxx receives them at positions 0 and 1.
            if (mMxx)
            {
                // The moment unit is the force unit joined to the length unit. For example, "kN"
                // and "m" give "kNm".
                xx = new ResultSet1dElements(ObjectIds, csa.Name, StringTable.Get(120246), forceUnit + lengthUnit);
                data.Add(xx);
            }
            if (mMyy)
            {
                yy = new ResultSet1dElements(ObjectIds, csa.Name, StringTable.Get(120242), forceUnit + lengthUnit);
                data.Add(yy);
            }
            if (mMzz)
            {
                zz = new ResultSet1dElements(ObjectIds, csa.Name, StringTable.Get(120254), forceUnit + lengthUnit);
                data.Add(zz);
            }
            // The inner lists of each set are appended only for frames that return more than one
            // station with a zero return code. Their positions therefore follow the successful
            // frames and need not line up with ObjectIds by index.
            for (int element = 0; element < ObjectIds.Count; ++element)
            {
                // The frame is found through isi by its ID and queried by its name as an element.
                Elements.StructElem frame = Model.ModelRegistry.Elements2[ObjectIds[element]];

                // FrameForce writes this frame's rows and count into the shared arrays, replacing
                // the previous frame's. Each block below copies the values into new lists before
                // the next iteration overwrites them.
                int outRet = model.Results.FrameForce(frame.Name, ETABSv1.eItemTypeElm.Element, ref mNumberResults,
                    ref Obj,
                    ref ObjSta,
                    ref Elm,
                    ref ElmSta,
                    ref LoadCase,
                    ref StepType,
                    ref StepNum,
                    ref P,
                    ref V2,
                    ref V3,
                    ref T,
                    ref M2,
                    ref M3);
                // A zero return code is the only case in which the arrays are read for this frame.
                if (outRet == 0)
                {
                    // A frame that reports a single station adds nothing to any set.
                    if (mNumberResults > 1)
                    {
                        // For 5 stations this branch stores 5 values per component, while the
                        // ends-only branch stores 2. Both branches widen the same running range of
                        // each set.
                        if (mOpt.mIntermediate)
                        {
                            // The first and last positions come from the frame's afk values and
                            // the interior positions from ElmSta. For 5 stations this gives
                            // afk[0], ElmSta[1], ElmSta[2], ElmSta[3], afk[1].
                            List<double> pos = new List<double>(mNumberResults);
                            pos.Add(frame.mNodes[0]);
                            // The loop covers indexes 1 to mNumberResults - 2. With exactly 2
                            // stations it adds nothing, and pos holds only the two end values.
                            for (int i = 1; i < mNumberResults - 1; ++i)
                            {
                                // GetValue returns object, so each station value is unboxed with a
                                // cast to double.
                                pos.Add((double)ElmSta.GetValue(i));
                            }
                            // The last position closes the list, so pos has exactly mNumberResults
                            // entries, matching each component's value count for this frame.
                            pos.Add(frame.mNodes[1]);
                            // The same pos list is added to every selected component for this
                            // frame, so all components share one object.
                            if (mFx)
                            {
                                // The running max and min start from the set's stored values.
                                // Those start at 0, so the range always includes 0. For example,
                                // values 5 to 12 keep min at 0.
                                double max = rx.mMax;
                                double min = rx.mMin;
                                // A new list is made per frame and component, so each inner list
                                // of rx.mResults holds the stations of one frame only.
                                List<double> results = new List<double>(mNumberResults);
                                // In absolute mode both the stored values and the running max and
                                // min use magnitudes. For example, -8 is stored as 8.
                                if (mOpt.AbsoluteValues)
                                {
                                    // The absolute and signed loops differ only in Math.Abs. Both
                                    // visit every station from 0 to mNumberResults - 1.
                                    for (int i = 0; i < mNumberResults; ++i)
                                    {
                                        // Example: P = {-8, 3, 5} with a stored range of 0 to 0
                                        // gives results {8, 3, 5}, max 8 and min 0.
                                        double val = Math.Abs((double)P.GetValue(i));
                                        min = Math.Min(min, val);
                                        max = Math.Max(max, val);
                                        results.Add(val);
                                    }
                                }
                                else
                                {
                                    for (int i = 0; i < mNumberResults; ++i)
                                    {
                                        // Example: the same P = {-8, 3, 5} in signed mode stores
                                        // {-8, 3, 5}, with min -8 and max 5.
                                        double val = (double)P.GetValue(i);
                                        min = Math.Min(min, val);
                                        max = Math.Max(max, val);
                                        results.Add(val);
                                    }
                                }
                                // The widened max and min are written back, so the next frame
                                // starts from them and the last frame leaves the range over all
                                // frames.
                                rx.mResults.Add(results);
                                rx.mMax = max;
                                rx.mMin = min;
                                // mResults and mPos grow together by one entry per successful
                                // frame, so index k in both refers to the same frame.
                                rx.mPos.Add(pos);
                            }
                            // V2 is reported under the Fy label. The steps match the Fx block.
                            if (mFy)
                            {
                                // Each component reads and writes only its own set's range, so the
                                // extremes of P and V2 never mix.
                                double max = ry.mMax;
                                double min = ry.mMin;
                                List<double> results = new List<double>(mNumberResults);
                                if (mOpt.AbsoluteValues)
                                {
                                    for (int i = 0; i < mNumberResults; ++i)
                                    {
                                        // Absolute mode takes the magnitude before the comparison,
                                        // so a shear of -20 counts as 20 both in the stored value
                                        // and in max.
                                        double val = Math.Abs((double)V2.GetValue(i));
                                        min = Math.Min(min, val);
                                        max = Math.Max(max, val);
                                        results.Add(val);
                                    }
                                }
                                else
                                {
                                    for (int i = 0; i < mNumberResults; ++i)
                                    {
                                        // Signed V2 values keep their direction, so the range can
                                        // extend on both sides of 0.
                                        double val = (double)V2.GetValue(i);
                                        min = Math.Min(min, val);
                                        max = Math.Max(max, val);
                                        results.Add(val);
                                    }
                                }
                                ry.mResults.Add(results);
                                ry.mMax = max;
                                ry.mMin = min;
                                ry.mPos.Add(pos);
                            }
                            // V3 is reported under the Fz label.
                            if (mFz)
                            {
                                // rz starts from its own stored range. Like the other sets, it
                                // gains one inner list and one pos entry per frame.
                                double max = rz.mMax;
                                double min = rz.mMin;
                                List<double> results = new List<double>(mNumberResults);
                                if (mOpt.AbsoluteValues)
                                {
                                    for (int i = 0; i < mNumberResults; ++i)
                                    {
                                        // With absolute values every magnitude is at least 0, so
                                        // rz.mMin stays at its starting 0 across all frames.
                                        double val = Math.Abs((double)V3.GetValue(i));
                                        min = Math.Min(min, val);
                                        max = Math.Max(max, val);
                                        results.Add(val);
                                    }
                                }
                                else
                                {
                                    for (int i = 0; i < mNumberResults; ++i)
                                    {
                                        double val = (double)V3.GetValue(i);
                                        min = Math.Min(min, val);
                                        max = Math.Max(max, val);
                                        results.Add(val);
                                    }
                                }
                                rz.mResults.Add(results);
                                rz.mMax = max;
                                rz.mMin = min;
                                rz.mPos.Add(pos);
                            }
                            // T, the torsion output, is reported under the Mxx label with the
                            // moment unit.
                            if (mMxx)
                            {
                                // The T values go into xx, the set created with the joined force
                                // and length unit.
                                double max = xx.mMax;
                                double min = xx.mMin;
                                List<double> results = new List<double>(mNumberResults);
                                if (mOpt.AbsoluteValues)
                                {
                                    for (int i = 0; i < mNumberResults; ++i)
                                    {
                                        double val = Math.Abs((double)T.GetValue(i));
                                        min = Math.Min(min, val);
                                        max = Math.Max(max, val);
                                        results.Add(val);
                                    }
                                }
                                else
                                {
                                    for (int i = 0; i < mNumberResults; ++i)
                                    {
                                        // Signed torsion values are stored as returned. For
                                        // example, a first frame with T = {2, -2} widens the range
                                        // to -2 and 2.
                                        double val = (double)T.GetValue(i);
                                        min = Math.Min(min, val);
                                        max = Math.Max(max, val);
                                        results.Add(val);
                                    }
                                }
                                xx.mResults.Add(results);
                                xx.mMax = max;
                                xx.mMin = min;
                                xx.mPos.Add(pos);

                            }
                            // M2 is reported under the Myy label.
                            if (mMyy)
                            {
                                // Myy reads M2, and Mzz below reads M3, with the same steps as the
                                // other components.
                                double max = yy.mMax;
                                double min = yy.mMin;
                                List<double> results = new List<double>(mNumberResults);
                                if (mOpt.AbsoluteValues)
                                {
                                    for (int i = 0; i < mNumberResults; ++i)
                                    {
                                        double val = Math.Abs((double)M2.GetValue(i));
                                        min = Math.Min(min, val);
                                        max = Math.Max(max, val);
                                        results.Add(val);
                                    }
                                }
                                else
                                {
                                    for (int i = 0; i < mNumberResults; ++i)
                                    {
                                        double val = (double)M2.GetValue(i);
                                        min = Math.Min(min, val);
                                        max = Math.Max(max, val);
                                        results.Add(val);
                                    }
                                }
                                yy.mResults.Add(results);
                                yy.mMax = max;
                                yy.mMin = min;
                                yy.mPos.Add(pos);
                            }
                            // M3 is reported under the Mzz label.
                            if (mMzz)
                            {
                                double max = zz.mMax;
                                double min = zz.mMin;
                                List<double> results = new List<double>(mNumberResults);
                                if (mOpt.AbsoluteValues)
                                {
                                    for (int i = 0; i < mNumberResults; ++i)
                                    {
                                        // M3 magnitudes go into zz, which is the last set in data
                                        // when it is enabled.
                                        double val = Math.Abs((double)M3.GetValue(i));
                                        min = Math.Min(min, val);
                                        max = Math.Max(max, val);
                                        results.Add(val);
                                    }
                                }
                                else
                                {
                                    for (int i = 0; i < mNumberResults; ++i)
                                    {
                                        double val = (double)M3.GetValue(i);
                                        min = Math.Min(min, val);
                                        max = Math.Max(max, val);
                                        results.Add(val);
                                    }
                                }
                                // After this block every enabled set has one more inner list and
                                // one more pos entry than before this frame, so their counts stay
                                // equal across sets.
                                zz.mResults.Add(results);
                                zz.mMax = max;
                                zz.mMin = min;
                                zz.mPos.Add(pos);
                            }
                        }
                        else
                        {
                            // In ends-only mode each component keeps two values, one from the
                            // first station and one from the last. The pos list holds only the afk
                            // end positions.
                            List<double> pos = new List<double>(2);
                            // ElmSta is not read in this branch, and pos holds just the two frame
                            // values.
                            pos.Add(frame.mNodes[0]);
                            pos.Add(frame.mNodes[1]);
                            // With 7 stations, lastIndex is 6, and stations 1 to 5 are ignored
                            // both for the stored values and for max and min.
                            int lastIndex = mNumberResults - 1;
                            if (mFx)
                            {
                                double max = rx.mMax;
                                double min = rx.mMin;
                                // The capacity is mNumberResults, but only the values at index 0
                                // and lastIndex are added.
                                List<double> results = new List<double>(mNumberResults);
                                if (mOpt.AbsoluteValues)
                                {
                                    // Example with 4 stations and P = {4, -1, 9, -6}: absolute
                                    // mode stores {4, 6}. This frame can raise max to at most 6,
                                    // because 9 sits at an interior station.
                                    double val = Math.Abs((double)P.GetValue(0));
                                    min = Math.Min(min, val);
                                    max = Math.Max(max, val);
                                    results.Add(val);
                                    // With 2 stations lastIndex is 1, so both values are kept and
                                    // no station is dropped.
                                    val = Math.Abs((double)P.GetValue(lastIndex));
                                    min = Math.Min(min, val);
                                    max = Math.Max(max, val);
                                    results.Add(val);
                                }
                                else
                                {
                                    // In signed mode the same P stores {4, -6}, and min can drop
                                    // to -6.
                                    double val = (double)P.GetValue(0);
                                    min = Math.Min(min, val);
                                    max = Math.Max(max, val);
                                    results.Add(val);
                                    val = (double)P.GetValue(lastIndex);
                                    min = Math.Min(min, val);
                                    max = Math.Max(max, val);
                                    results.Add(val);
                                }
                                // As in the all-stations branch, the range is written back for the
                                // next frame.
                                rx.mResults.Add(results);
                                rx.mMax = max;
                                rx.mMin = min;
                                rx.mPos.Add(pos);
                            }
                            if (mFy)
                            {
                                // V2 at both ends becomes the Fy pair, starting from ry's running
                                // range.
                                double max = ry.mMax;
                                double min = ry.mMin;
                                List<double> results = new List<double>(mNumberResults);
                                if (mOpt.AbsoluteValues)
                                {
                                    double val = Math.Abs((double)V2.GetValue(0));
                                    min = Math.Min(min, val);
                                    max = Math.Max(max, val);
                                    results.Add(val);
                                    val = Math.Abs((double)V2.GetValue(lastIndex));
                                    min = Math.Min(min, val);
                                    max = Math.Max(max, val);
                                    results.Add(val);
                                }
                                else
                                {
                                    double val = (double)V2.GetValue(0);
                                    min = Math.Min(min, val);
                                    max = Math.Max(max, val);
                                    results.Add(val);
                                    val = (double)V2.GetValue(lastIndex);
                                    min = Math.Min(min, val);
                                    max = Math.Max(max, val);
                                    results.Add(val);
                                }
                                ry.mResults.Add(results);
                                ry.mMax = max;
                                ry.mMin = min;
                                ry.mPos.Add(pos);
                            }
                            if (mFz)
                            {
                                // V3 end values become the Fz pair.
                                double max = rz.mMax;
                                double min = rz.mMin;
                                List<double> results = new List<double>(mNumberResults);
                                if (mOpt.AbsoluteValues)
                                {
                                    double val = Math.Abs((double)V3.GetValue(0));
                                    min = Math.Min(min, val);
                                    max = Math.Max(max, val);
                                    results.Add(val);
                                    val = Math.Abs((double)V3.GetValue(lastIndex));
                                    min = Math.Min(min, val);
                                    max = Math.Max(max, val);
                                    results.Add(val);
                                }
                                else
                                {
                                    double val = (double)V3.GetValue(0);
                                    min = Math.Min(min, val);
                                    max = Math.Max(max, val);
                                    results.Add(val);
                                    val = (double)V3.GetValue(lastIndex);
                                    min = Math.Min(min, val);
                                    max = Math.Max(max, val);
                                    results.Add(val);
                                }
                                rz.mResults.Add(results);
                                rz.mMax = max;
                                rz.mMin = min;
                                rz.mPos.Add(pos);
                            }
                            if (mMxx)
                            {
                                // T at the two ends becomes the Mxx pair, stored in the moment
                                // unit of xx.
                                double max = xx.mMax;
                                double min = xx.mMin;
                                List<double> results = new List<double>(mNumberResults);
                                if (mOpt.AbsoluteValues)
                                {
                                    double val = Math.Abs((double)T.GetValue(0));
                                    min = Math.Min(min, val);
                                    max = Math.Max(max, val);
                                    results.Add(val);
                                    val = Math.Abs((double)T.GetValue(lastIndex));
                                    min = Math.Min(min, val);
                                    max = Math.Max(max, val);
                                    results.Add(val);
                                }
                                else
                                {
                                    double val = (double)T.GetValue(0);
                                    min = Math.Min(min, val);
                                    max = Math.Max(max, val);
                                    results.Add(val);
                                    val = (double)T.GetValue(lastIndex);
                                    min = Math.Min(min, val);
                                    max = Math.Max(max, val);
                                    results.Add(val);
                                }
                                xx.mResults.Add(results);
                                xx.mMax = max;
                                xx.mMin = min;
                                xx.mPos.Add(pos);

                            }
                            if (mMyy)
                            {
                                // M2 end values fill the Myy set.
                                double max = yy.mMax;
                                double min = yy.mMin;
                                List<double> results = new List<double>(mNumberResults);
                                if (mOpt.AbsoluteValues)
                                {
                                    double val = Math.Abs((double)M2.GetValue(0));
                                    min = Math.Min(min, val);
                                    max = Math.Max(max, val);
                                    results.Add(val);
                                    val = Math.Abs((double)M2.GetValue(lastIndex));
                                    min = Math.Min(min, val);
                                    max = Math.Max(max, val);
                                    results.Add(val);
                                }
                                else
                                {
                                    double val = (double)M2.GetValue(0);
                                    min = Math.Min(min, val);
                                    max = Math.Max(max, val);
                                    results.Add(val);
                                    val = (double)M2.GetValue(lastIndex);
                                    min = Math.Min(min, val);
                                    max = Math.Max(max, val);
                                    results.Add(val);
                                }
                                yy.mResults.Add(results);
                                yy.mMax = max;
                                yy.mMin = min;
                                yy.mPos.Add(pos);
                            }
                            if (mMzz)
                            {
                                // M3 end values fill the Mzz set, the last component handled for
                                // this frame.
                                double max = zz.mMax;
                                double min = zz.mMin;
                                List<double> results = new List<double>(mNumberResults);
                                if (mOpt.AbsoluteValues)
                                {
                                    double val = Math.Abs((double)M3.GetValue(0));
                                    min = Math.Min(min, val);
                                    max = Math.Max(max, val);
                                    results.Add(val);
                                    val = Math.Abs((double)M3.GetValue(lastIndex));
                                    min = Math.Min(min, val);
                                    max = Math.Max(max, val);
                                    results.Add(val);
                                }
                                else
                                {
                                    double val = (double)M3.GetValue(0);
                                    min = Math.Min(min, val);
                                    max = Math.Max(max, val);
                                    results.Add(val);
                                    val = (double)M3.GetValue(lastIndex);
                                    min = Math.Min(min, val);
                                    max = Math.Max(max, val);
                                    results.Add(val);
                                }
                                // Every enabled set now holds one two-value list for this frame,
                                // and all of them share the same two-entry pos object.
                                zz.mResults.Add(results);
                                zz.mMax = max;
                                zz.mMin = min;
                                zz.mPos.Add(pos);
                            }
                        }
                    }
                }
                else
                {
                    // A failed frame is reported and skipped, and the loop goes on to the next
                    // element.
                    ggBasic.printMessage(StringTable.Get(120149) + frame.Name);
                }
            }
            // The list is empty when no component flag was set.
            return new List<object>(data);
        }
    }
}
