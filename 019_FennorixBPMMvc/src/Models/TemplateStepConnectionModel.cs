/*
 * Holds four text values and one flag describing a template step, each exposed through a plain
 * get/set property over a private field, with no checks or conversion on assignment.
 */
#region Using Directives


#endregion

namespace Fennorix.BPM.Mvc.Models
{
    /// <summary>
    /// TemplateStepConnectionModel
    /// </summary>
    public class TemplateStepConnectionModel
    {
		private string templateStepId;
		private string templateStepName;
		private string stepType;
		private string eventDefinitionType;
		private bool isDefault;

		/// <summary>
		/// The id is kept as a string, whereas ValidationResultModel keeps its step id as a Guid,
		/// so matching the two needs a conversion.
		/// </summary>
		public string TemplateStepId 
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

		public string TemplateStepName 
		{
			get
			{
				return this.templateStepName;
			}
			set
			{
				this.templateStepName = value;
			}
		}

		public string StepType 
		{
			get
			{
				return this.stepType;
			}
			set
			{
				this.stepType = value;
			}
		}

		public string EventDefinitionType 
		{
			get
			{
				return this.eventDefinitionType;
			}
			set
			{
				this.eventDefinitionType = value;
			}
		}

		/// <summary>
		/// Reads false until assigned; the string properties likewise read null.
		/// </summary>
		public bool IsDefault 
		{
			get
			{
				return this.isDefault;
			}
			set
			{
				this.isDefault = value;
			}
		}
	}
}
