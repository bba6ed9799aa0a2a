/*
 * Turns a name, three per-area spring stiffnesses and a nonlinear option index for the local 3
 * direction into an SAPAreaSpring and outputs it wrapped as GH_AreaSupport. Each solve stands
 * alone. Unlike the load-pattern components, this one keeps no list of created IDs and does not
 * override ClearData, so nothing is released between solutions.
 */
using System;

using Grasshopper.Kernel;
using ZenviNia.Structure.SAP;
using ZenviNia.Structure;

namespace ZenviNia.GH.Structure
{
    public class ggAreaSpring : valroLixCompStructureAttributes
    {
        public ggAreaSpring()
          : base(valroLix.mPref + "AreaSpring", "ggAS", "Create an Area Spring Support to Apply to an Area Element")
        {
        }
        public override GH_Exposure Exposure => GH_Exposure.quinary;
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name of " + ggCreateFrame.mLabel, GH_ParamAccess.item, "");
            pManager.AddNumberParameter("U1", "U1", "The spring stiffness per unit area in the local 1 direction. [Pa/m]", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("U2", "U2", "The spring stiffness per unit area in the local 2 direction. [Pa/m]", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("U3", "U3", "The spring stiffness per unit area in the local 3 direction. [Pa/m]", GH_ParamAccess.item, 0);
            string[] names = Enum.GetNames(typeof(SAPAreaSpring.NonLinearOption3));
            pManager.AddIntegerParameter("Local 3 NL Option", "O", "The nonlinear option for the local 3 direction: " + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, 0);

            // Index 4 is the NL option input registered just above; if the inputs are reordered
            // this index must move with it, or the enum names land on the wrong parameter.
            valroLixBasic.setIntParameterWithEnum(pManager[4] as Grasshopper.Kernel.Parameters.Param_Integer, names);
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Area Spring", "S", "Area Spring", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string sLabel = "";
            double dU1 = 0, dU2 = 0, dU3 = 0;
            // Output is produced only when the name is read; any stiffness input that yields no
            // value leaves its variable at zero.
            if (DA.GetData(0, ref sLabel))
            {
                DA.GetData(1, ref dU1);
                DA.GetData(2, ref dU2);
                DA.GetData(3, ref dU3);
                int nOpt = 0;
                DA.GetData(4, ref nOpt);
                // Linear is the fallback if no cast result is assigned; with the registered
                // default of 0 the option becomes whichever NonLinearOption3 member has the value
                // 0.
                SAPAreaSpring.NonLinearOption3 opt = SAPAreaSpring.NonLinearOption3.Linear;
                try
                {
                    opt = (SAPAreaSpring.NonLinearOption3)nOpt;
                }
                catch (Exception)
                {
                }
                DA.SetData(0, new GH_AreaSupport(new SAPAreaSpring(sLabel, dU1, dU2, dU3, opt)));
            }
        }
        /// <summary>
        /// Hands serialization straight to the base class, so this component writes no state of its
        /// own.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }

        public override Guid ComponentGuid
        {
            get { return new Guid("{5063F616-1582-48C5-8DF7-C601BCD64D39}"); }
        }
        protected override System.Drawing.Bitmap Icon => valroLix.mAddFE;
    }
}
