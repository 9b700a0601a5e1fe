using System;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using Qframework.BackEnd.BusinessActions;
using Qframework.BackEnd.BusinessActions.Interfaces;
using Qframework.BackEnd.Messages.Interfaces;
using Qframework.BackEnd.Pipeline.Configuration;
using Qframework.BackEnd.Pipeline.Interfaces;
using Qframework.Common;

namespace Qframework.BackEnd.Pipeline
{
	/// <summary>
	/// Runs an action through the handlers of its pipeline: before handlers first, the business
	/// method, then after handlers in reverse order; a stateful handler runs the rest itself.
	/// </summary>
	public class PipelineDispatcher : IPipelineDispatcher
	{
		public static PipelineDispatcher Instance { get; } = new PipelineDispatcher();

		/// <summary>
		/// A call from a receiver: the operation gets its own pipeline variables, holding the
		/// session the request carries.
		/// </summary>
		public object Dispatch(object request, Guid actionId, string actionName)
		{
			// Variables live under the action id and are released in the finally block, even when
			// the action throws.
			var variables = BusinessActionPipelineVariables.AddNew(actionId);
			var withSession = request as IRequestWithSession;
			// An empty session id is not stored.
			if (withSession != null && withSession.SessionId != Guid.Empty)
				variables["SessionId"] = withSession.SessionId.ToString();
			try
			{
				return DispatchInternal(request, actionId, actionName);
			}
			finally
			{
				BusinessActionPipelineVariables.Release(actionId);
			}
		}

		/// <summary>
		/// A call inside a running operation, sharing its pipeline variables.
		/// </summary>
		public object DispatchInternal(object request, Guid actionId, string actionName)
		{
			bool abort = false;
			string pipeline = XmlHelper.GetAttributeValue(BackEndConfiguration.Instance.GetActionXmlInfo(actionName), "pipeline");
			return ExecuteActionAndPipelineHandlers(request, PipelineConfigCache.GetPipeline(pipeline), actionName, actionId, ref abort);
		}

		public T DispatchInternal<T>(Guid actionId, string actionName, object request)
		{
			return (T)DispatchInternal(request, actionId, actionName);
		}

		public object ExecuteActionAndPipelineHandlers(object request, PipelineStage[] pendingPipeline, string actionName, Guid actionId, ref bool abort)
		{
			// With no stages left, the business method itself runs.
			if (pendingPipeline.Length == 0)
				return ExecuteAction(request, actionName, actionId);

			PipelineStage stage = pendingPipeline[0];
			// A fresh copy of the remaining stages is made at each step, so n stages cost n
			// arrays.
			PipelineStage[] rest = pendingPipeline.Skip(1).ToArray();
			object handler = stage.GetHandlerInstance();
			HandlerActivationMode mode = stage.HConfig.ActivationMode;
			// A stateful handler gets the remaining stages and the abort flag, and decides itself
			// whether and when to run them.
			if (mode == HandlerActivationMode.StateFull)
				return ((IPipelineStatefullHandler)handler).Execute(request, rest, actionName, actionId, ref abort);

			// A false from a before step stops the chain. The inner stages, the action and this
			// handler's own after step are skipped, and null is returned. Outer after handlers
			// still run, with Aborting.
			if (mode != HandlerActivationMode.After
				&& !((IPipelineBeforeHandler)handler).ExecuteBefore(request, actionName, actionId, PipelineStageType.Before))
			{
				abort = true;
				return null;
			}
			object response = ExecuteActionAndPipelineHandlers(request, rest, actionName, actionId, ref abort);
			// After steps run while unwinding, innermost first. An exception from the action skips
			// them, since nothing here catches it.
			if (mode != HandlerActivationMode.Before)
				((IPipelineAfterHandler)handler).ExecuteAfter(request, response, actionName, actionId, abort ? PipelineStageType.Aborting : PipelineStageType.After);
			return response;
		}

		private static object ExecuteAction(object request, string actionName, Guid actionId)
		{
			ServiceActionInfo actionInfo = ServiceInterface.GetServiceActionInfo(actionName);
			// A new action instance is made per call, so the type needs a public parameterless
			// constructor.
			object action = Activator.CreateInstance(actionInfo.BusinessActionType);
			var handler = action as IActionBackEndHandler;
			if (handler != null)
				handler.Initialize(actionId);
			try
			{
				return actionInfo.MethodInfo.Invoke(action, new[] { request });
			}
			catch (TargetInvocationException ex)
			{
				// Rethrows the action's own exception with its stack trace instead of the
				// reflection wrapper. The throw below is never reached.
				ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
				throw;
			}
		}
	}
}
