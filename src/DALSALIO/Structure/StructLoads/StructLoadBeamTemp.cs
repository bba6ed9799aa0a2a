/*
 * Holds temperature loads on frame elements. Each load has a TYPE, a uniform value, and an
 * optional pair of position and value entries. parseFields accepts four column layouts: unnamed or
 * named, each with or without the positions. ToString picks the short or long form from the two
 * positions. AddToModel sends only the type and the uniform value to a cSapModel, and genIFC
 * exports only the uniform value as a temperature load over the curve members.
 */
using System;
using System.Collections.Generic;

using ZenviNia.Structure;
using ZenviNia.IFC;
using ZenviNia.Structure.StructLoads;
using ZenviNia.Structure.Elements;

namespace ZenviNia.Structure.StructLoads
{
    public class StructLoadBeamTemp : StructLoad
    {
        /// <summary>
        /// The explicit values 0, 1 and 2 matter because AddToModel sends the value plus one.
        /// </summary>
        public enum TYPE { TEMP = 0, GRAD2 = 1, GRAD3 = 2 }

        internal TYPE mType = TYPE.TEMP;

        /// <summary>
        /// These stay 0 for the uniform constructors. ToString treats both positions being 0 as the
        /// sign to write the short form.
        /// </summary>
        internal double mPos1 = 0;
        internal double mPos2 = 0;
        internal double mLoad2 = 0;

        #region construction/destruction

        public StructLoadBeamTemp(string list, int caseID, TYPE type, double load) :
            base(list, caseID, load)
        {
            mType = type;
        }

        /// <summary>
        /// The parameter order pos_1, load, pos_2, load2 matches the order of the text columns that
        /// parseFields reads and ToString writes.
        /// </summary>
        public StructLoadBeamTemp(string list, int caseID, TYPE type,
          double pos_1, double load, double pos_2, double load2) :
            base(list, caseID, load)
        {
            mType = type;
            mPos1 = pos_1;
            mPos2 = pos_2;
            mLoad2 = load2;
        }

        /// <summary>
        /// A temperature load on one frame.
        /// </summary>
        public StructLoadBeamTemp(int caseID, int elem, double load, TYPE type) : this(elem.ToString(), caseID, type, load)
        {
            // The element number's text becomes the list and the number is kept in mAppliedTo;
            // note that this overload takes the load before the type.
            mAppliedTo = elem;
        }
        #endregion

        /// <summary>
        /// The uniform value only, unscaled; the program's type is the enum value plus one.
        /// </summary>
        internal override bool AddToModel(ETABSv1.cSapModel model, double lenFactor, double forceFactor)
        {
            // For example, GRAD2 (1) is sent as 2. mLoad is sent unscaled by lenFactor and
            // forceFactor, and the positions and mLoad2 are not sent.
            return applyToEach((name, pattern) => model.FrameObj.SetLoadTemperature(name, pattern, (int)mType + 1, mLoad, "", false, StructObj.DefaultItemType));
        }

        #region parsing

        internal static StructLoadBeamTemp Parse(string str)
        {
            string[] fields = getFields(str);

            return parseFields(fields);
        }

        internal static StructLoadBeamTemp parseFields(string[] fields)
        {
            if (fields == null) return null;

            string keyWrd = TextTools.getKeyWord(fields[0]);

            // The keyword match ignores case.
            if (string.Compare(keyWrd, StringTable.Get(9984), true) == 0)
            {
                    // Five fields is unnamed and uniform, six is named and uniform, and eight is
                    // unnamed with positions.
                    if (fields.Length == 5)
                    {
                        return new StructLoadBeamTemp(fields[1], int.Parse(fields[2]),
                            (TYPE)Enum.Parse(typeof(TYPE), fields[3]), double.Parse(fields[4], ggBasic.ni)) { mSID = TextTools.parseSID(fields[0]) };
                    }
                    else if (fields.Length == 6)
                    {
                        return new StructLoadBeamTemp(fields[2], int.Parse(fields[3]),
                            (TYPE)Enum.Parse(typeof(TYPE), fields[4]), double.Parse(fields[5], ggBasic.ni)) { mSID = TextTools.parseSID(fields[0]), Name = fields[1] };
                    }
                    else if (fields.Length == 8)
                    {
                        StructLoadBeamTemp LBT = new StructLoadBeamTemp(fields[1], int.Parse(fields[2]),
                            (TYPE)Enum.Parse(typeof(TYPE), fields[3]), double.Parse(fields[4], ggBasic.ni), double.Parse(fields[5], ggBasic.ni),
                            double.Parse(fields[6], ggBasic.ni), double.Parse(fields[7], ggBasic.ni));

                        LBT.mSID = TextTools.parseSID(fields[0]);
                        return LBT;
                    }
                    else // 9
                    {
                        // Every other field count lands here and reads fields[2] through fields[8]
                        // as the named nine-column form.
                        StructLoadBeamTemp LBT = new StructLoadBeamTemp(fields[2], int.Parse(fields[3]),
                            (TYPE)Enum.Parse(typeof(TYPE), fields[4]), double.Parse(fields[5], ggBasic.ni), double.Parse(fields[6], ggBasic.ni),
                            double.Parse(fields[7], ggBasic.ni), double.Parse(fields[8], ggBasic.ni));

                        LBT.mSID = TextTools.parseSID(fields[0]);
                        LBT.Name = fields[1];
                        return LBT;
                    }
            }
            return null;
        }
        #endregion

        #region IO

        public override string ToString()
        {
            string str = StringTable.Get(9984);

            // For VIRTUALGH, mSID is rewritten in place before output, so the change stays on the
            // object.
            if (mSID != "" || Status == StructObj.STATUS.VIRTUALGH)
            {
                if (Status == StructObj.STATUS.VIRTUALGH) mSID = TextTools.replaceText(mSID, StringTable.Get(9360), StringTable.Get(8305));

                str += StringTable.Get(9371) + mSID + StringTable.Get(8327) + Name;
            }
            else str += StringTable.Get(8327) + Name;

            // When both positions are 0, mLoad2 is not written, even if it is non-zero.
            if (mPos1 == 0 && mPos2 == 0)
            {
                return str + StringTable.Get(8327) + mList + StringTable.Get(8327) + mCaseId + StringTable.Get(8327) + mType.ToString() + StringTable.Get(8327) + mLoad.ToString(ggBasic.ni);
            }

            return str + StringTable.Get(8327) + mList + StringTable.Get(8327) + mCaseId + StringTable.Get(8327) +
                mType.ToString() + StringTable.Get(8327) + mPos1.ToString(ggBasic.ni) + StringTable.Get(8327) + mLoad.ToString(ggBasic.ni) + StringTable.Get(8327) +
                            mPos2.ToString(ggBasic.ni) + StringTable.Get(8327) + mLoad2.ToString(ggBasic.ni);

        }

        internal override void genIFC( IfcStructuralAnalysisModel sam, IfcStructuralLoadCase lc, System.Collections.Generic.List<int> genData )
        {
            // The name is left empty when it equals the 10006 string. Only mLoad reaches the
            // temperature load, with the next two values fixed at 0.
            IfcStructuralLoadTemperature load = new IfcStructuralLoadTemperature( sam.Database, Name == StringTable.Get(10006) ? "" : Name, mLoad, 0, 0, genData );
            // The same load is attached as a constant action to each member from getCurveMembers.
            lc.addCurveActions( Name, getCurveMembers(), load, true, false, ZenviNia.IFC.IfcStructuralCurveActivityTypeEnum.CONST, genData );
        }
        #endregion
    }
}
