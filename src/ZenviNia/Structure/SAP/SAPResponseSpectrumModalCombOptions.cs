namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// How a response-spectrum case combines modes (with the two factors and the rigid response
    /// duration) and directions (with the scale factor); the program's codes are the values plus one.
    /// </summary>
    public class SAPResponseSpectrumModalCombOptions
    {
        public enum ModalCombType { CQC, SRSS, Absolute, GMC, NRC10Percent, DoubleSum }
        public enum DirectionalCombination { SRSS, Absolute, ScaledAbsolute }

        internal ModalCombType mModalComb;
        internal double mF1 = 1, mF2, mTd = 60, mDirScale = 1;
        internal DirectionalCombination mDirComb;

        public SAPResponseSpectrumModalCombOptions() { }

        public SAPResponseSpectrumModalCombOptions(ModalCombType modalComb, double f1, double f2, double td, DirectionalCombination dirComb, double dirScale)
        {
            mModalComb = modalComb;
            mF1 = f1;
            mF2 = f2;
            mTd = td;
            mDirComb = dirComb;
            mDirScale = dirScale;
        }
    }
}
