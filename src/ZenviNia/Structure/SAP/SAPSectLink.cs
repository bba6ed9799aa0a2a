namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Link property, kept with the frame sections; springs and supports refer to it by name.
    /// </summary>
    public class SAPSectLink : SAPSect
    {
        /// <summary>
        /// Options for the stiffness a link takes in linear load cases.
        /// </summary>
        public class StiffnessOptions
        {
        }

        internal SAPSectLink(int id, string name) : base(id, name) { }
    }
}
