/*
 * Describes one user's task load: total count, average time, and a list breaking task counts down
 * by StepStatus.
 */
using System;
using System.Collections.Generic;
using Fennorix.Common;

namespace Fennorix.BusinessLayer.Statistics
{
    public class UserTaskLoad
    {
        // In hours
        public decimal TaskAverageTime { get; set; }

        public List<UserTaskLoadByStatus> LoadByStatus { get; set; }

        public int TaskCount { get; set; }

        public String UserName { get; set; }

        public Guid UserId { get; set; }
    }

    /// <summary>
    /// One breakdown entry: the task count for a single step status.
    /// </summary>
    public class UserTaskLoadByStatus
    {
        public int TaskCount { get; set; }

        public StepStatus TaskStatus { get; set; }
    }
}
