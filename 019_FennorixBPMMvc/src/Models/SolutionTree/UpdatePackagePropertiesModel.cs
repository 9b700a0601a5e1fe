/*
 * Holds a package's editable properties; the template variant inherits them and adds error-flow
 * notification and an optional production version.
 */
namespace Fennorix.BPM.Mvc.Models.SolutionTree
{
	using System;

	[Serializable]
	public class UpdatePackagePropertiesModel
	{
		public Guid Id { get; set; }

		public string Name { get; set; }

		public string Description { get; set; }

		public Guid ContainerId { get; set; }

		public bool NotifyChanges { get; set; }

		public Guid OwnerId { get; set; }
	}

	[Serializable]
	public class UpdateTemplatePropertiesModel : UpdatePackagePropertiesModel
	{
		public bool NotifyErrorFlows { get; set; }

		public Guid? ProductionVersionId { get; set; }
	}
}
