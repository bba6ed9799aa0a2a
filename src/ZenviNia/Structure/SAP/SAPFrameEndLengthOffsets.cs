/*
 * Holds the end length offsets for a frame. It stores either an auto-offset flag with a rigid zone
 * factor, or explicit lengths at the two ends with a rigid zone factor. It can format these values
 * as tab-separated text.
 */
namespace ZenviNia.Structure.SAP
{
    public class SAPFrameEndLengthOffsets
    {
        private bool m_bAuto;
        private double m_dLength1;
        private double m_dLength2;
        private double m_dRigidZoneFactor;
        /// <summary>
        /// AutoOffset can be changed at any time. The lengths and the factor can be set only
        /// through a constructor.
        /// </summary>
        public bool AutoOffset { get { return m_bAuto; } set { m_bAuto = value; } }
        public double Length1 { get { return m_dLength1; } private set { m_dLength1 = value; } }
        public double Length2 { get { return m_dLength2; } private set { m_dLength2 = value; } }
        public double RigidZoneFactor { get { return m_dRigidZoneFactor; } private set { m_dRigidZoneFactor = value; } }
        public SAPFrameEndLengthOffsets() : base() { }
        /// <summary>
        /// The automatic form leaves Length1 and Length2 at 0.
        /// </summary>
        public SAPFrameEndLengthOffsets(bool autoOffset, double rigidZoneFactor)
        {
            AutoOffset = autoOffset;
            RigidZoneFactor = rigidZoneFactor;
        }
        /// <summary>
        /// The explicit form leaves AutoOffset false.
        /// </summary>
        public SAPFrameEndLengthOffsets(double length1, double length2, double rigidZoneFactor)
        {
            Length1 = length1;
            Length2 = length2;
            RigidZoneFactor = rigidZoneFactor;
        }
        /// <summary>
        /// AutoOffset is not printed. For example, lengths 0.5 and 0.3 with factor 0.5 give
        /// "Length1\t0.5\tLength2\t0.3\tRigidity0.5", with no tab before the factor's value.
        /// </summary>
        public override string ToString()
        {
            return "Length1\t" + Length1.ToString() + "\tLength2\t" + Length2.ToString() + "\tRigidity" + RigidZoneFactor.ToString();
        }
    }
}
