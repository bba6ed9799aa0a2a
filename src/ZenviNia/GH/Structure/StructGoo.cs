/*
 * Wraps structural-model values such as a concrete material, design code and overwrites, loadsets,
 * construction stages, labels and model options in Grasshopper GH_Goo containers, so they can pass
 * through Grasshopper parameters and wires. Each wrapper holds one Value, creates a default in its
 * parameterless constructor, and has a copy constructor that Duplicate uses to hand the current
 * Value to a new wrapper. TypeName, TypeDescription and ToString supply the text shown to users,
 * and IsValid returns true for every wrapper without inspecting Value. GH_StdConcrete is the only
 * wrapper that both writes its value to a "ReferenceData" chunk and reads it back. The design-code
 * and overwrite wrappers return true from Read and Write without touching the archive, and the
 * wrappers that override neither method keep GH_Goo's own handling.
 */
using System;
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Holds one concrete material value from SapMaterialStdConcrete. Write stores it as the member
    /// name and Read turns that name back into the value.
    /// </summary>
    public class GH_StdConcrete : GH_Goo<ZenviNia.Structure.SAP.SapMaterial.SapMaterialStdConcrete>
    {
        /// <summary>
        /// Starts at FC3000_NORMALWEIGHT, the same value Parse falls back to, so a new wrapper and
        /// a failed load hold the same material.
        /// </summary>
        public GH_StdConcrete() : base()
        {
            this.Value = ZenviNia.Structure.SAP.SapMaterial.SapMaterialStdConcrete.FC3000_NORMALWEIGHT;
        }
        internal GH_StdConcrete(ZenviNia.Structure.SAP.SapMaterial.SapMaterialStdConcrete r) : base(r) { }
        /// <summary>
        /// Used by Duplicate; takes restr.Value as it is.
        /// </summary>
        internal GH_StdConcrete(GH_StdConcrete restr) : base(restr.Value) { }
        /// <summary>
        /// Turns a stored name back into a value through Enum.Parse, which is case-sensitive in
        /// this overload. Every exception is caught, including those from a null, empty or unknown
        /// name, and the method then returns FC3000_NORMALWEIGHT, so bad text never stops a load.
        /// For example, "FC3000_NORMALWEIGHT" round-trips, but "fc3000_normalweight" gives the
        /// default. A numeric string parses to the value with that number, as Enum.Parse does.
        /// </summary>
        internal ZenviNia.Structure.SAP.SapMaterial.SapMaterialStdConcrete Parse(string str)
        {
            try { return (ZenviNia.Structure.SAP.SapMaterial.SapMaterialStdConcrete)Enum.Parse(typeof(ZenviNia.Structure.SAP.SapMaterial.SapMaterialStdConcrete), str); }
            catch (Exception) { }
            return ZenviNia.Structure.SAP.SapMaterial.SapMaterialStdConcrete.FC3000_NORMALWEIGHT;
        }
        /// <summary>
        /// Returns the enum member name. Write saves this text and Parse expects it, so renaming a
        /// member makes files saved under the old name load as the default.
        /// </summary>
        public override string ToString()
        {
            return this.Value.ToString();
        }
        /// <summary>
        /// Copies through the internal copy constructor, which reuses this.Value.
        /// </summary>
        public override IGH_Goo Duplicate() { return new GH_StdConcrete(this); }
        /// <summary>
        /// Returns true without checking Value; every value reached through Parse or the
        /// constructors is accepted.
        /// </summary>
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "SAP Concrete"; } }
        public override string TypeName { get { return "SAP Concrete"; } }
        /// <summary>
        /// Restores the material written by Write. If the "ReferenceData" chunk is missing, it
        /// returns false and leaves Value unchanged. Otherwise it reads the "Concrete" item, and
        /// Parse replaces Value. It returns true even when Parse had to fall back to the default.
        /// </summary>
        public override bool Read(GH_IO.Serialization.GH_IReader reader)
        {
            GH_IO.Serialization.GH_IReader headerChunk = reader.FindChunk("ReferenceData");
            if (headerChunk != null)
            {
                string s = headerChunk.GetString("Concrete");
                // Parse never throws, so a corrupt or renamed entry gives FC3000_NORMALWEIGHT and
                // does not fail the read.
                this.Value = Parse(s);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Creates the "ReferenceData" chunk and stores the member name under "Concrete". Read
        /// looks for these exact chunk and item names, so they must change together.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            GH_IO.Serialization.GH_IWriter headerChunk = writer.CreateChunk("ReferenceData");
            headerChunk.SetString("Concrete", this.ToString());
            return true;
        }
    }

    /// <summary>
    /// Wraps a SAPListOptions object. A fresh SAPListOptions instance is the default.
    /// </summary>
    public class GH_GroupOptions : GH_Goo<ZenviNia.Structure.StructLists.SAPListOptions>
    {
        public GH_GroupOptions() : base(new ZenviNia.Structure.StructLists.SAPListOptions()) { }
        internal GH_GroupOptions(ZenviNia.Structure.StructLists.SAPListOptions r) : base(r) { }
        internal GH_GroupOptions(GH_GroupOptions restr) : base(restr.Value) { }
        /// <summary>
        /// Shows whatever text SAPListOptions gives for itself.
        /// </summary>
        public override string ToString()
        {
            return this.Value.ToString();
        }
        public override IGH_Goo Duplicate() { return new GH_GroupOptions(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "SAP Group Options"; } }
        public override string TypeName { get { return "SAP Group Options"; } }
        /// <summary>
        /// Returns true without reading from the archive, so after a load Value is whatever the
        /// constructor put there.
        /// </summary>
        public override bool Read(GH_IO.Serialization.GH_IReader reader) { return true; }
        /// <summary>
        /// Stores Value's ToString text under "Sap Group Options" in a "ReferenceData" chunk. Read
        /// above does not use this item.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            GH_IO.Serialization.GH_IWriter headerChunk = writer.CreateChunk("ReferenceData");
            headerChunk.SetString("Sap Group Options", this.ToString());
            return true;
        }
    }

    /// <summary>
    /// Wraps a TimeDependentNotionalSize. Value has the base type, so any variant assignable to it
    /// can be held, not only the auto-scale default.
    /// </summary>
    public class GH_TimeDependentNotionalSize : GH_Goo<ZenviNia.Structure.SAP.TimeDependentNotionalSize>
    {
        /// <summary>
        /// The default is the TimeDependentNotionalSizeAutoScale variant, built with an argument of
        /// 1.
        /// </summary>
        public GH_TimeDependentNotionalSize()
        {
            this.Value = new ZenviNia.Structure.SAP.TimeDependentNotionalSizeAutoScale(1);
        }
        /// <summary>
        /// Takes the other wrapper's Value as it is; Duplicate relies on this constructor.
        /// </summary>
        public GH_TimeDependentNotionalSize(GH_TimeDependentNotionalSize s)
        {
            this.Value = s.Value;
        }
        public GH_TimeDependentNotionalSize(ZenviNia.Structure.SAP.TimeDependentNotionalSize s)
        {
            this.Value = s;
        }
        /// <summary>
        /// Returns fixed text that does not depend on Value, so wrappers holding different variants
        /// look the same in the UI.
        /// </summary>
        public override string ToString() { return "Time Dependent Notional Size"; }
        public override IGH_Goo Duplicate() { return new GH_TimeDependentNotionalSize(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "TimeDependentNotionalSize"; } }
        public override string TypeName { get { return "TimeDependentNotionalSize"; } }
    }

    /// <summary>
    /// Wraps the concrete design attributes of a frame property. The default is a new
    /// SAPDesignConcreteElementAtts.
    /// </summary>
    public class GH_FramePropConcreteDesignAtts : GH_Goo<ZenviNia.Structure.Design.SAPDesignConcreteElementAtts>
    {
        public GH_FramePropConcreteDesignAtts()
        {
            this.Value = new ZenviNia.Structure.Design.SAPDesignConcreteElementAtts();
        }
        /// <summary>
        /// Copy constructor used by Duplicate; it assigns ba.Value directly.
        /// </summary>
        public GH_FramePropConcreteDesignAtts(GH_FramePropConcreteDesignAtts ba)
        {
            this.Value = ba.Value;
        }
        public GH_FramePropConcreteDesignAtts(ZenviNia.Structure.Design.SAPDesignConcreteElementAtts ba)
        {
            this.Value = ba;
        }
        /// <summary>
        /// Returns fixed text whatever the attributes hold.
        /// </summary>
        public override string ToString() { return "Frame Prop Concrete Design Atts"; }
        public override IGH_Goo Duplicate() { return new GH_FramePropConcreteDesignAtts(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "Frame Prop Concrete Design Atts"; } }
        public override string TypeName { get { return "Frame Prop Concrete Design Atts"; } }
    }
    /// <summary>
    /// Wraps one construction-stage operation. The default is a new SAPStageOperation.
    /// </summary>
    public class GH_StructStageOperation : GH_Goo<ZenviNia.Structure.SAP.SAPStageOperation>
    {
        public GH_StructStageOperation()
        {
            this.Value = new ZenviNia.Structure.SAP.SAPStageOperation();
        }
        /// <summary>
        /// Assigns the source wrapper's Value; Duplicate goes through here.
        /// </summary>
        public GH_StructStageOperation(GH_StructStageOperation ba)
        {
            this.Value = ba.Value;
        }
        public GH_StructStageOperation(ZenviNia.Structure.SAP.SAPStageOperation ba)
        {
            this.Value = ba;
        }
        /// <summary>
        /// Reads Value.mOperationType, so Value must not be null when this runs. The text is the
        /// fixed prefix followed by the operation type's own ToString text.
        /// </summary>
        public override string ToString() { return "SAP Stage Operation: " + this.Value.mOperationType.ToString(); }
        public override IGH_Goo Duplicate() { return new GH_StructStageOperation(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "SAP Construction Stage Operation"; } }
        public override string TypeName { get { return "SAPStageOperation"; } }
    }
    /// <summary>
    /// Wraps a construction stage, which the UI shows by its ID.
    /// </summary>
    public class GH_SAPStructStage : GH_Goo<ZenviNia.Structure.SAP.SAPStage>
    {
        public GH_SAPStructStage()
        {
            this.Value = new ZenviNia.Structure.SAP.SAPStage();
        }
        /// <summary>
        /// Assigns ba.Value directly; Duplicate builds its result through this constructor.
        /// </summary>
        public GH_SAPStructStage(GH_SAPStructStage ba)
        {
            this.Value = ba.Value;
        }
        public GH_SAPStructStage(ZenviNia.Structure.SAP.SAPStage ba)
        {
            this.Value = ba;
        }
        /// <summary>
        /// Dereferences Value.ID, so the stage must be set before ToString is called.
        /// </summary>
        public override string ToString() { return "SAP Stage " + this.Value.ID.ToString(); }
        public override IGH_Goo Duplicate() { return new GH_SAPStructStage(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "SAP Construction Stage"; } }
        public override string TypeName { get { return "SAPStageOperation"; } }
    }


    /// <summary>
    /// Wraps a design code. Unlike most wrappers here, the parameterless constructor leaves Value
    /// at GH_Goo's default and does not build an object.
    /// </summary>
    public class GH_DesignCode : GH_Goo<ZenviNia.Structure.Design.SAPDesignCode>
    {
        public GH_DesignCode() : base() { }
        internal GH_DesignCode(ZenviNia.Structure.Design.SAPDesignCode r) : base(r) { }
        internal GH_DesignCode(GH_DesignCode task) : base(task.Value) { }
        /// <summary>
        /// Calls Value.ToString, so this needs a Value supplied through the other constructor or
        /// the Value property.
        /// </summary>
        public override string ToString()
        {
            return this.Value.ToString();
        }
        public override IGH_Goo Duplicate() { return new GH_DesignCode(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "SAP Design Code"; } }
        public override string TypeName { get { return "SAP Design Code"; } }
        /// <summary>
        /// Read and Write both report success without using the archive, so the design code is not
        /// stored with the document.
        /// </summary>
        public override bool Read(GH_IO.Serialization.GH_IReader reader) { return true; }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return true; }
    }

    /// <summary>
    /// Wraps the CSA steel design overwrite. This class and the seven overwrite wrappers after it
    /// follow one pattern: the default is a new DesignOverWrite of the nested type for that code,
    /// ToString defers to Value, and Read and Write return true without storing anything.
    /// </summary>
    public class GH_SAPDesignSteelCSADesignOverWrites : GH_Goo<ZenviNia.Structure.Design.SAPDesignSteelCSA.DesignOverWrite>
    {
        public GH_SAPDesignSteelCSADesignOverWrites() : base(new ZenviNia.Structure.Design.SAPDesignSteelCSA.DesignOverWrite()) { }
        internal GH_SAPDesignSteelCSADesignOverWrites(ZenviNia.Structure.Design.SAPDesignSteelCSA.DesignOverWrite r) : base(r) { }
        /// <summary>
        /// Copy constructor that Duplicate calls; it passes restr.Value to the base constructor.
        /// </summary>
        internal GH_SAPDesignSteelCSADesignOverWrites(GH_SAPDesignSteelCSADesignOverWrites restr) : base(restr.Value) { }
        public override string ToString()
        {
            return this.Value.ToString();
        }
        public override IGH_Goo Duplicate() { return new GH_SAPDesignSteelCSADesignOverWrites(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "SAP Steel Design CSA OverWrite"; } }
        public override string TypeName { get { return "SAPSteelDesignCSAOverWrite "; } }
        /// <summary>
        /// Nothing is read or written, so overwrites set before saving are absent after a reload.
        /// </summary>
        public override bool Read(GH_IO.Serialization.GH_IReader reader) { return true; }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return true; }
    }
    /// <summary>
    /// Same pattern as the CSA overwrite wrapper, for the AISC360 steel DesignOverWrite.
    /// </summary>
    public class GH_SAPDesignSteelAISC360DesignOverWrites : GH_Goo<ZenviNia.Structure.Design.SAPDesignSteelAISC360.DesignOverWrite>
    {
        public GH_SAPDesignSteelAISC360DesignOverWrites() : base(new ZenviNia.Structure.Design.SAPDesignSteelAISC360.DesignOverWrite()) { }
        internal GH_SAPDesignSteelAISC360DesignOverWrites(ZenviNia.Structure.Design.SAPDesignSteelAISC360.DesignOverWrite r) : base(r) { }
        internal GH_SAPDesignSteelAISC360DesignOverWrites(GH_SAPDesignSteelAISC360DesignOverWrites restr) : base(restr.Value) { }
        /// <summary>
        /// The display text comes from the AISC360 DesignOverWrite's own ToString.
        /// </summary>
        public override string ToString()
        {
            return this.Value.ToString();
        }
        public override IGH_Goo Duplicate() { return new GH_SAPDesignSteelAISC360DesignOverWrites(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "SAP Steel Design AISC360 OverWrite"; } }
        public override string TypeName { get { return "SAPSteelDesignAISC360OverWrite "; } }
        /// <summary>
        /// Reports success without using the archive, like the other overwrite wrappers.
        /// </summary>
        public override bool Read(GH_IO.Serialization.GH_IReader reader) { return true; }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return true; }
    }
    /// <summary>
    /// Same pattern, for the Eurocode steel DesignOverWrite.
    /// </summary>
    public class GH_SAPDesignSteelEurocodeDesignOverWrites : GH_Goo<ZenviNia.Structure.Design.SAPDesignSteelEurocode.DesignOverWrite>
    {
        public GH_SAPDesignSteelEurocodeDesignOverWrites() : base(new ZenviNia.Structure.Design.SAPDesignSteelEurocode.DesignOverWrite()) { }
        internal GH_SAPDesignSteelEurocodeDesignOverWrites(ZenviNia.Structure.Design.SAPDesignSteelEurocode.DesignOverWrite r) : base(r) { }
        internal GH_SAPDesignSteelEurocodeDesignOverWrites(GH_SAPDesignSteelEurocodeDesignOverWrites restr) : base(restr.Value) { }
        public override string ToString()
        {
            return this.Value.ToString();
        }
        /// <summary>
        /// Duplicate hands this.Value to the internal copy constructor.
        /// </summary>
        public override IGH_Goo Duplicate() { return new GH_SAPDesignSteelEurocodeDesignOverWrites(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "SAP Steel Design Eurocode OverWrite"; } }
        public override string TypeName { get { return "SAPSteelDesignEurocodeOverWrite "; } }
        public override bool Read(GH_IO.Serialization.GH_IReader reader) { return true; }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return true; }
    }
    /// <summary>
    /// Same pattern, for the cold-formed Eurocode DesignOverWrite.
    /// </summary>
    public class GH_SAPDesignColdFormedEurocodeDesignOverWrites : GH_Goo<ZenviNia.Structure.Design.SAPDesignColdFormedEurocode.DesignOverWrite>
    {
        public GH_SAPDesignColdFormedEurocodeDesignOverWrites() : base(new ZenviNia.Structure.Design.SAPDesignColdFormedEurocode.DesignOverWrite()) { }
        internal GH_SAPDesignColdFormedEurocodeDesignOverWrites(ZenviNia.Structure.Design.SAPDesignColdFormedEurocode.DesignOverWrite r) : base(r) { }
        internal GH_SAPDesignColdFormedEurocodeDesignOverWrites(GH_SAPDesignColdFormedEurocodeDesignOverWrites restr) : base(restr.Value) { }
        public override string ToString()
        {
            return this.Value.ToString();
        }
        public override IGH_Goo Duplicate() { return new GH_SAPDesignColdFormedEurocodeDesignOverWrites(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "SAP ColdFormed Design Eurocode OverWrite"; } }
        public override string TypeName { get { return "SAPColdFormedDesignEurocodeOverWrite "; } }
        /// <summary>
        /// Read and Write store nothing, so this value exists only while the definition runs.
        /// </summary>
        public override bool Read(GH_IO.Serialization.GH_IReader reader) { return true; }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return true; }
    }
    /// <summary>
    /// Same pattern, for the ACI318 concrete DesignOverWrite.
    /// </summary>
    public class GH_SAPDesignConcreteACI318DesignOverWrites : GH_Goo<ZenviNia.Structure.Design.SAPDesignConcreteACI318.DesignOverWrite>
    {
        public GH_SAPDesignConcreteACI318DesignOverWrites() : base(new ZenviNia.Structure.Design.SAPDesignConcreteACI318.DesignOverWrite()) { }
        internal GH_SAPDesignConcreteACI318DesignOverWrites(ZenviNia.Structure.Design.SAPDesignConcreteACI318.DesignOverWrite r) : base(r) { }
        internal GH_SAPDesignConcreteACI318DesignOverWrites(GH_SAPDesignConcreteACI318DesignOverWrites restr) : base(restr.Value) { }
        /// <summary>
        /// The display text depends on the ACI318 DesignOverWrite type's ToString.
        /// </summary>
        public override string ToString()
        {
            return this.Value.ToString();
        }
        public override IGH_Goo Duplicate() { return new GH_SAPDesignConcreteACI318DesignOverWrites(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "SAP Concrete Design ACI318 OverWrite"; } }
        public override string TypeName { get { return "SAPConcreteDesignACI318OverWrite "; } }
        public override bool Read(GH_IO.Serialization.GH_IReader reader) { return true; }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return true; }
    }
    /// <summary>
    /// Same pattern, for the Eurocode concrete DesignOverWrite.
    /// </summary>
    public class GH_SAPDesignConcreteEurocodeDesignOverWrites : GH_Goo<ZenviNia.Structure.Design.SAPDesignConcreteEurocode.DesignOverWrite>
    {
        public GH_SAPDesignConcreteEurocodeDesignOverWrites() : base(new ZenviNia.Structure.Design.SAPDesignConcreteEurocode.DesignOverWrite()) { }
        internal GH_SAPDesignConcreteEurocodeDesignOverWrites(ZenviNia.Structure.Design.SAPDesignConcreteEurocode.DesignOverWrite r) : base(r) { }
        internal GH_SAPDesignConcreteEurocodeDesignOverWrites(GH_SAPDesignConcreteEurocodeDesignOverWrites restr) : base(restr.Value) { }
        public override string ToString()
        {
            return this.Value.ToString();
        }
        public override IGH_Goo Duplicate() { return new GH_SAPDesignConcreteEurocodeDesignOverWrites(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "SAP Concrete Design Eurocode OverWrite"; } }
        public override string TypeName { get { return "SAPConcreteDesignEurocodeOverWrite "; } }
        /// <summary>
        /// Returns true without touching the archive.
        /// </summary>
        public override bool Read(GH_IO.Serialization.GH_IReader reader) { return true; }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return true; }
    }
    /// <summary>
    /// Same pattern, for the AS4100 steel DesignOverWrite.
    /// </summary>
    public class GH_SAPDesignSteelAS4100DesignOverWrites : GH_Goo<ZenviNia.Structure.Design.SAPDesignSteelAS4100.DesignOverWrite>
    {
        public GH_SAPDesignSteelAS4100DesignOverWrites() : base(new ZenviNia.Structure.Design.SAPDesignSteelAS4100.DesignOverWrite()) { }
        internal GH_SAPDesignSteelAS4100DesignOverWrites(ZenviNia.Structure.Design.SAPDesignSteelAS4100.DesignOverWrite r) : base(r) { }
        internal GH_SAPDesignSteelAS4100DesignOverWrites(GH_SAPDesignSteelAS4100DesignOverWrites restr) : base(restr.Value) { }
        public override string ToString()
        {
            return this.Value.ToString();
        }
        /// <summary>
        /// Duplicate reuses this.Value through the copy constructor.
        /// </summary>
        public override IGH_Goo Duplicate() { return new GH_SAPDesignSteelAS4100DesignOverWrites(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "SAP Steel Design AS4100 OverWrite"; } }
        public override string TypeName { get { return "SAPSteelDesignAS4100OverWrite "; } }
        public override bool Read(GH_IO.Serialization.GH_IReader reader) { return true; }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return true; }
    }
    /// <summary>
    /// Same pattern, for the NZ3404 steel DesignOverWrite. It is the last of the eight overwrite
    /// wrappers.
    /// </summary>
    public class GH_SAPDesignSteelNZ3404DesignOverWrites : GH_Goo<ZenviNia.Structure.Design.SAPDesignSteelNZ3404.DesignOverWrite>
    {
        public GH_SAPDesignSteelNZ3404DesignOverWrites() : base(new ZenviNia.Structure.Design.SAPDesignSteelNZ3404.DesignOverWrite()) { }
        internal GH_SAPDesignSteelNZ3404DesignOverWrites(ZenviNia.Structure.Design.SAPDesignSteelNZ3404.DesignOverWrite r) : base(r) { }
        internal GH_SAPDesignSteelNZ3404DesignOverWrites(GH_SAPDesignSteelNZ3404DesignOverWrites restr) : base(restr.Value) { }
        public override string ToString()
        {
            return this.Value.ToString();
        }
        public override IGH_Goo Duplicate() { return new GH_SAPDesignSteelNZ3404DesignOverWrites(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "SAP Steel Design NZ3404 OverWrite"; } }
        public override string TypeName { get { return "SAPSteelDesignNZ3404OverWrite "; } }
        public override bool Read(GH_IO.Serialization.GH_IReader reader) { return true; }
        /// <summary>
        /// Reports success and stores nothing, like the rest of the overwrite wrappers.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return true; }
    }

    /// <summary>
    /// Wraps finite-element attributes for structural areas. The constructors pass the value to
    /// GH_Goo's base constructor instead of assigning Value in the body. Either way, Value ends up
    /// holding the given object.
    /// </summary>
    public class GH_SAPAreaAtts : GH_Goo<ZenviNia.Structure.Elements.StructElem.StructFiniteElemAtts>
    {
        public GH_SAPAreaAtts() : base(new ZenviNia.Structure.Elements.StructElem.StructFiniteElemAtts()) { }
        public GH_SAPAreaAtts(GH_SAPAreaAtts ba) : base(ba.Value) { }
        public GH_SAPAreaAtts(ZenviNia.Structure.Elements.StructElem.StructFiniteElemAtts ba) : base(ba) { }
        /// <summary>
        /// Returns fixed text, so all area attribute wrappers look the same in the UI.
        /// </summary>
        public override string ToString() { return "Area Atts"; }
        public override IGH_Goo Duplicate() { return new GH_SAPAreaAtts(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "Structural Area Attributes"; } }
        public override string TypeName { get { return "StrAreaAtts"; } }
    }
    /// <summary>
    /// Wraps a diaphragm constraint, which the UI shows by its Name.
    /// </summary>
    public class GH_Diaphragm : GH_Goo<ZenviNia.Structure.SAP.SAPConstraintDiaphragm>
    {
        public GH_Diaphragm()
        {
            this.Value = new ZenviNia.Structure.SAP.SAPConstraintDiaphragm();
        }
        /// <summary>
        /// Copy constructor used by Duplicate; it assigns ba.Value directly.
        /// </summary>
        public GH_Diaphragm(GH_Diaphragm ba)
        {
            this.Value = ba.Value;
        }
        public GH_Diaphragm(ZenviNia.Structure.SAP.SAPConstraintDiaphragm ba)
        {
            this.Value = ba;
        }
        /// <summary>
        /// Puts Name straight after the colon with no space, and dereferences Value, so Value must
        /// be set.
        /// </summary>
        public override string ToString() { return "SAP Diaphragm:" + this.Value.Name; }
        public override IGH_Goo Duplicate() { return new GH_Diaphragm(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "SAP Diaphragm Constraint"; } }
        public override string TypeName { get { return "SAP Diaphragm Constraint"; } }
    }
    /// <summary>
    /// Wraps a user-defined automatic wind load. The default is a new SAPAutoWindUserLoad.
    /// </summary>
    public class GH_UserWindLoad : GH_Goo<ZenviNia.Structure.SAP.SAPAutoWindUserLoad>
    {
        public GH_UserWindLoad()
        {
            this.Value = new ZenviNia.Structure.SAP.SAPAutoWindUserLoad();
        }
        public GH_UserWindLoad(GH_UserWindLoad ba)
        {
            this.Value = ba.Value;
        }
        public GH_UserWindLoad(ZenviNia.Structure.SAP.SAPAutoWindUserLoad ba)
        {
            this.Value = ba;
        }
        public override IGH_Goo Duplicate() { return new GH_UserWindLoad(this); }
        /// <summary>
        /// The display text is whatever SAPAutoWindUserLoad reports for itself.
        /// </summary>
        public override string ToString() { return this.Value.ToString(); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "SAP AutoWind User Load"; } }
        public override string TypeName { get { return "SAPAutoWindUserLoad"; } }
    }
    /// <summary>
    /// Wraps the edge release of an area. The default is a new AreaEdgeRelease.
    /// </summary>
    public class GH_AreaEdgeRelease : GH_Goo<ZenviNia.Structure.SAP.SAPArea.AreaEdgeRelease>
    {
        public GH_AreaEdgeRelease()
        {
            this.Value = new ZenviNia.Structure.SAP.SAPArea.AreaEdgeRelease();
        }
        public GH_AreaEdgeRelease(GH_AreaEdgeRelease ba)
        {
            this.Value = ba.Value;
        }
        /// <summary>
        /// Wraps an existing release; the constructor only assigns r to Value.
        /// </summary>
        public GH_AreaEdgeRelease(ZenviNia.Structure.SAP.SAPArea.AreaEdgeRelease r)
        {
            this.Value = r;
        }
        /// <summary>
        /// Defers to the release's own ToString for display.
        /// </summary>
        public override string ToString() { return this.Value.ToString(); }
        public override IGH_Goo Duplicate() { return new GH_AreaEdgeRelease(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "ETABSAreaEdgeRelease"; } }
        public override string TypeName { get { return "ETABSAreaEdgeRelease"; } }
    }

    /// <summary>
    /// Wraps an eccentricity override. The default is a new SAPEccentricityOverride.
    /// </summary>
    public class GH_EccentricityOverwrite : GH_Goo<ZenviNia.Structure.SAP.SAPEccentricityOverride>
    {
        public GH_EccentricityOverwrite()
        {
            this.Value = new ZenviNia.Structure.SAP.SAPEccentricityOverride();
        }
        public GH_EccentricityOverwrite(GH_EccentricityOverwrite ba)
        {
            this.Value = ba.Value;
        }
        public GH_EccentricityOverwrite(ZenviNia.Structure.SAP.SAPEccentricityOverride ba)
        {
            this.Value = ba;
        }
        /// <summary>
        /// Returns fixed text that does not depend on the override's contents.
        /// </summary>
        public override string ToString() { return "SAPEccentricyOverwrite"; }
        public override IGH_Goo Duplicate() { return new GH_EccentricityOverwrite(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "SAPEccentricityOverwrite"; } }
        public override string TypeName { get { return "SAPEccentricityOverwrite"; } }
    }
    /// <summary>
    /// Wraps a user seismic loadset. The default is a new SAPAutoSeismicUserLoadset.
    /// </summary>
    public class GH_UserSeismicLoadset : GH_Goo<ZenviNia.Structure.SAP.SAPAutoSeismicUserLoadset>
    {
        public GH_UserSeismicLoadset()
        {
            this.Value = new ZenviNia.Structure.SAP.SAPAutoSeismicUserLoadset();
        }
        public GH_UserSeismicLoadset(GH_UserSeismicLoadset ba)
        {
            this.Value = ba.Value;
        }
        public GH_UserSeismicLoadset(ZenviNia.Structure.SAP.SAPAutoSeismicUserLoadset ba)
        {
            this.Value = ba;
        }
        /// <summary>
        /// Fixed display text; wrappers with different loadsets cannot be told apart by it.
        /// </summary>
        public override string ToString()
        {
            return "SAP Seismic User Loadset";
        }
        public override IGH_Goo Duplicate() { return new GH_UserSeismicLoadset(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "SAP Seismic User Loadset"; } }
        public override string TypeName { get { return "SAPSeismicUserLoadSet"; } }
    }
    /// <summary>
    /// Wraps a uniform loadset. The default is a new SAPUniformLoadSet.
    /// </summary>
    public class GH_UniformLoadset : GH_Goo<ZenviNia.Structure.SAP.SAPUniformLoadSet>
    {
        public GH_UniformLoadset()
        {
            this.Value = new ZenviNia.Structure.SAP.SAPUniformLoadSet();
        }
        public GH_UniformLoadset(GH_UniformLoadset ba)
        {
            this.Value = ba.Value;
        }
        public GH_UniformLoadset(ZenviNia.Structure.SAP.SAPUniformLoadSet ba)
        {
            this.Value = ba;
        }
        /// <summary>
        /// Fixed display text, which reads differently from TypeDescription below.
        /// </summary>
        public override string ToString()
        {
            return "SAP Shell Uniform Loadset";
        }
        public override IGH_Goo Duplicate() { return new GH_UniformLoadset(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "SAP Uniform Loadset"; } }
        public override string TypeName { get { return "SAPUniformLoadSet"; } }
    }
    /// <summary>
    /// Wraps a user automatic-wind loadset. The default is a new SAPAutoWindUserLoadset.
    /// </summary>
    public class GH_UserWindLoadset : GH_Goo<ZenviNia.Structure.SAP.SAPAutoWindUserLoadset>
    {
        public GH_UserWindLoadset()
        {
            this.Value = new ZenviNia.Structure.SAP.SAPAutoWindUserLoadset();
        }
        public GH_UserWindLoadset(GH_UserWindLoadset ba)
        {
            this.Value = ba.Value;
        }
        public GH_UserWindLoadset(ZenviNia.Structure.SAP.SAPAutoWindUserLoadset ba)
        {
            this.Value = ba;
        }
        /// <summary>
        /// Returns fixed text only; Value is not consulted.
        /// </summary>
        public override string ToString()
        {
            return "SAP AutoWind User Loadset";
        }
        public override IGH_Goo Duplicate() { return new GH_UserWindLoadset(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "SAP AutoWind User Loadset"; } }
        public override string TypeName { get { return "SAPAutoWindUserLoadSet"; } }
    }
    /// <summary>
    /// Wraps a pier label, which the UI shows by Name.
    /// </summary>
    public class GH_PierLabel : GH_Goo<ZenviNia.Structure.SAP.PierLabel>
    {
        public GH_PierLabel()
        {
            this.Value = new ZenviNia.Structure.SAP.PierLabel();
        }
        public GH_PierLabel(GH_PierLabel ba)
        {
            this.Value = ba.Value;
        }
        public GH_PierLabel(ZenviNia.Structure.SAP.PierLabel ba)
        {
            this.Value = ba;
        }
        /// <summary>
        /// Adds Value.Name directly after the colon, so Value must not be null.
        /// </summary>
        public override string ToString() { return "Etabs Pier Label:" + this.Value.Name; }
        public override IGH_Goo Duplicate() { return new GH_PierLabel(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "Pier Label"; } }
        public override string TypeName { get { return "Pier Label"; } }
    }
    /// <summary>
    /// Wraps a spandrel label and mirrors the pier label wrapper.
    /// </summary>
    public class GH_SpandrelLabel : GH_Goo<ZenviNia.Structure.SAP.SpandrelLabel>
    {
        public GH_SpandrelLabel()
        {
            this.Value = new ZenviNia.Structure.SAP.SpandrelLabel();
        }
        public GH_SpandrelLabel(GH_SpandrelLabel ba)
        {
            this.Value = ba.Value;
        }
        public GH_SpandrelLabel(ZenviNia.Structure.SAP.SpandrelLabel ba)
        {
            this.Value = ba;
        }
        /// <summary>
        /// Dereferences Value.Name in the same way as the pier label, so Value must be set.
        /// </summary>
        public override string ToString() { return "Etabs Spandrel Label:" + this.Value.Name; }
        public override IGH_Goo Duplicate() { return new GH_SpandrelLabel(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "Spandrel Label"; } }
        public override string TypeName { get { return "Spandrel Label"; } }
    }
    /// <summary>
    /// Wraps the model's P-Delta options. The constructors pass the value to GH_Goo's base
    /// constructor.
    /// </summary>
    public class GH_FilePDeltaOptions : GH_Goo<ZenviNia.Structure.SAP.SAPModelPDeltaOptions>
    {
        public GH_FilePDeltaOptions() : base(new ZenviNia.Structure.SAP.SAPModelPDeltaOptions()) { }
        public GH_FilePDeltaOptions(ZenviNia.Structure.SAP.SAPModelPDeltaOptions a) : base(a) { }
        public GH_FilePDeltaOptions(GH_FilePDeltaOptions a) : base(a.Value) { }
        /// <summary>
        /// Display text comes from SAPModelPDeltaOptions' own ToString.
        /// </summary>
        public override string ToString() { return this.Value.ToString(); }
        public override IGH_Goo Duplicate() { return new GH_FilePDeltaOptions(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "FilePDeltaOptions"; } }
        public override string TypeName { get { return "FilePDeltaOpt"; } }
    }
    /// <summary>
    /// Wraps the model's automatic mesh options in the same form as the P-Delta wrapper.
    /// </summary>
    public class GH_FileMeshOptions : GH_Goo<ZenviNia.Structure.SAP.SAPModelAutoMeshOptions>
    {
        public GH_FileMeshOptions() : base(new ZenviNia.Structure.SAP.SAPModelAutoMeshOptions()) { }
        public GH_FileMeshOptions(ZenviNia.Structure.SAP.SAPModelAutoMeshOptions a) : base(a) { }
        public GH_FileMeshOptions(GH_FileMeshOptions a) : base(a.Value) { }
        public override string ToString() { return this.Value.ToString(); }
        /// <summary>
        /// Duplicate hands this.Value to the copy constructor, which passes it to the base
        /// constructor.
        /// </summary>
        public override IGH_Goo Duplicate() { return new GH_FileMeshOptions(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "FileAutomaticMeshOptions"; } }
        public override string TypeName { get { return "FileAutoMeshOpt"; } }
    }
}
