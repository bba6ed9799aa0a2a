/*
 * Holds a linear static load case as a list of pattern IDs with scale factors, and writes it both
 * as a text line and into the analysis program. Pattern IDs are turned into names through the
 * project's model registry only when AddToModel runs, so each ID must be registered by then.
 */
namespace ZenviNia.Structure.SAP
{
    using ZenviNia.Structure.StructLoads;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    public class SAPLoadCase : StructAnalysisCase
    {
        /// <summary>
        /// Entries keep the order of the patterns given to the constructor, and AddToModel sends
        /// them in that order.
        /// </summary>
        internal List<PatternAndFactor> ConditionsAndFactors = new List<PatternAndFactor>();

        public SAPLoadCase()
        {
        }

        public SAPLoadCase(string name) : base(0, name, 0, "")
        {
        }

        /// <summary>
        /// Factors pair with patterns by index, and a null or short factor list is filled with 1.0:
        /// three patterns with factors [2.0] give 2.0, 1.0 and 1.0. Extra factors are ignored.
        /// </summary>
        public SAPLoadCase(string name, List<SAPLoadPattern> patterns, List<double> factors) : this(name)
        {
            if (factors == null)
            {
                for (int i = 0; i < patterns.Count; i++)
                {
                    this.ConditionsAndFactors.Add(new PatternAndFactor(patterns[i].ID, 1.0));
                }
            }
            else
            {
                for (int i = 0; i < patterns.Count; i++)
                {
                    this.ConditionsAndFactors.Add(new PatternAndFactor(patterns[i].ID, (i < factors.Count) ? factors[i] : 1.0));
                }
            }
        }

        /// <summary>
        /// Every "-Default" in the name is removed, so "Dead-Default" gives "LOADCASE Dead TYPE
        /// LINSTATIC".
        /// </summary>
        public override string ToString() =>
            ("LOADCASE " + this.Name.Replace("-Default", "") + " TYPE LINSTATIC");

        /// <summary>
        /// SetCase runs first so that SetLoads has a case of that name to fill; with no entries the
        /// case is created empty. Any exception is printed and returned as false, so the case may
        /// already exist without its loads.
        /// </summary>
        internal virtual bool AddToModel(ETABSv1.cSapModel model, double scale)
        {
            try
            {
                model.LoadCases.StaticLinear.SetCase(this.Name);
                if (this.ConditionsAndFactors.Count > 0)
                {
                    string[] textArray2 = new string[this.ConditionsAndFactors.Count];
                    double[] numArray = new double[this.ConditionsAndFactors.Count];
                    string[] textArray3 = new string[this.ConditionsAndFactors.Count];
                    // Three parallel arrays share index i: the pattern name, a fixed type string
                    // and the factor.
                    for (int i = 0; i < this.ConditionsAndFactors.Count; i++)
                    {
                        SAPLoadPattern pattern = base.ProjectContext.ModelRegistry.LoadPatterns[this.ConditionsAndFactors[i].Pattern];
                        textArray2[i] = pattern.Name;
                        textArray3[i] = "Linear Static";
                        numArray[i] = this.ConditionsAndFactors[i].mScaleFactor;
                    }
                    model.LoadCases.StaticLinear.SetLoads(this.Name, this.ConditionsAndFactors.Count, ref textArray3, ref textArray2, ref numArray);
                }
                return true;
            }
            catch (Exception exception)
            {
                ggBasic.printMessage(exception.Message);
                return false;
            }
        }
    }
}
