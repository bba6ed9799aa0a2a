/*
 * Reads the frame and area section definitions of the open analysis-program model into the model
 * registry, converting dimensions to model units with the scale factors. LoadFrameSections asks
 * for the section names of each frame kind in turn and reads each one with that kind's getter. It
 * then builds scaled section properties and adds a section linked to its material when a material
 * of that name is already in the registry. LoadAreaSections tries the wall, slab and deck getters
 * in turn for each area section. In both, a getter that returns nonzero skips the section
 * silently, and an exception becomes a warning, so one bad section does not stop the rest.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using ETABSv1;
using ZenviNia.Structure.Props;
using ZenviNia.Structure.SAP;

namespace ZenviNia.Structure
{
    public partial class StructureAnalysisModel : StructureModel
    {
        /// <summary>
        /// Reads the frame sections of the program's model by kind into sections with their
        /// dimensions, converted by sf (general sections: area by its square, inertias by its
        /// fourth power), and their material when the store has one of that name. A section that
        /// cannot be read adds a warning.
        /// </summary>
        private bool LoadFrameSections(ScaleFactors sf, StructObj.STATUS status, List<string> warnings)
        {
            cPropFrame pf = EtabsApi.SapModel.PropFrame;
            // Areas and shear areas scale by l2 and inertias by l2 * l2; for example, with l =
            // 1000 an inertia of 1e-4 becomes 1e8.
            double l = sf.LengthFactor, l2 = l * l;
            // General is last and is served by the switch's default branch; any kind in this array
            // without its own case would be read as general.
            eFramePropType[] kinds = { eFramePropType.I, eFramePropType.Channel, eFramePropType.T, eFramePropType.Angle, eFramePropType.DblAngle, eFramePropType.Box,
                eFramePropType.Pipe, eFramePropType.Rectangular, eFramePropType.Circle, eFramePropType.DbChannel, eFramePropType.General };
            foreach (eFramePropType kind in kinds)
            {
                int num = 0;
                // The array is only a placeholder: the call replaces it through ref, and num gives
                // the count to loop over.
                string[] names = new string[1];
                // A failed name list skips only this kind; the remaining kinds are still read.
                if (pf.GetNameList(ref num, ref names, kind) != 0)
                    continue;
                for (int j = 0; j < num; j++)
                {
                    string name = names[j], file = "", mat = "", notes = "", guid = "";
                    // Every out value starts at zero because ref arguments must be definitely
                    // assigned; each getter fills only the ones it has.
                    double t3 = 0, t2 = 0, tf = 0, tw = 0, t2b = 0, tfb = 0, dis = 0, a = 0, as2 = 0, as3 = 0, it = 0, i22 = 0, i33 = 0, s22 = 0, s33 = 0, z22 = 0, z33 = 0, r22 = 0, r33 = 0;
                    // If a getter leaves the color at -1, Color.FromArgb(-1) gives opaque white.
                    int color = -1, ret = 1;
                    StructBaseProperties p = null;
                    try
                    {
                        switch (kind)
                        {
                            case eFramePropType.I:
                                ret = pf.GetISection(name, ref file, ref mat, ref t3, ref t2, ref tf, ref tw, ref t2b, ref tfb, ref color, ref notes, ref guid);
                                // Flanges of different width or thickness make a tapered I.
                                p = t2b == t2 && tfb == tf ? new StructIProperties(name, t3 * l, t2 * l, tw * l, tf * l, 0) : (StructBaseProperties)new StructTapIProperties(name, t3 * l, t2 * l, t2b * l, tw * l, tw * l, tf * l, tfb * l);
                                break;
                            case eFramePropType.Channel:
                                ret = pf.GetChannel(name, ref file, ref mat, ref t3, ref t2, ref tf, ref tw, ref color, ref notes, ref guid);
                                p = new StructChannelProperties(name, t3 * l, t2 * l, tw * l, tf * l);
                                break;
                            case eFramePropType.T:
                                ret = pf.GetTee(name, ref file, ref mat, ref t3, ref t2, ref tf, ref tw, ref color, ref notes, ref guid);
                                p = new StructTapTeeProperties(name, t3 * l, t2 * l, tw * l, tw * l, tf * l);
                                break;
                            case eFramePropType.Angle:
                                ret = pf.GetAngle(name, ref file, ref mat, ref t3, ref t2, ref tf, ref tw, ref color, ref notes, ref guid);
                                p = new StructAngleProperties(name, t3 * l, t2 * l, tw * l, tf * l);
                                break;
                            case eFramePropType.DblAngle:
                                // The program gives the overall width; each angle is half of it
                                // less the gap.
                                ret = pf.GetDblAngle(name, ref file, ref mat, ref t3, ref t2, ref tf, ref tw, ref dis, ref color, ref notes, ref guid);
                                // For example, t2 = 200 with a gap of 10 gives (200 - 10) / 2 = 95
                                // for each angle, before scaling by l.
                                p = new StructAngleDoubleProperties(name, t3 * l, (t2 - dis) / 2 * l, tw * l, tf * l, dis * l);
                                break;
                            case eFramePropType.Box:
                                ret = pf.GetTube(name, ref file, ref mat, ref t3, ref t2, ref tf, ref tw, ref color, ref notes, ref guid);
                                p = new StructRHSProperties(name, t3 * l, t2 * l, tw * l, tf * l);
                                break;
                            case eFramePropType.Pipe:
                                // GetPipe fills the outer diameter into t3 and the wall thickness
                                // into tw, and nothing into t2 or tf.
                                ret = pf.GetPipe(name, ref file, ref mat, ref t3, ref tw, ref color, ref notes, ref guid);
                                p = new StructCHSProperties(name, t3 * l, tw * l);
                                break;
                            case eFramePropType.Rectangular:
                                ret = pf.GetRectangle(name, ref file, ref mat, ref t3, ref t2, ref color, ref notes, ref guid);
                                p = new StructRectProperties(name, t3 * l, t2 * l);
                                break;
                            case eFramePropType.Circle:
                                ret = pf.GetCircle(name, ref file, ref mat, ref t3, ref color, ref notes, ref guid);
                                p = new StructCircProperties(name, t3 * l);
                                break;
                            case eFramePropType.DbChannel:
                                ret = pf.GetDblChannel(name, ref file, ref mat, ref t3, ref t2, ref tf, ref tw, ref dis, ref color, ref notes, ref guid);
                                // The overall width is split as for double angles: t2 = 300 with a
                                // gap of 20 gives 140 for each channel.
                                p = new StructChannelDoubleProperties(name, t3 * l, (t2 - dis) / 2 * l, tw * l, tf * l, 0, 0, dis * l);
                                break;
                            default:
                                ret = pf.GetGeneral(name, ref file, ref mat, ref t3, ref t2, ref a, ref as2, ref as3, ref it, ref i22, ref i33, ref s22, ref s33, ref z22, ref z33, ref r22, ref r33, ref color, ref notes, ref guid);
                                // Only the area, the two bending inertias, the torsion constant
                                // and the shear areas are carried over, each scaled by its power
                                // of l.
                                p = new StructBaseProperties(name, a * l2, i33 * l2 * l2, i22 * l2 * l2, it * l2 * l2, as2 * l2, as3 * l2);
                                break;
                        }
                        // This continue leaves the try before anything is added, so a section
                        // whose getter failed is skipped without a warning.
                        if (ret != 0)
                            continue;
                        SAPSect sect = new SAPSect(ModelRegistry.Sections.maxIndex(1), name, mat, "", Color.FromArgb(color));
                        sect.mSectProps = p;
                        sect.mParseDef = false;
                        // The definition text comes from the properties just built, with mParseDef
                        // cleared, in the same way as the filled pipe and tube sections.
                        sect.mDef = p.ToString();
                        sect.Status = status;
                        // A section keeps no material ID when its material name is empty or not
                        // yet in the registry, so materials must be loaded before sections for the
                        // link to be made.
                        StructMaterial m = string.IsNullOrEmpty(mat) ? null : ModelRegistry.Materials.getByName(mat);
                        if (m != null)
                            sect.mMaterialID = m.ID;
                        ModelRegistry.Sections.Add(sect);
                    }
                    catch (Exception e) { warnings.Add("Retrieval frame section " + name + " failed " + e.Message); }
                }
            }
            // The result is always true; failures show only as missing sections or as entries in
            // warnings.
            return true;
        }

        /// <summary>
        /// Reads the area sections of the program's model as walls, slabs or decks, thickness
        /// converted by sf. A section that cannot be read adds a warning.
        /// </summary>
        private bool LoadAreaSections(ScaleFactors sf, StructObj.STATUS status, List<string> warnings)
        {
            cPropArea pa = EtabsApi.SapModel.PropArea;
            int num = 0;
            string[] names = new string[1];
            // When the names cannot be listed, no area section is read and no warning is added,
            // yet the step still reports success.
            if (pa.GetNameList(ref num, ref names) != 0)
                return true;
            for (int j = 0; j < num; j++)
            {
                string name = names[j], mat = "", notes = "", guid = "";
                eWallPropType wall = eWallPropType.Specified;
                eSlabType slab = eSlabType.Slab;
                eDeckType deck = eDeckType.Filled;
                eShellType shell = eShellType.ShellThin;
                double t = 0;
                int color = -1;
                SAPShell.AreaType kind;
                try
                {
                    // The first getter that returns 0 decides the kind and supplies the shell
                    // type, material and thickness; a section that no getter accepts is skipped
                    // without a warning.
                    if (pa.GetWall(name, ref wall, ref shell, ref mat, ref t, ref color, ref notes, ref guid) == 0)
                        kind = SAPShell.AreaType.Wall;
                    else if (pa.GetSlab(name, ref slab, ref shell, ref mat, ref t, ref color, ref notes, ref guid) == 0)
                        kind = SAPShell.AreaType.Slab;
                    else if (pa.GetDeck(name, ref deck, ref shell, ref mat, ref t, ref color, ref notes, ref guid) == 0)
                        kind = SAPShell.AreaType.Deck;
                    else
                        continue;
                    // The program's shell types start at 1, the model's at 0; a deck keeps its
                    // kind of deck the same way.
                    SAPShell s = new SAPShell(ModelRegistry.Props2D.maxIndex(1), name, (SAP.ShellType)((int)shell - 1), false, mat, 0, t * sf.LengthFactor, t * sf.LengthFactor, Color.FromArgb(color));
                    s.mAreaType = kind;
                    if (kind == SAPShell.AreaType.Deck)
                        s.mDeckType = (SAPShell.DECKPROPTYPE)((int)deck - 1);
                    s.Status = status;
                    ModelRegistry.Props2D.Add(s);
                }
                catch (Exception e) { warnings.Add("Retrieval area section " + name + " failed " + e.Message); }
            }
            return true;
        }

        /// <summary>
        /// The program keeps no joint constraints besides diaphragms, which LoadDiaphragms reads,
        /// so this step reads nothing.
        /// </summary>
        private bool NoOpImport(ScaleFactors sf, StructObj.STATUS status)
        {
            return true;
        }
    }
}
