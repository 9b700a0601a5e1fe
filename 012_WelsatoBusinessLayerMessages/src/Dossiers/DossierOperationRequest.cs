using System;
using Welsato.Common;

namespace Welsato.BusinessLayer.Messages.Dossiers {

	/// <summary>
	/// Dossier operation request message
	/// </summary>
	[Serializable]
	public class DossierOperationRequest : DossierRequest, IMessageWithComments {
		/// <summary>
		/// Null when the operation carries no alert. Nothing in this class requires one.
		/// </summary>
		private DossierAlertMessage alert;
		/// <summary>
		/// Backs Comments from IMessageWithComments. Null when not given.
		/// </summary>
		private String comments;

		/// <summary>
		/// Alert to save with operation
		/// </summary>
		public DossierAlertMessage Alert { get { return alert; } set { alert = value; } }

		/// <summary>
		/// Comments of the action.
		/// </summary>
		public String Comments { get { return comments; } set { comments = value; } }
	}
}
