using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Qframework.BackEnd.Pipeline.Configuration;
using Qframework.Common.Exceptions;
using Qframework.BackEnd.Pipeline.Properties;

namespace Qframework.BackEnd.Pipeline
{
	/// <summary>
	/// The pipelines of the pipelinesRegistry by name, each the ordered stages of its handler
	/// references; an action names its pipeline in its pipeline attribute.
	/// </summary>
	public static class PipelineConfigCache
	{
		/// <summary>
		/// One shared empty array serves every action that names no pipeline.
		/// </summary>
		private static readonly PipelineStage[] NoStages = new PipelineStage[0];
		private static Dictionary<string, PipelineStage[]> pipelines = new Dictionary<string, PipelineStage[]>();

		public static void InitInstance(XmlNodeList pipelineNodes)
		{
			// The new set is built aside and swapped in whole, so GetPipeline sees either the old
			// set or the complete new one. A node that throws leaves the old set in place.
			var loaded = new Dictionary<string, PipelineStage[]>();
			foreach (XmlNode pipeline in pipelineNodes)
			{
				if (!(pipeline is XmlElement))
					continue;
				// A later pipeline with the same name replaces an earlier one. Handlers are looked
				// up now, so the handler cache must be loaded before the pipelines.
				loaded[pipeline.Attributes["name"].Value] = pipeline.ChildNodes.OfType<XmlElement>()
					.Select(stage => new PipelineStage(HandlerConfigOf(stage), stage.FirstChild))
					.ToArray();
			}
			pipelines = loaded;
		}

		private static HandlerConfig HandlerConfigOf(XmlElement stage)
		{
			XmlNode handler = PipelineHandlerConfigCache.GetHandler(stage.GetAttribute("name"));
			// A stage that names an unregistered handler gets a null handler config.
			return handler == null ? null : new HandlerConfig(handler);
		}

		public static PipelineStage[] GetPipeline(string pipelineName)
		{
			// No pipeline attribute means the action runs directly. An unknown name is a
			// configuration error.
			if (string.IsNullOrEmpty(pipelineName))
				return NoStages;
			PipelineStage[] stages;
			if (!pipelines.TryGetValue(pipelineName, out stages))
				throw new TechnicalException(string.Format(Resources.BadPipelineConfigured, pipelineName));
			return stages;
		}
	}
}
