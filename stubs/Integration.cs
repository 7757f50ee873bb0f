// Stand-in for the VALRELIO integration facades (no registry serves them): components to INSERT scripts.
using System.Linq;
using VALRELIO.Integration.Common;
using VALRELIO.Runtime.Metadata.Engine;
using VALRELIO.Runtime.Metadata.Model.BizComponent;

namespace VALRELIO.Integration.Common
{
    public class BizForm
    {
        public IBizComponentInfo Component { get; set; }
    }

    public static class BizFormUtils
    {
        public static BizForm[] ConvertToBizForm(IBizComponentInfo[] components)
        {
            return components.Select(c => new BizForm { Component = c }).ToArray();
        }
    }

    internal static class SqlUtils
    {
        internal static string Insert(string table, params object[] values)
        {
            return "INSERT INTO " + table + " VALUES ('" + string.Join("', '", values.Select(v => (v + "").Replace("'", "''"))) + "');\n";
        }
    }
}

namespace VALRELIO.Integration
{
    public static class AuthFacade
    {
        public static string GetPublishScript(BizForm[] forms, IMetadataEngine engine)
        {
            return string.Concat(forms.SelectMany(f => f.Component.AuthItems.Select(i =>
                SqlUtils.Insert("AuthItem", f.Component.Name, i.Name, i.Alias, i.Label, i.Group, i.FilterMode, i.AssignMode, string.Join(";", i.ExtData))
                + string.Concat(i.ServiceOperationBindings.Select(b => SqlUtils.Insert("AuthOperation", f.Component.Name, i.Name, b.Item1, b.Item2))))));
        }
    }
}

namespace VALRELIO.Integration.DynamicBizComponent
{
    public static class DBCFacade
    {
        public static string GetInitScript(IBizComponentInfo[] components)
        {
            return string.Concat(components.Select(c =>
                SqlUtils.Insert("DBC", c.Name, c.BaseName, c.PageCode, c.Alias, c.Description)
                + string.Concat(c.UIActivities.Select(a => SqlUtils.Insert("DBC_UIActivity", c.Name, a.Name, a.Alias, a.UIForm, a.State, string.Join(";", a.Parameters))))));
        }
    }

    public static class DBCModuleTreeFacade
    {
        public static string GetPublishScript(IBizComponentInfo[] components)
        {
            return string.Concat(components.Select(c => SqlUtils.Insert("ModuleTree", c.BaseName, c.Name, c.Alias)));
        }
    }

    public static class DBCPortalFacade
    {
        public static string GetPublishScript(BizForm[] forms, bool isPublishPortalMenu)
        {
            return string.Concat(forms.Select(f => SqlUtils.Insert("PortalEntry", f.Component.Name, f.Component.Alias)
                + (isPublishPortalMenu ? SqlUtils.Insert("PortalMenu", f.Component.Name, f.Component.Alias, f.Component.PageCode) : "")));
        }
    }
}
