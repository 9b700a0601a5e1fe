namespace Fennorix.BPM.Mvc.Models.PackageOperations
{
	using Fennorix.BusinessLayer.Messages.Templates.Operations;

	/// <summary>
	/// The attribute applies to the class below; the summary comment between them does not change
	/// that.
	/// </summary>
	[System.Serializable]

	/// <summary>
	///     Base model for all package operation requests.
	/// </summary>
	public abstract class PackageOperationModel
	{
		/// <summary>
		///     Creates a new instance of type <see cref="PackageOperationMessage"/>.
		/// </summary>
		public abstract PackageOperationMessage ToRequest();
	}
}
