using System;
using Fennorix.Common;

namespace Fennorix.BusinessLayer.License
{
    /// <summary>
    /// One AI template generation of a user: its prompt, the template made and how it ended.
    /// </summary>
    public class AITemplateGenerationRegistry
    {
        public Guid TemplateId { get; set; }

        public Guid UserId { get; set; }

        public string Prompt { get; set; }

        public AITemplateGenerationStatus Status { get; set; }

        public DateTime Date { get; set; }
    }
}
