/*
 * Holds the settings of a step a user answers on top of the timed evaluable user-step base: a
 * subject, lists of final and terminal responses, response options, a confirmation message and a
 * time-out connector.
 */
using System;
using Fennorix.Steps.Configuration;
using Fennorix.Steps.Configuration.Interfaces;
using System.Collections.Generic;


namespace Fennorix.Bpmn.Configuration.Activities
{
    [Serializable]
    public class UserTaskConfiguration : UserTimedEvaluableStepConfigBase, IWithConfirmationMessageConfig
    {
        public UserTaskConfiguration()
        {
            TimeOutConnector = String.Empty;
            Subject = String.Empty;
            FinalResponses = new List<string>();
            TerminalResponses = new List<string>();
            // Of the three response flags, only AllowQuickResponse starts true; the response lists
            // start empty, not null.
            AddResponseToComments = false;
            AllowQuickResponse = true;
            AllowRespondAsGuest = false;
            ConfirmationMessageToUser = string.Empty;
        }
       
        public string TimeOutConnector { get; set; }
        public string Subject { get; set; }
        public List<string> FinalResponses { get; set; }
        public List<string> TerminalResponses { get; set; }
        public bool AddResponseToComments { get; set; }
        public bool AllowQuickResponse { get; set; }
        public bool AllowRespondAsGuest { get; set; }
        public string ConfirmationMessageToUser { get; set; }
    }
}
