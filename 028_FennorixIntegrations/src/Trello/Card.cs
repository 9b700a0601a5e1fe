using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fennorix.Integrations.Trello
{
    /// <summary>
    /// A Trello card
    /// </summary>
    public class Card
    {
        /// <summary>
        /// The list id
        /// </summary>
        [JsonProperty("idList")]
        public string ListId { get; set; }

        /// <summary>
        /// The name
        /// </summary>
        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// The description
        /// </summary>
        [JsonProperty("desc")]
        public string Description { get; set; }

        /// <summary>
        /// The closed status
        /// </summary>
        [JsonProperty("closed")]
        public bool Closed { get; set; }

        /// <summary>
        /// The member ids
        /// </summary>
        [JsonProperty("idMembers")]
        public List<string> MemberIds { get; set; }

        /// <summary>
        /// The label ids
        /// </summary>
        [JsonProperty("idLabels")]
        public List<string> LabelIds { get; set; }

        /// <summary>
        /// The board id
        /// </summary>
        [JsonProperty("idBoard")]
        public string BoardId { get; set; }

        /// <summary>
        /// The due date
        /// </summary>
        [JsonProperty("due")]
        public DateTimeOffset? DueDate { get; set; }

        /// <summary>
        /// For folders : URL for attachment (file or folder)
        /// </summary>
        [JsonProperty("urlSource")]
        public string AttachmentUrl { get; set; }

        /// <summary>
        /// The member user names
        /// </summary>
        public List<string> MemberUsersNames { get; set; }

        /// <summary>
        /// List of label names
        /// </summary>
        public List<string> LabelNames { get; set; }

        /// <summary>
        /// Board name
        /// </summary>
        public string BoardName { get; set; }

        /// <summary>
        /// List name
        /// </summary>
        public string ListName { get; set; }

        /// <summary>
        /// Should serialize member ids
        /// </summary>
        public bool ShouldSerializeMemberIds() => MemberIds?.Any(memberId => !string.IsNullOrEmpty(memberId)) ?? false;

        /// <summary>
        /// Should serialize label ids
        /// </summary>
        public bool ShouldSerializeLabelIds() => LabelIds?.Any(labelId => !string.IsNullOrEmpty(labelId)) ?? false;
    }
}
