/*
 * Groups per-step validation errors under one template version result, which reports errors when
 * any step has at least one message.
 */
namespace Fennorix.BPM.Mvc.Models
{
	using System;
	using System.Collections.Generic;
	using Fennorix.BusinessLayer.Messages.Templates;

	
	public class TemplateStepValidationResultModel
	{
		public List<string> ValidationErrors { get; set; }

		public Guid TemplateStepId { get; set; }
	}

	public class TemplateVersionValidationResultModel
	{
		public TemplateVersionValidationResultModel()
		{
		}

		public List<TemplateStepValidationResultModel> StepsValidationResults { get; set; } = new List<TemplateStepValidationResultModel>();

		/// <summary>
		/// Returns false when there are no steps; a step whose ValidationErrors is null makes this
		/// throw.
		/// </summary>
		public bool HasErrors => StepsValidationResults.Exists(s => s.ValidationErrors.Count > 0);
		
	}
}
