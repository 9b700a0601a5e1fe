namespace Qframework.Common.DataLayer
{
	public static partial class DataAccessHelper
	{
		/// <summary>
		/// Runs the statement as ExecuteNonQuery does, for a caller that handles its errors itself (this helper logs none).
		/// </summary>
		public static int ExecuteNonQueryWithoutLoggingError(string commandText, DataAccessContext context, params System.Data.IDataParameter[] parameters)
		{
			return ExecuteNonQuery(commandText, context, parameters);
		}
	}
}
