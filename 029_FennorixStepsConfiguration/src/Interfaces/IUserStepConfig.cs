/*
 * Adds user-facing step options to the scoped settings: a custom form Guid, help text, signature
 * and notification switches, addressee messages and validation mapping Guids.
 */
using Fennorix.BusinessLayer.Messages.Templates;
using System;
using System.Collections.Generic;

namespace Fennorix.Steps.Configuration.Interfaces
{
    public interface IUserStepConfig : IScopedConfig
    {
        Guid CustomFormId { get; set; }
        string HelpText { get; set; }
        bool RequiresSignature { get; set; }
        bool SendsNotifications { get; set; }
        List<TemplateStepAddresseeMessage> Addressees { get; set; }
        List<Guid> ValidationMappings { get; set; }
    }
}
