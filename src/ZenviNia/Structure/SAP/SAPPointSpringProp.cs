/*
 * A spring property with six stiffness values (X, Y, Z, XX, YY, ZZ) and a list of support links.
 * The eight-value constructor chains to the full one with a null list.
 */
using Rhino.Geometry;
using System.Collections.Generic;
using ZenviNia.Structure.Props;

namespace ZenviNia.Structure.SAP
{
	public class SAPPointSpringProp : StructPropSpring
	{
		public List<SAPNodeSupportLink> mSupportLinks = new List<SAPNodeSupportLink>();
		public SAPPointSpringProp() : base() { }
		public SAPPointSpringProp(int id, string name, double X, double Y, double Z, double XX, double YY, double ZZ, List<SAPNodeSupportLink> links) : base(id, name)
		{
			Name = name; mStiffX = X; mStiffY = Y; mStiffZ = Z; mStiffXX = XX; mStiffYY = YY; mStiffZZ = ZZ;
			// A null list leaves mSupportLinks empty. Otherwise the link references are added to
			// this object's own list, so later edits to the caller's list do not show here, but
			// edits to the link objects do.
			if (links != null)
				mSupportLinks.AddRange(links);
		}
		public SAPPointSpringProp(int id, string name, double X, double Y, double Z, double XX, double YY, double ZZ) : this(id, name, X, Y, Z, XX, YY, ZZ, null) { }
	}
}
