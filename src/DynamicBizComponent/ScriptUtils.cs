/*
 * Reads InitScriptConfig.json from the current working directory, builds a metadata engine over
 * the configured MetadataPath, and passes the configuration and that engine to a caller-supplied
 * action; CreateScriptFile writes a finished script into a given folder and prints its full path
 * to the console.
 */
using System;
using System.IO;
using System.Text.Json;
using VALRELIO.Runtime.Metadata.Engine;

namespace VALRELIO.InitScript.Common
{
    public class InitScriptConfig
    {
        public string ScriptFileOutputPath { get; set; }
        public bool IsPublishPortalMenu { get; set; }
        public string MetadataPath { get; set; }
    }

    public class InitScriptContext
    {
        public IMetadataEngine Engine { get; set; }
    }

    public static class ScriptUtils
    {
        private const string ConfigFileName = "InitScriptConfig.json";

        public static void DoInitScriptAction(Action<InitScriptConfig, InitScriptContext> action)
        {
            InitScriptConfig config = JsonSerializer.Deserialize<InitScriptConfig>(File.ReadAllText(ConfigFileName));
            InitScriptContext context = new InitScriptContext { Engine = new MetadataEngine(config.MetadataPath) };
            action(config, context);
        }

        public static void CreateScriptFile(string title, string path, string fileName, string script)
        {
            string file = Path.Combine(path, fileName);
            // WriteAllText replaces any existing file of that name and throws if the folder does
            // not exist.
            File.WriteAllText(file, script);
            Console.WriteLine("已生成" + title + "初始化脚本：" + file);
        }
    }
}
