namespace Fennorix.Steps.Configuration.Interfaces
{
	/// <summary>
	/// For consistent bounds, MinimumInstances should not exceed MaximumInstances.
	/// </summary>
	public interface IBoundable
	{
		/// <summary>
		/// Gets or sets the minimum number in one dimension
		/// </summary>
		int MinimumInstances { get; set; }

		/// <summary>
		/// Gets or sets the maximum number in one dimension
		/// </summary>
		int MaximumInstances { get; set; }
	}
}
