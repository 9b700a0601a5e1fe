/*
 * Holds one user's task count and decimal average task time; unlike UserTaskLoadResponse, it has
 * no per-status breakdown or custom equality.
 */
using System;

namespace Fennorix.BusinessLayer.Messages.Statistics
{
    [Serializable]
    public class TemplateUserTaskResponse
    {
        public decimal TaskAverageTime { get; set; }
        public int TaskCount { get; set; }
        public string UserName { get; set; }
        public Guid UserId { get; set; }
    }
}
