namespace Fennorix.ComponentIntegration.DatabaseIntegration
{
	/// <summary>
	/// The code templates the database calls build their generated code from.
	/// </summary>
	public partial class DatabaseComponent
	{
		/// <summary>
		/// Opens three blocks around a call, the last a try: the call closes the try's block, adds
		/// its finally and closes the other two. {0} is the component's helper variable.
		/// </summary>
		internal const string CODE_GET_CONNECTION = "{{ DatabaseHelper __fennorix_compConnection = {0}; {{ try {{ ";

		/// <summary>
		/// Stores in the variable {0} the value the connection read for it, or null without a
		/// connection.
		/// </summary>
		internal const string CODE_ASSIGN_ARGUMENTS = "{0} = __fennorix_compConnection?.GetValue(\"{0}\"); ";

		/// <summary>
		/// Cuts the value of variable {0}, of type {1}, to the size of column {2} when it is longer.
		/// </summary>
		internal const string CODE_TRUNCATE_DATA_IF_NEEDED = "{0} = ({1})__fennorix_compConnection?.TruncateIfNeeded(\"{2}\", {0}); ";
	}
}
