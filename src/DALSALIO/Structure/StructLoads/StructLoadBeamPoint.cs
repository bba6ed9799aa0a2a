/*
 * Holds point loads on frame elements: a direction, a value, and a position along the member. A
 * negative position means a fraction of the member length, and a positive one means a distance.
 * Parse and parseFields read that convention from text, where a position ending in the 9974 marker
 * is a percentage stored as a negative fraction. ToString writes the load back as text, AddToModel
 * passes it to a cSapModel through SetLoadPoint, and genIFC exports it as IFC curve actions. In
 * every path, mPos is read through the same sign convention.
 */
using System;
using System.Collections.Generic;
using Rhino.Geometry;
using ZenviNia.Structure.Elements;
using ZenviNia.IFC;


namespace ZenviNia.Structure.StructLoads
{
  public class StructLoadBeamPoint : StructLoadDist
  { 
    public double   Position { get { return mPos; } set { mPos = value; } }

    /// <summary>
    /// This defaults to 0.5, a positive value, so by the sign convention the default is a distance
    /// of 0.5, not the midpoint.
    /// </summary>
    internal double mPos = 0.5;

    public StructLoadBeamPoint( string list, int caseID, AxisReference axis, bool projected, DIRECTION dir, double pos, double load ) : base( list, caseID, axis, projected, dir, load )
    { 
      mPos =      pos;
    }
    /// <summary>
    /// parseFields uses this overload when parseAxisRef reports a numbered axis.
    /// </summary>
    public  StructLoadBeamPoint( string list, int caseID, int axis, bool projected, DIRECTION dir, double pos, double load ) : base( list, caseID, axis, projected, dir, load )
    { 
		mPos =      pos;
    }

    /// <summary>
    /// A point load on one frame.
    /// </summary>
    public StructLoadBeamPoint(int caseID, int elem, AxisReference axis, bool projected, DIRECTION dir, double pos, double load) : this(elem.ToString(), caseID, axis, projected, dir, pos, load)
    {
      mAppliedTo = elem;
    }

    /// <summary>
    /// A negative position is a share of the length (-0.25 is a quarter), sent as a relative
    /// distance; others are distances, scaled by lenFactor. A moment also scales by lenFactor.
    /// </summary>
    internal override bool AddToModel(ETABSv1.cSapModel model, double lenFactor, double forceFactor)
    {
      // getDirCode also supplies the load type and the coordinate system name passed on to
      // SetLoadPoint.
      int dir = getDirCode(out int type, out string csys);
      bool rel = mPos < 0;
      // For example, mPos -0.25 gives rel true and dist 0.25. mPos 2 with lenFactor 1000 gives
      // dist 2000. A load of 5 with forceFactor 1000, lenFactor 1000 and type 2 gives v =
      // 5,000,000.
      double dist = rel ? -mPos : mPos * lenFactor, v = mLoad * forceFactor * (type == 2 ? lenFactor : 1);
      // Every name and pattern pair supplied by applyToEach receives the same point load.
      return applyToEach((name, pattern) => model.FrameObj.SetLoadPoint(name, pattern, type, dir, dist, v, csys, rel, false, StructObj.DefaultItemType));
    }

		internal static StructLoadBeamPoint Parse( string str )
    {
      string[] fields =       getFields( str );

			return parseFields( fields );
    }

		internal static StructLoadBeamPoint parseFields( string[] fields )
		{
			if (fields == null) return null;

			string keyWrd = TextTools.getKeyWord(fields[0]);

			if (string.Compare(keyWrd, StringTable.Get(9972), true) == 0)
			{
					int axis = 0;

				// Eight fields is the unnamed layout. Any other count is read as the named layout,
				// with every column one place to the right.
				if (fields.Length == 8)
				{
          string str = fields[6].Trim();
					// A trailing marker triggers percent handling: the last character is dropped
					// and the rest is negated and divided by 100, so "25" plus the marker becomes
					// -0.25.
					double pos = str.EndsWith( StringTable.Get(9974) ) ? -0.01 * double.Parse(str.Substring(0, str.Length - 1), ggBasic.ni) : double.Parse(str, ggBasic.ni);

					// For a numbered axis, parseAxisRef fills axis and returns AXIS, which selects
					// the int-axis constructor.
					AxisReference axisType = parseAxisRef(fields[3], ref axis);

					// The load counts as projected only when fields[4] equals the 9988 string,
					// ignoring case.
					if (axisType == AxisReference.AXIS) 
						return new StructLoadBeamPoint(fields[1], int.Parse(fields[2]), axis, string.Compare(fields[4], StringTable.Get(9988), true) == 0, (DIRECTION)Enum.Parse(typeof(DIRECTION), fields[5]), pos, double.Parse(fields[7], ggBasic.ni)) { mSID = TextTools.parseSID(fields[0]) };
					else return new StructLoadBeamPoint(fields[1], int.Parse(fields[2]), axisType, string.Compare(fields[4], StringTable.Get(9988), true) == 0, (DIRECTION)Enum.Parse(typeof(DIRECTION), fields[5]), pos, double.Parse(fields[7], ggBasic.ni)) { mSID = TextTools.parseSID(fields[0]) };
				}
				else
				{
                  string str = fields[7].Trim();
                  double pos = str.EndsWith( StringTable.Get(9974) ) ? -0.01 * double.Parse(str.Substring(0, str.Length - 1), ggBasic.ni) : double.Parse(str, ggBasic.ni);

                  AxisReference axisType = parseAxisRef( fields[4], ref axis );

                  if ( axisType == AxisReference.AXIS )
                  {
                    StructLoadBeamPoint loadBP = new StructLoadBeamPoint( fields[2], int.Parse(fields[3]), axis, string.Compare( fields[5], StringTable.Get(9988), true ) == 0, (DIRECTION)Enum.Parse( typeof(DIRECTION), fields[6] ), pos, double.Parse( fields[8], ggBasic.ni ) );
                    loadBP.mSID = TextTools.parseSID( fields[0] );
                    loadBP.Name = fields[1];
                    return loadBP;
                  }
                  else
                  {
                    StructLoadBeamPoint loadBP = new StructLoadBeamPoint( fields[2], int.Parse( fields[3] ), axisType, string.Compare( fields[5], StringTable.Get(9988), true ) == 0, (DIRECTION)Enum.Parse( typeof( DIRECTION ), fields[6] ), pos, double.Parse( fields[8], ggBasic.ni ) );
                    loadBP.mSID = TextTools.parseSID( fields[0] );
                    loadBP.Name = fields[1];
                    return loadBP;
                  }
				}
			}

			return null;
		}


