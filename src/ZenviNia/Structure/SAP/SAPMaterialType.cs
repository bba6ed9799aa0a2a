namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Design type of a material, numbered as the analysis program's eMatType (a cast passes it).
    /// </summary>
    public enum SAPMaterialType { MATERIAL_STEEL = 1, MATERIAL_CONCRETE, MATERIAL_NODESIGN, MATERIAL_ALUMINUM, MATERIAL_COLDFORMED, MATERIAL_REBAR, MATERIAL_TENDON }
}
