/*
 * Console entry point that writes four initialization script files for the dynamic business
 * component. Main passes GenerateScript to ScriptUtils.DoInitScriptAction. GenerateScript stores
 * the config and context it receives in static fields, builds the components once, and then runs
 * four generators that read those fields. Any exception that reaches Main is printed and sets exit
 * code 1.
 */
using VALRELIO.InitScript.Common;
using VALRELIO.Integration;
using VALRELIO.Integration.Common;
using VALRELIO.Integration.DynamicBizComponent;
using System;
using System.IO;
using VALRELIO.Runtime.Metadata.Model.BizComponent;

namespace VALRELIO.InitScript.DynamicBizComponent
{
    internal class Program
    {
        /// <summary>
        /// The file names carry the prefixes 500 to 503, in the same order in which GenerateScript
        /// runs their generators.
        /// </summary>
        private const string DBCScriptFileName = "500.DBC.init_data.gsql";
        private const string DBCModelTreeScriptFileName = "501.DBC.ModelTree.init_data.gsql";
        private const string DBCAuthScriptFileName = "502.DBC.Auth.init_data.gsql";
        private const string DBCPortalScriptFileName = "503.DBC.Portal.init_data.gsql";
        /// <summary>
        /// Shared static state is assigned in GenerateScript and read by every Generate method, so
        /// a generator that dereferences _config or _context throws a null reference if it runs
        /// first.
        /// </summary>
        private static IBizComponentInfo[] _bizComponents = null;
        private static InitScriptConfig _config = null;
        private static InitScriptContext _context = null;

        private static void Main(string[] args)
        {
            // Failures end here without being rethrown, so the process exits normally but reports
            // failure through ExitCode 1.
            try
            {
                // 执行操作
                ScriptUtils.DoInitScriptAction(GenerateScript);
            }
            catch (Exception ex)
            {
                Console.WriteLine("生成初始化数据失败： " + ex);
                Environment.ExitCode = 1;
            }
        }

        private static void GenerateScript(InitScriptConfig config, InitScriptContext context)
        {
            // These fields must be assigned before anything else, because the generators read them
            // instead of taking parameters.
            _config = config;
            _context = context;

            // 创建输出文件夹
            if (!Directory.Exists(_config.ScriptFileOutputPath))
            {
                Directory.CreateDirectory(_config.ScriptFileOutputPath);
            }

            // The components are built once and shared by all four scripts, so each file describes
            // the same set.
            _bizComponents = InitDataBuilder.InitDBCData(_context.Engine);
            GenerateDBCInitScript();
            GenerateDBCModuleTreeInitScript();
            GenerateDBCAuthInitScript();
            GenerateDBCPortalInitScript();
            Console.WriteLine("生成初始化数据完成");
        }

        private static void GenerateDBCInitScript()
        {
            // 动态业务组件内容生成
            Console.WriteLine("正在生成动态业务组件初始化脚本...");
            ScriptUtils.CreateScriptFile("动态业务组件", _config.ScriptFileOutputPath, DBCScriptFileName, DBCFacade.GetInitScript(_bizComponents));
        }

        private static void GenerateDBCModuleTreeInitScript()
        {
            Console.WriteLine("正在生成模块树初始化脚本...");
            string script = DBCModuleTreeFacade.GetPublishScript(_bizComponents);
            ScriptUtils.CreateScriptFile("模块树", _config.ScriptFileOutputPath, DBCModelTreeScriptFileName, script);
        }

        private static void GenerateDBCAuthInitScript()
        {
            Console.WriteLine("正在生成权限初始化脚本...");
            // The auth script needs both the components converted to biz forms and the engine; the
            // conversion is repeated separately for the portal script.
            string script = AuthFacade.GetPublishScript(BizFormUtils.ConvertToBizForm(_bizComponents), _context.Engine);
            ScriptUtils.CreateScriptFile("权限", _config.ScriptFileOutputPath, DBCAuthScriptFileName, script);
        }

        private static void GenerateDBCPortalInitScript()
        {
            Console.WriteLine("正在生成门户初始化脚本...");
            // The portal facade also receives the IsPublishPortalMenu setting from config.
            string script = DBCPortalFacade.GetPublishScript(BizFormUtils.ConvertToBizForm(_bizComponents), _config.IsPublishPortalMenu);
            ScriptUtils.CreateScriptFile("门户", _config.ScriptFileOutputPath, DBCPortalScriptFileName, script);
        }
    }
}
