/*
 * Turns a table or view into a query call whose arguments are its columns, each offered once as an
 * output and once as an input. GenerateCode emits code that gets a component connection and runs a
 * SELECT. The column list comes from the bound output arguments, the WHERE clause from the bound
 * input arguments, and the input arguments' own generated code follows the SQL text in the Query
 * call. Only arguments with a Parameter whose Name is non-empty count as bound. When none are
 * bound, the query selects every column with no filter.
 */
using System;
using System.Data;
using System.Text;
using Fennorix.ComponentIntegration.Interfaces;

namespace Fennorix.ComponentIntegration.DatabaseIntegration.DatabaseIntegrationCalls
{
    public partial class QueryCall : DatabaseIntegrationCall
    {
        #region Arguments
        protected override System.Collections.Generic.List<Interfaces.IIntegrationArgument> ReadArguments()
        {
            // The column holding each column's data type is named DATA_TYPE for the
            // System.Data.OleDb provider and Data Type for every other provider.
            string columnName = "Data Type";
            if (this.DatabaseComponent.Provider == "System.Data.OleDb")
            {
                columnName = "DATA_TYPE";
            }
            var newArguments = new System.Collections.Generic.List<Interfaces.IIntegrationArgument>();
            // The filter rebuilds each column's full name as catalog].[schema].[table, so
            // TargetName must have that form to match. For example, catalog Shop, schema dbo and
            // table Orders match Shop].[dbo].[Orders. Single quotes are doubled so the name fits
            // inside the filter's quoted literal.
            var qryColumns = this.DatabaseComponent.Columns;
            string escapedTargetName = TargetName?.Replace("'", "''");

            // OUT Parameters
            foreach (System.Data.DataRow columnRow in qryColumns.Tables[0].Select("\"Table Catalog\" + '].[' + \"Table Schema\" + '].[' + \"Table Name\" = '" + escapedTargetName + "'"))
            {
                DatabaseIntegrationArgument newArgument = new DatabaseIntegrationArgument(this);
                newArgument.DisplayName = columnRow["Column Name"]?.ToString() + " output";
                newArgument.Name = columnRow["Column Name"].ToString();
                newArgument.ArgumentDirection = System.Data.ParameterDirection.Output;
                newArgument.DBType = Qframework.Common.DatabaseHelper.DatabaseTypeToDBType(Convert.ToString(columnRow[columnName]), this.DatabaseComponent.Provider);
                // Type.GetType returns null when the type name cannot be resolved, so DataType may
                // be null.
                newArgument.DataType = System.Type.GetType(Qframework.Common.DatabaseHelper.DBTypeToDotNetType(newArgument.DBType));
                newArguments.Add(newArgument);
            }

            // IN Parameters
            foreach (System.Data.DataRow columnRow in qryColumns.Tables[0].Select("\"Table Catalog\" + '].[' + \"Table Schema\" + '].[' + \"Table Name\" = '" + escapedTargetName + "'"))
            {
                // The same rows are read a second time, so every column also gets an input
                // argument, and all of these are added after the output arguments.
                DatabaseIntegrationArgument newArgument = new DatabaseIntegrationArgument(this);
                newArgument.DisplayName = columnRow["Column Name"]?.ToString() + " input";
                newArgument.Name = columnRow["Column Name"].ToString();
                newArgument.ArgumentDirection = System.Data.ParameterDirection.Input;
                newArgument.DBType = Qframework.Common.DatabaseHelper.DatabaseTypeToDBType(Convert.ToString(columnRow[columnName]), this.DatabaseComponent.Provider);
                newArgument.DataType = System.Type.GetType(Qframework.Common.DatabaseHelper.DBTypeToDotNetType(newArgument.DBType));
                newArguments.Add(newArgument);
            }

            return newArguments;
        }
        #endregion

        #region Initialisation
            public override string MemberName { get { return this.TargetName + "(...)"; } }
        #endregion

