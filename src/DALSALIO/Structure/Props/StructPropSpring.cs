namespace ZenviNia.Structure.Props
{
    /// <summary>
    /// A point spring property: the stiffnesses along and about the global axes (N/m, Nm/rad).
    /// </summary>
    public class StructPropSpring : StructProp
    {
        internal double mStiffX, mStiffY, mStiffZ, mStiffXX, mStiffYY, mStiffZZ;

        public StructPropSpring() { }
        public StructPropSpring(int id, string name) : base(id, name) { }
    }
}
