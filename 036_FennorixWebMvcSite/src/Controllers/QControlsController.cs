/*
 * Serves the AJAX endpoints behind form controls, turning data-source rows, security members and
 * organization data into JSON that the client widgets read. Most list actions build a JSON array
 * of value/text objects by string concatenation, escaping each field with EscapeForJson, or with
 * EscapeForJsonAndEncode when the text must also be HTML-encoded. The other actions wrap a result
 * in JsonResultViewModel and serialize it through JsonHelper. Each action ending in AsGuest
 * carries a GuestPolicy attribute and forwards its arguments unchanged to the action of the same
 * name without that suffix. GetColumnsControlTypes asks GetColumnType to describe each filter
 * column, and that description points the client back at this controller's selector actions
 * through Url.Action. Member entries get their HTML markup from the private description helpers
 * and GetImageUrl.
 */
using Fennorix.Common;
using Fennorix.Web.Mvc.Models;
using Fennorix.Web.Mvc.Site.Handlers;
using Fennorix.Web.Mvc.Site.Properties;
using Fennorix.Web.Mvc.Site.ViewModels;
using Qframework.Common;
using Qframework.Common.Collections;
using Qframework.Common.Exceptions;
using Qframework.Common.Extensions;
using Qframework.Web.Authentication.Attributes;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using System.Web.Script.Serialization;
using System.Xml.Linq;
namespace Fennorix.Web.Mvc.Site.Controllers
{
    /// <summary>
    /// The authorization attribute on the class applies to every action below, including the guest
    /// variants, which add their own GuestPolicy on top.
    /// </summary>
    [AvoidRedirectAuthorize]
    public class QControlsController : FennorixController
    {
        /// <summary>
        /// Returns only the markup of the hyperlink dialog partial; no model is passed to the view.
        /// </summary>
        public PartialViewResult Hyperlink() 
        {
            return PartialView("_HyperlinkDialog");
        }

        /// <summary>
        /// A null or empty packageId means the root package; any other value must be a Guid string,
        /// because Guid.Parse throws FormatException otherwise.
        /// </summary>
        public async Task<ContentResult> GetPackageTree(string packageId)
        {
            Guid parentId = string.IsNullOrEmpty(packageId) ? CommonsHelper.GetRootPackageId() : Guid.Parse(packageId);
           
            // The tree is serialized directly, with no JsonResultViewModel wrapper, unlike
            // GetOrganizationNodeTree below.
            var json = JsonHelper.SerializeObjectWithoutCamel(await PackageActions.GetPackageTree(parentId)).ToString();
            return Content(json, "application/json");
        }

        [JsonErrorHandler]
        [HttpGet]
        public async Task<ContentResult> GetOrganizationNodeTree(string packageId)
        {

            // The same root fallback as GetPackageTree: an empty id starts the tree at the root
            // package.
            Guid parentId = string.IsNullOrEmpty(packageId) ? CommonsHelper.GetRootPackageId() : Guid.Parse(packageId);

            // The caller's security descriptor for the starting node must list the Execute
            // operation by name, or the request stops here with a localized NotAuthorizedException
            // before any tree is loaded.
            if(!(await SecurityInfo.GetMyOrganizationNodeSecurityDescriptor(parentId)).Contains(OrganizationNodeOperation.Execute.ToString()))
                throw new NotAuthorizedException(string.Format(Resources.NotAuthorizedToPerformThisAction, OrganizationNodeOperation.Execute.GetFriendlyName(Fennorix.Common.Properties.Resources.ResourceManager)));

            // The same Execute operation name is passed on so the tree is built for that
            // operation.
            var organizationNodes = await OrganizationActions.GetOrganizationNodeTree(parentId, OrganizationNodeOperation.Execute.ToString());

            // The tree is wrapped with Result OK so the client reads the same envelope shape that
            // the JsonErrorHandler attribute is applied around.
            var json = JsonHelper.SerializeObjectWithoutCamel(new JsonResultViewModel()
            {
                Result = JsonResultType.OK,
                Data = organizationNodes
            }).ToString();


            return Content(json, "application/json");
        }

        [HttpGet]
        [GuestPolicy(GuestUserPolicy.FailIfNotAuthenticated)]
        public async Task<JsonResult> GetDomainDataSourceDataAsGuest(Guid domainId, string searchText, Guid? versionId = null)
        {
            // Forwards unchanged; only the GuestPolicy attribute differs from
            // GetDomainDataSourceData.
            return await GetDomainDataSourceData(domainId, searchText, versionId);
        }

        [HttpGet]
        public async Task<JsonResult> GetDomainDataSourceData(Guid domainId, string searchText, Guid? versionId = null)
        {
            // The false argument and the null dependency list are the fixed settings for this
            // plain lookup; the other selector actions pass their own dependencies.
            DataSet data = await DataSourceActions.GetDomainDataSourceData(domainId, searchText, false, null, versionId);

            // Column 0 becomes value and column 1 becomes text, with no escaping of its own, since
            // Json() serializes the objects. AllowGet is required because MVC's Json result
            // refuses GET requests by default.
            return Json(data.Tables[0].Select().Select(row => new { value = row[0], text = row[1] }).ToArray(), JsonRequestBehavior.AllowGet);
        }

        [HttpGet]
        [GuestPolicy(GuestUserPolicy.FailIfNotAuthenticated)]
        public async Task<ContentResult> GetDomainDataSourceDataToDropDownSelectorAsGuest(Guid domainId, string[] dependenciesNames, string[] dependenciesValues, string search, Guid? versionId = null)
        {
            // Forwards unchanged; only the GuestPolicy attribute differs.
            return await GetDomainDataSourceDataToDropDownSelector(domainId, dependenciesNames, dependenciesValues, search, versionId);
        }

