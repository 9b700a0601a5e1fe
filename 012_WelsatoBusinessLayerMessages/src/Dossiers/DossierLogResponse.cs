using System;
using System.Collections.Generic;

namespace Welsato.BusinessLayer.Messages.Dossiers {

	/// <summary>
	/// Wrapper class for response sent to client from DossierLogOperation
	/// </summary>
	[Serializable]
	public class DossierLogResponse {

		/// <summary>
		/// Stays null until set. Under binary serialization the field name is part of the stored
		/// form, so renaming it breaks reading older payloads.
		/// </summary>
		private List<DossierLogEntryMessage> entries;
		/// <summary>
		/// Defaults to false when never set, so a response built without setting it reports the
		/// count as not valid.
		/// </summary>
		private Boolean isValidEntriesCount;

		/// <summary>
		/// Dossier log entries
		/// </summary>
		public List<DossierLogEntryMessage> Entries { get { return entries; } set { entries = value; } }

		/// <summary>
		/// Whether the entries count is valid.
		/// </summary>
		public Boolean IsValidEntriesCount { get { return isValidEntriesCount; } set { isValidEntriesCount = value; } }
	}
}
