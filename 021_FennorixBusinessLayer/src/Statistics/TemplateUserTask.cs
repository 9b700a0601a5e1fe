/*
 * Holds one user's task count and average task time, like UserTaskLoad without the per-status
 * breakdown.
 */
using System;

namespace Fennorix.BusinessLayer.Statistics
{
    public class TemplateUserTask
    {
        public decimal TaskAverageTime { get; set; }
        public int TaskCount { get; set; }
        public String UserName { get; set; }
        public Guid UserId { get; set; }
    }
}
