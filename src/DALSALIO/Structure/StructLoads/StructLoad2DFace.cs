/*
 * Reads and writes face loads that act along one axis direction, as delimited text records. Parse
 * splits a line with getFields, and parseFields picks the column layout. In the unnamed layout, a
 * marker string sits at fields[4]. In the named layout, the name is in fields[1] and every later
 * column moves one place right. The marker string at 10023 yields a StructLoad2DFaceLocal carrying
 * three or four values; any other marker yields a plain StructLoad2DFace with one value. ToString
 * builds the record again from the stored list, case, axis reference, projection, direction and
 * load.
 */
using System;

using ZenviNia.Structure.Elements;
using ZenviNia.IFC;

namespace ZenviNia.Structure.StructLoads
{
  public partial class StructLoad2DFace : StructLoadDist
  {
    internal StructLoad2DFace() { }
    internal StructLoad2DFace( StructLoad2DFace f ) : base( f ) { }
    /// <summary>
    /// A face load in one axis direction (X, Y or Z of the axis reference).
    /// </summary>
    internal StructLoad2DFace( string list, int caseID, AxisReference axisRef, bool projected, AXIS dir, double load ) : base( list, caseID, axisRef, projected, (DIRECTION)dir, load ) { }
    /// <summary>
    /// The same load on one area.
    /// </summary>
    internal StructLoad2DFace( int appliedTo, int caseID, AxisReference axisRef, bool projected, AXIS dir, double load ) : this( appliedTo.ToString(), caseID, axisRef, projected, dir, load ) { mAppliedTo = appliedTo; }

    internal static StructLoad2DFace Parse( string str )
    {
      string[] s =  getFields( str );

			// parseFields returns null when getFields gave no fields or when the keyword is not
			// the face-load one.
			return parseFields( s );
    }

		internal static StructLoad2DFace parseFields( string[] fields )
		{
			if (fields == null) return null;

			string keyWrd = TextTools.getKeyWord(fields[0]);

			// The keyword match ignores case. If neither marker is found at fields[4], the record
			// is read as the named layout.
			if (string.Compare(keyWrd, StringTable.Get(10004), true) == 0)
			{
					if (fields[4] == StringTable.Get(10023) || fields[4] == StringTable.Get(10019))
					{
						// Any ACCEPT value other than YES gives false, and text that is not an
						// ACCEPT name makes Enum.Parse throw.
						bool projection = (ACCEPT)Enum.Parse(typeof(ACCEPT), fields[5]) == ACCEPT.YES;

						// Local because inheritance does not work on AXIS
						if (fields[4] == StringTable.Get(10023))
            {
              // The local form reads three values from fields 7 to 9 and a fourth from fields[10]
              // when it exists; a ten-field record gets 0 for the fourth.
              return new StructLoad2DFaceLocal( fields[1], int.Parse( fields[2] ), (AxisReference)Enum.Parse( typeof( AxisReference ), fields[3] ), projection,
                     (AXIS)Enum.Parse( typeof( AXIS ), fields[6] ), double.Parse( fields[7], ggBasic.ni ), double.Parse( fields[8], ggBasic.ni ), double.Parse( fields[9], ggBasic.ni ),
                     fields.Length > 10 ? double.Parse( fields[10], ggBasic.ni ) : 0 ) { mSID = TextTools.parseSID( fields[0] ) };
						}
						else // Global
						{
							// The global form takes a single value from fields[7].
							return new StructLoad2DFace(fields[1], int.Parse(fields[2]), (AxisReference)Enum.Parse(typeof(AxisReference), fields[3]), projection,
											(AXIS)Enum.Parse(typeof(AXIS), fields[6]), double.Parse(fields[7], ggBasic.ni)) { mSID = TextTools.parseSID(fields[0]) };

						}
					}
					else
					{
						// In the named layout only fields[5] is checked, and only against the
						// 10023 string; any other text there builds the global type.
						bool projection = (ACCEPT)Enum.Parse(typeof(ACCEPT), fields[6]) == ACCEPT.YES;
						if (fields[5] == StringTable.Get(10023))
						{
                // These are the unnamed local columns shifted by one, so an eleven-field record
                // gets 0 as its fourth value.
                StructLoad2DFaceLocal load2DF = new StructLoad2DFaceLocal( fields[2], int.Parse( fields[3] ), (AxisReference)Enum.Parse( typeof( AxisReference ), fields[4] ), projection,
                     (AXIS)Enum.Parse( typeof( AXIS ), fields[7] ), double.Parse( fields[8], ggBasic.ni ), double.Parse( fields[9], ggBasic.ni ), double.Parse( fields[10], ggBasic.ni ),
                     fields.Length > 11 ? double.Parse( fields[11], ggBasic.ni ) : 0 );
                load2DF.mSID = TextTools.parseSID(fields[0]);
                load2DF.Name = fields[1];
                return load2DF;
            }
						else
						{
              StructLoad2DFace load2DF = new StructLoad2DFace( fields[2], int.Parse( fields[3] ), (AxisReference)Enum.Parse( typeof( AxisReference ), fields[4] ), projection,
                     (AXIS)Enum.Parse( typeof( AXIS ), fields[7] ), double.Parse( fields[8], ggBasic.ni ) );

              load2DF.mSID = TextTools.parseSID(fields[0]);
              load2DF.Name = fields[1];
              return load2DF;
            }
        }
			}
			// This is reached only when the keyword does not match.
			return null;
		}


		public override string ToString()
		{
			// The SID follows the keyword when mSID is set or the status is VIRTUALGH. For
			// VIRTUALGH, the stored mSID is itself rewritten first, so the change stays on the
			// object after the call.
			if (mSID != "" || Status == StructObj.STATUS.VIRTUALGH)
			{
				if (Status == StructObj.STATUS.VIRTUALGH) mSID = TextTools.replaceText(mSID, StringTable.Get(9360), StringTable.Get(8305));

				// The string at 10030, not the usual 8327 separator, sits between the axis
				// reference and the projection flag.
				return StringTable.Get(10004) + StringTable.Get(9371) + mSID + StringTable.Get(8327) + Name + StringTable.Get(8327) + mList + StringTable.Get(8327) + mCaseId + StringTable.Get(8327) + mAxisRef.ToString() + StringTable.Get(10030) + (mProjected ? ACCEPT.YES.ToString() : ACCEPT.NO.ToString()) + StringTable.Get(8327) + mDirection.ToString() + StringTable.Get(8327) + mLoad.ToString(ggBasic.ni);
        }
			else return StringTable.Get(10004) + StringTable.Get(8327) + Name + StringTable.Get(8327) + mList + StringTable.Get(8327) + mCaseId + StringTable.Get(8327) + mAxisRef.ToString() + StringTable.Get(10030) + (mProjected ? ACCEPT.YES.ToString() : ACCEPT.NO.ToString()) + StringTable.Get(8327) + mDirection.ToString() + StringTable.Get(8327) + mLoad.ToString(ggBasic.ni);
    }
  }
}
