using System;
using Rhino;
using Rhino.DocObjects;
using Rhino.Input;
using Rhino.Input.Custom;
using ZenviNia.Structure;

namespace ZenviNia
{
    /// <summary>
    /// Selects the objects of the document whose model record (the user string under the model's
    /// key, holding the object's id and name) contains the text the user gives, ignoring case.
    /// </summary>
    internal static class ssiUtilSelectString
    {
        internal static int selectString()
        {
            GetString gs = new GetString();
            gs.SetCommandPrompt("Text to select");
            if (gs.Get() != GetResult.String)
                return (int)gs.CommandResult();
            string text = gs.StringResult();
            RhinoDoc doc = RhinoDoc.ActiveDoc;
            int count = 0;
            foreach (RhinoObject o in doc.Objects.GetObjectList(new ObjectEnumeratorSettings()))
            {
                string record = o.Attributes.GetUserString(StructureModel.mUserStringKey);
                if (!string.IsNullOrEmpty(record) && record.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0 && o.Select(true) != 0)
                    count++;
            }
            ggBasic.printMessage(count + " objects selected.");
            doc.Views.Redraw();
            return 0;
        }
    }
}
