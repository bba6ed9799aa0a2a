using System;
using System.Windows.Forms;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// A solve component run by its button (the menu item named getButtonText()): a press
    /// re-solves the component, and ButtonActivate reports it once.
    /// </summary>
    public abstract class valroLixButtonComponentSolveBase : valroLixSolveBase
    {
        bool mPressed = false;
        protected valroLixButtonComponentSolveBase(string sName, string sAbbreviation, string sDescription, string sCategory, string sSubCategory) : base(sName, sAbbreviation, sDescription, sCategory, sSubCategory) { }
        public abstract string getButtonText();

        /// <summary>
        /// True when the button was pressed since the last call.
        /// </summary>
        internal bool ButtonActivate()
        {
            bool pressed = mPressed;
            mPressed = false;
            return pressed;
        }

        /// <summary>
        /// The button's click: solve again, now pressed.
        /// </summary>
        internal void ButtonPress()
        {
            mPressed = true;
            ExpireSolution(true);
        }

        public override void AppendAdditionalMenuItems(ToolStripDropDown menu)
        {
            menu.Items.Add(new ToolStripMenuItem(getButtonText(), null, (s, e) => ButtonPress()));
            base.AppendAdditionalMenuItems(menu);
        }
    }
}
