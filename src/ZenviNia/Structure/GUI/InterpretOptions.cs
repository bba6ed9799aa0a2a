using Eto.Forms;

namespace ZenviNia.Structure.GUI
{
    /// <summary>
    /// The draw options of a model read in, as a dialog: one check box a drawing option (those
    /// the command line offers), OK keeps them in StructureModel.DesignModel and gives true.
    /// </summary>
    internal class InterpretOptions : Dialog<bool>
    {
        /// <summary>
        /// all: every box starts checked (draw everything read), else as the options stand.
        /// </summary>
        internal InterpretOptions(bool all)
        {
            StructDocOptions o = StructureModel.DesignModel;
            Title = StringTable.Lookup(35708);
            int[] labels = { 35713, 35735, 35755, 35767, 35787 };
            bool[] values = { o.optDrawNodes, o.optDrawCL, o.optDrawCLon3dLayer, o.optDraw3D, o.optDraw3DbyLayer };
            CheckBox[] b = new CheckBox[labels.Length];
            StackLayout layout = new StackLayout { Padding = 10, Spacing = 5 };
            for (int i = 0; i < b.Length; i++)
                layout.Items.Add(b[i] = new CheckBox { Text = StringTable.Lookup(labels[i]), Checked = all || values[i] });
            Button ok = new Button { Text = "OK" }, cancel = new Button { Text = "Cancel" };
            ok.Click += (s, e) =>
            {
                o.optDrawNodes = b[0].Checked == true;
                o.optDrawCL = b[1].Checked == true;
                o.optDrawCLon3dLayer = b[2].Checked == true;
                o.optDraw3D = b[3].Checked == true;
                o.optDraw3DbyLayer = b[4].Checked == true;
                Close(true);
            };
            cancel.Click += (s, e) => Close(false);
            layout.Items.Add(new StackLayout { Orientation = Orientation.Horizontal, Spacing = 5, Items = { ok, cancel } });
            Content = layout;
            DefaultButton = ok;
            AbortButton = cancel;
        }
    }
}
