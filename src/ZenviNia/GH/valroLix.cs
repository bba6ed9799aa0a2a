/*
 * Registers this plug-in's Grasshopper category and document event hooks at priority load, and
 * aborts loading unless the companion Rhino plug-in is installed and loaded. The priority class
 * stores itself in the static Instance when constructed. It passes document added and removed
 * events to one shared event handler field. The banner class reports icon, description, name and
 * version to Grasshopper, taking name and version from the ggAssembly statics.
 */
#pragma warning disable CS1591
using System;
using System.Drawing;
using System.Windows.Forms;

using Grasshopper.Kernel;
using Rhino.PlugIns; using ZenviNia.GH.Structure;

namespace ZenviNia.GH
{
    public class valroLixAssembly : GH_AssemblyPriority
    {
        internal valroLixEventHandler mEventHandler = new valroLixEventHandler();

        public static valroLixAssembly Instance { get; private set; }
        public valroLixAssembly()
        {
			Instance = this;
		}
        internal bool mInsideRevit = false;
        internal bool isLoaded = false;
        public override GH_LoadingInstruction PriorityLoad()
		{
			// isLoaded makes repeated calls return Proceed at once, so the category names and
			// event subscriptions are added only on the first call.
			if (isLoaded)
				return GH_LoadingInstruction.Proceed;

			// The flag is set before the work below, so if that work throws, a later call still
			// returns Proceed rather than trying again.
			isLoaded = true;
			try
			{
				GH_ComponentServer server = Grasshopper.Instances.ComponentServer;
				server.AddCategoryShortName(valroLix.mGHCat, valroLix.mGHCatShortName);
				server.AddCategorySymbolName(valroLix.mGHCat, 'A');

				GH_DocumentServer docServer = Grasshopper.Instances.DocumentServer;
				if (docServer != null)
				{
					docServer.DocumentAdded += new GH_DocumentServer.DocumentAddedEventHandler(mEventHandler.OnDocumentAdded);
					docServer.DocumentRemoved += new GH_DocumentServer.DocumentRemovedEventHandler(mEventHandler.OnDocumentRemoved);
				}
				Guid plugInId = ggPluginBasic.mPlugInID;
				PlugIn.GetInstalledPlugInFolders();
				PlugInInfo plugInInfo = PlugIn.GetPlugInInfo(plugInId);
				// A missing or unloaded Rhino plug-in aborts loading; headless sessions skip the
				// logged message and the dialog but still abort.
				if (plugInInfo == null || !plugInInfo.IsLoaded)
                {
					if (!Rhino.RhinoApp.IsRunningHeadless)
					{
						string location = GetType().Assembly.Location;
						string docPath = string.IsNullOrEmpty(location) ? "" : System.IO.Path.GetDirectoryName(GetType().Assembly.Location);
						string msg = "XX Rhino Plugin related to " + ggAssembly.mName + " not loaded, check load protection in Rhino plugin options or contact support@zenvinia.com";
						ggBasic.printMessage(msg + " " + docPath);
						MessageBox.Show(msg);
					}
					return GH_LoadingInstruction.Abort;
                }

				return GH_LoadingInstruction.Proceed;
			}
			catch (Exception ex)
			{ MessageBox.Show("Error in establishing " + ggAssembly.mName + ", please contact Alex.  " + ex.Message + " " + ex.StackTrace); }
			// Reached only after an exception, once its message and stack trace have been shown.
			return GH_LoadingInstruction.Abort;
		}
	}
	public class sdrGHBanner : GH_AssemblyInfo
	{
		public override Bitmap Icon
		{
			get { return Properties.Resources.etabs24x24; }
		}

		public override string Description
		{
			get { return "Components to generate Etabs Structural Analysis Data"; }
		}
        public override string Name => ggAssembly.mName;

        public override string Version
		{
			get { return ggAssembly.Version; }
		}
		public override string AssemblyVersion
		{
			get { return ggAssembly.Version; }
		}
		public override string AuthorContact
		{
			get { return "support@zenvinia.com"; }
		}
		public override string AuthorName
		{
			get { return "ZenviNia Pty Ltd"; }
		}

		public sdrGHBanner() { }
	}
}
