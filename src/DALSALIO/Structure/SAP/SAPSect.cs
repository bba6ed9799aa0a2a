/*
 * Represents one frame section of an analysis model and moves it between several forms:
 * FRAMESECTION text records read by Parse, the cSapModel API written by updateCOM, a text line
 * from ToString, and IFC cardinal-point values. Parse finds or adds the section in the model's
 * registry by name, builds shape properties from the dimension fields and then calls initSection,
 * which mirrors single angles. ApplyToModel fills missing properties through initSection before
 * updateCOM. updateCOM tries an import file first, then the properties' own writer, and then sets
 * the stiffness modifiers. Four static converters map insertion points and IFC references to and
 * from the Cardinal enum, falling back to MID, or to 0 for insertion points, on unmatched values.
 */
using ETABSv1;
using ZenviNia;
using ZenviNia.Structure;
using ZenviNia.Structure.Props;
using ZenviNia.IFC;
using Rhino.Geometry;
using System;
using System.Globalization;
using System.Linq;
using ZenviNia.Structure.Props;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// A frame section tied to the analysis program. It adds notes, an import file and model-state
    /// flags to StructPropSec, along with the cardinal-point conversions and the read and write
    /// paths.
    /// </summary>
    public class SAPSect:StructPropSec

        {
        /// <summary>
        /// Maps an InsertPoint by its numeric value: 1 CENTROID, 2 TOPLEFT, 3 TOPMID, 4 TOPRIGHT, 5
        /// MIDLEFT, 6 MID, 7 MIDRIGHT, 8 BOTLEFT, 9 BOTMID, 10 BOTRIGHT. Any other value, 0
        /// included, gives MID, so nothing here yields SHEARCENT or Undefined.
        /// </summary>
        internal static SAPSect.Cardinal CardinalFromInsertPoint(InsertPoint point)
        {
            switch ((int) point)
            {
                case 1:
                {
                    return SAPSect.Cardinal.CENTROID;
                }
                
                case 3:
                {
                    return SAPSect.Cardinal.TOPMID;
                }
                
                case 6:
                {
                    return SAPSect.Cardinal.MID;
                }
            }
            // Values the switch does not take fall through to this chain. Each check compares one
            // distinct value, so the order of the checks does not change the result.
            if (point == (InsertPoint) 2)
            {
                return SAPSect.Cardinal.TOPLEFT;
            }
            if (point == (InsertPoint) 4)
            {
                return SAPSect.Cardinal.TOPRIGHT;
            }
            if (point == (InsertPoint) 8)
            {
                return SAPSect.Cardinal.BOTLEFT;
            }
            if (point == (InsertPoint) 9)
            {
                return SAPSect.Cardinal.BOTMID;
            }
            if (point == (InsertPoint) 10)
            {
                return SAPSect.Cardinal.BOTRIGHT;
            }
            if (point == (InsertPoint) 5)
            {
                return SAPSect.Cardinal.MIDLEFT;
            }
            if (point == (InsertPoint) 7)
            {
                return SAPSect.Cardinal.MIDRIGHT;
            }
            return SAPSect.Cardinal.MID;
        }

        /// <summary>
        /// Inverse of CardinalFromInsertPoint, except that SHEARCENT shares 1 with CENTROID and
        /// Undefined gives 0. Round trips: SHEARCENT gives 1, which reads back as CENTROID;
        /// Undefined gives 0, which reads back as MID.
        /// </summary>
        internal static InsertPoint InsertPointFromCardinal(SAPSect.Cardinal cardinal)
        {
            switch (cardinal)
            {
                case SAPSect.Cardinal.CENTROID:
                case SAPSect.Cardinal.SHEARCENT:
                {
                    return (InsertPoint) 1;
                }
                
                case SAPSect.Cardinal.MID:
                {
                    return (InsertPoint) 6;
                }
                
                case SAPSect.Cardinal.TOPMID:
                {
                    return (InsertPoint) 3;
                }
            }
            if (cardinal == SAPSect.Cardinal.TOPLEFT)
            {
                return (InsertPoint) 2;
            }
            if (cardinal == SAPSect.Cardinal.TOPRIGHT)
            {
                return (InsertPoint) 4;
            }
            if (cardinal == SAPSect.Cardinal.BOTLEFT)
            {
                return (InsertPoint) 8;
            }
            if (cardinal == SAPSect.Cardinal.BOTMID)
            {
                return (InsertPoint) 9;
            }
            if (cardinal == SAPSect.Cardinal.BOTRIGHT)
            {
                return (InsertPoint) 10;
            }
            if (cardinal == SAPSect.Cardinal.MIDLEFT)
            {
                return (InsertPoint) 5;
            }
            if (cardinal == SAPSect.Cardinal.MIDRIGHT)
            {
                return (InsertPoint) 7;
            }
            return (InsertPoint) 0;
        }

        /// <summary>
        /// Maps each of the eleven handled IFC references to the Cardinal of the same name, and
        /// anything else to MID. Unlike the insertion-point path, SHEARCENT keeps its identity
        /// here.
        /// </summary>
        internal static SAPSect.Cardinal CardinalFromIfc(IfcCardinalPointReference reference)
        {
            switch (reference)
            {
                case IfcCardinalPointReference.CENTROID:
                {
                    return SAPSect.Cardinal.CENTROID;
                }
                
                case IfcCardinalPointReference.MID:
                {
                    return SAPSect.Cardinal.MID;
                }
                
                case IfcCardinalPointReference.TOPMID:
                {
                    return SAPSect.Cardinal.TOPMID;
                }
            }
            if (reference == IfcCardinalPointReference.TOPLEFT)
            {
                return SAPSect.Cardinal.TOPLEFT;
            }
            if (reference == IfcCardinalPointReference.TOPRIGHT)
            {
                return SAPSect.Cardinal.TOPRIGHT;
            }
            if (reference == IfcCardinalPointReference.BOTLEFT)
            {
                return SAPSect.Cardinal.BOTLEFT;
            }
            if (reference == IfcCardinalPointReference.BOTMID)
            {
                return SAPSect.Cardinal.BOTMID;
            }
            if (reference == IfcCardinalPointReference.BOTRIGHT)
            {
                return SAPSect.Cardinal.BOTRIGHT;
            }
            if (reference == IfcCardinalPointReference.MIDLEFT)
            {
                return SAPSect.Cardinal.MIDLEFT;
            }
            if (reference == IfcCardinalPointReference.MIDRIGHT)
            {
                return SAPSect.Cardinal.MIDRIGHT;
            }
            if (reference == IfcCardinalPointReference.SHEARCENT)
            {
                return SAPSect.Cardinal.SHEARCENT;
            }
            return SAPSect.Cardinal.MID;
        }

        /// <summary>
        /// Same-name mapping back to IFC. Undefined is the only named Cardinal not listed, so it
        /// becomes MID and does not survive a round trip through IFC.
        /// </summary>
        internal static IfcCardinalPointReference IfcFromCardinal(SAPSect.Cardinal cardinal)
        {
            switch (cardinal)
            {
                case SAPSect.Cardinal.CENTROID:
                {
                    return IfcCardinalPointReference.CENTROID;
                }
                
                case SAPSect.Cardinal.MID:
                {
                    return IfcCardinalPointReference.MID;
                }
                
                case SAPSect.Cardinal.TOPMID:
                {
                    return IfcCardinalPointReference.TOPMID;
                }
            }
            if (cardinal == SAPSect.Cardinal.TOPLEFT)
            {
                return IfcCardinalPointReference.TOPLEFT;
            }
            if (cardinal == SAPSect.Cardinal.TOPRIGHT)
            {
                return IfcCardinalPointReference.TOPRIGHT;
            }
            if (cardinal == SAPSect.Cardinal.BOTLEFT)
            {
                return IfcCardinalPointReference.BOTLEFT;
            }
            if (cardinal == SAPSect.Cardinal.BOTMID)
            {
                return IfcCardinalPointReference.BOTMID;
            }
            if (cardinal == SAPSect.Cardinal.BOTRIGHT)
            {
                return IfcCardinalPointReference.BOTRIGHT;
            }
            if (cardinal == SAPSect.Cardinal.MIDLEFT)
            {
                return IfcCardinalPointReference.MIDLEFT;
            }
            if (cardinal == SAPSect.Cardinal.MIDRIGHT)
            {
                return IfcCardinalPointReference.MIDRIGHT;
            }
            if (cardinal == SAPSect.Cardinal.SHEARCENT)
            {
                return IfcCardinalPointReference.SHEARCENT;
            }
            return IfcCardinalPointReference.MID;
        }

        /// <summary>
        /// Notes text sent to the analysis program with the section, both through ImportProp and
        /// through the properties' own updateCOM. It is empty unless the Parameters constructor
        /// copies it from prms.mNotes.
        /// </summary>
        internal string mSapNotes = "";

        /// <summary>
        /// Path of a section file. When it is not null or empty, updateCOM tries ImportProp from it
        /// first and uses the stored properties only if that call does not return 0.
        /// </summary>
        internal string mImportFile = "";

        /// <summary>
        /// Read from an analysis model: mExistsInFile, the program already holds it; IsMissingReference,
        /// an object referred to it but it was not found. mIncAutomaticRigidZoneOverCol: rigid
        /// zones are made where the frames meet columns.
        /// </summary>
        internal bool mExistsInFile, IsMissingReference, mIncAutomaticRigidZoneOverCol;

        /// <summary>
        /// The parameterless, id-only and id-and-name constructors set the material name to
        /// Default, the same text as DefaultSection. The other constructors leave the material to
        /// the base.
        /// </summary>
        public SAPSect()
        {
            this.mStrMaterial = "Default";
            this.mKeyWord = SAPSect.SectionKeyWord;
        }

        internal SAPSect(int id):base(id)
        {
            this.mStrMaterial = "Default";
            this.mKeyWord = SAPSect.SectionKeyWord;
        }

        internal SAPSect(int id, string name):base(id, name)
        {
            this.mStrMaterial = "Default";
            this.mKeyWord = SAPSect.SectionKeyWord;
        }

        /// <summary>
        /// Unlike the three constructors above, the material name comes from the caller and is not
        /// replaced by Default.
        /// </summary>
        internal SAPSect(int id, string name, string materialName) : base(id, name, materialName, "", TYPE.NA, 0)
        {
            this.mKeyWord = SAPSect.SectionKeyWord;
        }

        internal SAPSect(int id, string name, StructMaterial material, string description, System.Drawing.Color color):base(id, name, material, description, color)
        {
            this.mKeyWord = SAPSect.SectionKeyWord;
        }

        internal SAPSect(int id, string name, string materialName, string description, System.Drawing.Color color):base(id, name, materialName, description, color)
        {
            this.mKeyWord = SAPSect.SectionKeyWord;
        }

        /// <summary>
        /// Takes the insertion point, notes, Guid and rigid-zone flag from prms when it is not
        /// null. With null prms, this constructor sets none of them, so notes stay empty and the
        /// flag stays false.
        /// </summary>
        internal SAPSect(int id, string name, StructMaterial material, StructPropSec.Parameters prms):base(id, name, material, prms)
        {
            this.mKeyWord = SAPSect.SectionKeyWord;
            if (prms != null)
            {
                // mIP holds the InsertPoint form, so the cardinal is converted and never cast. For
                // example, TOPLEFT (7) is stored as InsertPoint 2.
                this.mIP = SAPSect.InsertPointFromCardinal(prms.mCardinal);
                this.mSapNotes = prms.mNotes;
                this.Guid = prms.mGuid;
                this.mIncAutomaticRigidZoneOverCol = prms.mIncAutomaticRigidZoneOverCol;
            }
            
        }

        /// <summary>
        /// Copies an existing section through the base. This constructor sets only the keyword
        /// itself.
        /// </summary>
        internal SAPSect(StructPropSec section):base(section)
        {
            this.mKeyWord = SAPSect.SectionKeyWord;
        }

        /// <summary>
        /// Scales the dimensions by factor through the properties object. It returns false and
        /// changes nothing when no properties are set, and true otherwise.
        /// </summary>
        internal bool Scale(double factor)
        {
            StructBaseProperties props = this.mSectProps;
            if (props == null)
            {
                return false;
            }
            this.mSectProps.scale(factor);
            return true;
        }

        private void ClearSectionDescription()
        {
            this.mDef = "";
        }

        /// <summary>
        /// Splits a whole record string with getFields and parses it unscaled (factor 1.0).
        /// </summary>
        internal static SAPSect Parse(StructureModel mb, string strDef)
        {
            return SAPSect.Parse(mb, getFields(strDef), 1.0);
        }

        /// <summary>
        /// Parses fields that are already split, unscaled.
        /// </summary>
        internal static SAPSect Parse(StructureModel model, string[] fields)
        {
            return SAPSect.Parse(model, fields, 1.0);
        }

        /// <summary>
        /// Parses one FRAMESECTION record into a section of this model and returns null when the
        /// record has fewer than two fields. The factor scales every dimension, for example T3 of
        /// 0.5 with factor 1000 gives a depth of 500. A name that already exists reuses and
        /// overwrites the existing section. Otherwise a new one is added with id one past the
        /// current last id, or 1 for an empty list. Values go through double.Parse with the number
        /// format ggBasic.ni, so a malformed number throws.
        /// </summary>
        internal static SAPSect Parse(StructureModel model, string[] fields, double factor)
        {
            // GetUpperBound(0) is Length - 1, so upper >= 1 means there is at least a name field
            // and one more.
            int upper = fields.GetUpperBound(0);
            if (upper >= 1)
            {
                // The prefix test ignores case, so FrameSection matches too. A record of any other
                // kind returns null without touching the registry.
                bool isFrameSection = fields[0].StartsWith("FRAMESECTION", true, CultureInfo.CurrentCulture);
                if (isFrameSection)
                {
                    // Drops the twelve characters of FRAMESECTION and every double quote from the
                    // rest, so FRAMESECTION"W14X22" gives W14X22. Any separator character right
                    // after the keyword stays in the name.
                    string name = fields[0].Substring(12).Replace("\"", "");
                    SAPSect sect = null;
                      int id;
                    sect = model.ModelRegistry.Sections.getByName(name);
                    if (sect == null)
                    {
                        // Math.Max clamps a Last of 0 or below, so Last = -1 gives id 1 and Last =
                        // 7 gives id 8.
                        id = Math.Max(model.ModelRegistry.Sections.Last, 0) + 1;
                        sect = new SAPSect(id);
                        model.ModelRegistry.Sections.Add(sect);
                        // The name is set after Add, on the same object that the registry now
                        // holds.
                        sect.Name = name;
                    }
                    // Outer scan: MATERIAL fields set the material, and other fields are skipped
                    // until a SHAPE field appears. A recognised shape reads every remaining field
                    // and returns, so a MATERIAL field placed after SHAPE is never read.
                    int count = fields.Length;
                    int index = 1;
                    while (index < count)
                    {
                        if (fields[index].StartsWith("MATERIAL", true, CultureInfo.CurrentCulture))
                        {
                            // Substring(9) drops MATERIAL and one separator, so MATERIAL=Steel
                            // gives Steel. A later MATERIAL field before the shape overwrites an
                            // earlier one.
                            sect.mStrMaterial = fields[index].Substring(9);
                            index += 1;
                        }
                        else
                        {
                            if (!fields[index].StartsWith("SHAPE", true, CultureInfo.CurrentCulture))
                            {
                                index += 1;
                            }
                            else
                            {
                                // Substring(6) drops SHAPE and one separator, so SHAPE=Pipe gives
                                // Pipe. Shape names below are compared without case.
                                string shape = fields[index].Substring(6);
                                if (string.Compare(shape, "I/Wide Flange", true) == 0)
                                {
                                    double depth = 0;
                                    double width = 0;
                                    double web = 0;
                                    double flange = 0;
                                    double flange2 = 0;
                                    double width2 = 0;
                                    index += 1;
                                    // Each dimension field drops its two-letter prefix and one
                                    // separator (three-letter prefixes drop four characters), then
                                    // is multiplied by factor. A repeated prefix overwrites the
                                    // earlier value, so the last one wins.
                                    while (index < count)
                                    {
                                        // Checks stop at the first matching prefix, so TF takes
                                        // only a field whose third character is not a letter and
                                        // leaves "TFB" and "TFT" to their own checks.
                                        if (fields[index].StartsWith("T3", true, CultureInfo.CurrentCulture))
                                        {
                                            depth = double.Parse(fields[index].Substring(3), ggBasic.ni) * factor;
                                        }
                                        else
                                        {
                                            if (fields[index].StartsWith("T2", true, CultureInfo.CurrentCulture))
                                            {
                                                width = double.Parse(fields[index].Substring(3), ggBasic.ni) * factor;
                                            }
                                            else
                                            {
                                                if (fields[index].StartsWith("TF", true, CultureInfo.CurrentCulture) && !char.IsLetter(fields[index], 2))
                                                {
                                                    flange = double.Parse(fields[index].Substring(3), ggBasic.ni) * factor;
                                                }
                                                else
                                                {
                                                    if (fields[index].StartsWith("TW", true, CultureInfo.CurrentCulture))
                                                    {
                                                        web = double.Parse(fields[index].Substring(3), ggBasic.ni) * factor;
                                                    }
                                                    else
                                                    {
                                                        if (fields[index].StartsWith("TFB", true, CultureInfo.CurrentCulture))
                                                        {
                                                            width2 = double.Parse(fields[index].Substring(4), ggBasic.ni) * factor;
                                                        }
                                                        else
                                                        {
                                                            if (fields[index].StartsWith("TFT", true, CultureInfo.CurrentCulture))
                                                            {
                                                                flange2 = double.Parse(fields[index].Substring(4), ggBasic.ni) * factor;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        index += 1;
                                    }
                                    // A missing TFT or TFB falls back to the TF or T2 value. For
                                    // example, T2=0.3 and TF=0.02 alone give width2 0.3 and
                                    // flange2 0.02. An explicit 0 counts as missing.
                                    if (flange2 == 0)
                                    {
                                        flange2 = flange;
                                    }
                                    if (width2 == 0)
                                    {
                                        width2 = width;
                                    }
                                    sect.mSectProps = new StructTapIProperties(name, depth, width, width2, web, web, flange, flange2);
                                    // mParseDef is cleared and initSection runs only once
                                    // mSectProps is set, because the override below inspects
                                    // mSectProps.
                                    sect.mParseDef = false;
                                    sect.initSection(false);
                                    return sect;
                                }
                                // Tee and rectangular shapes read the same four fields: T3, T2, TF
                                // and TW.
                                if (string.Compare(shape, "Tee", true) == 0 || string.Compare(shape, "Rectangular", true) == 0)
                                {
                                    double depth = 0;
                                    double width = 0;
                                    double web = 0;
                                    double flange = 0;
                                    index += 1;
                                    while (index < count)
                                    {
                                        if (fields[index].StartsWith("T3", true, CultureInfo.CurrentCulture))
                                        {
                                            depth = double.Parse(fields[index].Substring(3), ggBasic.ni) * factor;
                                        }
                                        else
                                        {
                                            if (fields[index].StartsWith("T2", true, CultureInfo.CurrentCulture))
                                            {
                                                width = double.Parse(fields[index].Substring(3), ggBasic.ni) * factor;
                                            }
                                            else
                                            {
                                                if (fields[index].StartsWith("TF", true, CultureInfo.CurrentCulture))
                                                {
                                                    flange = double.Parse(fields[index].Substring(3), ggBasic.ni) * factor;
                                                }
                                                else
                                                {
                                                    if (fields[index].StartsWith("TW", true, CultureInfo.CurrentCulture))
                                                    {
                                                        web = double.Parse(fields[index].Substring(3), ggBasic.ni) * factor;
                                                    }
                                                }
                                            }
                                        }
                                        index += 1;
                                    }
                                    // A tee is built from the four values. With no flange or web
                                    // thickness, a rectangular shape becomes a solid rectangle of
                                    // depth by width. Otherwise a hollow rectangular section is
                                    // built from the four values.
                                    if (string.Compare(shape, "Tee", true) == 0)
                                    {
                                        sect.mSectProps = new StructTapTeeProperties(name, depth, width, web, web, flange);
                                    }
                                    else if (flange == 0 || web == 0)
                                    {
                                        // Either thickness at 0 is enough here. For example,
                                        // T3=0.6, T2=0.3 and TF=0.01 with no TW give a solid 0.6
                                        // by 0.3 rectangle.
                                        sect.mSectProps = new StructRectProperties(name, depth, width);
                                    }
                                    else
                                    {
                                        sect.mSectProps = new StructRHSProperties(name, depth, width, web, flange);
                                    }
                                    sect.mParseDef = false;
                                    sect.initSection(false);
                                    return sect;
                                }
                                // A circle reads only T3, as its diameter, and ignores the other
                                // fields.
                                if (string.Compare(shape, "Circle", true) == 0)
                                {
                                    double diameter = 0;
                                    index += 1;
                                    while (index < count)
                                    {
                                        if (fields[index].StartsWith("T3", true, CultureInfo.CurrentCulture))
                                        {
                                            diameter = double.Parse(fields[index].Substring(3), ggBasic.ni) * factor;
                                        }
                                        index += 1;
                                    }
                                    sect.mSectProps = new StructCircProperties(name, diameter);
                                    sect.mParseDef = false;
                                    sect.initSection(false);
                                    return sect;
                                }
                                // A pipe reads T3 as its diameter and TW as its wall thickness. A
                                // missing TW leaves the wall at 0.
                                if (string.Compare(shape, "Pipe", true) == 0)
                                {
                                    double diameter = 0;
                                    double wall = 0;
                                    index += 1;
                                    while (index < count)
                                    {
                                        if (fields[index].StartsWith("T3", true, CultureInfo.CurrentCulture))
                                        {
                                            diameter = double.Parse(fields[index].Substring(3), ggBasic.ni) * factor;
                                        }
                                        else
                                        {
                                            if (fields[index].StartsWith("TW", true, CultureInfo.CurrentCulture))
                                            {
                                                wall = double.Parse(fields[index].Substring(3), ggBasic.ni) * factor;
                                            }
                                        }
                                        index += 1;
                                    }
                                    sect.mSectProps = new StructCHSProperties(name, diameter, wall);
                                    sect.mParseDef = false;
                                    sect.initSection(false);
                                    return sect;
                                }
                                // Channel reads T3, T2, TF and TW into depth, width, flange and
                                // web.
                                if (string.Compare(shape, "Channel", true) == 0)
                                {
                                    double depth = 0;
                                    double width = 0;
                                    double web = 0;
                                    double flange = 0;
                                    index += 1;
                                    while (index < count)
                                    {
                                        if (fields[index].StartsWith("T3", true, CultureInfo.CurrentCulture))
                                        {
                                            depth = double.Parse(fields[index].Substring(3), ggBasic.ni) * factor;
                                        }
                                        else
                                        {
                                            if (fields[index].StartsWith("T2", true, CultureInfo.CurrentCulture))
                                            {
                                                width = double.Parse(fields[index].Substring(3), ggBasic.ni) * factor;
                                            }
                                            else
                                            {
                                                if (fields[index].StartsWith("TF", true, CultureInfo.CurrentCulture))
                                                {
                                                    flange = double.Parse(fields[index].Substring(3), ggBasic.ni) * factor;
                                                }
                                                else
                                                {
                                                    if (fields[index].StartsWith("TW", true, CultureInfo.CurrentCulture))
                                                    {
                                                        web = double.Parse(fields[index].Substring(3), ggBasic.ni) * factor;
                                                    }
                                                }
                                            }
                                        }
                                        index += 1;
                                    }
                                    sect.mSectProps = new StructChannelProperties(name, depth, width, web, flange);
                                    sect.mParseDef = false;
                                    sect.initSection(false);
                                    return sect;
                                }
                                // Angle reads the same four fields. The initSection call that
                                // follows mirrors these new single-angle properties.
                                if (string.Compare(shape, "Angle", true) == 0)
                                {
                                    double depth = 0;
                                    double width = 0;
                                    double web = 0;
                                    double flange = 0;
                                    index += 1;
                                    while (index < count)
                                    {
                                        if (fields[index].StartsWith("T3", true, CultureInfo.CurrentCulture))
                                        {
                                            depth = double.Parse(fields[index].Substring(3), ggBasic.ni) * factor;
                                        }
                                        else
                                        {
                                            if (fields[index].StartsWith("T2", true, CultureInfo.CurrentCulture))
                                            {
                                                width = double.Parse(fields[index].Substring(3), ggBasic.ni) * factor;
                                            }
                                            else
                                            {
                                                if (fields[index].StartsWith("TF", true, CultureInfo.CurrentCulture))
                                                {
                                                    flange = double.Parse(fields[index].Substring(3), ggBasic.ni) * factor;
                                                }
                                                else
                                                {
                                                    if (fields[index].StartsWith("TW", true, CultureInfo.CurrentCulture))
                                                    {
                                                        web = double.Parse(fields[index].Substring(3), ggBasic.ni) * factor;
                                                    }
                                                }
                                            }
                                        }
                                        index += 1;
                                    }
                                    sect.mSectProps = new StructAngleProperties(name, depth, width, web, flange);
                                    sect.mParseDef = false;
                                    sect.initSection(false);
                                    return sect;
                                }
                                // An unrecognised shape name is skipped and the scan goes on, so a
                                // later SHAPE field can still match.
                                index += 1;
                            }
                        }
                    }
                    // Reached when no recognised SHAPE field occurs. The section keeps whatever
                    // properties it had, takes the material read so far, and initSection is not
                    // called.
                    return sect;
                }
            }
            return null;
        }

        /// <summary>
        /// Runs the base setup first, then mirrors a single angle in the world ZX plane, which
        /// negates its Y coordinates. Non-prismatic properties, double angles and all other shapes
        /// are left as the base made them. The mirror is applied on every call.
        /// </summary>
        public override void initSection(bool genGeometry)
        {
            base.initSection(genGeometry);
            StructBaseProperties props = this.mSectProps;
            if (props != null)
            {
                StructNonPrismaticProperties nonPrismatic = props as StructNonPrismaticProperties;
                if (nonPrismatic == null)
                {
                    StructAngleProperties angle = props as StructAngleProperties;
                    if (angle != null)
                    {
                        StructAngleDoubleProperties doubleAngle = angle as StructAngleDoubleProperties;
                        if (doubleAngle == null)
                        {
                            this.mSectProps.Transform(Rhino.Geometry.Transform.Mirror(Rhino.Geometry.Plane.WorldZX));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the text from SectionName and the name, then Material and its name when
        /// mStrMaterial is not empty, then the properties' own getSAPString text when properties
        /// exist.
        /// </summary>
        public override string ToString()
        {
            string text = "SectionName "+this.Name+"\"";
            bool hasMaterial = this.mStrMaterial != "";
            if (hasMaterial)
            {
                text = text + " Material " + this.mStrMaterial;
            }
            if (this.mSectProps != null)
            {
                text = text + this.mSectProps.getSAPString();
            }
            return text;
        }

        /// <summary>
        /// Writes this section into model. When mImportFile is set, ImportProp is tried first and
        /// counts only on a 0 result; otherwise, or on failure, the properties' updateCOM writes it
        /// with scaleFac. No properties or a failed write prints a message and returns false before
        /// any modifiers are set.
        /// </summary>
        internal virtual bool updateCOM(cSapModel model, double scaleFac, double loadFac)
        {
            int noColor = -1;
            // An empty mColor is sent as -1; any other colour goes through ggBasic.ToRGB.
            int color = (this.mColor.IsEmpty ? noColor : ggBasic.ToRGB(this.mColor));
            string material = this.Material;
            bool imported = false;
            if (!string.IsNullOrEmpty(this.mImportFile))
            {
                // The section is looked up in the file under its own Name. An empty Guid is sent
                // as an empty string, otherwise as its standard text form.
                imported = model.PropFrame.ImportProp(this.Name, material, this.mImportFile, this.Name, color, this.mSapNotes, (this.Guid == Guid.Empty ? "" : this.Guid.ToString())) == 0;
            }
            if (!imported)
            {
                if (this.mSectProps == null || !this.mSectProps.updateCOM(model, this.Name, this.Material, color, scaleFac, this.mSapNotes, (this.Guid == Guid.Empty ? "" : this.Guid.ToString())))
                {
                    ggBasic.printMessage("Failed to set Section for " + this.ID + ": " + this.mDef + " in " );
                    return false;
                }
            }
            if (this.mMod != null)
            {
                // The eight modifiers go in this fixed order: A, K1, K2, J, I11, I22, M, W.
                // ApplyRibSection uses the same order.
                double[] modifiers = new double[] { this.mMod.mA, this.mMod.mK1, this.mMod.mK2, this.mMod.mJ, this.mMod.mI11, this.mMod.mI22, this.mMod.mM, this.mMod.mW };
                model.PropFrame.SetModifiers(this.Name, ref modifiers);
            }
            return true;
        }

        /// <summary>
        /// Writes the section into the model with the bake's length and force scales; a section not
        /// yet read from its description (mDef) is read first, as the bake does before writing.
        /// </summary>
        internal virtual bool ApplyToModel(cSapModel model, StructureAnalysisModel.BakeOptions options, StructureAnalysisModel.BakeFactory factory)
        {
            // If initSection leaves mSectProps null, updateCOM can still succeed through an import
            // file; without one it returns false.
            if (mSectProps == null) initSection(false);
            return updateCOM(model, options.lengthScale, options.forceScale);
        }

        /// <summary>
        /// For a tube that updateCOM could not write and the bake wrote through the tube table
        /// (dimensions, corner radius): sets the modifiers, which the table does not carry.
        /// </summary>
        internal void ApplyRibSection(cSapModel model, double lengthScale, double forceScale)
        {
            // With no modifiers, this returns without touching the model.
            if (mMod == null) return;
            double[] m = { mMod.mA, mMod.mK1, mMod.mK2, mMod.mJ, mMod.mI11, mMod.mI22, mMod.mM, mMod.mW };
            model.PropFrame.SetModifiers(Name, ref m);
        }

        /// <summary>The analysis program's default section, given to a frame or link without one.</summary>
        internal const string DefaultSection = "Default";

        /// <summary>
        /// Shared by all sections. Every constructor here copies it into mKeyWord.
        /// </summary>
        internal static string SectionKeyWord;
        internal static string AltKeyWord;
        /// <summary>
        /// The numbering differs from InsertPoint. BOTLEFT to TOPRIGHT run 1 to 9 row by row from
        /// the bottom, so TOPLEFT is 7 here but InsertPoint 2. Convert with the methods above,
        /// never with a cast.
        /// </summary>
        public enum Cardinal
        {
            Undefined = 0,
            BOTLEFT = 1,
            BOTMID = 2,
            BOTRIGHT = 3,
            MIDLEFT = 4,
            MID = 5,
            MIDRIGHT = 6,
            TOPLEFT = 7,
            TOPMID = 8,
            TOPRIGHT = 9,
            CENTROID = 10,
            SHEARCENT = 11,
        }
    }

    
    
}
