namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// One operation of a construction stage on a named object (a group): its age when added, and
    /// what it applies, a load pattern with its factor or a frame section.
    /// </summary>
    public class SAPStageOperation
    {
        public enum ObjectType { GROUP, PROPERTYFRAME }
        public enum LoadType { LOAD, LOADPATTERN }

        internal SAPStageOperationType mOperationType;
        internal ObjectType mOperationObject;
        internal string mObjectName = "";
        /// <summary>
        /// Age of the objects when added (time units of the stage durations).
        /// </summary>
        internal double mOlder;
        /// <summary>
        /// Kind of the applied item (load or property) and its name.
        /// </summary>
        internal string mSpecialFlag = "", mPatternName = "";
        /// <summary>
        /// Scale factor of the applied load pattern.
        /// </summary>
        internal double mStructuralType;

        public SAPStageOperation() { }

        public SAPStageOperation(SAPStageOperationType type, ObjectType objectType, string objectName, double age)
        {
            mOperationType = type;
            mOperationObject = objectType;
            mObjectName = objectName;
            mOlder = age;
        }

        public SAPStageOperation(SAPStageOperationType type, ObjectType objectType, string objectName, LoadType loadType, SAPLoadPattern pattern, double factor)
            : this(type, objectType, objectName, 0)
        {
            mSpecialFlag = loadType.ToString();
            mPatternName = pattern.Name;
            mStructuralType = factor;
        }

        public SAPStageOperation(SAPStageOperationType type, ObjectType objectType, string objectName, ObjectType propType, string propName, double age)
            : this(type, objectType, objectName, age)
        {
            mSpecialFlag = propType.ToString();
            mPatternName = propName;
        }
    }
}
