/*
 * Turns a stored procedure into a call whose arguments come from the component's procedure
 * parameter table. Its generated code binds those arguments, runs the procedure and copies results
 * back. GenerateCode first registers a return-value parameter named RV_, then appends every
 * argument's own code. Only after that does it execute the procedure inside a try, so the
 * non-input arguments are assigned in the finally block even when execution throws.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Fennorix.ComponentIntegration.Interfaces;

namespace Fennorix.ComponentIntegration.DatabaseIntegration.DatabaseIntegrationCalls
{
    public partial class StoredProcedureCall : DatabaseIntegrationCall
    {
        #region Arguments
        protected override List<IIntegrationArgument> ReadArguments()
        {
            var newArguments = new List<IIntegrationArgument>();
            var qryParameters = this.DatabaseComponent.ProcedureParameters;
            string escapedTargetName = TargetName?.Replace("'", "''");
            
            // Matches rows whose Procedure Name equals the target exactly, with single quotes
            // doubled for the filter literal.
            foreach (System.Data.DataRow queryArgumentRow in qryParameters.Tables[0].Select("\"Procedure Name\" = '" + escapedTargetName + "'"))
            {
                DatabaseIntegrationArgument newArgument = new DatabaseIntegrationArgument(this);
                // Any value other than exactly No, including an empty one, marks the parameter as
                // a return value.
                newArgument.IsReturn = queryArgumentRow["Return Value"].ToString() != "No";

                // The type is trimmed and upper-cased, so " in " becomes IN and maps to Input.
                // INOUT and any unrecognised or empty type fall through to InputOutput.
                switch (queryArgumentRow["Parameter Type"].ToString().Trim().ToUpper())
                {
                    case "IN":
                        newArgument.ArgumentDirection = ParameterDirection.Input;
                        break;
                    case "OUT":
                        newArgument.ArgumentDirection = ParameterDirection.Output;
                        break;
                    case "INOUT":
                    default:
                        newArgument.ArgumentDirection = ParameterDirection.InputOutput;
                        break;
                }
                newArgument.DisplayName = newArgument.Name = queryArgumentRow["Parameter Name"].ToString();
                newArgument.DBType = Qframework.Common.DatabaseHelper.DatabaseTypeToDBType(queryArgumentRow["Data Type"].ToString(), this.DatabaseComponent.Provider);
                newArgument.DataType = System.Type.GetType(Qframework.Common.DatabaseHelper.DBTypeToDotNetType(newArgument.DBType));
                newArguments.Add(newArgument);
            }
            return newArguments;
        }
        #endregion
        #region Initialisation
        public override string MemberName { get { return this.TargetName; } }
       #endregion

        #region Execution
        public override string GenerateCode()
        {
            StringBuilder code = new StringBuilder(string.Format(DatabaseComponent.CODE_GET_CONNECTION, this.DatabaseComponent.CodeFriendlyComponentName));
            code.Append("if (__fennorix_compConnection != null)");
            code.Append("{");
            code.Append("__fennorix_compConnection.AddParameter(\"RV_\", null ,ParameterDirection.ReturnValue); ");
            // Every argument writes its code here whatever its direction, so input, output and
            // input-output parameters are all added before execution.
            foreach (DatabaseIntegrationArgument queryArgument in this.Arguments)
            {
                code.Append(queryArgument.GenerateCode());
            }
            code.Append("try { ");
            // TargetName goes into the generated string literal unchanged.
            code.Append(string.Format("__fennorix_compConnection.ExecStoredProc(\"{0}\"); ", this.TargetName));
            code.Append("} finally { ");
            // Unlike the query call, an argument whose Parameter.Name is empty still passes this
            // filter; only a null Parameter or a null Name excludes it.
            foreach (DatabaseIntegrationArgument outArgument in this.Arguments.FindAll(argument => argument.ArgumentDirection != ParameterDirection.Input && argument.Parameter != null && argument.Parameter.Name != null))
            {
                code.Append(string.Format(DatabaseComponent.CODE_ASSIGN_ARGUMENTS, outArgument.SanitizedParameterName, outArgument.Name));
            }
            code.Append("}");
            return code.ToString();
        }
        #endregion

        public override IIntegrationCall Clone()
        {
            // Arguments are not copied, so the clone reads them again on first access.
            return new StoredProcedureCall(this.TargetName, this.IntegrationClass);
        }
    }
}
