using System.Collections.Generic;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Force-deformation curve of a multilinear link direction: points of equal index pair.
    /// </summary>
    public class SAPForceDeformationDefinition
    {
        internal List<double> Forces = new List<double>(), Deformations = new List<double>();
    }
}