        [HttpGet]
        public async Task<ContentResult> GetDomainDataSourceDataToDropDownSelector(Guid domainId, string[] dependenciesNames, string[] dependenciesValues, string search, Guid? versionId = null)
        {
            // Stays null when either dependency array is missing, and null is what the data source
            // receives in that case.
            List<KeyValuePair<string, string>> dependencies = null;
            string result;

            //Generate dependenceies list if exists
            if (dependenciesNames != null && dependenciesValues != null)
            {
                dependencies = new List<KeyValuePair<string, string>>();
                // Pairs names and values by position up to the shorter array, so names
                // ["a","b","c"] with values ["1","2"] give (a,1) and (b,2), and "c" is dropped.
                for (int i = 0; i < dependenciesNames.Length && i < dependenciesValues.Length; i++)
                    dependencies.Add(new KeyValuePair<string, string>(dependenciesNames[i], dependenciesValues[i]));
            }

            DataSet dsData = await DataSourceActions.GetDomainDataSourceData(domainId, search, false, dependencies, versionId);

            //Map list to json format
            result = "";
            result += "[";
            // With no rows the array stays "[" and gets only its closing bracket, giving "[]".
            if (dsData.Tables[0].Select().Count() > 0)
            {
                foreach (DataRow row in dsData.Tables[0].Select())
                {
                    // The text comes from column 1 and is both HTML-encoded and JSON-escaped.
                    string value = row[1] != null ? EscapeForJsonAndEncode(row[1].ToString()) : EscapeForJsonAndEncode(row[0].ToString());
                    string description = string.Empty;
                    // Every column from index 2 onward is added to the description as "Header:
                    // value", with " | " between entries. For example, extra columns Code=7 and
                    // Zone=N give "Code: 7 | Zone: N".
                    for (int i = 2; i < row.Table.Columns.Count; i++)
                    {
                        if(i > 2)
                        {
                            description += " | ";
                        }
                        description += EscapeForJsonAndEncode(row.Table.Columns[i].ToString())+": "+ EscapeForJsonAndEncode(row[i].ToString());
                    }
                    if (!String.IsNullOrEmpty(description))
                    {
                        // When extra columns exist, the text becomes two spans, the plain text and
                        // the description. Single quotes are used for the class attributes so they
                        // do not end the double-quoted JSON string.
                        value = @"<span class='description'>"+value+@"</span><span class='descriptionExtended'>" + description + "</span>";
                    }
                    // Each object ends with a comma; the last one is cut off after the loop.
                    result = result + @"{""value"":""" + EscapeForJsonAndEncode(row[0].ToString()) + @""",""text"":""" + value  + @"""},";
                    
                }
                // Removes the trailing comma of the last object; the length test only guards the
                // case of a bare "[".
                result = result.Length > 1 ? result.Remove(result.Length - 1, 1) : result;
            }
            result += "]";

            return Content(result, "application/json");
        }

        [HttpGet]
        [GuestPolicy(GuestUserPolicy.FailIfNotAuthenticated)]
        public async Task<ContentResult> GetDomainDataSourceDataToComboBoxAsGuest(Guid domainId, string[] dependenciesNames, string[] dependenciesValues, Guid? versionId = null)
        {
            // Forwards unchanged; only the GuestPolicy attribute differs.
            return await GetDomainDataSourceDataToComboBox(domainId, dependenciesNames, dependenciesValues, versionId);
        }

        [HttpGet]
        public async Task<ContentResult> GetDomainDataSourceDataToComboBox(Guid domainId, string[] dependenciesNames, string[] dependenciesValues, Guid? versionId = null)
        {

            //Generate dependenceies list if exists
            List<KeyValuePair<string, string>> dependencies = null;
            if (dependenciesNames != null && dependenciesValues != null)
            {
                dependencies = new List<KeyValuePair<string, string>>();
                // Positional pairing up to the shorter array, as in the drop-down selector.
                for (int i = 0; i < dependenciesNames.Length && i < dependenciesValues.Length; i++)
                    dependencies.Add(new KeyValuePair<string, string>(dependenciesNames[i], dependenciesValues[i]));
            }

            // The empty string is the filter id argument; the output-dependencies action passes a
            // real one in the same position.
            DataSet dsData = await DataSourceActions.GetDomainDataSourceDataAsync(domainId, dependencies,"", versionId);

            //Map list to json format
            string result = "";
            result += "[";
            foreach (DataRow row in dsData.Tables[0].Select())
            {
                // Plain JSON escaping only: combo-box text is not HTML-encoded, unlike the
                // drop-down text.
                string text = row[1] != null ? EscapeForJson(row[1].ToString()) : EscapeForJson(row[0].ToString());
                result = result + @"{""value"":""" + EscapeForJson(row[0].ToString()) + @""",""text"":""" + text + @"""},";
            }
            // With rows, this drops the final comma; with none, result is "[" of length 1 and
            // nothing is removed, giving "[]".
            result = result.Length > 1 ? result.Remove(result.Length - 1, 1) : result;
            result += "]";

            return Content(result, "application/json");
        }

        [HttpGet]
        [GuestPolicy(GuestUserPolicy.FailIfNotAuthenticated)]
        public async Task<ContentResult> GetDomainDataSourceOutputDependenciesAsGuest(Guid domainId, string[] inputDependenciesNames, string[] inputDependenciesValues, string filterId, int[] outputDependenciesNames, Guid? versionId = null)
        {
            // Forwards unchanged; only the GuestPolicy attribute differs.
            return await GetDomainDataSourceOutputDependencies(domainId, inputDependenciesNames, inputDependenciesValues, filterId, outputDependenciesNames, versionId);
        }

        [HttpGet]
        public async Task<ContentResult> GetDomainDataSourceOutputDependencies(Guid domainId, string[] inputDependenciesNames, string[] inputDependenciesValues, string filterId, int[] outputDependenciesNames, Guid? versionId = null)
        {
            //Generate dependenceies list if exists
            List<KeyValuePair<string, string>> inputDependencies = null;
            if (inputDependenciesNames != null && inputDependenciesValues != null)
            {
                inputDependencies = new List<KeyValuePair<string, string>>();
                // Positional pairing up to the shorter array; extra names or values are ignored.
                for (int i = 0; i < inputDependenciesNames.Length && i < inputDependenciesValues.Length; i++)
                    inputDependencies.Add(new KeyValuePair<string, string>(inputDependenciesNames[i], inputDependenciesValues[i]));
            }

            //Read values to generate response
            DataSet dsData = await DataSourceActions.GetDomainDataSourceDataAsync(domainId, inputDependencies, filterId, versionId);

            //Map list to json format
            string result = "";
            result += "[";

            // The column collection is read once and passed to GetInvariantFieldValue, which uses
            // each column's DataType to pick a formatting.
            var columns = dsData.Tables[0].Columns;

            foreach (DataRow row in dsData.Tables[0].Select())
            {
                // Value and text go through invariant formatting, so a decimal 1234.5 is sent as
                // "1234.5" on a server whose culture uses a decimal comma.
                string value = EscapeForJson(GetInvariantFieldValue(row,0,columns));
                string text = row[1] != null ? EscapeForJson(GetInvariantFieldValue(row, 1, columns)) : value;
                result = result + @"{""value"":""" + value + @""",""text"":""" + text + @"""";

                // outputDependenciesNames must not be null, since Count() is called on it, and
                // each entry must be a valid column index of the table, because row[...] is read
                // before GetInvariantFieldValue checks the range.
                for (int i = 0; i < outputDependenciesNames.Count(); i++)
                {
                    string invariantValue = row[outputDependenciesNames[i]] != null ? GetInvariantFieldValue(row, outputDependenciesNames[i], columns) : "";
                    // Each requested column becomes an extra property keyed by its index, so
                    // indexes [2,4] add "2":"..." and "4":"..." to the object.
                    result += string.Format(",\"{0}\":\"{1}\"", outputDependenciesNames[i], EscapeForJson(invariantValue));
                }
                // Closes the object and adds the separator comma; the last comma is removed after
                // the loop.
                result += "},";

            }
            result = result.Length > 1 ? result.Remove(result.Length - 1, 1) : result;
            result += "]";

            return Content(result, "application/json");
        }

        /// <summary>
        /// Returns null when index is not below the column count. Double and decimal columns become
        /// invariant double text, DateTime columns use the invariant culture's general pattern, and
        /// null cells of those types give "". Any other type uses the cell's own ToString.
        /// </summary>
        private string GetInvariantFieldValue(DataRow row, int index, DataColumnCollection columns)
        {
            if(columns.Count > index)
            {
                Type dataType = columns[index].DataType;
                if(dataType == typeof(Double) || dataType == typeof(decimal))
                {
                    // Decimal values are converted to double before formatting, so both numeric
                    // types share one output format.
                    return row.IsNull(index) ? "" : Convert.ToDouble(row[index], CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
                }
                if(dataType == typeof(DateTime))
                {
                    return row.IsNull(index) ? "" : row.Field<DateTime>(index).ToString(CultureInfo.InvariantCulture);
                }
                return row[index].ToString();
            }
            return null;
        }

        [HttpGet]
        [GuestPolicy(GuestUserPolicy.FailIfNotAuthenticated)]
        public async Task<ContentResult> GetDomainDataSourceDataToLookupSelectorAsGuest(Guid domainId, string[] dependenciesNames, string[] dependenciesValues, string search, Guid? versionId = null)
        {
            // Forwards unchanged; only the GuestPolicy attribute differs.
            return await GetDomainDataSourceDataToLookupSelector(domainId, dependenciesNames, dependenciesValues, search, versionId);
        }

        [HttpGet]
        public async Task<ContentResult> GetDomainDataSourceDataToLookupSelector(Guid domainId, string[] dependenciesNames, string[] dependenciesValues, string search, Guid? versionId = null)
        {
            List<KeyValuePair<string, string>> dependencies = null;
            string value;
            string resultSelection;

            //Generate dependenceies list if exists
            if (dependenciesNames != null && dependenciesValues != null)
            {
                dependencies = new List<KeyValuePair<string, string>>();
                // Positional pairing up to the shorter array, as in the other selectors.
                for (int i = 0; i < dependenciesNames.Length && i < dependenciesValues.Length; i++)
                    dependencies.Add(new KeyValuePair<string, string>(dependenciesNames[i], dependenciesValues[i]));
            }

            // Here search is treated as the item's stored value, and the description found for it
            // becomes the entry's text.
            value = await DataSourceActions.GetDataSourceItemDescriptionAsync(domainId, search, dependencies, versionId);

            //Map list to json format
            resultSelection = "";
            resultSelection += "[";
            // Gives "[]" when no description comes back; otherwise a single object echoing search
            // as value.
            if (!string.IsNullOrEmpty(value))
            {
                resultSelection = resultSelection + @"{""value"":""" + EscapeForJsonAndEncode(search) + @""",""text"":""" + EscapeForJsonAndEncode(value) + @"""}";
            }
            resultSelection += "]";

            return Content(resultSelection, "application/json");
        }

        [HttpGet]
        [GuestPolicy(GuestUserPolicy.FailIfNotAuthenticated)]
        public async Task<ContentResult> GetDomainDataSourceDataToAutoCompleteAsGuest(Guid domainId, string search, Guid? versionId = null)
        {
            // Forwards unchanged; only the GuestPolicy attribute differs.
            return await GetDomainDataSourceDataToAutoComplete(domainId, search, versionId);
        }

        [HttpGet]
        public async Task<ContentResult> GetDomainDataSourceDataToAutoComplete(Guid domainId, string search, Guid? versionId = null)
        {
            // Rows are looked up using search as the id, and only column 0 is read from them.
            DataRow[] data = await DataSourceActions.GetDomainDataSourceDataById(domainId, search, versionId);

            //Map list to json format
            string result = "";
            result += "[";
            // The value is only JSON-escaped, while the text is HTML-encoded as well, although
            // both come from the same column 0 cell.
            var values = data.Select(row => @"{""value"":""" + EscapeForJson(row[0].ToString()) + @""",""text"":""" + EscapeForJsonAndEncode(row[0].ToString()) + @"""}").ToArray();
            // string.Join places the commas, so no trailing-comma trimming is needed, and an empty
            // result gives "[]".
            result += string.Join(",", values);
            result += "]";

            return Content(result, "application/json");
        }

        [HttpGet]
        [GuestPolicy(GuestUserPolicy.FailIfNotAuthenticated)]
        public async Task<ContentResult> GetDomainMemberToMemberSelectorAsGuest(Guid roleId, bool isMultivalued, string search, Guid? versionId = null)
        {
            // Forwards unchanged; only the GuestPolicy attribute differs.
            return await GetDomainMemberToMemberSelector(roleId, isMultivalued, search, versionId);
        }

        [HttpGet]
        public async Task<ContentResult> GetDomainMemberToMemberSelector(Guid roleId, bool isMultivalued, string search, Guid? versionId = null)
        {
            // The options are the candidate members for the template role, filtered by search and
            // read for the given version.
            var members = await SecurityActions.GetTemplateRoleMemberOptions(roleId, search, versionId);
            //Map list to json format
            string result = "";
            result += "[";
            foreach (SimpleSecurityMemberModel member in members)
            {
                var htmlDescription = GetMemberDescriptionBySimpleMember(member);
                // The value joins the member id and the member type name with an underscore, as in
                // "<id>_User", so the client gets both from one field.
                result = result + @"{""value"":""" + member.Id + "_" + member.SecurityMemberType.ToString() +@""",""text"":""" + EscapeForJson(htmlDescription) + @"""},";
                
            }
            result = result.Length > 1 ? result.Remove(result.Length - 1, 1) : result;
            result += "]";

            return Content(result, "application/json");
        }

        [HttpGet]
        public async Task<ContentResult> GetSecurityRolesToMemberSelector(string search)
        {
            // Loads the security roles matching search.
            var members = await SecurityActions.GetSecurityRoles(search);
            //Map list to json format
            string result = "";
            result += "[";
            foreach (var member in members)
            {
                var htmlDescription = GetMemberDescriptionBySimpleRole(member);
                // Roles are identified by their id alone, without the type suffix that member
                // entries carry.
                result = result + @"{""value"":""" + member.Id + @""",""text"":""" + EscapeForJson(htmlDescription) + @"""},";

            }
            // Drops the trailing comma when at least one role was written.
            result = result.Length > 1 ? result.Remove(result.Length - 1, 1) : result;
            result += "]";

            return Content(result, "application/json");
        }

        [HttpGet]
        public async Task<ContentResult> GetDomainMemberToDelegateMemberSelector(Guid flowId, Guid taskId, string search)
        {
            // The three candidate sources are the users the caller manages, the caller's work
            // queues and the alternative addressees of the step given by flowId and taskId.
            var managedUsers = await OrganizationActions.GetManagedUsers();
            var myWorkQueues = await OrganizationActions.GetMyWorkQueues();
            var alternativeAddressees = (await FlowActions.GetFlowStep(flowId, taskId)).AlternativeAddressees;
            // All three sources are gathered in one DistinctCollection before filtering.
            var members = new DistinctCollection<SimpleSecurityMemberModel>(managedUsers);
            members.AddRange(myWorkQueues);
            members.AddRange(alternativeAddressees);            
            // Keeps names that match search through InsensitiveContains, sorts by name and returns
            // at most 10 entries.
            var result = members.Where(member => member.Name.InsensitiveContains(search)).OrderBy(member => member.Name).Take(10);

            string resultJS = "";
            resultJS += "[";
            foreach (SimpleSecurityMemberModel member in result)
            {
                var htmlDescription = GetMemberDescriptionBySimpleMember(member);
                // The value here is the plain id, with no member type suffix.
                resultJS = resultJS + @"{""value"":""" + member.Id + @""",""text"":""" + EscapeForJson(htmlDescription) + @"""},";
            }
            resultJS = resultJS.Length > 1 ? resultJS.Remove(resultJS.Length - 1, 1) : resultJS;
            resultJS += "]";

            return Content(resultJS, "application/json");
        }

        [HttpGet]
        public async Task<ContentResult> GetDomainMemberToAssignMemberSelector(Guid nodeId, string operation, string search)
        {
            // Only users allowed to perform the named operation on the node are offered; the true
            // flag is passed through as given.
            var users = await OrganizationActions.GetUsersWithNodeOperation(nodeId, operation, true);
            // The same name filter, sort and limit of 10 as the delegate selector.
            var result = users.Where(member => member.Name.InsensitiveContains(search)).OrderBy(member => member.Name).Take(10);

            string resultJS = "";
            resultJS += "[";
            foreach (SimpleSecurityMemberModel member in result)
            {
                var htmlDescription = GetMemberDescriptionBySimpleMember(member);
                resultJS = resultJS + @"{""value"":""" + member.Id + @""",""text"":""" + EscapeForJson(htmlDescription) + @"""},";
            }
            resultJS = resultJS.Length > 1 ? resultJS.Remove(resultJS.Length - 1, 1) : resultJS;
            resultJS += "]";

            return Content(resultJS, "application/json");
        }

        [HttpGet]
        public async Task<ContentResult> GetDomainMemberToFilterMemberSelector(bool isMultivalued, string search, bool addFunctions = true)
        {
            // Loads the security members matching search; isMultivalued is passed to the data
            // source.
            var result = await DataSourceActions.GetSecurityMembers(search, isMultivalued);
            //Map list to json format
            string resultJS = "";
            resultJS += "[";
            foreach (SimpleSecurityMemberModel member in result)
            {
                var htmlDescription = GetMemberDescriptionBySimpleMember(member);
                // Objects are written with an interpolated string, where doubled braces produce
                // the literal JSON braces.
                resultJS += $@"{{""value"":""{member.Id}"",""text"":""{EscapeForJson(htmlDescription)}""}},";
            }

            // Appends the calculated user functions after the real members. search must not be
            // null in this branch, because ToUpper is called on it.
            if (addFunctions)
            {
                var variableList = new Dictionary<string, string>();
                // Fills variableList from the resource manager with VariableUserFilterOption
                // entries, starting from Creator. Keys become the item values and localized texts
                // are what search is matched against.
                Qframework.Web.Mvc.CommonsHelper.FillDictionaryWithEnumerator(Qframework.Common.Properties.Resources.ResourceManager, variableList, VariableUserFilterOption.Creator);
                // The match ignores case by upper-casing both sides, so a search of "crea" matches
                // any text containing "CREA".
                foreach (var variable in variableList.Where(c => c.Value.ToUpper().Contains(search.ToUpper())))
                {
                    resultJS = resultJS + @"{""value"":""" + variable.Key + @""",""text"":""" + EscapeForJson(GetMemberCalculatedDescription(variable.Value)) + @"""},";
                }
            }
            // The trailing comma may come from either loop, so it is trimmed once after both.
            resultJS = resultJS.Length > 1 ? resultJS.Remove(resultJS.Length - 1, 1) : resultJS;
            resultJS += "]";

            return Content(resultJS, "application/json");
        }

        [HttpGet]
        [GuestPolicy(GuestUserPolicy.FailIfNotAuthenticated)]
        public async Task<ContentResult> GetMemberByIdToMemberSelectorAsGuest(Guid memberId, bool isMultivalued)
        {
            // Forwards unchanged; only the GuestPolicy attribute differs.
            return await GetMemberByIdToMemberSelector(memberId, isMultivalued);
        }

        [HttpGet]
        public async Task<ContentResult> GetMemberByIdToMemberSelector(Guid memberId, bool isMultivalued)
        {
            // Loads the member by id before any JSON is written.
            var member = await OrganizationActions.GetMemberAsync(memberId);

            string result = "";
            // The leading space before the bracket is whitespace that JSON parsers ignore.
            result += " [";
            // A single-valued selector only accepts users, so any other member type gives "[]";
            // the condition reduces to isMultivalued or the member being a User.
            if (isMultivalued || (!isMultivalued && member.SecurityMemberType == SecurityMemberType.User))
            {
                var htmlDescription = GetMemberDescriptionBySimpleMember(member);
                // Same "<id>_<type>" value form as GetDomainMemberToMemberSelector, so a selected
                // member round-trips to the same value.
                result = result + @"{""value"":""" + member.Id + "_" + member.SecurityMemberType.ToString() + @""",""text"":""" + EscapeForJson(htmlDescription) + @"""}";
            }
            result += "]";

            return Content(result, "application/json");
        }


        /// <summary>
        /// Resolves a value that may be either a member Guid or the name of a
        /// VariableUserFilterOption, matching the two kinds of entries
        /// GetDomainMemberToFilterMemberSelector produces.
        /// </summary>
        [HttpGet]
        public async Task<ContentResult> GetMemberById(string memberId)
        {
            string result = "[";
            Guid parsedId;
            // A Guid id is shown as a member with icon and name markup.
            if (Guid.TryParse(memberId, out parsedId))
            {
                var member = await OrganizationActions.GetMemberAsync(parsedId);
                var htmlDescription = GetMemberDescriptionBySimpleMember(member);
                result += $@"{{""value"":""{member.Id}"",""text"":""{EscapeForJson(htmlDescription)}""}}";
            }
            else
            {
                VariableUserFilterOption parsed;
                // Otherwise the text is tried as a VariableUserFilterOption. Enum.TryParse also
                // accepts numeric text, so "1" parses as well; text that parses as neither leaves
                // "[]".
                if (Enum.TryParse(memberId, out parsed))
                {
                    // The enum name is written as the value and its localized friendly name as the
                    // function entry's text.
                    result += $@"{{""value"":""{parsed}"",""text"":""{EscapeForJson(GetMemberCalculatedDescription(parsed.GetFriendlyName(Qframework.Common.Properties.Resources.ResourceManager)))}""}}";
                }
            }
            result += "]";

            return Content(result, "application/json");
        }

        [JsonErrorHandler]
        [HttpGet]
        [GuestPolicy(GuestUserPolicy.FailIfNotAuthenticated)]
        public async Task<ContentResult> GetDataSourceItemDescriptionAsGuest(Guid domainId, string value, string[] dependenciesNames, string[] dependenciesValues, Guid? versionId = null)
        {
            // Forwards unchanged; only the GuestPolicy attribute differs.
            return await GetDataSourceItemDescription(domainId, value, dependenciesNames, dependenciesValues, versionId);
        }

        [JsonErrorHandler]
        [HttpGet]
        public async Task<ContentResult> GetDataSourceItemDescription(Guid domainId, string value, string[] dependenciesNames, string[] dependenciesValues, Guid? versionId = null)
        {
            List<KeyValuePair<string, string>> dependencies = null;
            string resultValue;
            //Generate dependenceies list if exists
            if (dependenciesNames != null && dependenciesValues != null)
            {
                dependencies = new List<KeyValuePair<string, string>>();
                // Positional pairing up to the shorter array.
                for (int i = 0; i < dependenciesNames.Length && i < dependenciesValues.Length; i++)
                    dependencies.Add(new KeyValuePair<string, string>(dependenciesNames[i], dependenciesValues[i]));
            }

            // The description is returned as the Data of an OK envelope instead of a value/text
            // array.
            resultValue = await DataSourceActions.GetDataSourceItemDescriptionAsync(domainId, value, dependencies, versionId);

            var json = JsonHelper.SerializeObjectWithoutCamel(new JsonResultViewModel()
            {
                Result = JsonResultType.OK,
                Data = resultValue
            }).ToString();


            return Content(json, "application/json");
        }

        [JsonErrorHandler]
        [HttpGet]
        [GuestPolicy(GuestUserPolicy.FailIfNotAuthenticated)]
        public async Task<ContentResult> GetSecurityMemberObjectByIdAsGuest(Guid memberId)
        {
            // Forwards unchanged; only the GuestPolicy attribute differs.
            return await GetSecurityMemberObjectById(memberId);
        }

        [JsonErrorHandler]
        [HttpGet]
        public async Task<ContentResult> GetSecurityMemberObjectById(Guid memberId)
        {
            var member = await OrganizationActions.GetMemberAsync(memberId);
            // Only the id, name and member type are projected, so no other member field reaches
            // the client.
            var resultObject = new { Id = member.Id, Name= member.Name, SecurityMemberType = member.SecurityMemberType };
            var json = JsonHelper.SerializeObjectWithoutCamel(new JsonResultViewModel()
            {
                Result = JsonResultType.OK,
                Data = resultObject
            }).ToString();


            return Content(json, "application/json");
        }

        [HttpGet]
        public async Task<ContentResult> GetMemberDescriptionById(Guid memberId)
        {
            // Loads the member by id.
            var member = await OrganizationActions.GetMemberAsync(memberId);

            string result = "";
            result += " [";

            // The text is the member's plain name, JSON-escaped, with no icon or HTML markup.
            result += $@"{{""value"":""{member.Id}"",""text"":""{EscapeForJson(member.Name)}""}}";
            result += "]";

            return Content(result, "application/json");
        }

        [HttpPost]
        public async Task<ContentResult> GetColumnsControlTypes(object columns)
        {

            // The code expects the bound value to be a string array whose first element holds a
            // JSON list of column appearance models; that element is deserialized with
            // JavaScriptSerializer.
            List<ColumnAppearanceModel> parsedColumns = (List<ColumnAppearanceModel>)new JavaScriptSerializer().Deserialize(((string[])columns)[0].ToString(), typeof(List<ColumnAppearanceModel>));
            List<object> columnsTypes = new List<object>();

            foreach (ColumnAppearanceModel column in parsedColumns)
            {
                // Each column is described by a ListColumnInfo built from its id, with its header
                // used as the name.
                ListColumnInfo columnInfo = new ListColumnInfo(column.Id) { Name = column.Header};

                try
                {
                    // The await runs inside the try, so a column lookup failure is caught per
                    // column and the loop goes on with the next one.
                    columnsTypes.Add(await GetColumnType(columnInfo));
                }
                catch (ObjectNotFoundException)
                {
                    //this means that the column is not a custom column
                }
                
            }

            // Columns that raised ObjectNotFoundException are missing from the output, so the
            // array can be shorter than the input list.
            return Content(JsonHelper.SerializeObjectWithoutCamel(columnsTypes).ToString(), "application/json");
        }

        [JsonErrorHandler]
        [HttpGet]
        public async Task<ContentResult> GetCurrentUserGroups()
        {
            // Reads the groups of the user stored in the current session.
            var result = await OrganizationActions.GetUserGroups(SessionManager.SessionUserId);

            var response = new JsonResultViewModel()
            {
                Result = JsonResultType.OK,
                Data = result
            };

            var json = JsonHelper.SerializeObjectWithoutCamel(response).ToString();


            return Content(json, "application/json");
        }

        /// <summary>
        /// Describes one filter column: input type, data type text, options URL or inline values,
        /// default value, operators and extra HTML attributes. Application-data columns take these
        /// from their render info, template roles get a member selector, and every other column is
        /// described from its system column type.
        /// </summary>
        private async Task<object> GetColumnType(ListColumnInfo columnInfo)
        {
            string url = string.Empty;
            Dictionary<string, string> valuesList = new Dictionary<string, string>();
            DomainDataType dataType = DomainDataType.String;
            Dictionary<string, string> attributes = new Dictionary<string, string>();
            // Defaults used when no branch changes them: a text input with String data.
            string inputType = "text";
            string dataTypeStr = string.Empty;
            bool loadData = false;
            string defaultValue = string.Empty;

            //En primer lugar recuperamos el tipo de columna
            if (columnInfo.IsApplicationData)
            {
                // ItemId must have a value here, because Nullable.Value throws
                // InvalidOperationException when it is null.
                var col = await PackageActions.GetTemplateDataRenderInfo(columnInfo.ItemId.Value);
                dataType = col.DataType;
                switch (col.ControlType)
                {
                    case ControlType.DropDown:
                        inputType = "select";
                        // Server-backed selectors get a URL to the matching action of this
                        // controller, with the column's domain id as the route value.
                        url = Url.Action("GetDomainDataSourceDataToDropDownSelector", new { domainId = col.DomainId });
                        break;
                    case ControlType.LookUp:
                        inputType = "select";
                        url = Url.Action("GetDomainDataSourceDataToLookupSelector", new { domainId = col.DomainId });
                        break;
                    case ControlType.LU:
                        inputType = "select";
                        url = Url.Action("GetDomainDataSourceDataToAutoComplete", new { domainId = col.DomainId });
                        break;
                    case ControlType.ComboBox:                   
                        inputType = "select";                        
                        // ComboBox, CheckBox and Radio controls carry their options inline:
                        // loadData makes the block below read the whole domain into valuesList.
                        loadData = true;
                        break;
                    case ControlType.Boolean:
                        inputType = "radio";                        
                        // Boolean controls get two fixed options keyed "True" and "False", as
                        // written by bool.ToString, with localized labels.
                        valuesList.Add(true.ToString(), true.GetStringLocalized());
                        valuesList.Add(false.ToString(), false.GetStringLocalized());
                        break;
                    case ControlType.CheckBox:
                        inputType = "checkbox";                        
                        loadData = true;
                        break;
                    case ControlType.Radio:
                        inputType = "radio";                        
                        loadData = true;
                        break;
                    case ControlType.TextBox:
                    case ControlType.HTML:
                        inputType = "textarea";
                        break;
                    case ControlType.Date:
                        dataTypeStr = "date";
                        break;
                }

                // This check runs after the switch and overwrites dataTypeStr, so a Number column
                // reports "double" even when its control is a Date.
                if (dataType == DomainDataType.Number)
                {
                    dataTypeStr = "double";
                    // DecimalCount comes from the ControlConfiguration element and defaults to 0.
                    // With no configuration XML, an empty <root/> element is read so the default
                    // applies.
                    var decimalCount = XmlHelper.GetAttributeValue(col.ConfigurationXml != null ? col.ConfigurationXml.Element("ControlConfiguration") : XElement.Parse("<root/>"), "DecimalCount", 0);
                    col.MinValue = CommonsHelper.GetValidJavaScriptValue(col.MinValue);
                    col.MaxValue = CommonsHelper.GetValidJavaScriptValue(col.MaxValue);
                    // The limits are formatted with the decimal count, so a maximum of 1500 with
                    // DecimalCount 2 becomes "1500.00".
                    attributes.Add("data-v-min", col.MinValue.ToString("F" + decimalCount.ToString(), CultureInfo.InvariantCulture));
                    attributes.Add("data-v-max", col.MaxValue.ToString("F" + decimalCount.ToString(), CultureInfo.InvariantCulture));
                }
                else if (dataType == DomainDataType.Text)
                {
                    dataTypeStr = "string";
                }

                if (loadData)
                {
                    // The domain is read with no dependencies, so dependent options cannot be
                    // filtered at this point.
                    var domainData = await DataSourceActions.GetDomainDataSourceDataAsync(col.DomainId, null);
                    if (domainData.Tables.Count > 0)
                        foreach (DataRow row in domainData.Tables[0].Select())
                        {
                            string text = row[1] != null ? EscapeForJson(row[1].ToString()) : EscapeForJson(row[0].ToString());
                            // Keys come from column 0; Dictionary.Add throws ArgumentException if
                            // two rows share the same key.
                            valuesList.Add(row[0].ToString(), text);
                        }
                }
            }
            else if(columnInfo.IsTemplateRole)
            {
                inputType = "select";
                dataTypeStr = "string";
                // Template role columns use the filter member selector in single-value mode.
                url = Url.Action("GetDomainMemberToFilterMemberSelector", new { isMultivalued = false });
            }
            else
            {
                // Any other column is treated as a system column, and its domain data type is
                // derived from the system column type.
                SystemColumnType columnType = columnInfo.ColumnType.GetSystemColumnType();
                dataType = PackageActions.GetDomainDataType(columnType);

                switch (columnType)
                {
                    case SystemColumnType.Date: //SystemColumnType.Datetime también equivale a SystemColumnType.Date
                        inputType = "text";
                        dataTypeStr = "datetime";
                        break;
                    case SystemColumnType.Flow:
                        inputType = "text";
                        dataTypeStr = "string";
                        break;
                    case SystemColumnType.List:
                        inputType = "select";
                        dataTypeStr = "string";
                        // List columns share the template role's member selector URL.
                        url = Url.Action("GetDomainMemberToFilterMemberSelector", new { isMultivalued = false });
                        break;
                    case SystemColumnType.Boolean:
                        inputType = "radio";                        
                        // Keys here are lowercase "true"/"false", unlike the "True"/"False" keys
                        // of application-data Boolean controls.
                        valuesList.Add("true","true");
                        valuesList.Add("false", "false");
                        break;
                    case SystemColumnType.Number:
                        // The system Number type reports "double" or "integer" depending on the
                        // derived domain data type.
                        if (dataType == DomainDataType.Number)
                        {
                            dataTypeStr = "double";
                        }
                        else
                        { 
                        dataTypeStr = "integer";
                        }
                        // The limits are the JavaScript-safe numeric bounds, written with no
                        // decimals.
                        attributes.Add("data-v-min", CommonsHelper.MinimumValidJavaScriptNumericValue.ToString("F0", CultureInfo.InvariantCulture));
                        attributes.Add("data-v-max", CommonsHelper.MaximumValidJavaScriptNumericValue.ToString("F0", CultureInfo.InvariantCulture));
                        break;
                    case SystemColumnType.Percentage:
                        dataTypeStr = "percentage";
                        break;
                    case SystemColumnType.Text:
                        // Only these six enumerated column types become selects with fixed
                        // options; other text columns keep the default text input.
                        if (columnInfo.ColumnType == ListColumnType.Status ||
                            columnInfo.ColumnType == ListColumnType.Importance ||
                            columnInfo.ColumnType == ListColumnType.ActionType ||
                            columnInfo.ColumnType == ListColumnType.StepStatus ||
                            columnInfo.ColumnType == ListColumnType.ToStatus ||
                            columnInfo.ColumnType == ListColumnType.StageStatus)
                        {
                            inputType = "select";
                            switch (columnInfo.ColumnType)
                            {
                                case ListColumnType.Status:
                                    // Each case sets the default option and fills valuesList with
                                    // the enum's localized names, starting from the values passed
                                    // to FillDictionaryWithEnumerator.
                                    defaultValue = FlowStatus.Active.ToString();
                                    CommonsHelper.FillDictionaryWithEnumerator(Fennorix.Common.Properties.Resources.ResourceManager, valuesList, FlowStatus.Active, FlowStatus.Consulted);
                                    break;
                                case ListColumnType.Importance:
                                    defaultValue = FlowImportance.Normal.ToString();
                                    CommonsHelper.FillDictionaryWithEnumerator(Fennorix.Common.Properties.Resources.ResourceManager, valuesList, FlowImportance.Normal, FlowImportance.Urgent);
                                    break;
                                case ListColumnType.ActionType:
                                    defaultValue = ActionType.AttendActivity.ToString();
                                    CommonsHelper.FillDictionaryWithEnumerator(Fennorix.Common.Properties.Resources.ResourceManager, valuesList, ActionType.AttendActivity, ActionType.Repproved);
                                    break;
                                case ListColumnType.StepStatus:
                                    defaultValue = StepStatus.OnProgress.ToString();
                                    CommonsHelper.FillDictionaryWithEnumerator(Fennorix.Common.Properties.Resources.ResourceManager, valuesList, StepStatus.OnProgress);
                                    break;
                                case ListColumnType.ToStatus:
                                    defaultValue = StepToStatus.Sended.ToString();
                                    CommonsHelper.FillDictionaryWithEnumerator(Fennorix.Common.Properties.Resources.ResourceManager, valuesList, StepToStatus.Sended);
                                    break;                                
                                case ListColumnType.StageStatus:
                                    defaultValue = StageStatus.Pending.ToString();
                                    CommonsHelper.FillDictionaryWithEnumerator(Fennorix.Common.Properties.Resources.ResourceManager, valuesList, StageStatus.Pending);
                                    break;                                
                                default:
                                    // This cannot be reached, since the enclosing condition admits
                                    // only the six cases handled above.
                                    throw new ArgumentOutOfRangeException();
                            }
                        }
                        break;
                }

            }

            // When no branch set dataTypeStr, the lowercase enum name is used, so
            // DomainDataType.String becomes "string". The operators are always derived from the
            // final dataType.
            return new
            {
                id = columnInfo.Id,
                name = columnInfo.Name,
                type = inputType,
                dataType = (string.IsNullOrEmpty(dataTypeStr) ? dataType.ToString().ToLower() : dataTypeStr),
                url,
                valuesList = valuesList,
                defaultValue = defaultValue,
                operators = PackageActions.GetOperatorsForType(dataType),
                attributes
            };
        }

        /// <summary>
        /// Builds the markup for a calculated function entry: the function icon, with the
        /// translated name as its tooltip and MemberType "Calculated", followed by the HTML-encoded
        /// name.
        /// </summary>
        private string GetMemberCalculatedDescription(string member)
        {
            var resultTypeLabel = string.Empty;
            var span = new TagBuilder("span");
            var imgTag = new TagBuilder("img");
            imgTag.Attributes["src"] = Url.Content("~/Content/Images/function.png");
            imgTag.Attributes["ToolTip"] = member.GetTranslatedMessage();
            imgTag.Attributes["MemberType"] = "Calculated";

            var nameSpan = new TagBuilder("span");
            // TagBuilder.InnerHtml inserts raw markup, so the name is HTML-encoded first.
            nameSpan.InnerHtml = HttpUtility.HtmlEncode(member);

            span.InnerHtml = imgTag.ToString() + nameSpan.ToString() + resultTypeLabel;
            return span.ToString();
        }

        /// <summary>
        /// Builds a role's markup: an icon chosen by the role type, with a translated tooltip,
        /// followed by the encoded role name.
        /// </summary>
        private string GetMemberDescriptionBySimpleRole(SimpleSecurityRoleModel role)
        {
            var span = new TagBuilder("span");
            var imgTag = new TagBuilder("img");
            imgTag.Attributes["ToolTip"] = role.MemberType.ToString().GetTranslatedMessage();
            imgTag.Attributes["MemberType"] = role.MemberType.ToString();
            imgTag.Attributes["src"] = GetImageUrl(role.MemberType);

            var nameSpan = new TagBuilder("span");
            nameSpan.InnerHtml = HttpUtility.HtmlEncode(role.Name);

            span.InnerHtml = imgTag.ToString() + nameSpan.ToString();
            return span.ToString();
        }

        /// <summary>
        /// The Role type has its own icon. Any other value is converted by its name to
        /// SecurityMemberType through ParseEnum, so it needs a member of the same name there.
        /// </summary>
        private string GetImageUrl(SecurityRoleType roleType)
        {
            if(roleType == SecurityRoleType.Role)
            {
                return Url.Content("~/Content/Images/roles.png");
            }

            return GetImageUrl(roleType.ToString().ParseEnum<SecurityMemberType>());
        }

        /// <summary>
        /// User and Unknown share the user icon, and any type not listed falls back to that same
        /// icon.
        /// </summary>
        private string GetImageUrl(SecurityMemberType memberType)
        {
            switch (memberType)
            {
                case SecurityMemberType.OrganizationNode:
                    return Url.Content("~/Content/Images/OrganizationNode_20.png");
                case SecurityMemberType.Group:
                    return Url.Content("~/Content/Images/UserGroup_20.png");
                case SecurityMemberType.User:
                case SecurityMemberType.Unknown:
                    return Url.Content("~/Content/Images/User_20.png");
                case SecurityMemberType.WorkQueue:
                    return Url.Content("~/Content/Images/WorkQueue_20.png");
            }
            return Url.Content("~/Content/Images/User_20.png");
        }

        /// <summary>
        /// Builds the member markup shared by most selectors: a type icon with a translated
        /// tooltip, the encoded name, and then the encoded email in a span with class memberMail
        /// when an email exists.
        /// </summary>
        private string GetMemberDescriptionBySimpleMember(SimpleSecurityMemberModel member)
        {
            string resultTypeLabel = string.Empty;
            var span = new TagBuilder("span");
            var imgTag = new TagBuilder("img");
            imgTag.Attributes["ToolTip"] = member.SecurityMemberType.ToString().GetTranslatedMessage();
            imgTag.Attributes["MemberType"] = member.SecurityMemberType.ToString();
            imgTag.Attributes["src"] = this.GetImageUrl(member.SecurityMemberType);
       
            if (!string.IsNullOrEmpty(member.Email))
            {
                var mailSpan = new TagBuilder("span");
                mailSpan.AddCssClass("memberMail");
                mailSpan.InnerHtml = HttpUtility.HtmlEncode(member.Email);
                resultTypeLabel = mailSpan.ToString();
            }

            var nameSpan = new TagBuilder("span");
            nameSpan.InnerHtml = HttpUtility.HtmlEncode(member.Name);

            // The icon comes first, then the name, then the optional email span; callers
            // JSON-escape the whole result before writing it.
            span.InnerHtml = imgTag.ToString() + nameSpan.ToString() + resultTypeLabel;
            return span.ToString();
        }


        /// <summary>
        /// s must not be null, since Trim is called on it. Json.Encode returns a quoted JSON string
        /// and the outer quotes are cut off, so a"b becomes a\"b, ready to sit between quotes the
        /// caller writes.
        /// </summary>
        private static string EscapeForJson(string s)
        {
            string quoted = System.Web.Helpers.Json.Encode(s.Trim());
            return quoted.Substring(1, quoted.Length - 2);
        }

        private static string EscapeForJsonAndEncode(string s)
        {
            // HTML-encodes first and JSON-escapes second, so the text is safe to inject as markup
            // and still valid inside a JSON string. For example, a<b becomes a&lt;b before
            // quoting.
            return EscapeForJson(HttpUtility.HtmlEncode(s));
        }
    }
}
