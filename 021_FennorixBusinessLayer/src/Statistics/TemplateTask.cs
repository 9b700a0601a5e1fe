/*
 * Groups per-user load entries under one task, identified by its id and name.
 */
using System;
using System.Collections.Generic;

namespace Fennorix.BusinessLayer.Statistics
{
    public class TemplateTask
    {
        public Guid TaskId { get; set; }
        public String Name { get; set; }
        public List<UserTaskLoad> Users { get; set; }
    }
}
