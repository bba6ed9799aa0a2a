namespace ZenviNia.Structure.StructLoads
{
    /// <summary>
    /// Stores the setup of a structural analysis model in GSA terminology
    /// </summary>
    public class StructAnalysisCase : StructLoadAggregate {
        //#########################################################################
        /// <summary>
        /// Task of combining load cases, some only "load source cases"
        /// </summary>
        internal int mTask;

        /// <summary>
        /// A description of the load case (most of times just empty)
        /// </summary>
        internal string mDesc = "";

        /// <summary>
        /// Default constructor
        /// </summary>
        public StructAnalysisCase() : base() { }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="c"></param>
        public StructAnalysisCase(StructAnalysisCase c) : base(c) {
            // The copy takes over the description and task number as well as what the base copy
            // constructor copies.
            mDesc = c.mDesc;
            mTask = c.mTask;
        }

        /// <summary>
        /// Full constructor
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        /// <param name="taskID"></param>
        /// <param name="desc"></param>
        public StructAnalysisCase(
            int id, string name, int taskID, string desc
            ) : base(id, name) {

            mTask = taskID;
            mDesc = desc;
        }   // end of full constructor

        //#########################################################################

        /// <summary>
        /// Custom string output for text file export.
        /// </summary>
        /// <returns></returns>
        public override string ToString() {
            
            string id_out = "COMBO_TITLE";
            // For virtual objects any "SID" tag is stripped from mSID before output, so calling
            // ToString changes the stored field.
            if (mSID != "" || Status == STATUS.VIRTUALGH) {
                if (Status == STATUS.VIRTUALGH)
                    mSID = TextTools.removeTag(mSID, "SID");
                id_out = id_out + " SID " + mSID;
            }

            // The description is appended last and unquoted, so it may run to several words at the
            // end of the line.
            return id_out + " " + ID + " " + Name + " "
                + mTask + " " + mDesc;
        }

    }   // end of GSAAnalysisCase
}   // end of namespace
