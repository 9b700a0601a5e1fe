/*
 * Builds C# source text that creates one SharePoint list item for a content type, or for the list
 * with no content type, and fills it with one argument per editable field. `LoadArguments` runs
 * lazily through the base `Arguments` property and gets the field rows from the component's
 * `ExecuteQuery`. `GenerateCode` emits statements that use the `client{name}` and `config{name}`
 * variables declared by the component's `InitializationCode`. Every generated variable ends with
 * `MemberName`, so several calls can share one generated method.
 */
using Fennorix.ComponentIntegration.Interfaces;
using Fennorix.ComponentIntegration.SharePointIntegration.Properties;
using Qframework.Common;
using System;
using System.Data;
using System.Linq;

namespace Fennorix.ComponentIntegration.SharePointIntegration
{
    public class CreateItemCall : SharePointIntegrationCall
    {
        public CreateItemCall(SharePointIntegrationClass sharePointClass)
            : base(sharePointClass)
        {
        }

        public override string MemberName
        {
            // The operation name is followed either by the no-content-type resource or by the
            // content type name with dots and spaces turned into underscores, so "My.Doc Type"
            // becomes "My_Doc_Type".
            get { return Resources.CreateItemOperationName + (string.IsNullOrEmpty(SharePointClass.ContentTypeId) ? Resources.NoContentType : GetCodeFriendlyName(SharePointClass.ContentTypeName)); }
        }


        protected override void LoadArguments()
        {
            DataSet ds;
			// An empty content type id asks for the fields of the whole list; otherwise the id is
			// appended to the metadata query.
			if (string.IsNullOrEmpty(SharePointClass.ContentTypeId))
				ds = SharePointComponent.ExecuteQuery("Metadata:Fields");
			else
				ds = SharePointComponent.ExecuteQuery("Metadata:Fields:" + SharePointClass.ContentTypeId);
			// This is a `DataTable.Select` filter that keeps editable fields and drops
			// attachments. With a content type, the `ContentType` field is also dropped, because
			// `GenerateCode` writes `ContentTypeId` itself.
			string query = @"Editable AND Type <> 'Attachments'";
			if (!string.IsNullOrEmpty(SharePointClass.ContentTypeId))
				query += " AND Name <> 'ContentType'";
			SharePointArguments = new System.Collections.Generic.List<SharePointIntegrationArgument>();
            // Rows are sorted by title, so arguments appear in title order. When no row matches,
            // the list stays empty but non-null, so `Arguments` does not load it again.
            foreach (DataRow row in ds.Tables[0].Select(query, "Title ASC"))
            {
                string fieldName = Convert.ToString(row["Name"]);
                string fieldTitle = Convert.ToString(row["Title"]);
                string fieldType = Convert.ToString(row["Type"]);
                SharePointArguments.Add(new SharePointIntegrationArgument(this, fieldName, fieldTitle, fieldType));
            }
        }

        public override string GenerateCode()
        {
            IndentedStringBuilder sb = new IndentedStringBuilder();

            sb.Indent();
            // The format gets the component name as {0}, the member name as {1} and the content
            // type id as {2}. The list's fields are loaded before the item is added because each
            // argument's code looks its field up in `list{member}.Fields`.
            sb.AppendFormat("List list{1} = client{0}.Web.Lists.GetById(config{0}.ListId);\n" +
                            "client{0}.Load(list{1}.Fields);\n" +
                            "client{0}.ExecuteQuery();\n" +
                            "ListItemCreationInformation itemCreateInfo{1} = new ListItemCreationInformation();\n" +
                            "itemCreateInfo{1}.UnderlyingObjectType = SharePointHelper.GetFileSystemObjectType(\"{2}\");\n" +
                            "ListItem listItem{1} = list{1}.AddItem(itemCreateInfo{1});\n",
                SharePointComponent.CodeFriendlyComponentName,
                MemberName,
                SharePointClass.ContentTypeId);

            // Only input arguments bound to a parameter with a non-empty name emit an assignment
            // to `listItem{member}`.
            foreach (IIntegrationArgument arg in Arguments.FindAll(arg => arg.ArgumentDirection == ParameterDirection.Input && arg.Parameter != null && !string.IsNullOrEmpty(arg.Parameter.Name)))
            {
                sb.Append(arg.GenerateCode());
            }

			// The content type id is written after the field values and only when one is set.
			if (!string.IsNullOrEmpty(SharePointClass.ContentTypeId))
			{
				sb.AppendLineFormat("listItem{1}[\"ContentTypeId\"] = \"{0}\";",
					SharePointClass.ContentTypeId,
					MemberName);
			}
			// A single `Update` plus `ExecuteQuery` sends the new item and all queued field
			// values. No `Unindent` follows, so the `Indent` taken at the start applies to the
			// whole returned text.
			sb.AppendFormat("listItem{1}.Update();\n" +
                            "client{0}.ExecuteQuery();\n",
                SharePointComponent.CodeFriendlyComponentName,
                MemberName);
            return sb.ToString();
        }

        /// <summary>
        /// The clone gets the same `SharePointArguments` list reference, and those arguments still
        /// point at the original call through `SharePointCall`.
        /// </summary>
        public override IIntegrationCall Clone()
        {
            return new CreateItemCall(SharePointClass)
            {
                SharePointArguments = SharePointArguments,
            };
        }
    }
}
