/*
 * Builds the one dynamic business component that the script generator publishes: it creates a
 * builder from a base component fetched from the metadata engine, then adds three authorization
 * items and one UI activity to it. Each alias and description is set only for the current culture.
 * The result is returned as an array.
 */
using System.Globalization;
using System.Collections.Generic;
using VALRELIO.Runtime.Metadata.Engine;
using VALRELIO.Runtime.Metadata.Engine.DynamicBizComponent;
using VALRELIO.Runtime.Metadata.Model.BizComponent;
using VALRELIO.Runtime.Metadata.Model.UI;

namespace VALRELIO.InitScript.DynamicBizComponent
{
    internal class InitDataBuilder
    {
        /// <summary>
        /// Returns an array with exactly one component, which the caller hands unchanged to each of
        /// its script facades.
        /// </summary>
        internal static IBizComponentInfo[] InitDBCData(IMetadataEngine engine)
        {
            List<IBizComponentInfo> bizComponents = new List<IBizComponentInfo>();

            string bizComponentName = "GB.LK.IRS.InfoModule";
            string pageCode = "entity.ColumnPageCode";
            // The base is fetched by the same literal that bizComponentName holds, so changing one
            // string without the other makes the lookup and the new name differ.
            IBizComponentInfo baseBizComponent = engine.GetObject<IBizComponentInfo>("GB.LK.IRS.InfoModule");
            DynamicBizComponentBuilder builder = DynamicBizComponentManager.CreateBuilder(baseBizComponent, bizComponentName, pageCode);
            // CurrentCulture is used, so these texts are stored under the culture of the machine
            // that runs the generator.
            builder.SetAlias(CultureInfo.CurrentCulture, "entity.ColumnName");
            builder.SetDescription(CultureInfo.CurrentCulture, "entity.ColumnName栏目编码为:entity.ColumnPageCode");

            #region AuthItem

            // Admin and Look share the AssignmentAbility label with SupportAll and
            // DataIndependent; of the two, only Look is bound to a service operation.
            AuthItemBuilder authItemBuilder = builder.AddAuthItem("Admin", AuthItemLabel.AssignmentAbility, "group", "SupportAll", "DataIndependent");
            authItemBuilder.SetAlias(CultureInfo.CurrentCulture, "entity.ColumnName管理员");
            authItemBuilder.SetDescription(CultureInfo.CurrentCulture, "管理员操作，增删改查等");

            authItemBuilder = builder.AddAuthItem("Look", AuthItemLabel.AssignmentAbility, "group", "SupportAll", "DataIndependent");
            authItemBuilder.SetAlias(CultureInfo.CurrentCulture, "entity.ColumnName浏览");
            authItemBuilder.SetDescription(CultureInfo.CurrentCulture, "某人、某部门对栏目的浏览权限");
            // Binds the Look item to GetInfoList on GB.LK.IRS.Info.
            authItemBuilder.AddServiceOperationBinding("GB.LK.IRS.Info", "GetInfoList");

            // Release differs from the other two items: it is an EditOperation with
            // FilterByInstance over DeptRoleUser, and its BindType is stored in ExtData below.
            authItemBuilder = builder.AddAuthItem("Release", AuthItemLabel.EditOperation, "group", "FilterByInstance", "DeptRoleUser");
            authItemBuilder.SetAlias(CultureInfo.CurrentCulture, "entity.ColumnName发布");
            authItemBuilder.SetDescription(CultureInfo.CurrentCulture, "某人对栏目信息的发布权限");
            authItemBuilder.ExtData.SetValue("BindType", "#Org.OrgUnit");
            #endregion

            #region UIActivity

            string activityName = "paramter";
            ActivityBuilder uiActivityBuilder = builder.AddUIActivity(activityName, "GB.LK.IRS.SelectInformation", "State", null, true);
            uiActivityBuilder.SetAlias(CultureInfo.CurrentCulture, "参数");
            uiActivityBuilder.SetDescription(CultureInfo.CurrentCulture, "参数");
            // This parameter gets the same literal as the pageCode variable, marked as
            // DynamicUIRuleParameter, so the two strings must be changed together.
            uiActivityBuilder.SetParaValue(
                "pageCode",
                "entity.ColumnPageCode",
                ParameterType.DynamicUIRuleParameter);
            #endregion

            // Only this one builder's component is collected, so the array has length one.
            bizComponents.Add(builder.BizComponentInfo);
            return bizComponents.ToArray();
        }
    }
}
