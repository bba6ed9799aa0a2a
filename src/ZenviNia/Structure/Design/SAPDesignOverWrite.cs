namespace ZenviNia.Structure.Design
{
    /// <summary>
    /// An overwrite of a design item of a code: the frame (or group, IsGroup) it is on, the item
    /// by its number in the program's list of the code's overwrites, and the value.
    /// </summary>
    public class SAPDesignOverWrite
    {
        internal string ItemName = "";
        internal int Item;
        internal double Value;
        internal bool IsGroup;

        public override string ToString()
        {
            return ItemName + " - " + Item + " - " + Value;
        }
    }
}
