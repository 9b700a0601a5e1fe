/*
 * Represents one list field as a string input argument of a SharePoint call. Direction, data type,
 * by-reference and return flags are fixed, and their setters discard values. `GenerateCode` emits
 * nothing until a `Parameter` is bound. Once bound, it emits one statement that converts the
 * parameter's values to strings and stores the result of `SharePointHelper.GetFieldValue` in
 * `listItem{member}[field]`.
 */
using Fennorix.ComponentIntegration.Interfaces;
using Fennorix.ComponentIntegration.SharePointIntegration.Properties;
using Qframework.BusinessLayer.Types;
using Qframework.Common;
using System;
using System.Data;

namespace Fennorix.ComponentIntegration.SharePointIntegration
{
    public class SharePointIntegrationArgument : IIntegrationArgument
    {
        public SharePointIntegrationArgument(SharePointIntegrationCall call, string fieldName, string fieldTitle, string fieldType)
        {
            SharePointCall = call;
            Name = fieldName;
            DisplayName = fieldTitle;
            FieldType = fieldType;
        }

        public string Name { get; set; }
        public string DisplayName { get; set; }
        public IntegrationParameter Parameter { get; set; }
        public SharePointIntegrationCall SharePointCall { get; set; }
        public string FieldType { get; set; }
        /// <summary>
        /// Reaches the component through the call and then the call's class.
        /// </summary>
        public SharePointComponentBase SharePointComponent { get { return SharePointCall.SharePointComponent; } }

        public IIntegrationCall IntegrationCall { get { return SharePointCall; } }

        /// <summary>
        /// The getter always reports Input, and the empty setter keeps that fixed however the
        /// caller assigns it.
        /// </summary>
        public ParameterDirection? ArgumentDirection { get { return ParameterDirection.Input; } set { } }

        public Type DataType { get { return typeof(string); } set { } }

        public bool ByReference { get { return false; } set { } }

        public bool IsReturn { get { return false; } set { } }

        public ObjectTree DynamicDataType { get; set; }

        public string GenerateCode()
        {
            IndentedStringBuilder sb = new IndentedStringBuilder();

            if (Parameter != null)
            {
                // User and multi-user fields pass the string values through `GetMemberNames`
                // first; other field types pass them straight to `GetFieldValue`. In the format,
                // {0} is the escaped parameter name, {1} the call's member name and {2} the
                // field's internal name, which is also used to find the field in
                // `list{member}.Fields`.
                if (FieldType == "User" || FieldType == "UserMulti")
                    sb.AppendLineFormat("listItem{1}[\"{2}\"] = SharePointHelper.GetFieldValue(GetMemberNames(GetParameterData(\"{0}\").Values.ConvertAll<string>(instance => Binder.ChangeType<string>(instance.Value))), GetParameterData(\"{0}\").DataType, SharePointHelper.GetField(\"{2}\", list{1}.Fields));",
                    SharePointIntegrationCall.EscapeForStringConstant(Parameter.Name),
                    IntegrationCall.MemberName,
                    Name);
                else
                    sb.AppendLineFormat("listItem{1}[\"{2}\"] = SharePointHelper.GetFieldValue(GetParameterData(\"{0}\").Values.ConvertAll<string>(instance => Binder.ChangeType<string>(instance.Value)), GetParameterData(\"{0}\").DataType, SharePointHelper.GetField(\"{2}\", list{1}.Fields));",
                    SharePointIntegrationCall.EscapeForStringConstant(Parameter.Name),
                    IntegrationCall.MemberName,
                    Name);
            }

            // An unbound argument yields an empty string, so callers can append the result without
            // checking.
            return sb.ToString();
        }
    }
}
