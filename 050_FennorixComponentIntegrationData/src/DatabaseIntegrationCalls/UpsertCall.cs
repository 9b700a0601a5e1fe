/*
 * Generates the C# text of a read-only property that returns a dirty record for the database table
 * named by TargetName. ReadArguments turns that table's column rows into arguments. GenerateCode
 * then joins several string helpers. Each helper filters Arguments against the primary-key and
 * auto-increment data of TableSchema.Tables[0] and joins the matches into a comma- or &&-separated
 * fragment. Two of the helpers use identical filters, so the lists they produce line up position
 * by position.
 */
using Fennorix.ComponentIntegration.Interfaces;
using Qframework.Common;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Fennorix.ComponentIntegration.DatabaseIntegration;

namespace Fennorix.ComponentIntegration.DatabaseIntegration.DatabaseIntegrationCalls
{
    public partial class UpsertCall : DatabaseIntegrationCall
    {
        /// <summary>
        /// Builds one argument per column row whose table column equals TargetName; a null
        /// TargetName is matched as the empty name.
        /// </summary>
        protected override List<IIntegrationArgument> ReadArguments()
        {
            List<IIntegrationArgument> arguments = new List<IIntegrationArgument>();
            // Single quotes are doubled so a name such as O'Brien stays a valid DataTable.Select
            // literal: the filter reads 'O''Brien'.
            foreach (DataRow connectionRow in DatabaseComponent.Columns.Tables[0].Select(TableColumnName + " = '" + (TargetName ?? string.Empty).Replace("'", "''") + "'"))
            {
                DatabaseIntegrationArgument connectionArg = new DatabaseIntegrationArgument(this);
                connectionArg.Name = connectionArg.DisplayName = connectionRow[ColumnNameColumn].ToString();
                // The provider-specific type string is mapped to a DbType first, and the .NET type
                // is derived from that DbType, so DataType depends on both mappings; Type.GetType
                // yields null for a type name it cannot resolve.
                connectionArg.DBType = DatabaseHelper.DatabaseTypeToDBType(
                    Convert.ToString(connectionRow[ColumnTypeColumn]), DatabaseComponent.Provider);
                connectionArg.DataType = Type.GetType(DatabaseHelper.DBTypeToDotNetType(connectionArg.DBType));
                arguments.Add(connectionArg);
            }
            return arguments;
        }

