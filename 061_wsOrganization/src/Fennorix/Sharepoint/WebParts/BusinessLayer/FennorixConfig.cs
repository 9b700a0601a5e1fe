using System;
using System.Collections;
using System.Web.Configuration;

namespace Fennorix.Sharepoint.WebParts.BusinessLayer
{
    /// <summary>
    /// The web parts' settings, from the host application's appSettings: FennorixUrl (the ASMX
    /// services), BackendUrl, FennorixUser and FennorixPassword (the account the web parts call
    /// them as), and per list type: ListKeys.{type} (the key columns, comma separated),
    /// DefaultAction.{type}, ClientFunction.{type}.{action}, CustomActions.{type} ("text|function"
    /// pairs separated by ";"), ScriptBlock.{type}; GlobalScriptBlock. A missing setting is empty.
    /// </summary>
    public static class FennorixConfig
    {
        public static string GetConfigValue(string key)
        {
            return WebConfigurationManager.AppSettings[key] ?? string.Empty;
        }

        public static ArrayList GetListKeys(Guid viewId, string listType)
        {
            return new ArrayList(GetConfigValue("ListKeys." + listType).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
        }

        public static ArrayList GetCustomActions(Guid viewId, string listType, string language)
        {
            var actions = new ArrayList();
            foreach (var action in GetConfigValue("CustomActions." + listType).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var parts = action.Split(new[] { '|' }, 2);
                actions.Add(new CustomAction(parts[0], parts.Length > 1 ? parts[1] : string.Empty));
            }

            return actions;
        }

        public static string GetDefaultAction(Guid viewId, string listType)
        {
            return GetConfigValue("DefaultAction." + listType);
        }

        public static string GetClientFunction(Guid viewId, string listType, string actionId)
        {
            return GetConfigValue("ClientFunction." + listType + "." + actionId);
        }

        public static string GetGlobalScriptBlock()
        {
            return GetConfigValue("GlobalScriptBlock");
        }

        public static string GetCustomScriptBlock(Guid viewId, string listType)
        {
            return GetConfigValue("ScriptBlock." + listType);
        }
    }
}
