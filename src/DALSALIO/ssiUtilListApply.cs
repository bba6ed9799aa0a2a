/*
 * Turns list requests into Rhino command-line scripts and applies parsed lists to the model.
 * applyListCmd and clearListCmd build a command string from the static option words and run it
 * through RhinoApp.RunScript. Both do nothing while mProcessLists is false or while another
 * command is running. applyListCmd keeps the list text in mListDef for as long as its script runs.
 * applyList requires professional activation and passes the list definition to
 * DocModel.Current.applyListParse as a node or element list.
 */
namespace ZenviNia
{
    using ZenviNia.Structure;
    using Rhino;
    using System;

    public class ssiUtilListApply
    {
        public static string mCmdName = ggPluginBasic.strCmdPref + StringTable.Get(122728);
        public static string mMode = "Mode";
        public static string mSelect = "Select";
        public static string mView = "View";
        public static string mNodes = "Nodes";
        public static string mElements = "Elements";
        public static string mType = "Type";
        public static string mTrue = "True";
        public static string mFalse = "False";
        public static string mResetHidden = "ResetHidden";
        public static string mClear = "Clear";
        /// <summary>
        /// Holds the list text only while applyListCmd's script runs; it is empty at all other
        /// times.
        /// </summary>
        public static string mListDef = "";
        /// <summary>
        /// GGRhinoUtil.init sets this to false while it resets the model.
        /// </summary>
        internal static bool mProcessLists = true;

        public static void applyListCmd(bool nodes, bool select, string list)
        {
            if (mProcessLists)
            {
                // While another command is running, no script is started.
                if (RhinoApp.InCommand() != 0)
                {
                    return;
                }
                // For nodes with select and list "1,2" the command becomes: the command name, then
                // Type=Nodes Mode=Select "1,2".
                string cmd = mCmdName + " " + mType + "=";
                if (nodes)
                {
                    cmd = cmd + mNodes;
                }
                else
                {
                    cmd = cmd + mElements;
                }
                cmd = cmd + " " + mMode + "=";
                cmd = !select ? (cmd + mView) : (cmd + mSelect);
                mListDef = list;
                cmd = cmd + " \"" + list + "\"";
                RhinoApp.RunScript(cmd, false);
                mListDef = "";
            }
        }

        public static void clearListCmd()
        {
            if (mProcessLists)
            {
                if (RhinoApp.InCommand() != 0)
                {
                    return;
                }
                string cmd = mCmdName + " " + mClear;
                RhinoApp.RunScript(cmd, false);
            }
        }

        public bool ListApplicationRest()
        {
            return DocModel.Current.applyListContinue();
        }

        /// <summary>
        /// Prints the assistance message and returns 1 unless activation is professional. Otherwise
        /// it passes select, reset and the list text to applyListParse and returns 0. Elements are
        /// the default list type.
        /// </summary>
        public static int applyList(bool nodes, bool select, bool reset, string listDef)
        {
            string excep = "";
            if (ggActivate.checkActivation(ref excep) != ggActivate.ACTIVATION_TYPE.PROFESSIONAL)
            {
                string holdMsg = StringTable.Get(45649) + GGContentShare.Strings.message_ForAssistanceContact + StringTable.Get(8298);
                ggBasic.printMessage(holdMsg);
                return 1;
            }
            Structure.StructLists.StructListType lt = Structure.StructLists.StructListType.ELEMENT;
            if (nodes)
            {
                lt = Structure.StructLists.StructListType.NODE;
            }
            DocModel.Current.applyListParse(lt, select, reset, listDef);
            return 0;
        }
    }
}