        /// <summary>
        /// A target named Orders gives "Orders Call", which GenerateCode also uses as the emitted
        /// property name.
        /// </summary>
        public override string MemberName
        {
            get
            {
                return TargetName + " Call";
            }
        }
        /// <summary>
        /// Every Indent is matched by an Unindent before its closing brace. The guarded branch adds
        /// one Indent and one Unindent, both only when comparison fragments exist.
        /// </summary>
        public override string GenerateCode()
        {
            IndentedStringBuilder builder = new IndentedStringBuilder();
            string parameters = getUpsertParameterCall();
            builder.AppendLine(string.Format("public {0}.__RowBase " + MemberName, DatabaseComponent.CodeFriendlyComponentName));
            builder.AppendLine("{");
            builder.AppendLine("    get");
            builder.AppendLine("    {");
            builder.Indent();
            // An empty comparison list means no non-key, non-auto-increment argument has a named
            // parameter, so no outer guard or Validate call is emitted.
            if (!String.IsNullOrEmpty(parameters))
            {
                builder.AppendLine(string.Format("if ({1} && _{0}.Validate({2}))", CodeFriendlyTargetName,
                    parameters, getNullParameters()));
                builder.AppendLine("{");
                builder.AppendLine();
                builder.Append(generateArgumentDeclarations());
                builder.AppendLine();
                builder.AppendLine(String.Format("if ({0})", getQueryParameters()));
                builder.AppendLine("    {");
                builder.Indent();
            }
            string argumentList = getArgumentList();
            string callParameters = getCallParameters();
            // GetDirtyRecord receives the code-friendly names followed by the this.-qualified
            // parameters. Both lists come from the same filter, so their counts and order match.
            if (!String.IsNullOrEmpty(argumentList) && !String.IsNullOrEmpty(callParameters))
            {
                builder.AppendLine(string.Format("{0} __Current{0} = this._{0}.GetDirtyRecord({1}, {2});",
                        CodeFriendlyTargetName,
                        argumentList,
                        callParameters));
                builder.AppendLine("{");
                builder.AppendLine();
                builder.Append(generateArgumentDeclarations());
                builder.AppendLine();
                builder.AppendLine(string.Format("return __Current{0};", CodeFriendlyTargetName));
            }
            builder.Unindent();
            builder.AppendLine("}");
            if (!String.IsNullOrEmpty(parameters))
            {
                builder.Unindent();
                builder.AppendLine("}");
            }
            return builder.ToString();
        }
        /// <summary>
        /// True when the table has no primary key or every key column is auto-increment, so the
        /// caller has no key value to supply.
        /// </summary>
        private bool primaryKeysEmpty()
        {
            return TableSchema.Tables[0].PrimaryKey.Where(c => c.AutoIncrement == false).Count() == 0;
        }
        /// <summary>
        /// Joins the this.-qualified parameter names of arguments that have a named parameter and a
        /// column that is not auto-increment, for example "this.A, this.B". Returns empty when
        /// nothing matches.
        /// </summary>
        private string getCallParameters()
        {
            List<IIntegrationArgument> args = Arguments.FindAll(IsNotPrimaryKeyAndHasName);

            StringBuilder builder = new StringBuilder();
            foreach (DatabaseIntegrationArgument nullArgument in args)
            {
                builder.Append(string.Format("this.{0}, ", nullArgument.DBParameterName));
            }
            string parameters = builder.ToString();
            if (String.IsNullOrEmpty(parameters))
                return string.Empty;
            // Drops the ", " separator the loop leaves after the last item.
            return parameters.Remove(parameters.Length - 2, 2);
        }
        /// <summary>
        /// Uses the same test as getCallParameters but yields code-friendly names, so item n here
        /// and item n there describe the same argument.
        /// </summary>
        private string getArgumentList()
        {
            List<IIntegrationArgument> args = Arguments.FindAll(IsNullableArgumentPredicate);

            StringBuilder builder = new StringBuilder();
            foreach (DatabaseIntegrationArgument arg in args)
            {
                builder.Append(arg.CodeFriendlyName + ", ");
            }
            string argumentList = builder.ToString();
            if (String.IsNullOrEmpty(argumentList))
                return string.Empty;
            return argumentList.Remove(argumentList.Length - 2, 2);
        }

        /// <summary>
        /// Builds "Name = Parameter" pairs for primary-key arguments with a named parameter. Two
        /// such keys give "A = PA, B = PB".
        /// </summary>
        private string getNullParameters()
        {
            List<IIntegrationArgument> args = Arguments.FindAll(isPrimaryKeyWithName);
            StringBuilder builder = new StringBuilder();
            foreach (DatabaseIntegrationArgument nullArgument in args)
            {
                builder.Append(string.Format("{0} = {1}, ", nullArgument.CodeFriendlyName, nullArgument.DBParameterName));
            }
            string parameters = builder.ToString();
            if (String.IsNullOrEmpty(parameters))
                return string.Empty;
            return parameters.Remove(parameters.Length - 2, 2);
        }
        /// <summary>
        /// Selects arguments that are not keys, not auto-increment and have a named parameter.
        /// Emits one DatabaseHelper.CompareColumns call for each, separated by commas.
        /// </summary>
        private string getUpsertParameterCall()
        {
            List<IIntegrationArgument> args = Arguments.FindAll(argument =>
                            !isPrimaryKey(argument) && !isNullable(argument) && argument.Parameter != null && !String.IsNullOrEmpty(argument.Parameter.Name));

            StringBuilder builder = new StringBuilder();
            foreach (DatabaseIntegrationArgument nullArgument in args)
            {
                builder.Append(string.Format("Qframework.Common.DatabaseHelper.CompareColumns(this._{0}.Provider, this.{0}.{1}), ", nullArgument.CodeFriendlyName, nullArgument.DBParameterName));
            }
            string parameters = builder.ToString();
            if (String.IsNullOrEmpty(parameters))
                return string.Empty;
            return parameters.Remove(parameters.Length - 2, 2);
        }