        #region Execution
        /// <summary>
        /// Three of the closing braces appended below have no opening brace in this method, and the
        /// finally block needs a try before it, so both come from the CODE_GET_CONNECTION text. A
        /// change on either side must keep the generated code balanced.
        /// </summary>
        public override string GenerateCode()
            {
                StringBuilder code = new StringBuilder();
                code.Append(string.Format(DatabaseComponent.CODE_GET_CONNECTION, this.DatabaseComponent.CodeFriendlyComponentName));
                code.Append("if (__fennorix_compConnection != null)");
                // The WHERE clause follows the target name directly. With outputs Name and Price
                // and one input Id on Products, the SQL reads SELECT Name, Price FROM Products
                // WHERE Id = followed by that argument's DBParameterName.
                code.Append(string.Format("{{ __fennorix_compConnection.Query(\"SELECT {0} FROM {1}{2}\",", GenerateOutputArgumentsInputs(), this.CodeFriendlyTargetName, GenerateInputArgumentsFilter()));
                code.Append(GenerateInputArgumentsInputs());
                code.Append("); } else ");
                code.Append("{");
                // When no connection is obtained, each bound output argument still gets the
                // CODE_ASSIGN_ARGUMENTS text, formatted with its sanitized parameter name only.
                foreach (DatabaseIntegrationArgument outArgument in this.Arguments.FindAll(argument => (argument.ArgumentDirection == ParameterDirection.Output) && ((DatabaseIntegrationArgument)argument).Parameter != null && !string.IsNullOrEmpty(((DatabaseIntegrationArgument)argument).Parameter.Name)))
                {
                    code.Append(string.Format(DatabaseComponent.CODE_ASSIGN_ARGUMENTS, outArgument.SanitizedParameterName));
                }
                code.Append("} }");
                code.Append("finally { ");
                foreach (DatabaseIntegrationArgument outArgument in Arguments.FindAll(argument => (argument.ArgumentDirection == ParameterDirection.Output) && ((DatabaseIntegrationArgument)argument).Parameter != null && !string.IsNullOrEmpty(((DatabaseIntegrationArgument)argument).Parameter.Name)))
                {

                    // Each bound output argument gets the truncation text, formatted with its
                    // sanitized parameter name, the parameter's data type name and the argument
                    // name.
                    code.Append(string.Format(DatabaseComponent.CODE_TRUNCATE_DATA_IF_NEEDED, outArgument.SanitizedParameterName, outArgument.Parameter.DataType.Name, outArgument.Name));
                }
                code.Append("} }");
                code.Append("}");
                return code.ToString();
            }
        private string GenerateOutputArgumentsInputs()
        {
            StringBuilder output = new StringBuilder();
            foreach (DatabaseIntegrationArgument queryArgument in Arguments.FindAll(argument => (argument.ArgumentDirection == ParameterDirection.Output) && ((DatabaseIntegrationArgument)argument).Parameter != null && !string.IsNullOrEmpty(((DatabaseIntegrationArgument)argument).Parameter.Name)))
            {
                output.Append(queryArgument.CodeFriendlyName + ", ");
            }
            if (output.Length > 0)
            {
                // Drops the trailing comma and space, so columns A and B give A, B. With no bound
                // outputs, * selects every column.
                return output.ToString().Remove(output.Length - 2, 2);
            }
            return "*";
        }
        private string GenerateInputArgumentsFilter()
        {
            StringBuilder output = new StringBuilder();
            foreach (DatabaseIntegrationArgument queryArgument in Arguments.FindAll(argument => (argument.ArgumentDirection == ParameterDirection.Input) && ((DatabaseIntegrationArgument)argument).Parameter != null && !string.IsNullOrEmpty(((DatabaseIntegrationArgument)argument).Parameter.Name)))
            {
                output.Append(string.Format("{0} = {1} AND ", queryArgument.CodeFriendlyName, queryArgument.DBParameterName));
            }
            if (output.Length > 0)
            {
                // Strips the final five-character AND separator and adds a leading space, because
                // the result is placed right after the target name. No bound inputs means no WHERE
                // clause.
                return " WHERE " + output.ToString().Remove(output.Length - 5, 5);
            }
            return string.Empty;
        }
        private string GenerateInputArgumentsInputs()
        {
            StringBuilder output = new StringBuilder();
            foreach (DatabaseIntegrationArgument queryArgument in Arguments.FindAll(argument => (argument.ArgumentDirection == ParameterDirection.Input) && ((DatabaseIntegrationArgument)argument).Parameter != null && !string.IsNullOrEmpty(((DatabaseIntegrationArgument)argument).Parameter.Name)))
            {
                output.Append(queryArgument.GenerateCode());
            }
            return output.ToString();
        }
        #endregion

        public override IIntegrationCall Clone()
        {
            // The clone starts with a null argument list, so its arguments are read again from the
            // component on first access.
            return new QueryCall(this.TargetName, this.IntegrationClass);
        }
    }
}
