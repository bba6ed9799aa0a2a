namespace ZenviNia.Structure.StructLists
{
	/// <summary>
	/// This class for the ETABS list filters / active filters
	/// </summary>
	public class SAPListOptions
	{
    /// <summary>
    /// These two default to false while every other filter defaults to true. The parameterless
    /// constructor keeps these defaults.
    /// </summary>
    internal bool mAutoSeis = false;
    internal bool mAutoWind = false;
    /// <summary>
    /// Select object
    /// </summary>
    internal bool mSelect = true;
    /// <summary>
    /// Cut object
    /// </summary>
    internal bool mCut = true;
    /// <summary>
    /// design steel metal codes
    /// </summary>
    internal bool mSteelDes = true;
    /// <summary>
    /// Concrete design code
    /// </summary>
    internal bool mConcrDes = true;
    ///<summary>
    /// Alum
    ///</summary>
    internal bool mAlumDes = true;
    ///<summary>
    /// Cold form steel design
    ///</summary>
    internal bool mColdFormDes = true;
    ///<summary>
    /// Non lineaer
    ///</summary>
    internal bool mNLActive = true;
    ///<summary>
    /// NLBridge
    ///</summary>
    internal bool mBridgeActive = true;
    ///<summary>
    /// Mass weight
    ///</summary>
    internal bool mMassWeight = true;
		/// <summary>
		/// Initial an instance of the ETABS list filters
		/// </summary>
		public SAPListOptions() { }
		/// <summary>
		/// Initial an instance of the ETABS list filters
		/// </summary>
		public SAPListOptions(bool select, bool cut, bool steelDes, bool concrDes, bool alumDes, bool coldFormDes, bool nonLinActive, bool bridge, bool autoSeis, bool autoWind, bool massWeight)
		{
			mSelect = select;
			mCut = cut;
			mSteelDes = steelDes;
			mConcrDes = concrDes;
			mAlumDes = alumDes;
			mColdFormDes = coldFormDes;
			mNLActive = nonLinActive;
			mBridgeActive = bridge;
      this.mAutoSeis = autoSeis;
      this.mAutoWind = autoWind;
      this.mMassWeight = massWeight;
		}
	}
}
