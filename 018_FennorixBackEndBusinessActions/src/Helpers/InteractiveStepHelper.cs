/*
 * Classifies a template step by the name of the first child node of its configuration XML. A start
 * event or a user task counts as user-interactive, and GetStepInteractiveType maps those same two
 * names to InteractiveStepType values.
 */
using System;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.EventHub.Connection.Constants;
using Fennorix.EventHub.Dtos;

namespace Fennorix.BackEnd.BusinessActions.Helpers
{
    public static class InteractiveStepHelper
    {
        public static bool IsUserInteractive(TemplateStepMessage step)
        {
            return IsStartEvent(step) || IsUserTask(step);
        }

        public static bool IsStartEvent(TemplateStepMessage step)
        {
            return step.ConfigurationXml.FirstChild.Name == ElementNames.Bpmn.StartEvent;
        }

        public static bool IsUserTask(TemplateStepMessage step)
        {
            return step.ConfigurationXml.FirstChild.Name == ElementNames.Bpmn.UserTask;
        }

        public static InteractiveStepType GetStepInteractiveType(TemplateStepMessage step)
        {
            switch (step.ConfigurationXml.FirstChild.Name)
            {
                case ElementNames.Bpmn.StartEvent:
                    return InteractiveStepType.StartEvent;
                case ElementNames.Bpmn.UserTask:
                    return InteractiveStepType.UserTask;
                default:
                    // Any other first element name throws instead of returning a default, so
                    // callers should check IsUserInteractive first.
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
