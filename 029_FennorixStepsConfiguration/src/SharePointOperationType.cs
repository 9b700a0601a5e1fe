namespace Fennorix.Steps.Configuration
{
	using Fennorix.Common;
	using Fennorix.DataSource.Configuration;

	/// <summary>
	/// Defines the type of operation we will peform on <see cref="Fennorix.Steps.Configuration.SharePointStepConfig"/>
	/// </summary>
	public enum SharePointOperationType
	{
		/// <summary>
		/// Set to create a new item
		/// </summary>
		CreateItem,
		/// <summary>
		/// Set to upload a document
		/// </summary>
		UploadDocument
	}
}
