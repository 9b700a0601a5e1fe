/*
 * A script's view of one running flow: its identity, template, version, start date and starter are
 * get-only, while name, description, importance, progress, flag and current stage can be set.
 */
using System;
using System.Collections.Generic;

namespace Fennorix.Steps.Configuration.Scripting
{
    public interface IFlowContext
    {
        long FlowCorrelativeID { get; }
        Guid FlowID { get; }
        Guid TemplateID { get; }
        Guid VersionID { get; }
        string Name { get; set; }
        string Description { get; set; }
        /// <summary>
        /// Importance and Progress are bytes, so they hold 0 to 255.
        /// </summary>
        byte Importance { get; set; }
        byte Progress { get; set; }
        string Flag { get; set; }
        DateTime StartDate { get; }
        Guid StarterUserID { get; }
        List<Data> Data { get; }
        List<Role> Roles { get; }
        List<Attachment> Attachments { get; }
        FlowStage CurrentStage { get; set; }
        /// <summary>
        /// Each lookup comes in a pair, by Guid id or by name.
        /// </summary>
        Attachment GetAttachment(Guid id);
        Attachment GetAttachment(string name);
        Data GetData(Guid id);
        Data GetData(string name);
        Role GetRole(Guid id);
        Role GetRole(string name);
    }
}
