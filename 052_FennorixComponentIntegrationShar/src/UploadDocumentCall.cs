/*
 * Builds C# source text that uploads a file into the list for a content type and then sets field
 * values on the item behind that file. Its arguments start with two synthetic entries, the
 * attachment and the destination path, followed by the editable fields. If the attachment has no
 * bound parameter, nothing is generated. Otherwise the emitted code loads the list, opens the file
 * stream, builds the target URL, uploads, checks the file out, writes the fields, checks it in and
 * runs the query. If that last step fails, it deletes the file and rethrows.
 */
using Fennorix.ComponentIntegration.Interfaces;
using Fennorix.ComponentIntegration.SharePointIntegration.Properties;
using Qframework.BusinessLayer.Types;
using Qframework.Common;
using System;
using System.Collections.Generic;
using System.Data;


namespace Fennorix.ComponentIntegration.SharePointIntegration
{
	public class UploadDocumentCall : SharePointIntegrationCall
	{
		/// <summary>
		/// These names do not come from field metadata. They are created with an empty field type
		/// and are filtered out by name before field assignments are emitted.
		/// </summary>
		private const string AttachmentArgumentId = "Fennorix_Attachment";
		private const string DestinationPathArgumentId = "Fennorix_DestinationPath";

		public UploadDocumentCall(SharePointIntegrationClass sharePointClass)
			: base(sharePointClass)
		{
		}

		public override string MemberName
		{
			get { return Resources.UploadDocumentOperationName + (string.IsNullOrEmpty(SharePointClass.ContentTypeId) ? Resources.NoContentType : GetCodeFriendlyName(SharePointClass.ContentTypeName)); }
		}