        /// <summary>
        /// Returns "true" when no key needs a value. Returns "false" when a needed key has no
        /// argument of the same name. Otherwise returns a nullable test for each non-auto-increment
        /// key column, joined by &amp;&amp;.
        /// </summary>
        private string getQueryParameters()
        {
            StringBuilder builder = new StringBuilder();
            if (!primaryKeysEmpty())
            {
                DataColumn[] pks = TableSchema.Tables[0].PrimaryKey;
                for (int i = 0; i < pks.Length; i++)
                {
                    DataColumn pk = pks[i];
                    if (pk.AutoIncrement) continue;
                    IIntegrationArgument argument = Arguments.Find((arg) => arg.Name == pk.ColumnName);
                    if (argument != null)
                    {
                        // With keys Id (auto-increment) and Code (sanitized name code), the result
                        // after trimming is "((code?)code:null)".
                        builder.Append(string.Format("(({0}?){0}:null) && ", (argument as DatabaseIntegrationArgument).SanitizedParameterName));
                    }
                    else
                    {
                        // Clearing the buffer throws away tests already built and sends the
                        // empty-string branch below to "false".
                        builder.Length = 0;
                        break;
                    }
                }
            }
            string s = builder.ToString();
            if (String.IsNullOrEmpty(s))
            {
                if (primaryKeysEmpty())
                    return "true";
                return "false";
            }
            // Removes the " && " (four characters) left after the last test.
            return s.Remove(s.Length - 4, 4);
        }
        /// <summary>
        /// Concatenates each argument's own generated code, each followed by a newline.
        /// GenerateCode can insert this block twice.
        /// </summary>
        private string generateArgumentDeclarations()
        {
            StringBuilder builder = new StringBuilder();
            // The typed foreach casts each element, so an argument that is not a
            // DatabaseIntegrationArgument throws InvalidCastException here and in the other helper
            // loops.
            foreach (DatabaseIntegrationArgument argument in Arguments)
            {
                builder.Append(argument.GenerateCode());
                builder.AppendLine();
            }
            return builder.ToString();
        }
        /// <summary>
        /// Uses an exact, case-sensitive name comparison against the key columns of TableSchema.
        /// </summary>
        private bool isPrimaryKey(IIntegrationArgument argument)
        {
            foreach (DataColumn key in TableSchema.Tables[0].PrimaryKey)
                if (argument.Name == key.ColumnName)
                    return true;
            return false;
        }
        /// <summary>
        /// Returns the AutoIncrement flag of the column with the same name, or false when no column
        /// matches. The filters use it to leave out auto-increment columns.
        /// </summary>
        private bool isNullable(IIntegrationArgument argument)
        {
            foreach (DataColumn column in TableSchema.Tables[0].Columns)
            {
                if (argument.Name == column.ColumnName)
                    return column.AutoIncrement;
            }
            return false;
        }
        /// <summary>
        /// Only the target name and owning class are passed to the new instance; no other state
        /// from this instance is carried over.
        /// </summary>
        public override IIntegrationCall Clone()
        {
            return new UpsertCall(TargetName, IntegrationClass);
        }
        /// <summary>
        /// Accepts an argument when it has a named parameter and its column is not auto-increment.
        /// Primary-key arguments also pass when they meet both tests.
        /// </summary>
        private bool IsNotPrimaryKeyAndHasName(IIntegrationArgument argument)
        {
            if ((argument.Parameter != null && !String.IsNullOrEmpty(argument.Parameter.Name)))
                return !isNullable(argument);
            return false;
        }
        /// <summary>
        /// The body is identical to IsNotPrimaryKeyAndHasName, which keeps getArgumentList aligned
        /// with getCallParameters.
        /// </summary>
        private bool IsNullableArgumentPredicate(IIntegrationArgument argument)
        {
            if ((argument.Parameter != null && !String.IsNullOrEmpty(argument.Parameter.Name)))
                return !isNullable(argument);
            return false;
        }
        /// <summary>
        /// Requires a key column and a parameter with a non-empty name; getNullParameters uses this
        /// test.
        /// </summary>
        private bool isPrimaryKeyWithName(IIntegrationArgument argument)
        {
            if (isPrimaryKey(argument) && argument.Parameter != null)
                return !String.IsNullOrEmpty(argument.Parameter.Name);
            return false;
        }
    }
}
