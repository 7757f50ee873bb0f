// Stand-in for the VALRELIO metadata runtime (no registry serves it): JSON file engine, model, builders.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using VALRELIO.Runtime.Metadata.Engine.DynamicBizComponent;
using VALRELIO.Runtime.Metadata.Model.BizComponent;
using VALRELIO.Runtime.Metadata.Model.UI;

namespace VALRELIO.Runtime.Metadata.Engine
{
    public interface IMetadataEngine
    {
        T GetObject<T>(string id);
    }

    public class MetadataEngine(string path) : IMetadataEngine
    {
        public T GetObject<T>(string id)
        {
            return (T)(object)JsonSerializer.Deserialize<BizComponentInfo>(File.ReadAllText(Path.Combine(path, id + ".json")));
        }
    }
}

namespace VALRELIO.Runtime.Metadata.Model.UI
{
    public enum ParameterType
    {
        DynamicUIRuleParameter
    }
}

namespace VALRELIO.Runtime.Metadata.Model.BizComponent
{
    public enum AuthItemLabel
    {
        AssignmentAbility,
        EditOperation
    }

    public class MetadataItem
    {
        public string Name { get; set; }
        public string Alias { get; set; }
        public string Description { get; set; }

        public void SetAlias(CultureInfo culture, string alias)
        {
            Alias = alias;
        }

        public void SetDescription(CultureInfo culture, string description)
        {
            Description = description;
        }
    }

    public interface IBizComponentInfo
    {
        string Name { get; }
        string BaseName { get; }
        string PageCode { get; }
        string Alias { get; }
        string Description { get; }
        List<AuthItemBuilder> AuthItems { get; }
        List<ActivityBuilder> UIActivities { get; }
    }

    public class BizComponentInfo : MetadataItem, IBizComponentInfo
    {
        public string BaseName { get; set; }
        public string PageCode { get; set; }
        public List<AuthItemBuilder> AuthItems { get; } = new List<AuthItemBuilder>();
        public List<ActivityBuilder> UIActivities { get; } = new List<ActivityBuilder>();
    }
}

namespace VALRELIO.Runtime.Metadata.Engine.DynamicBizComponent
{
    public class ExtDataCollection : Dictionary<string, string>
    {
        public void SetValue(string key, string value)
        {
            this[key] = value;
        }
    }

    public class AuthItemBuilder : MetadataItem
    {
        public AuthItemLabel Label { get; set; }
        public string Group { get; set; }
        public string FilterMode { get; set; }
        public string AssignMode { get; set; }
        public ExtDataCollection ExtData { get; } = new ExtDataCollection();
        public List<(string Service, string Operation)> ServiceOperationBindings { get; } = new List<(string, string)>();

        public void AddServiceOperationBinding(string service, string operation)
        {
            ServiceOperationBindings.Add((service, operation));
        }
    }

    public class ActivityBuilder : MetadataItem
    {
        public string UIForm { get; set; }
        public string State { get; set; }
        public string AuthItemName { get; set; }
        public bool IsDefault { get; set; }
        public List<(string Name, string Value, ParameterType Type)> Parameters { get; } = new List<(string, string, ParameterType)>();

        public void SetParaValue(string name, string value, ParameterType type)
        {
            Parameters.Add((name, value, type));
        }
    }

    public class DynamicBizComponentBuilder : BizComponentInfo
    {
        public IBizComponentInfo BizComponentInfo
        {
            get { return this; }
        }

        public AuthItemBuilder AddAuthItem(string name, AuthItemLabel label, string group, string filterMode, string assignMode)
        {
            AuthItemBuilder authItem = new AuthItemBuilder { Name = name, Label = label, Group = group, FilterMode = filterMode, AssignMode = assignMode };
            AuthItems.Add(authItem);
            return authItem;
        }

        public ActivityBuilder AddUIActivity(string name, string uiForm, string state, string authItemName, bool isDefault)
        {
            ActivityBuilder activity = new ActivityBuilder { Name = name, UIForm = uiForm, State = state, AuthItemName = authItemName, IsDefault = isDefault };
            UIActivities.Add(activity);
            return activity;
        }
    }

    public static class DynamicBizComponentManager
    {
        public static DynamicBizComponentBuilder CreateBuilder(IBizComponentInfo baseComponent, string name, string pageCode)
        {
            return new DynamicBizComponentBuilder { Name = name, BaseName = baseComponent.Name, PageCode = pageCode };
        }
    }
}