		public override string ToString()
		{
      string str = StringTable.Get(9972);

      // For VIRTUALGH, the stored mSID is rewritten in place before being written, so the change
      // stays on the object.
      if (mSID != "" || Status == StructObj.STATUS.VIRTUALGH)
      {
        if (Status == StructObj.STATUS.VIRTUALGH) mSID = TextTools.replaceText(mSID, StringTable.Get(9360), StringTable.Get(8305));

        str += StringTable.Get(9371) + mSID;
      }

      // The name column is always written. A numbered axis is written as mAxisID, which mirrors
      // parseAxisRef. mPos is written as a plain number, so a negative fraction is written as a
      // negative number rather than with the percent marker.
      return str + StringTable.Get(8327) + Name + StringTable.Get(8327) + mList + StringTable.Get(8327) + mCaseId + StringTable.Get(8327) + (mAxisRef == AxisReference.AXIS ? mAxisID.ToString() : mAxisRef.ToString()) + StringTable.Get(8327) + (mProjected ? ACCEPT.YES.ToString() : ACCEPT.NO.ToString()) + StringTable.Get(8327) + mDirection.ToString() + StringTable.Get(8327) + mPos.ToString(ggBasic.ni) + StringTable.Get(8327) + mLoad.ToString(ggBasic.ni);
		}

		internal override void genIFC( IfcStructuralAnalysisModel sam, IfcStructuralLoadCase c, System.Collections.Generic.List<int> genData )
    {
      // Only element ids are used, and a null list exports nothing.
      List<int> list = getIDs( ZenviNia.Structure.StructLists.StructListType.ELEMENT );

			if ( list != null )
			{
          Vector3d force = new Vector3d();
          Vector3d moment = new Vector3d();

					DIRECTION dir0 = mDirection;

					// X, Y and Z fill the force vector, and XX, YY and ZZ fill the moment vector;
					// any other direction leaves both vectors zero.
					if ( dir0 == DIRECTION.X ) force = new Vector3d( mLoad, 0, 0 );
					else if (dir0 == DIRECTION.Y) force = new Vector3d(0, mLoad, 0);
					else if (dir0 == DIRECTION.Z) force = new Vector3d(0, 0, mLoad);

          if ( dir0 == DIRECTION.XX ) moment = new Vector3d( mLoad, 0, 0 );
					else if (dir0 == DIRECTION.YY) moment = new Vector3d(0, mLoad, 0);
					else if (dir0 == DIRECTION.ZZ) moment = new Vector3d(0, 0, mLoad);

          List<IfcStructuralActivity> ifc = new List<IfcStructuralActivity>();

          // A single load-value object, named from the case id and Name, is shared by every
          // element.
          IfcStructuralLoadSingleForce loadValue = new IfcStructuralLoadSingleForce( sam.Database, StringTable.Get(9925) + mCaseId + StringTable.Get(9371) + Name, force, moment, genData );

          double   position = mPos;
					IfcStructuralLoadLocated position_ = null;

          // A non-negative position is a distance, so one located load serves every element.
          // Negative positions are rebuilt for each element in the loop.
          if (mPos >= 0) position_ = new IfcStructuralLoadLocated( sam.Database, "", loadValue, position, genData );

				for ( int i = 0; i < list.Count; i++ )
				{
					StructElem elem = ProjectContext.ModelRegistry.Elements2[list[i]];

          if ( mPos < 0 )
					{
						Line line = elem.getLine();
						// For example, a member 6 long with mPos -0.25 gets position 6 × 0.25 =
						// 1.5.
						position = line.Length * -mPos;
						position_ = new IfcStructuralLoadLocated( sam.Database, "", loadValue, position, genData );
					}
              // Each element gets a discrete action on its mIfcStructMember, using the located
              // load from the current pass.
              ifc.Add( new IfcStructuralCurveAction( c, elem.mIfcStructMember, position_, true, false, IfcStructuralCurveActivityTypeEnum.DISCRETE, genData ) );
        }
      }
    }
  }
}
