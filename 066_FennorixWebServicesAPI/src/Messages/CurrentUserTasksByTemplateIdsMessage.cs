/*
 * Filters the current user's tasks by template Guids and selects which template data to include,
 * also by Guid.
 */
using System;

namespace Fennorix.Web.ServicesAPI.Messages
{
    public class CurrentUserTasksByTemplateIdsMessage
    {
        public Guid[] TemplatesFilter { get; set; }
        public Guid[] TemplateDataToInclude { get; set; }
    }
}
