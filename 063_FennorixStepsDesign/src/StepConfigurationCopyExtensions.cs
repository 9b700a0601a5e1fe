using System;
using System.Linq;
using Fennorix.Steps.Configuration.Evaluation;
using Fennorix.Steps.Configuration.Formula;
using Qframework.Common;

namespace Fennorix.Steps.Design
{
    /// <summary>
    /// Moves the ids a step configuration's parts refer to onto the ids of their copies. Only ids the copy has
    /// already mapped (the copied steps and connections) change; data and parameters keep theirs.
    /// </summary>
    public static class StepConfigurationCopyExtensions
    {
        public static void ChangeStepConfigurationIds(this EvaluationBase evaluation, GuidCopyManager guidCopyManager)
        {
            // A void evaluation refers to nothing; the conditions of this version name no step.
        }

        public static void ChangeStepConfigurationIds(this Operation operation, GuidCopyManager guidCopyManager)
        {
            operation.ReturnValue = CopiedIdOrSame(operation.ReturnValue, guidCopyManager);
            if (operation.FirstOperand != null) operation.FirstOperand.ItemId = CopiedIdOrSame(operation.FirstOperand.ItemId, guidCopyManager);
            if (operation.SecondOperand != null) operation.SecondOperand.ItemId = CopiedIdOrSame(operation.SecondOperand.ItemId, guidCopyManager);
        }

        private static Guid CopiedIdOrSame(Guid id, GuidCopyManager guidCopyManager)
        {
            return guidCopyManager.GetMappings(mapping => mapping.Key == id).Select(mapping => mapping.Value.NewId).DefaultIfEmpty(id).First();
        }
    }
}
