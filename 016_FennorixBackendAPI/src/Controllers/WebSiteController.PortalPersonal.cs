using System;
using System.Collections.Generic;
using System.Web.Http;
using Fennorix.Backend.API.Filters;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Fennorix.Backend.API.Controllers
{
    /// <summary>
    /// The portal's lists of the user's own KPIs and dashboards, beside the "My" operations that read and save one.
    /// </summary>
    public partial class WebSiteController
    {
        [HttpPut]
        [Session(ToolOperation.ToolConfiguration)]
        public List<TemplateKpiMessage> GetMyTemplateKpis(TemplateKpiRequestResponse req)
        {
            return TemplateKpiAction.GetMyTemplateKpis(req);
        }

        [HttpPut]
        [Session(ToolOperation.ToolConfiguration)]
        public List<CustomDashboardMessage> GetMyCustomDashboards(CustomDashboardRequest req)
        {
            return CustomDashboardAction.GetMyCustomDashboards(req);
        }
    }

    /// <summary>
    /// Reads a dashboard's item as the message its ItemType names: the portal sends the items of
    /// UpdateCustomDashboardItems and the like without their message types.
    /// </summary>
    public class DashboardItemMessageConverter : JsonConverter
    {
        private static readonly Type[] ItemMessageTypes = { typeof(CustomViewDashboardItemMessage), typeof(CustomChartDashboardItemMessage), typeof(CustomKpiDashboardItemMessage) };

        public override bool CanWrite => false;

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(CustomDashboardItemMessage);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
                return null;
            JObject item = JObject.Load(reader);
            object message = item["ItemType"] == null ? new CustomDashboardItemMessage()
                : Activator.CreateInstance(ItemMessageTypes[(int)item["ItemType"].ToObject<DashboardItemType>()]);
            serializer.Populate(item.CreateReader(), message);
            return message;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }
    }
}
