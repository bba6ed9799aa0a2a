/*
 * Checks that the Grasshopper assembly's priority load goes ahead and registers the welreTix
 * category's short name when the Rhino plug-in from the same assembly is loaded, and that it
 * aborts when that plug-in is not loaded.
 */
using System.Linq;
using Grasshopper.Kernel;
using Rhino.PlugIns;
using Xunit;
using ZenviNia;
using ZenviNia.GH;

namespace ZenviNia.Tests
{
    [Collection("host")]
    public class StartTests
    {
        [Fact]
        public void PriorityLoadProceedsWhenTheRhinoPlugInIsLoaded()
        {
            // Without this, plug-ins loaded by another test would still count as loaded.
            PlugIn.UnloadPlugIns();
            var loaded = PlugIn.LoadPlugIns(typeof(valroLixAssembly).Assembly);
            Assert.Contains(loaded, p => p.Id == ggPluginBasic.mPlugInID);

            Assert.Equal(GH_LoadingInstruction.Proceed, new valroLixAssembly().PriorityLoad());
            Assert.Equal("wTix", Grasshopper.Instances.ComponentServer.CategoryShortNames["welreTix"]);
        }

        [Fact]
        public void PriorityLoadAbortsWithoutTheRhinoPlugIn()
        {
            PlugIn.UnloadPlugIns();
            Assert.Equal(GH_LoadingInstruction.Abort, new valroLixAssembly().PriorityLoad());
        }
    }
}
