/*
 * Holds a frame section whose cross-section changes along its length, stored as parallel arrays
 * with one entry per segment: start and end profile names, lengths, type flags and two variation
 * code arrays. The constructor fills the arrays from lists and builds the properties from the
 * first start and last end profile geometries. updateCOM sends the arrays to SetNonPrismatic in
 * place of the base write path. GetMaterialProfileSet exports a one-segment section to IFC through
 * the start and end sections found by name.
 */
using ETABSv1;
using ZenviNia.Structure;
using ZenviNia.Structure.Props;
using ZenviNia.IFC;
using System;
using System.Collections.Generic;
using System.Linq;
using ZenviNia.Structure.Props;

namespace ZenviNia.Structure.SAP
{
    public class SapSectNonPrismatic : SAPSect
    {
        /// <summary>
        /// The six arrays are index-aligned, so entry i of each describes segment i. updateCOM
        /// passes mStart.Length as the segment count.
        /// </summary>
        internal string[] mStart = new string[0];

        internal string[] mEnd = new string[0];

        internal double[] mLengths = new double[0];

        internal int[] mTypes = new int[0];

        internal int[] mVariation33 = new int[0];

        internal int[] mVariation22 = new int[0];

        /// <summary>
        /// The lists must share one segment order. start and end need at least one entry each,
        /// since the properties read start[0] and the last end. The material passed to the base is
        /// null.
        /// </summary>
        internal SapSectNonPrismatic(int id, string name, StructPropSec.Parameters prms, List<IStructCrossSectProfile> start, List<IStructCrossSectProfile> end, List<double> lengths, List<bool> types, List<SapSectNonPrismatic.Variation> vary33, List<SapSectNonPrismatic.Variation> vary22):base(id, name, (StructMaterial)null, prms)
        {
            this.mStart = start.ConvertAll<string>((IStructCrossSectProfile x) => {
                return x.Name;
            }).ToArray();
            this.mEnd = end.ConvertAll<string>((IStructCrossSectProfile x) => {
                return x.Name;
            }).ToArray();
            this.mLengths = lengths.ToArray();
            // Type flags become 1 for true and 0 for false.
            this.mTypes = types.ConvertAll<int>((bool x) => {
                return Convert.ToInt32(x);
            }).ToArray();
            // Variations are sent one-based: LINEAR 1, PARABOLIC 2, CUBIC 3.
            this.mVariation33 = vary33.ConvertAll<int>((SapSectNonPrismatic.Variation x) => {
                return 1 + (int) x;
            }).ToArray();
            this.mVariation22 = vary22.ConvertAll<int>((SapSectNonPrismatic.Variation x) => {
                return 1 + (int) x;
            }).ToArray();
            this.mParseDef = false;
            // Only the outer profiles shape mSectProps; intermediate segment profiles do not enter
            // it.
            this.mSectProps = new StructNonPrismaticProperties(start[0].Geometry, end[end.Count - 1].Geometry);
        }

        /// <summary>
        /// Replaces the base write with a single SetNonPrismatic call that passes the arrays by
        /// ref, and returns true only on a 0 result. No import file or modifiers are used. Colour
        /// follows the base rule: -1 for an empty mColor.
        /// </summary>
        internal override bool updateCOM(cSapModel model, double scaleFac, double loadFactor)
        {
            int noColor = -1;
            int color = (this.mColor.IsEmpty ? noColor : ggBasic.ToRGB(this.mColor));
            return model.PropFrame.SetNonPrismatic(this.Name, this.mStart.Length, ref this.mStart, ref this.mEnd, ref this.mLengths, ref this.mTypes, ref this.mVariation33, ref this.mVariation22, color, this.mSapNotes, (this.Guid == Guid.Empty ? "" : this.Guid.ToString())) == 0;
        }

        /// <summary>
        /// Exports only a one-segment section; any other segment count gives null. The start
        /// section's profile, prefixed Start:, goes into the set's profile list. The end section's
        /// profile, prefixed End:, becomes the single profile of mTaperEnd.
        /// </summary>
        internal override IfcMaterialProfileSet GetMaterialProfileSet(STPModelData md, StructureModel m, List<int> genData)
        {
            int count = this.mStart.Length;
            if (count == 1)
            {
                SAPSect startSect = this.ProjectContext.ModelRegistry.Sections.getByName(this.mStart[0]);
                SAPSect endSect = this.ProjectContext.ModelRegistry.Sections.getByName(this.mEnd[0]);
                List<IfcMaterialProfile> profiles = new List<IfcMaterialProfile>(2);
                IfcMaterialProfile profile = startSect.GetMaterialProfile(md, m, genData);
                profile.Description = string.Concat("Start: ", profile.Description);
                profiles.Add(profile);
                // The end profile is built without genData, unlike the start one.
                profile = endSect.GetMaterialProfile(md, m);
                profile.Description = string.Concat("End: ", profile.Description);
                return new IfcMaterialProfileSet(this.Name, profiles, genData)
                {
                    mTaperEnd = new IfcMaterialProfileSet(profile.Name, profile, genData)
                };
            }
            return null;
        }

        /// <summary>
        /// Member order fixes the code sent to the program, because the constructor adds 1 to each
        /// value. Reordering the members changes what is written.
        /// </summary>
        public enum Variation
        {
            LINEAR,
            PARABOLIC,
            CUBIC
        }
    }
}
