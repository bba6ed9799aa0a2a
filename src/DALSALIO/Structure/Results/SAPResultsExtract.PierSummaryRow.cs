/*
 * Reads the shear wall pier design summary for one pier from the analysis program and turns its
 * parallel result arrays into a list of row objects. Read passes a set of empty arrays by ref to
 * GetPierSummaryResults, which fills them along with a row count. Each index then becomes one
 * PierSummaryRow holding the strings and numbers found at that index in every array. A failed call
 * yields an empty list rather than null.
 */
using System.Collections.Generic;
using ETABSv1;

namespace ZenviNia.Structure.Results
{
    public abstract partial class SAPResultsExtract
    {
        /// <summary>
        /// One station of a shear wall pier leg in the pier design summary: the reinforcement
        /// found and the boundary checks, as the analysis program's shear wall design gives them.
        /// </summary>
        internal class PierSummaryRow
        {
            /// <summary>
            /// Each string is copied straight from the API array at the row's index.
            /// </summary>
            internal string Story, Station, DesignType, PierSecType, EdgeBar, EndBar, PierLeg, WarnMsg, ErrMsg;
            /// <summary>
            /// Each number is likewise taken from its own API array at the same index.
            /// </summary>
            internal double BarSpacing, ReinfPercent, CurrPercent, DCRatio, EdgeLeft, EdgeRight, AsLeft, AsRight, ShearAv, StressCompLeft, StressCompRight, StressLimitLeft, StressLimitRight,
                CDepthLeft, CLimitLeft, CDepthRight, CLimitRight, InelasticRotDemand, InelasticRotCapacity, NormCompStress, NormCompStressLimit, CDepth, BZoneL, BZoneR, BZoneLength;

            /// <summary>
            /// Every row of the design summary of the pier, over all its storeys and legs; none
            /// when the shear wall design has no results for it.
            /// </summary>
            internal static List<PierSummaryRow> Read(cSapModel m, StructureAnalysisModel model, string pier)
            {
                int n = 0;
                // All variables start on one zero-length array, but each is replaced through its
                // own ref, so the API's output arrays stay separate.
                string[] st = new string[0], pl = st, sn = st, dt = st, pt = st, eb = st, nb = st, lg = st, wm = st, em = st;
                double[] bs = new double[0], rp = bs, cp = bs, dc = bs, x1 = bs, y1 = bs, x2 = bs, y2 = bs, el = bs, er = bs, al = bs, ar = bs, sv = bs, scl = bs, scr = bs, sll = bs, slr = bs,
                    cdl = bs, cll = bs, cdr = bs, clr = bs, ird = bs, irc = bs, ncs = bs, ncl = bs, cd = bs, bl = bs, br = bs, bzl = bs;
                List<PierSummaryRow> rows = new List<PierSummaryRow>();
                // A nonzero return code means the call failed; the still-empty list is returned,
                // so callers get no rows instead of null.
                if (m.DesignShearWall.GetPierSummaryResults(pier, ref n, ref st, ref pl, ref sn, ref dt, ref pt, ref eb, ref nb, ref bs, ref rp, ref cp, ref dc, ref lg, ref x1, ref y1, ref x2, ref y2,
                    ref el, ref er, ref al, ref ar, ref sv, ref scl, ref scr, ref sll, ref slr, ref cdl, ref cll, ref cdr, ref clr, ref ird, ref irc, ref ncs, ref ncl, ref cd, ref bl, ref br, ref bzl, ref wm, ref em) != 0)
                    return rows;
                // n is the row count the API reports; index i picks the same station from every
                // array, e.g. n = 3 builds rows from entries 0, 1 and 2.
                for (int i = 0; i < n; i++)
                    rows.Add(new PierSummaryRow
                    {
                        Story = st[i], Station = sn[i], DesignType = dt[i], PierSecType = pt[i], EdgeBar = eb[i], EndBar = nb[i], PierLeg = lg[i], WarnMsg = wm[i], ErrMsg = em[i],
                        BarSpacing = bs[i], ReinfPercent = rp[i], CurrPercent = cp[i], DCRatio = dc[i], EdgeLeft = el[i], EdgeRight = er[i], AsLeft = al[i], AsRight = ar[i], ShearAv = sv[i],
                        StressCompLeft = scl[i], StressCompRight = scr[i], StressLimitLeft = sll[i], StressLimitRight = slr[i], CDepthLeft = cdl[i], CLimitLeft = cll[i], CDepthRight = cdr[i],
                        CLimitRight = clr[i], InelasticRotDemand = ird[i], InelasticRotCapacity = irc[i], NormCompStress = ncs[i], NormCompStressLimit = ncl[i], CDepth = cd[i], BZoneL = bl[i],
                        BZoneR = br[i], BZoneLength = bzl[i]
                    });
                // Rows keep the order in which the API returned them.
                return rows;
            }
        }
    }
}
