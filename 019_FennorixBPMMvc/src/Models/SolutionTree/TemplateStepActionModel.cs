/*
 * Holds one action of a step: its time settings as XML, its action kind, the addressee ids and its
 * own id.
 */
using Fennorix.Common;
using System;
using System.Collections.Generic;
using System.Xml;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Fennorix.BPM.Mvc.Models.SolutionTree
{
    public class TemplateStepActionModel
    {
        private XmlDocument timeInfo;
        public XmlDocument TimeInfo { get => timeInfo; set => timeInfo = value; }

        private ActionType actionClass;
        [JsonConverter(typeof(StringEnumConverter))]//Serializes and Deserializes model with Enum's string value, not number.
        public ActionType ActionClass { get => actionClass; set => actionClass = value; }

        /// <summary>
        /// Has no initializer, so it is null until a caller assigns a list.
        /// </summary>
        private List<Guid> addressees;
        public List<Guid> Addressees { get => addressees; set => addressees = value; }

        private Guid id;
        /// <summary>
        /// Virtual, so a derived model can change how its id is read or stored.
        /// </summary>
        public virtual Guid Id { get => id; set => id = value; }
    }
}
