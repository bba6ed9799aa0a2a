/*
 * Reads one database display table from the model and turns its rows into a result set.
 * SAPResultsExtractDatabaseTable clears the case and combo output selection, reads the rows for
 * TableKey, and copies each row's field values into a SAPDatabaseTableResultRow dictionary keyed
 * by field name. The rows are wrapped in a SAPDatabaseTableResult that carries the table key. An
 * empty table gives null instead of an empty set. SAPResultsExtractStoryReaction adds nothing
 * beyond a constructor.
 */
using System.Collections.Generic;
using System.Linq;
using ETABSv1;

namespace ZenviNia.Structure.Results
{
    public abstract class SAPResultsExtractStoryReaction : ResultsExtract
    {
        public SAPResultsExtractStoryReaction() { }
    }
    public class SAPResultsExtractDatabaseTable : ResultsExtract
    {
        /// <summary>
        /// These are read by ReadDisplayRows at each extraction, so changing them after
        /// construction changes what the next call reads.
        /// </summary>
        internal bool UseCaseSelection = false;
        internal string TableKey = "", FilterValue = "";
        internal List<string> ResultCases = new List<string>();
        internal List<bool> CaseCombos = new List<bool>();
        public SAPResultsExtractDatabaseTable(string tableKey, List<string> resultCases, List<bool> caseCombos, StructureAnalysisModel mb)
            : base(new List<int>(), "", false, mb)
        {
            this.TableKey = tableKey;
            this.ResultCases = resultCases;
            this.CaseCombos = caseCombos;
        }
        internal override object ExtractResults(cSapModel db, string casecombo, string eleKey)
        {
            DisplayTable tbl = new DisplayTable(db, TableKey, TableKey);
            // FilterValue is copied into DisplayTableName before the rows are read, so it must be
            // set before ExtractResults runs.
            tbl.DisplayTableName = FilterValue;
            // The model's existing output selection is cleared first, so the cases come only from
            // what ReadDisplayRows is given next.
            db.Results.Setup.DeselectAllCasesAndCombosForOutput();
            tbl.ReadDisplayRows(new List<string>() { "" }, ResultCases, CaseCombos, UseCaseSelection);
            List<SAPDatabaseTableResultRow> rows = new List<SAPDatabaseTableResultRow>(); 
            foreach (TableRow r in tbl.Rows)
            {
                SAPDatabaseTableResultRow row = new SAPDatabaseTableResultRow();
                rows.Add(row);
                foreach (FieldDefinition f in tbl.mAllFields)
                {
                    string res;
                    // A field that is missing from a row is skipped, so different rows can end up
                    // with different key sets.
                    if (r.TryGetValueWithKey(f.Name, out res))
                        row.FieldValues[f.Name] = res;
                }
            }
            // A table with no rows returns null, so callers must check for null, not for an empty
            // mRows.
            if (rows.Count > 0)
            {
                SAPDatabaseTableResult rs = new SAPDatabaseTableResult(tbl.TableKey);
                rs.mRows.AddRange(rows);
                return rs;
            }
            return null;
        }
    }
    public class SAPDatabaseTableResult : ResultSet
    {
        public List<SAPDatabaseTableResultRow> mRows = new List<SAPDatabaseTableResultRow>();
        public SAPDatabaseTableResult()
            : base()
        { }
        public SAPDatabaseTableResult(string key)
            : base(key, "")
        { }
    }
    public class SAPDatabaseTableResultRow
    {
        /// <summary>
        /// Both methods build new lists on each call, and a Dictionary lists its values in the same
        /// order as its keys, so index i of one matches index i of the other.
        /// </summary>
        public List<string> FieldKeys() { return FieldValues.Keys.ToList(); }
        public List<string> Results() { return FieldValues.Values.ToList(); }
        internal Dictionary<string, string> FieldValues = new Dictionary<string, string>();
    }
}
