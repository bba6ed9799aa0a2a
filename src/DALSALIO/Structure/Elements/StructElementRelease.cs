namespace ZenviNia.Structure.Elements
{
    /// <summary>
    /// The end release of a frame: true frees the translation along, or rotation about, that
    /// local axis.
    /// </summary>
    public class StructElementRelease
    {
        public bool x, y, z, xx, yy, zz;

        public StructElementRelease() { }

        public StructElementRelease(bool x, bool y, bool z, bool xx, bool yy, bool zz)
        {
            this.x = x; this.y = y; this.z = z; this.xx = xx; this.yy = yy; this.zz = zz;
        }

        public StructElementRelease Duplicate()
        {
            return new StructElementRelease(x, y, z, xx, yy, zz);
        }

        /// <summary>
        /// Spring stiffness of each freed direction; releases here are full, so all are 0.
        /// </summary>
        internal double[] getStiffness()
        {
            return new double[6];
        }

        /// <summary>
        /// Reads the text ToString writes: an 'R' at positions 0 to 5 releases x to zz.
        /// </summary>
        internal static StructElementRelease Parse(string str)
        {
            return new StructElementRelease(str[0] == 'R', str[1] == 'R', str[2] == 'R', str[3] == 'R', str[4] == 'R', str[5] == 'R');
        }

        /// <summary>
        /// One letter per direction, x to zz: R released, F fixed (e.g. "FFFRRR").
        /// </summary>
        public override string ToString()
        {
            return (x ? "R" : "F") + (y ? "R" : "F") + (z ? "R" : "F") + (xx ? "R" : "F") + (yy ? "R" : "F") + (zz ? "R" : "F");
        }
    }
}