		protected override void LoadArguments()
		{
			// The content type id is always appended, because `SharePointIntegrationClass` only
			// creates this call when that id is non-empty.
			DataSet ds = SharePointComponent.ExecuteQuery("Metadata:Fields:" + SharePointClass.ContentTypeId);
			// `ContentTypeId` is written explicitly later, so the `ContentType` field is skipped
			// here. `FileLeafRef` is skipped too, since the uploaded file's own name is used.
			string query = @"Editable AND Name <> 'ContentType' AND Name <> 'FileLeafRef'";
			SharePointArguments = new List<SharePointIntegrationArgument>();
			SharePointArguments.Add(new SharePointIntegrationArgument(this, AttachmentArgumentId, Resources.AttachmentArgumentName, string.Empty));
			SharePointArguments.Add(new SharePointIntegrationArgument(this, DestinationPathArgumentId, Resources.DestinationPathArgumentName, string.Empty));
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
			IIntegrationArgument attachmentArgument = Arguments.Find(arg => arg.Name == AttachmentArgumentId);
			// Without a bound attachment parameter, the call contributes an empty string.
			if (attachmentArgument.Parameter == null)
				return sb.ToString();

			sb.Indent();
			sb.AppendFormat("List list{1} = client{0}.Web.Lists.GetById(config{0}.ListId);\n"
						 + "client{0}.Load(list{1}.Fields);\n"
						 + "client{0}.Load(list{1}.RootFolder);\n"
						 + "client{0}.ExecuteQuery();\n",
				SharePointComponent.CodeFriendlyComponentName,
				MemberName);

			// {1} is the member name and {2} the escaped attachment parameter name, whose value is
			// read as a string. The emitted condition tests whether that string contains a
			// backslash.
			sb.AppendFormat("string fileName{1} = Binder.ChangeType<string>(GetParameterData(\"{2}\").Value);\n"
						 + "Stream fileStream{1};\n"
						 + "if (fileName{1}.Contains(\"\\\\\"))\n"
						 + "{{\n",
				SharePointComponent.CodeFriendlyComponentName,
				MemberName,
				EscapeForStringConstant(attachmentArgument.Parameter.Name));

			// A name with a path is read from disk, otherwise the attachment content is used
			sb.Indent();
			// The path branch opens the file on disk and then keeps only its name for the URL, so
			// `C:\docs\a.pdf` becomes `a.pdf`.
			sb.AppendFormat("fileStream{0} = System.IO.File.OpenRead(fileName{0});\n"
						  + "fileName{0} = Path.GetFileName(fileName{0});\n",
				MemberName);
			sb.Unindent();
			sb.Append("}\n"
					+ "else\n{\n");
			sb.Indent();
			// Otherwise the value is handed to `Host.GetAttachmentContent`, and the returned bytes
			// are wrapped in a `MemoryStream`.
			sb.AppendFormat("fileStream{0} = new MemoryStream(Host.GetAttachmentContent(fileName{0}));\n", MemberName);
			sb.Unindent();
			sb.Append("}\n");

			IIntegrationArgument destinationPathArgument = Arguments.Find(arg => arg.Name == DestinationPathArgumentId);
			// Without a destination path, the file goes into the root folder. With a root of
			// "/sites/x/Docs/", a path of "/Reports/Q1/" and the file "a.pdf", the path branch
			// gives "/sites/x/Docs/Reports/Q1/a.pdf". An empty path gives "/sites/x/Docs/a.pdf",
			// because the outer `TrimEnd` removes the extra slash.
			if (destinationPathArgument.Parameter == null)
				sb.AppendLineFormat("string fileUrl{0} = list{0}.RootFolder.ServerRelativeUrl.TrimEnd('/') + \"/\" + fileName{0};",
					MemberName);
			else
				sb.AppendLineFormat("string fileUrl{0} = (list{0}.RootFolder.ServerRelativeUrl.TrimEnd('/') + \"/\" + Binder.ChangeType<string>(GetParameterData(\"{1}\").Value).Trim('/')).TrimEnd('/') + \"/\" + fileName{0};",
					MemberName,
					EscapeForStringConstant(destinationPathArgument.Parameter.Name));

			// The using block disposes the stream after the upload. Passing true to
			// `SaveBinaryDirect` overwrites a file already at that URL.
			sb.AppendFormat("using (fileStream{0})\n{{\n", MemberName);
			sb.Indent();
			sb.AppendLineFormat("Microsoft.SharePoint.Client.File.SaveBinaryDirect(client{0}, fileUrl{1}, fileStream{1}, true);",
				SharePointComponent.CodeFriendlyComponentName,
				MemberName);
			sb.Unindent();

			// Open the uploaded file and write the field values back to the list item
			sb.AppendFormat("}}\n" +
							"Microsoft.SharePoint.Client.File newFile{1} = client{0}.Web.GetFileByServerRelativeUrl(fileUrl{1});\n" +
							"client{0}.Load(newFile{1});\n" +
							"client{0}.ExecuteQuery();\n" +
							"newFile{1}.CheckOut();\n" +
							"ListItem listItem{1} = newFile{1}.ListItemAllFields;\n",
				SharePointComponent.CodeFriendlyComponentName,
				MemberName);

			// The two synthetic arguments are excluded by name. Unlike create-item, the
			// parameter's name is not checked for being non-empty.
			foreach (IIntegrationArgument arg in Arguments.FindAll(arg => arg.ArgumentDirection == ParameterDirection.Input && arg.Parameter != null && arg.Name != AttachmentArgumentId && arg.Name != DestinationPathArgumentId))
				sb.Append(arg.GenerateCode());

			// The content type id is always written, because this call only exists for a content
			// type.
			sb.AppendLineFormat("listItem{1}[\"ContentTypeId\"] = \"{0}\";",
				SharePointClass.ContentTypeId,
				MemberName);

			// `Update` and `CheckIn` are only queued here, so the single `ExecuteQuery` inside the
			// try sends both.
			sb.AppendFormat("listItem{0}.Update();\n"
						  + "newFile{0}.CheckIn(string.Empty, CheckinType.OverwriteCheckIn);\n"
						  + "try\n{{\n",
				MemberName);

			sb.Indent();
			sb.AppendLineFormat("client{0}.ExecuteQuery();",
				SharePointComponent.CodeFriendlyComponentName);
			sb.Unindent();

			sb.Append("}\n"
					+ "catch\n{\n");

			sb.Indent();

			// The inner try ignores a failed delete, so the bare `throw` rethrows the original
			// exception from the item update.
			sb.Append("try\n{\n");
			sb.Indent();
			sb.AppendFormat("newFile{1}.DeleteObject();\n"
						  + "client{0}.ExecuteQuery();\n",
				SharePointComponent.CodeFriendlyComponentName,
				MemberName);
			sb.Unindent();

			sb.Append("}\n"
					+ "catch\n{\n"
					+ "}\n"
					+ "throw;\n");
			sb.Unindent();
			sb.AppendLine("}");
			return sb.ToString();
		}

		/// <summary>
		/// The clone shares the same argument list reference, and those arguments still refer to
		/// the original call.
		/// </summary>
		public override IIntegrationCall Clone()
		{
			return new UploadDocumentCall(SharePointClass)
			{
				SharePointArguments = SharePointArguments,
			};
		}
	}
}
