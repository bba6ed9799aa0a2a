namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// A spectrum function applied in one direction of a response-spectrum case, with its scale
    /// factor and the angle of the acceleration axes about Z.
    /// </summary>
    public class SAPResponseSpectrumAppliedLoad
    {
        internal string mFunction;
        internal double mScaleFactor, mAngle;
        internal SAPResponseAnalysisAppliedLoad.DIRECTION mDirection;

        public SAPResponseSpectrumAppliedLoad(string function, double scaleFactor, double angle, SAPResponseAnalysisAppliedLoad.DIRECTION dir)
        {
            mFunction = function;
            mScaleFactor = scaleFactor;
            mAngle = angle;
            mDirection = dir;
        }
    }
}
