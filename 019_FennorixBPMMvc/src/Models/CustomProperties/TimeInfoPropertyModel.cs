using System;
using System.Collections.Generic;
using Fennorix.Common;
using Fennorix.Steps.Configuration;
using Qframework.Web.Mvc.Models.CustomProperties;

namespace Fennorix.BPM.Mvc.Models.CustomProperties
{
    /// <summary>
    /// A time limit (a span or a date, relative or absolute) edited through its subcomponents, which
    /// follow the property's scope.
    /// </summary>
    public class TimeInfoPropertyModel : BPMPropertyModel
    {
        public Guid ContainerId { get; set; }

        public TimeInfo TimeInfo { get; set; }

        public TimeUnit DefaultUnit { get; set; }

        public bool AllowRelative { get; set; }

        public bool AllowData { get; set; }

        public Dictionary<string, PropertyModel> Subcomponents { get; set; } = new Dictionary<string, PropertyModel>();
    }
}
