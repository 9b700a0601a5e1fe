using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text.RegularExpressions;

namespace Qframework.Common.DataLayer.DataAccessHelpers
{
	/// <summary>
	/// SQL Server commands run in a data access context.
	/// </summary>
	public static partial class SqlHelper
	{
		/// <summary>
		/// Runs the statement with the values bound, in their order, to the parameters (@name) in the order the
		/// text first names them outside its string literals.
		/// </summary>
		public static SqlDataReader ExecuteReader(DataAccessContext context, string commandText, params object[] parameterValues)
		{
			using (var command = (SqlCommand)DataAccessHelper.CreateCommand(context, CommandType.Text, commandText))
			{
				string[] names = Regex.Matches(Regex.Replace(commandText, "'[^']*'", string.Empty), @"(?<![@\w])@\w+").Cast<Match>().Select(m => m.Value).Distinct(StringComparer.OrdinalIgnoreCase).ToArray();
				for (int i = 0; i < names.Length && i < parameterValues.Length; i++)
					command.Parameters.AddWithValue(names[i], parameterValues[i] ?? DBNull.Value);
				return command.ExecuteReader();
			}
		}
	}
}
