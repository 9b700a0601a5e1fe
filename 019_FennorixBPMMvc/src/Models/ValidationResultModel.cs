/*
 * Pairs a list of validation error messages with the Guid of the template step they concern,
 * through plain get/set properties.
 */
#region Using Directives

using System;

#endregion

namespace Fennorix.BPM.Mvc.Models
{
    /// <summary>
    /// ValidationResultModel
    /// </summary>
    public class ValidationResultModel
    {
		/// <summary>
		/// Starts null, since nothing here creates the list.
		/// </summary>
		private System.Collections.Generic.List<string> validationErrors;
		private Guid templateStepId;

		public System.Collections.Generic.List<string> ValidationErrors 
		{
			get
			{
				return this.validationErrors;
			}
			set
			{
				this.validationErrors = value;
			}
		}

		public Guid TemplateStepId 
		{
			get
			{
				return this.templateStepId;
			}
			set
			{
				this.templateStepId = value;
			}
		}
	}
}
