/*
 * Adds a subject to the user-step settings of UserStepConfigBase; the constructor starts it as
 * empty rather than null.
 */
using System;
using Fennorix.Steps.Configuration;
using Fennorix.Steps.Configuration.Interfaces;

namespace Fennorix.Bpmn.Configuration.Activities
{
    [Serializable]
    public class UserNotificationTaskConfiguration : UserStepConfigBase 
    {
        public UserNotificationTaskConfiguration()
        {
            Subject = String.Empty;
        }
       
        public string Subject { get; set; }
    }
}
