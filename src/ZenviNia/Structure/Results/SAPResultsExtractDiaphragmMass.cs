/*
 * Reads a database display table from the analysis model and, for each requested constraint id
 * that is a diaphragm, gathers the table rows whose name field matches that diaphragm. Each
 * matching row gives a storey name, a mass vector and a centre of mass placed at the storey's
 * elevation, grouped in one list per diaphragm. ExtractDiaphragmMass does the work. It returns a
 * ResultSetDiaphragm holding these index-aligned lists and the largest and smallest mass vectors
 * seen across all diaphragms.
 */
using ZenviNia.Structure.SAP;
using Rhino.Geometry;
using System.Collections.Generic;
using System.Linq;

namespace ZenviNia.Structure.Results
{
    public class SAPResultsExtractDiaphragmMass : ResultsExtract
    {
        internal bool DiaphragmFlag;

        public SAPResultsExtractDiaphragmMass(List<int> ids, StructureAnalysisModel mb) : base(ids, mb) { }
        internal List<object> CreateObjectList()
        {
            return new List<object>();
        }
        /// <summary>
        /// Returns null; mass results are read through ExtractDiaphragmMass, which also needs the
        /// force unit for scaling coordinates.
        /// </summary>
        internal override object ExtractResults(ETABSv1.cSapModel model, string file, string path)
        {
            return null;
        }
        internal object ExtractDiaphragmMass(ETABSv1.cSapModel model, string file, string path, double forceunit)
        {
            DisplayTable table = new DisplayTable(model, StringTable.Lookup(31255));
            table.SetSelectedItem("", IsCombo);
            List<SAPConstraintDiaphragm> diaphrams = new List<SAPConstraintDiaphragm>();
            List<List<string>> story = new List<List<string>>();
            List<List<Vector3d>> mass = new List<List<Vector3d>>();
            List<List<double>> total = new List<List<double>>();
            List<List<Point3d>> cog = new List<List<Point3d>>();
            Vector3d largestmass = Vector3d.Unset;
            Vector3d smallestmass = Vector3d.Unset;
            for (int i = 0; i < ObjectIds.Count; i++)
            {
                List<string> s = new List<string>();
                List<double> t = new List<double>();
                List<Vector3d> m = new List<Vector3d>();
                List<Point3d> c = new List<Point3d>();
                // The as cast gives null for a constraint of another type, which is reported and
                // skipped before any list is added, so diaphrams, cog, mass and story keep the
                // same length and order.
                SAPConstraintDiaphragm diaphragm = Model.ModelRegistry.Constraints[ObjectIds[i]] as SAPConstraintDiaphragm;
                if (diaphragm != null)
                    diaphrams.Add(diaphragm);
                else
                {
                    ggBasic.printMessage(StringTable.Lookup(31291) + table.TableKey + StringTable.Lookup(31286) + i.ToString());
                    continue;
                }
                foreach (TableRow tag in table.Rows)
                {
                    string name;
                    // string.Compare with false is a case-sensitive match, so only rows whose name
                    // equals the diaphragm name exactly are used.
                    if (!tag.TryGetValueWithKey(StringTable.Lookup(31418), out name) || string.Compare(name, diaphragm.Name, false) != 0)
                        continue;
                    string story2 = "";
                    // The level is first looked up with an empty name and replaced when the row
                    // has a storey field; rows whose storey does not resolve to a level are
                    // dropped.
                    BuildingStory j = Model.ModelRegistry.Levels.getByName(story2);
                    if (tag.TryGetValueWithKey(StringTable.Lookup(31652), out story2))
                        j = Model.ModelRegistry.Levels.getByName(story2);
                    if (j != null)
                    {
                        string xves = "", yves = "", tt = "", x = "", y = "";
                        tag.TryGetValueWithKey(StringTable.Lookup(31678), out xves);
                        tag.TryGetValueWithKey(StringTable.Lookup(31672), out yves);
                        tag.TryGetValueWithKey(StringTable.Lookup(31739), out tt);
                        tag.TryGetValueWithKey(StringTable.Lookup(31735), out x);
                        tag.TryGetValueWithKey(StringTable.Lookup(31732), out y);
                        s.Add(story2);
                        // The third field fills the Z component of the mass vector and is also
                        // kept on its own in the total list.
                        m.Add(new Vector3d(double.Parse(xves), double.Parse(yves), double.Parse(tt)));
                        t.Add(double.Parse(tt));
                        // Plan coordinates are divided by forceunit and then by 1000, so x "5000"
                        // with forceunit 1 gives 5.0; Z comes from the level elevation, not from
                        // the table.
                        c.Add(new Point3d(double.Parse(x) / forceunit / 1000, double.Parse(y) / forceunit / 1000, j.mElevation));
                        {
                            // After each row the extremes are rechecked over all rows of this
                            // diaphragm so far; an Unset vector is not valid, so the first row
                            // always seeds both, and lengths 3 and 5 leave largest at the length-5
                            // vector.
                            double maxmass = m.Max(l => l.Length);
                            if (!largestmass.IsValid || maxmass > largestmass.Length)
                                largestmass = m.First(l => l.Length == maxmass);
                            double minmass = m.Min(l => l.Length);
                            if (smallestmass.IsValid)
                            { if (minmass < smallestmass.Length)
                                    smallestmass = m.First(l => l.Length == minmass); }
                            else
                                smallestmass = m.First(l => l.Length == minmass);
                        }
                    }
                }
                cog.Add(c);
                mass.Add(m);
                total.Add(t);
                story.Add(s);
            }
            // IDs come only from diaphragms that were found, and the units are taken from the
            // table's third field.
            return new ResultSetDiaphragm(diaphrams.ConvertAll(x => x.ID), StringTable.Lookup(31729), StringTable.Lookup(31757), table.mAllFields[2].Units, story, StringTable.Lookup(31877), StringTable.Lookup(31877), cog, mass, largestmass, smallestmass);
        }
        internal List<object> GetObjectList(ETABSv1.cSapModel model, string file, string path)
        {
            return null;
        }
    }
}
