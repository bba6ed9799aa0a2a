// Stands in for the ETABS API's database tables (cDatabaseTables). Tables set for editing are
// staged, and ApplyEditedTables keeps them in the model under the key and fields written, where
// the editing and display getters return them. A table the model does not hold is unknown: the
// getters give 1.
using System;
using System.Linq;

namespace ETABSv1
{
    public class cDatabaseTables
    {
        readonly cSapModel s;
        internal cDatabaseTables(cSapModel s) { this.s = s; }
        Db D => s.D;
        /// <summary>The tables the model holds, all importable.</summary>
        public int GetAvailableTables(ref int NumberTables, ref string[] TableKey, ref string[] TableName, ref int[] ImportType)
        {
            var keys = D.T.Keys.ToArray();
            NumberTables = keys.Length; TableKey = keys; TableName = (string[])keys.Clone(); ImportType = keys.Select(k => 1).ToArray();
            return 0;
        }
        /// <summary>The fields of a table the model holds; a table it does not hold gives 1.</summary>
        public int GetAllFieldsInTable(string TableKey, ref int TableVersion, ref int NumberFields, ref string[] FieldKey, ref string[] FieldName, ref string[] Description,
            ref string[] UnitsString, ref bool[] IsImportable)
        {
            if (!D.T.TryGetValue(TableKey ?? "", out Tbl t)) return 1;
            var f = t.F;
            TableVersion = t.Ver; NumberFields = f.Length; FieldKey = (string[])f.Clone(); FieldName = (string[])f.Clone();
            Description = f.Select(x => "").ToArray(); UnitsString = (string[])Description.Clone(); IsImportable = f.Select(x => true).ToArray();
            return 0;
        }

        static int Out(Tbl t, ref int TableVersion, ref string[] FieldsKeysIncluded, ref int NumberRecords, ref string[] TableData)
        {
            TableVersion = t.Ver; FieldsKeysIncluded = (string[])t.F.Clone(); NumberRecords = t.R.Count; TableData = t.R.SelectMany(r => r).ToArray();
            return 0;
        }
        /// <summary>The table as last applied; a table the model does not hold gives 1. GroupName is not used.</summary>
        public int GetTableForEditingArray(string TableKey, string GroupName, ref int TableVersion, ref string[] FieldsKeysIncluded, ref int NumberRecords, ref string[] TableData) =>
            D.T.TryGetValue(TableKey ?? "", out Tbl t) ? Out(t, ref TableVersion, ref FieldsKeysIncluded, ref NumberRecords, ref TableData) : 1;

        /// <summary>Stages the table; ApplyEditedTables puts it into the model in place of the held one.</summary>
        public int SetTableForEditingArray(string TableKey, ref int TableVersion, ref string[] FieldsKeysIncluded, int NumberRecords, ref string[] TableData)
        {
            int n = FieldsKeysIncluded?.Length ?? 0;
            if (string.IsNullOrEmpty(TableKey) || n == 0 || TableData == null || TableData.Length < n * NumberRecords) return 1;
            var t = new Tbl { Ver = TableVersion, F = (string[])FieldsKeysIncluded.Clone() };
            for (int i = 0; i < NumberRecords; i++) t.R.Add(TableData.Skip(i * n).Take(n).ToArray());
            D.Ed[TableKey] = t;
            return 0;
        }
        public int ApplyEditedTables(bool FillImportLog, ref int NumFatalErrors, ref int NumErrorMsgs, ref int NumWarnMsgs, ref int NumInfoMsgs, ref string ImportLog)
        {
            foreach (var e in D.Ed) D.T[e.Key] = e.Value;
            NumFatalErrors = NumErrorMsgs = NumWarnMsgs = 0; NumInfoMsgs = D.Ed.Count;
            ImportLog = FillImportLog ? string.Join(Environment.NewLine, D.Ed.Keys.Select(k => "Applied table " + k)) : "";
            D.Ed.Clear();
            return 0;
        }

        /// <summary>The selections for display are taken; the tables held have no case rows to pick.</summary>
        public int SetLoadPatternsSelectedForDisplay(ref string[] LoadPatternList) => 0;
        public int SetLoadCasesSelectedForDisplay(ref string[] LoadCaseList) => 0;
        public int SetLoadCombinationsSelectedForDisplay(ref string[] LoadCombinationList) => 0;

        /// <summary>A table the model holds; a table it does not hold gives 1. FieldKeyList and GroupName are not used.</summary>
        public int GetTableForDisplayArray(string TableKey, ref string[] FieldKeyList, string GroupName, ref int TableVersion, ref string[] FieldsKeysIncluded, ref int NumberRecords, ref string[] TableData) =>
            D.T.TryGetValue(TableKey ?? "", out Tbl t) ? Out(t, ref TableVersion, ref FieldsKeysIncluded, ref NumberRecords, ref TableData) : 1;
    }
}
