using System;
using System.Collections.Generic;

namespace Fennorix.BPM.Mvc.Models.ComponentIntegration
{
    [Serializable]
    public class RestWSDataSourceConfigModel : WSBaseDataSourceConfigModel
    {
        public string HttpMethod { get; set; }

        /// <summary>
        /// Headers has no initializer, so it stays null until it is set.
        /// </summary>
        public List<HeaderModel> Headers { get; set; }

        public string InputObject { get; set; }

        public string OutputObject { get; set; }
    }
}
