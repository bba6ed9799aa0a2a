/*
 * Holds a three-part catalogue position and round-trips it through comma-separated text: ToString
 * joins the three integers with commas, and Parse reads them back in the same order.
 */
using System;

using ZenviNia;

namespace ZenviNia.SectionCatalogue
{
    /// <summary>
    /// Index for finding various properties in catalogue
    /// </summary>
    public class CatalogueIndex
    {
        public int regIndex;
        public int typeIndex;
        public int serialIndex;

        public CatalogueIndex() { }

        internal CatalogueIndex(int a, int b, int c)
        {
            regIndex = a; typeIndex = b; serialIndex = c;
        }

        public static CatalogueIndex Parse(string str)
        {
            string[] arr = str.Split(',');
            // Only the first three fields are read. Fewer fields throw IndexOutOfRangeException,
            // and non-integer text throws from int.Parse. For example, "2,5,14" gives register 2,
            // type 5 and serial 14.
            return new CatalogueIndex(int.Parse(arr[0]), int.Parse(arr[1]), int.Parse(arr[2]));
        }

        public override string ToString()
        {
            return regIndex + "," + typeIndex + "," + serialIndex;
        }
    }
}
