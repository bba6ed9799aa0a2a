/*
 * Represents one stage of a staged nonlinear static load case and sends its operations to a SAP
 * model. updateCOM flattens the Operations list into parallel arrays with one slot per operation.
 * It passes them, with the case name and stage number, to SetStageData_2. A return of zero means
 * success; any other value prints a message and returns false.
 */
using ETABSv1;
using System.Collections.Generic;
using System;
using ZenviNia.Structure.StructLists;

namespace ZenviNia.Structure.SAP
{
    public class SAPStage : StructStage
    {
        internal double Duration;
        internal bool Output = false;
        internal string Comment;
        /// <summary>
        /// Order matters: index i of every array in updateCOM comes from Operations[i].
        /// </summary>
        internal List<SAPStageOperation> Operations = new List<SAPStageOperation>();
        public SAPStage() : base() { }
        public SAPStage(int id, string name, List<SAPStageOperation> operations, double duration, string comment, bool output): base(id, name, System.Drawing.Color.Empty, "")
        { 
            Operations = operations;
            Duration = duration;
            Comment = comment;
            Output = output;
        }
        public bool updateCOM(cSapModel model, string loadcasename, int stageNum)
        {
            // num sizes every array. An empty Operations list sends zero-length arrays with a
            // count of 0.
            int num = Operations.Count;
            int[] operation = new int[num];
            string[] @object = new string[num];
            string[] objectName = new string[num];
            double[] age = new double[num];
            string[] propType = new string[num];
            string[] sAPObject = new string[num];
            double[] pattern = new double[num];
            int i = 0;
            while (i < Operations.Count)
            {
                SAPStageOperation sAPStageOperation = Operations[i];
                SAPStageOperationType mOperationType = sAPStageOperation.mOperationType;
                int num2 = 1;
                // Each operation code is the enum value plus one, except
                // Change_Section_Properties_and_Age, which maps to 11. For example, an enum value
                // of 0 becomes code 1.
                num2 = mOperationType == SAPStageOperationType.Change_Section_Properties_and_Age ? 11 : ((int)(mOperationType + 1));
                operation[i] = num2;
                @object[i] = sAPStageOperation.mOperationObject.ToString();
                objectName[i] = sAPStageOperation.mObjectName;
                // The local array names do not describe their contents. SetStageData_2 reads each
                // array by its position, so keep these assignments aligned with the order of the
                // ref arguments.
                age[i] = sAPStageOperation.mOlder;
                propType[i] = sAPStageOperation.mSpecialFlag;
                sAPObject[i] = sAPStageOperation.mPatternName;
                pattern[i] = sAPStageOperation.mStructuralType;
                i++;
            }
            // SetStageData_2 takes every array by ref and returns 0 on success.
            if (model.LoadCases.StaticNonlinearStaged.SetStageData_2(loadcasename, stageNum, num, ref operation, ref @object, ref objectName, ref age, ref propType, ref sAPObject, ref pattern) == 0)
            {
                return true;
            }
            else
            {
                // The message names ID, not stageNum, so it identifies the stage object rather
                // than its position in the case.
                ggBasic.printMessage($"Unable to update Stage Number {ID.ToString()} on loadcase {loadcasename}");
            }
            return false;
        }
    }
}
