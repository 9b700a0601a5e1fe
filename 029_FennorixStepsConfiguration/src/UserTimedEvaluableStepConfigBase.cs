/*
 * Adds settings for responses and timing to user step configurations. It holds response strings, a
 * per-response comment requirement, a display mode, timed actions, and a rule with a number for
 * when multiple responses let the flow continue. Only ContinueBehavior and ContinueBehaviorNumber
 * are XML attributes.
 */
namespace Fennorix.Steps.Configuration
{
	using System;

	using Fennorix.Steps.Configuration.Interfaces;
	using Qframework.Common.Collections;
	using System.Collections.Generic;
	using System.Xml.Serialization;

	[Serializable]
	public abstract class UserTimedEvaluableStepConfigBase : UserStepConfigBase, IEvaluableStepConfig, ITimedStepConfig
	{
		private ResponsesDisplayMode _ResponseRenderMode;
		private Dictionary<string, string> _Responses = new Dictionary<string, string>();
		/// <summary>
		/// Keyed by string like Responses, but nothing here keeps its keys in step with Responses.
		/// </summary>
		private Dictionary<string, bool> _ResponsesRequireComment = new Dictionary<string, bool>();
		private List<TimedActionInfo> _TimedActions = new List<TimedActionInfo>();
		private MultiResponseContinueBehavior _ContinueBehavior;
		/// <summary>
		/// Starts at 0 and is stored unchecked, so a negative count or a percentage over 100 is
		/// accepted.
		/// </summary>
		private int _ContinueBehaviorNumber = 0;

		protected UserTimedEvaluableStepConfigBase()
		{
		}

		[XmlIgnore]
		public List<TimedActionInfo> TimedActions
		{
			get { 
				return _TimedActions;
			}
			set { 
				_TimedActions = value;
			}
		}

		[XmlAttribute]
		public int ContinueBehaviorNumber
		{
			get { 
				return _ContinueBehaviorNumber;
			}
			set { 
				_ContinueBehaviorNumber = value;
			}
		}

		[XmlIgnore]
		public Dictionary<string, string> Responses
		{
			get { 
				return _Responses;
			}
			set { 
				_Responses = value;
			}
		}

		[XmlIgnore]
		public Dictionary<string, bool> ResponsesRequireComment
		{
			get { 
				return _ResponsesRequireComment;
			}
			set { 
				_ResponsesRequireComment = value;
			}
		}

		[XmlIgnore]
		public ResponsesDisplayMode ResponseRenderMode
		{
			get { 
				return _ResponseRenderMode;
			}
			set { 
				_ResponseRenderMode = value;
			}
		}

		/// <summary>
		/// With no initializer it defaults to 0, which is FirstQuestionAnswered (also named Any).
		/// </summary>
		[XmlAttribute]
		public MultiResponseContinueBehavior ContinueBehavior
		{
			get { 
				return _ContinueBehavior;
			}
			set { 
				_ContinueBehavior = value;
			}
		}
	}
}
