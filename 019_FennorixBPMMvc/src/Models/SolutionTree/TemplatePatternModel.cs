/*
 * Copies a template pattern response into a view model, then derives from its fields whether the
 * pattern is visible and whether it belongs in the gallery.
 */
namespace Fennorix.BPM.Mvc.Models.SolutionTree
{
	using System;
	using Fennorix.BusinessLayer.Messages.Templates;
	using Fennorix.Common;

	public class TemplatePatternModel
	{
		public Guid Id { get; set; }

		public string Name { get; set; }

		public string Description { get; set; }

		public bool IsBpmn { get; set; }

		public TemplatePatternCategory? Category { get; set; }

		public int? VisibilityOrder { get; set; }

		public string Key { get; set; }

		/// <summary>
		/// True only for BPMN patterns that have a visibility order; an order of zero still counts.
		/// </summary>
		public bool IsVisible => VisibilityOrder.HasValue && IsBpmn;

		/// <summary>
		/// A visible pattern stays out of the gallery when Category is unset or equals the enum's
		/// zero-valued default.
		/// </summary>
		public bool ShowInGallery => IsVisible && Category.HasValue && Category.Value != default(TemplatePatternCategory);

		public static TemplatePatternModel FromResponse(TemplatePatternResponse response)
		{
			return new TemplatePatternModel
			{
				Id = response.Id,
				Name = response.Name,
				Description = response.Description,
				IsBpmn = response.IsBpmn,
				Category = response.Category,
				VisibilityOrder = response.VisibilityOrder,
				Key = response.Key
			};
		}
	}
}
