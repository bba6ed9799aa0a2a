namespace ZenviNia.Structure.Results
{
    /// <summary>
    /// Mass result of one node, known by its id and name.
    /// </summary>
    public class ResultNodeMass
    {
        public int mID;
        public string mName;
        public ResultNodeMass(int id, string name)
        {
            mID = id;
            mName = name;
        }
    }
}
