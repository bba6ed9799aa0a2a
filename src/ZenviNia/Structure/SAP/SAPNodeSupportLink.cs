/*
 * Holds one support link for a node: its name, an axis that defaults to Z, a flag for the negative
 * direction, and an angle.
 */
namespace ZenviNia.Structure.SAP
{
	public class SAPNodeSupportLink
	{
		public string mLinkName = "";
		public AXIS mDirection = AXIS.Z;
		public bool mNegativeDirc = false;
		public double mAngle = 0;
		public SAPNodeSupportLink() { }
		public SAPNodeSupportLink(string linkname, AXIS dirc, bool negativeDirc, double angle)
		{
			mLinkName = linkname; mDirection = dirc; mAngle = angle; mNegativeDirc = negativeDirc;
		}
	}
}
