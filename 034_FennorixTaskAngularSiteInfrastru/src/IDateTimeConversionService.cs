/*
 * Contract for normalizing data id/value pairs and for adjusting task and start-flow render info
 * to UTC, changing the passed objects in place.
 */
using System;
using System.Collections.Generic;
using Fennorix.Task.Angular.Site.Domain.Flows;
using Fennorix.Task.Angular.Site.Domain.Tasks;

namespace Fennorix.Task.Angular.Site.Infrastructure.SellaTor;

public interface IDateTimeConversionService
{
	List<KeyValuePair<System.Guid, string>> NormalizeDataIdsWithValues(List<KeyValuePair<System.Guid, string>> data);

	void AdjustTaskRenderInfoToUtc(TaskRenderInfo info);

	void AdjustStartFlowRenderInfoToUtc(StartFlowRenderInfo info);
}
