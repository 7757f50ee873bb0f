/*
 * Runs the program's entry point inside a fresh temporary folder that holds a generated
 * InitScriptConfig.json and, optionally, a JSON file for the base component GB.LK.IRS.InfoModule,
 * then checks Environment.ExitCode and the .gsql files under output. With the base component, the
 * four numbered scripts are expected, the portal one carrying PortalMenu rows only when the flag
 * is true; without it, exit code 1 and an empty output folder are expected.
 */
using System;
using System.IO;
using VALRELIO.InitScript.Common;
using Xunit;

namespace VALRELIO.InitScript.DynamicBizComponent.Tests
{
    public class ProgramTests
    {
        private static void Run(bool withBaseComponent, bool isPublishPortalMenu)
        {
            string folder = Directory.CreateTempSubdirectory().FullName;
            File.WriteAllText(Path.Combine(folder, "InitScriptConfig.json"),
                "{\"ScriptFileOutputPath\":\"output\",\"MetadataPath\":\".\",\"IsPublishPortalMenu\":" + (isPublishPortalMenu ? "true}" : "false}"));
            if (withBaseComponent)
            {
                File.WriteAllText(Path.Combine(folder, "GB.LK.IRS.InfoModule.json"), "{\"Name\":\"GB.LK.IRS.InfoModule\"}");
            }
            // The config's bare file name, the MetadataPath "." and the relative output paths in
            // the assertions all resolve against this current directory, which the whole process
            // shares.
            Directory.SetCurrentDirectory(folder);
            // Cleared first so an exit code left by an earlier run cannot decide the next
            // assertion.
            Environment.ExitCode = 0;
            typeof(ScriptUtils).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void WritesTheFourScripts(bool isPublishPortalMenu)
        {
            Run(true, isPublishPortalMenu);

            Assert.Equal(0, Environment.ExitCode);
            Assert.Contains("'paramter', '参数', 'GB.LK.IRS.SelectInformation', 'State', '(pageCode, entity.ColumnPageCode", File.ReadAllText("output/500.DBC.init_data.gsql"));
            Assert.Contains("'GB.LK.IRS.InfoModule', 'entity.ColumnName'", File.ReadAllText("output/501.DBC.ModelTree.init_data.gsql"));
            string auth = File.ReadAllText("output/502.DBC.Auth.init_data.gsql");
            Assert.Contains("'Look', 'GB.LK.IRS.Info', 'GetInfoList'", auth);
            Assert.Contains("'FilterByInstance', 'DeptRoleUser', '[BindType, #Org.OrgUnit]'", auth);
            string portal = File.ReadAllText("output/503.DBC.Portal.init_data.gsql");
            Assert.Contains("PortalEntry", portal);
            Assert.Equal(isPublishPortalMenu, portal.Contains("PortalMenu"));
        }

        [Fact]
        public void MissingBaseComponentFailsWithoutScripts()
        {
            Run(false, true);

            Assert.Equal(1, Environment.ExitCode);
            // GetFiles throws when output is missing, so the folder must exist even though no
            // script is written.
            Assert.Empty(Directory.GetFiles("output"));
        }
    }
}
