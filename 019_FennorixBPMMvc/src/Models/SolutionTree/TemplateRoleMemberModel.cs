/*
 * Describes one member of a template role by id, member type, name and description. Objects can be
 * built empty or filled at once through the four-argument constructor. MemberType goes to JSON as
 * the enum name instead of its number.
 */
using Fennorix.Common;
using Qframework.Web.Mvc.Models;
using System;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace Fennorix.BPM.Mvc.Models.SolutionTree
{
    public class TemplateRoleMemberModel
    {
        private Guid id;
        private string name;
        private Qframework.Common.TemplateRoleMemberType memberType;
        private string description;

        /// <summary>
        /// Leaves the id as Guid.Empty, the strings null and the member type at its enum's zero
        /// value.
        /// </summary>
        public TemplateRoleMemberModel()
        {
        }

        /// <summary>
        /// Arguments come in the order id, memberType, name, description, which differs from the
        /// order of the properties below.
        /// </summary>
        public TemplateRoleMemberModel(Guid id, Qframework.Common.TemplateRoleMemberType memberType, string name, string description)
        {
            this.id = id;
            this.memberType = memberType;
            this.name = name;
            this.description = description;
        }

        public Guid Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public Qframework.Common.TemplateRoleMemberType MemberType
        {
            get
            {
                return memberType;
            }

            set
            {
                memberType = value;
            }
        }

        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
            }
        }
    }
}
