/*
 * Describes area (shell) section properties and writes them into an ETABS model through the
 * cSapModel PropArea API. SAPShell.ApplyToModel picks a slab, wall or deck call from mAreaType. It
 * then adds layer data for layered shells, stiffness modifiers from PROP_SHELL_MOD and
 * reinforcement settings from ShellDesign, scaling lengths by factorL and forces by factorF.
 * SAPDeckProfile and SAPShearStudProp supply the rib and stud values that deck calls read, and
 * SapShellMaterialLayer holds one layer of a layered shell. SAPAutoSelectWall keeps a list of
 * candidate section IDs and writes each candidate as a table row.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Base area property. Its ApplyToModel leaves the model untouched and returns true, and Parse
    /// returns null.
    /// </summary>
    public class SAPAreaProp : Props.Struct2DProp
    {
        public double mMatAngle;
        public SAPAreaProp() { }
        internal virtual bool ApplyToModel(ETABSv1.cSapModel m, double factorL, double factorF) { return true; }
        internal static SAPAreaProp Parse(StructureAnalysisModel model, string str) { return null; }
    }
    public class SAPShell : SAPAreaProp
    {
        public enum AreaType { Slab, Wall, Deck, Other };
        /// <summary>
        /// Sent to SetDeck as the value plus one, so Filled is 1, Unfilled 2 and Solid_Slab 3. The
        /// same value also picks the follow-up deck call.
        /// </summary>
        public enum DECKPROPTYPE { Filled, Unfilled, Solid_Slab };
        public AreaType mAreaType = AreaType.Other;
        public DECKPROPTYPE mDeckType = SAPShell.DECKPROPTYPE.Filled;
        public class ShellDesign
        {
            /// <summary>
            /// Sent as its integer value: Default 0, OneLayer 1, TwoLayers 2.
            /// </summary>
            public enum LayoutOptions { Default, OneLayer, TwoLayers }
            internal string ReinforcementMaterialName = "";
            internal LayoutOptions Options = LayoutOptions.Default;
            /// <summary>
            /// Lengths that are multiplied by the factor in ApplyDesign. They stay 0 unless the
            /// five-cover constructor sets them.
            /// </summary>
            internal double CoverTop1, CoverTop2, CoverBottom1, CoverBottom2;

            public ShellDesign() { }
            public ShellDesign(string reinforcementMaterialName, LayoutOptions options)
            {
                ReinforcementMaterialName = reinforcementMaterialName; Options = options;
            }
            /// <param name="reinforcementMaterialName"> The name of the defined concrete reinforcement material property for the design. The concrete material for the area need not be the same as the concrete reinforcement material.</param> 
            /// <param name="coverTop1"></param>is the distance from the top edge of the concrete to the center of the first top reinforcement layer.This item applies only to the slab and the wall design.
            /// <param name="coverTop2"></param>is the distance from the top edge of the concrete to the center of the second top reinforcement layer.This item applies only to the slab and the wall design.
            /// <param name="coverBottom1"></param>is the distance from the bottom edge of the concrete to the center of the first bottom reinforcement layer.This item applies only to the slab and the wall design.
            /// <param name="coverBottom2"></param>is the distance from the bottom edge of the concrete to the center of the second bottom reinforcement layer.This item applies only to the slab and the wall design.
            public ShellDesign(string reinforcementMaterialName, double coverTop1, double coverTop2, double coverBottom1, double coverBottom2)
                : this(reinforcementMaterialName, LayoutOptions.TwoLayers)
            {
                CoverTop1 = coverTop1;CoverTop2 = coverTop2; CoverBottom1 = coverBottom1;CoverBottom2 = coverBottom2;
            }
            /// <summary>
            /// Succeeds only when SetShellDesign returns 0.
            /// </summary>
            internal bool ApplyDesign(ETABSv1.cSapModel m, double factor, string name)
            {
                return m.PropArea.SetShellDesign(name, ReinforcementMaterialName, (int)Options, CoverTop1 * factor, CoverTop2 * factor, CoverBottom1 * factor, CoverBottom2 * factor) == 0;
            }
        }
        /// <summary>
        /// When null, ApplyToModel sends no design settings.
        /// </summary>
        public ShellDesign mShellDesign = null;
        public class PROP_SHELL_MOD : Props.Struct2DProp.Struct2DPropModifiers
        {
            /// <summary>
            /// Every factor starts at 1.
            /// </summary>
            internal double Membrane11Factor = 1, Membrane22Factor = 1, Membrane12Factor = 1, Bending11Factor = 1, Bending22Factor = 1, Bending12Factor = 1, Shear13Factor = 1, Shear23Factor = 1, MassFactor = 1, WeightFactor = 1;
            public PROP_SHELL_MOD() { }
            public PROP_SHELL_MOD(PROP_SHELL_MOD m)
            {
                Membrane11Factor = m.Membrane11Factor; Membrane22Factor = m.Membrane22Factor; Membrane12Factor = m.Membrane12Factor; Bending11Factor = m.Bending11Factor; Bending22Factor = m.Bending22Factor; Bending12Factor = m.Bending12Factor; Shear13Factor = m.Shear13Factor; Shear23Factor = m.Shear23Factor; MassFactor = m.MassFactor; WeightFactor = m.WeightFactor;
            }
            public PROP_SHELL_MOD(double f11, double f22, double f12, double m11, double m22, double m12, double v13, double v23, double mass, double weight)
            {
                Membrane11Factor = f11; Membrane22Factor = f22; Membrane12Factor = f12; Bending11Factor = m11; Bending22Factor = m22; Bending12Factor = m12; Shear13Factor = v13; Shear23Factor = v23; MassFactor = mass; WeightFactor = weight;
            }
            /// <summary>
            /// The order is fixed: membrane 11, 22, 12, then bending 11, 22, 12, then shear 13, 23,
            /// then mass and weight. Reordering it would send factors to the wrong slots of
            /// SetModifiers.
            /// </summary>
            internal double[] ToModifierArray() { return new double[] { Membrane11Factor, Membrane22Factor, Membrane12Factor, Bending11Factor, Bending22Factor, Bending12Factor, Shear13Factor, Shear23Factor, MassFactor, WeightFactor }; }
        }
        /// <summary>
        /// When null, ApplyToModel skips SetModifiers.
        /// </summary>
        public PROP_SHELL_MOD mMod = null;
        public bool mMembraneOneWayLoading = false;
        public ShellType mShellType;
        public double mBendingThickness;
        public bool mDrillDOF = false;

        public SAPDeckProfile mDeckProfile = null;
        public SAPShearStudProp mShearStudProp = null;

        /// <summary>
        /// Sent only when mShellType is Layered and the list has at least one entry.
        /// </summary>
        private List<SapShellMaterialLayer> layers = new List<SapShellMaterialLayer>();

        public SAPShell()  { }
        public SAPShell(int id, string name) {ID = id; Name = name; }
        public SAPShell(int id, string name, ShellType type, bool drillDOF, string material, double matAngle, double thickness, double bendThick, Color col = default(Color), PROP_SHELL_MOD mod = null)
            : this(id, name) { mShellType = type; mDrillDOF = drillDOF; mStrMaterial = material; mMatAngle = matAngle; mThickness = thickness; mBendingThickness = bendThick; mColor = col;mMod = mod;}
        /// <summary>
        /// This overload records the material by mMaterialID rather than mStrMaterial and does not
        /// set ID.
        /// </summary>
        public SAPShell(string name, ShellType type, bool drillDOF, StructMaterial material, double matAngle, double thickness, double bendThick, Color col, PROP_SHELL_MOD mod = null)
             { Name = name; mShellType = type; mDrillDOF = drillDOF; mMaterialID = material.ID; mMatAngle = matAngle; mThickness = thickness; mBendingThickness = bendThick; mColor = col; mMod = mod; }
        /// <summary>
        /// Sets ID to 0 and mShellType to Layered. The caller's layers are added to this shell's
        /// own list, so later changes to the caller's list do not reach it.
        /// </summary>
        public SAPShell(string name, List<SapShellMaterialLayer> layers, Color col, PROP_SHELL_MOD mod) : this(0, name)
        {
            mShellType = ShellType.Layered; this.layers.AddRange(layers);
            mColor = col; mMod = mod;
        }
        internal override bool ApplyToModel(ETABSv1.cSapModel m, double factorL, double factorF)
        {
            // An empty colour is sent as -1; any other colour is packed by ggBasic.ToRGB.
            int col = mColor.IsEmpty ? -1 : ggBasic.ToRGB(mColor);
            {
                string material = getMaterial();
                // The enum value is shifted by one, and two results are folded onto others. A
                // value of 3 becomes 4 and is then sent as 1; a value of 4 becomes 5 and is then
                // sent as 2.
                ETABSv1.eShellType type = (ETABSv1.eShellType)((int)mShellType + 1);
                if (type == (ETABSv1.eShellType)5)
                    type = (ETABSv1.eShellType)2;
                if (type == (ETABSv1.eShellType)4)
                    type = (ETABSv1.eShellType)1;
                // AreaType.Other matches none of these branches. It sends no base definition, only
                // the layer, modifier and design steps below.
                if (mAreaType == AreaType.Slab)
                    m.PropArea.SetSlab(Name, ETABSv1.eSlabType.Slab, type, material, mThickness * factorL, col, "", Guid == Guid.Empty ? "" : Guid.ToString());
                else if (mAreaType == AreaType.Wall)
                    m.PropArea.SetWall(Name, ETABSv1.eWallPropType.Specified, type, material, mThickness * factorL, col, "", Guid == Guid.Empty ? "" : Guid.ToString());
                else if (mAreaType == AreaType.Deck)
                {
                    SAPDeckProfile prof = mDeckProfile;
                    SAPShearStudProp prop = mShearStudProp;
                    // Unless the deck is a solid slab, a present profile's DeckMaterial replaces
                    // the shell material.
                    if (mDeckType != DECKPROPTYPE.Solid_Slab && prof != null)
                        material = prof.DeckMaterial;
                    // The deck shell type is always sent as 3, whatever mShellType holds.
                    m.PropArea.SetDeck(Name, (ETABSv1.eDeckType)(((int)mDeckType) + 1), (ETABSv1.eShellType)3, material, mThickness * factorL, col, Guid == Guid.Empty ? "" : Guid.ToString(), "");
                    // Filled reads both mDeckProfile and mShearStudProp, so both must be set.
                    // UnitWeight is scaled as force per length and StudTensileStrength as force
                    // per area. With factorF = 1 and factorL = 1000, a tensile strength of 448.16
                    // is sent as 448.16 / 1,000,000.
                    if (mDeckType == DECKPROPTYPE.Filled)
                        m.PropArea.SetDeckFilled(Name, mThickness * factorL, prof.RibDepth * factorL, prof.RibWidthTop * factorL, prof.RibWidthBot * factorL, prof.RibSpacing * factorL, prof.ShearThickness * factorL, prof.UnitWeight * factorF / factorL, prop.StudDiameter * factorL, prop.StudHeight * factorL, prop.StudTensileStrength * factorF / factorL / factorL);
                    else if (mDeckType == DECKPROPTYPE.Unfilled)
                        m.PropArea.SetDeckUnfilled(Name, prof.RibDepth * factorL, prof.RibWidthTop * factorL, prof.RibWidthBot * factorL, prof.RibSpacing * factorL, prof.ShearThickness * factorL, prof.UnitWeight * factorF / factorL);
                    else if (mDeckType == DECKPROPTYPE.Solid_Slab)
                        m.PropArea.SetDeckSolidSlab(Name, mThickness * factorL, prop.StudDiameter * factorL, prop.StudHeight * factorL, prop.StudTensileStrength * factorF / factorL / factorL);
                }
                if (mShellType == ShellType.Layered && layers.Count > 0)
                {
                    int num = layers.Count;
                    string[] names = new string[num], materials = new string[num];
                    double[] distances = new double[num], thicknesses = new double[num], angles = new double[num];
                    // Parallel arrays with one entry per layer, in list order, as SetShellLayer_2
                    // takes them.
                    int[] types = new int[num], numIntegrationPoints = new int[num], directionals = new int[num], s11 = new int[num], s22 = new int[num], s12 = new int[num];
                    for (int i = 0; i < num; i++)
                    {
                        SapShellMaterialLayer layer = layers[i];
                        names[i] = layer.Name;
                        distances[i] = layer.Distance * factorL;
                        thicknesses[i] = layer.Thickness * factorL;
                        // Layer types are shifted by one: Shell 1, Membrane 2, Plate 3.
                        types[i] = (int)layer.Type + 1;
                        numIntegrationPoints[i] = layer.NumIntegrationPoints;
                        materials[i] = layer.MaterialName;
                        // The angle is sent unscaled, unlike the distance and thickness.
                        angles[i] = layer.MaterialAngle;
                        // The flag is inverted: Directional true is sent as 0 and false as 1.
                        directionals[i] = layer.Directional ? 0 : 1;
                        // Behaviour values are sent as Inactive 0, Linear 1, NonLinear 2.
                        s11[i] = (int)layer.S11;
                        s22[i] = (int)layer.S22;
                        s12[i] = (int)layer.S12;
                    }
                    m.PropArea.SetShellLayer_2(Name, ref num, ref names, ref distances, ref thicknesses, ref types, ref numIntegrationPoints, ref materials, ref angles, ref directionals, ref s11, ref s22, ref s12);
                }
                if (mMod != null)
                {
                    double[] modifiers = mMod.ToModifierArray();
                    m.PropArea.SetModifiers(Name, ref modifiers);
                }
                // The result of ApplyDesign does not change what this method returns.
                if (mShellDesign != null)
                    mShellDesign.ApplyDesign(m, factorL, Name);
                // Always true, whatever the model calls returned.
                return true;
            }
        }
    }
    /// <summary>
    /// One layer of a layered shell. Distance and Thickness are lengths that SAPShell multiplies by
    /// factorL, and MaterialName is sent as given.
    /// </summary>
    public class SapShellMaterialLayer
    {
        public enum ShellType
        {
            Shell, Membrane, Plate
        }
        public enum MaterialBehaviour
        {
            Inactive, Linear, NonLinear
        }
        public string Name { get { return name; } set { name = value; } } string name = "";
        public double Distance { get { return distance; } set { distance = value; } } double distance;
        public double Thickness { get { return thickness; } set { thickness = value; } } double thickness;
        public ShellType Type { get { return type; } set { type = value; } } ShellType type;
        /// <summary>
        /// Defaults to 2 integration points. A new layer is also directional and linear in S11, S22
        /// and S12.
        /// </summary>
        public int NumIntegrationPoints { get { return numIntegrationPoints; } set { numIntegrationPoints = value; } }int numIntegrationPoints = 2;
        public string MaterialName { get { return materialName; } set { materialName = value; } } string materialName = "";
        public double MaterialAngle { get { return materialAngle; } set { materialAngle = value; } } double materialAngle =0;
        public bool Directional { get { return directional; } set { directional = value; } } bool directional = true;
        public MaterialBehaviour S11 { get { return s11; } set { s11 = value; } }MaterialBehaviour s11 = MaterialBehaviour.Linear;
        public MaterialBehaviour S22 { get { return s22; } set { s22 = value; } }MaterialBehaviour s22 = MaterialBehaviour.Linear;
        public MaterialBehaviour S12 { get { return s12; } set { s12 = value; } }MaterialBehaviour s12 = MaterialBehaviour.Linear;
        public SapShellMaterialLayer() { }
        public SapShellMaterialLayer(string name, double distance, double thickness, string materialName)
        {
            Name = name; Distance = distance; Thickness = thickness;MaterialName = materialName;
        }
    }
    /// <summary>
    /// Rib geometry and unit weight for a deck. SAPShell multiplies the rib lengths and
    /// ShearThickness by factorL, and UnitWeight by factorF / factorL.
    /// </summary>
    public class SAPDeckProfile
    {
        public double RibDepth = 76.2;
        public double RibWidthTop = 177.8;
        public double RibWidthBot = 127;
        public double RibSpacing = 304.8;
        public double ShearThickness = 0.0009;
        public double UnitWeight = 0.11;
        public string DeckMaterial = "";

        public SAPDeckProfile() { }
        public SAPDeckProfile(double ribDepth, double ribWidthTop, double ribWidthBot, double ribSpacing, double shearThickness, double unitWeight, string material)
        {
            RibDepth= ribDepth; RibWidthTop = ribWidthTop;RibWidthBot = ribWidthBot;RibSpacing = ribSpacing;ShearThickness = shearThickness;UnitWeight = unitWeight;   DeckMaterial = material;
        }
    }
    /// <summary>
    /// Stud values for filled and solid-slab decks. Diameter and height are scaled as lengths, and
    /// tensile strength as force per area.
    /// </summary>
    public class SAPShearStudProp
    {
        public double StudDiameter = 0.019;
        public double StudHeight = 0.152;
        public double StudTensileStrength = 448.16;
        public SAPShearStudProp() {}
        public SAPShearStudProp(SAPShearStudProp prop)
        {
            StudDiameter = prop.StudDiameter;StudHeight = prop.StudHeight;StudTensileStrength = prop.StudTensileStrength;
        }
        public SAPShearStudProp(double diameter, double height, double tensileStrength)
        {
            StudDiameter = diameter;StudHeight = height;StudTensileStrength = tensileStrength;
        }
    }
    /// <summary>
    /// Wall property that holds a set of candidate wall sections and an initial choice, and writes
    /// them out as table rows.
    /// </summary>
    public class SAPAutoSelectWall : SAPShell
    {
        /// <summary>
        /// IDs looked up in ProjectContext.ModelRegistry.Props2D when rows are written.
        /// </summary>
        internal List<int> wallIds = new List<int>();
        /// <summary>
        /// -1 means no initial choice, and WriteWallGroups then writes its default text.
        /// </summary>
        internal int selectedIndex = -1;
        internal string notes = "";
        internal string selectedCandidate = "";
        //https://wiki.csiamerica.com/display/etabs/Shell+-+Auto+Select
        public SAPAutoSelectWall() { }
        public SAPAutoSelectWall(string name, List<SAPAreaProp> candidates, int initialIndex, string notes)
        {
            Name = name;selectedIndex = initialIndex;wallIds.AddRange(from x in candidates select x.ID);
            // The candidate text is filled only for an index from 1 to Count - 1. For 0, a
            // negative index or one past the end, it stays empty, while selectedIndex keeps the
            // given value.
            if (initialIndex < candidates.Count && initialIndex > 0)
                selectedCandidate = candidates[initialIndex].ToString();
            this.notes = notes;
        }
        public override string ToString() { return StringTable.Lookup(20131) + wallIds.Count.ToString() + StringTable.Lookup(16813) + selectedCandidate; }
        /// <summary>
        /// Writes one row per candidate. Each row carries this wall's Name and the candidate's
        /// section name, and only the first row carries the initial selection. With three
        /// candidates and selectedIndex 1, three rows are written and the first one names the
        /// second candidate. Always returns true.
        /// </summary>
        internal bool WriteWallGroups(double factorF, double factorL, BasicSpringTable writer)
        {
            List<string> sectionNames = new List<string>();
            for (int i = 0; i < wallIds.Count; i++)
            {
                SAPShell sec = ProjectContext.ModelRegistry.Props2D[wallIds[i]];
                // A candidate whose ID resolves to null is written with an empty name.
                sectionNames.Add(sec == null ? "" : sec.Name);
            }
            // Default text that is replaced only when selectedIndex falls inside the candidate
            // list.
            string initialSelection = StringTable.Lookup(45205);
            if (selectedIndex >= 0 && selectedIndex < sectionNames.Count)
                initialSelection = sectionNames[selectedIndex];
            for (int i = 0; i < sectionNames.Count; i++)
            {
                TableRow row = writer.AddRow();
                row[StringTable.Lookup(45220)] = Name;if (i == 0)
                    row[StringTable.Lookup(45872)] = initialSelection;
                row[StringTable.Lookup(45940)] = sectionNames[i];
            }
            return true;
        }
    }
}
