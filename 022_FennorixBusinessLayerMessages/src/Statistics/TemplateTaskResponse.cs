/*
 * Groups per-user load entries under one task id and name; Users stays null until set, since
 * nothing initializes it.
 */
using System;
using System.Collections.Generic;

namespace Fennorix.BusinessLayer.Messages.Statistics
{
    [Serializable]
    public class TemplateTaskResponse
    {
        public Guid TaskId { get; set; }
        public string Name { get; set; }
        public List<UserTaskLoadResponse> Users { get; set; }
    }
}
