/*
 * Installs into a fresh temp root and checks that the static isInstalled goes from false to true,
 * and that the template then holds the SCENARIO_ID placeholder that EngineRunTests replaces.
 * isInstalled takes no root, so the ProgramPath collection keeps tests like this from running at
 * the same time.
 */
using System.IO;
using XenInstallerDLL;
using Xunit;

namespace Tests.Scenario
{
    /// <summary>
    /// What the start (App.Application_Startup) installs before New Set / New Scenario read the
    /// template from ScenarioInputTemplatePath_.
    /// </summary>
    [Collection("ProgramPath")]
    public class InstallTests
    {
        [Fact]
        public void A_fresh_install_holds_the_new_scenario_template_and_counts_as_installed()
        {
            string root = Path.Combine(ScenarioTestFiles.NewDir("install"), "xenbin");
            var install = new XenarixInstall(root);
            Assert.False(XenarixInstall.isInstalled());

            install.install();

            Assert.True(XenarixInstall.isInstalled());
            string template = File.ReadAllText(Path.Combine(ProgramPath.ScenarioInputTemplatePath_, "scen_template.xen"));
            Assert.Contains("SCENARIO_ID=TESTSCENTEMPLATEID;", template);
        }
    }
}
