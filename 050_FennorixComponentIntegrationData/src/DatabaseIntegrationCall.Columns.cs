namespace Fennorix.ComponentIntegration.DatabaseIntegration
{
	/// <summary>
	/// The columns of the schema listings (INFORMATION_SCHEMA) the calls read.
	/// </summary>
	public abstract partial class DatabaseIntegrationCall
	{
		public const string TableColumnName = "TABLE_NAME";
		public const string ColumnNameColumn = "COLUMN_NAME";
		public const string ColumnTypeColumn = "DATA_TYPE";
	}
}
