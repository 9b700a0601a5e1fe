/*
 * Holds the state of an AI template generation request: the prompt, the template it is tied to and
 * a status value, each a plain settable field.
 */
using System;

namespace Fennorix.BusinessLayer.Messages.Licenses
{
    public class AITemplateGenerationConfirmationMessage
    {
        /// <summary>
        /// A public parameterless constructor lets object initializers and XmlSerializer build an
        /// empty instance.
        /// </summary>
        public AITemplateGenerationConfirmationMessage() { }

        /// <summary>
        /// Sets only the prompt; TemplateId stays Guid.Empty and Status keeps its enum zero value
        /// until assigned.
        /// </summary>
        public AITemplateGenerationConfirmationMessage(string prompt)
        {
            this.prompt_ = prompt;
        }

        private Guid templateId_;

        public Guid TemplateId
        {
            get
            {
                return this.templateId_;
            }
            set
            {
                this.templateId_ = value;
            }
        }

        private string prompt_;

        public string Prompt
        {
            get
            {
                return this.prompt_;
            }
            set
            {
                this.prompt_ = value;
            }
        }

        private Fennorix.Common.AITemplateGenerationStatus status_;

        public Fennorix.Common.AITemplateGenerationStatus Status
        {
            get
            {
                return this.status_;
            }
            set
            {
                this.status_ = value;
            }
        }
    }
}
