/*
 * Renders a configured list view as an HTML table whose rows carry their key column values as
 * attributes, plus generated JavaScript for row clicks, double-click actions and an action menu.
 * LoadView must run first: it fetches the rows and the view description through Lists and Views,
 * chooses a ViewState and keeps both in fields. OnPreRender then builds the table from those rows,
 * matching data columns to the view's ColumnMessage entries, and registers the script blocks.
 * Render writes either the title and table or a localized message for the chosen state. Key lists,
 * custom actions and the base URL come from FennorixConfig and are cached on first use.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Serialization;
using System.Text;
using System.Data.SqlClient;
using System.Web.UI.HtmlControls;

using Fennorix.Sharepoint.WebParts.BusinessLayer;
using Fennorix.Sharepoint.WebParts.BusinessLayer.wsSharepoint;
using Fennorix.Sharepoint.WebParts.BusinessLayer.wsView;

namespace Fennorix.Sharepoint.WebParts.Controls
{
    
    
    /// <summary>
    /// Web control for one list view; an instance holds the data, view description and built table
    /// for a single request.
    /// </summary>
    [ToolboxData("<{0}:WebSharepointListView runat=server></{0}:WebSharepointListView>")]
    public class WebSharepointListView : WebControl
    {
        #region Fields (9) 

        /// <summary>
        /// Starts as Unknown, the enum's first member, so if LoadView never runs Render writes the
        /// unknown-error message.
        /// </summary>
        private ViewState viewState;

        /// <summary>
        /// First table of the response; stays null when LoadView fails or gets no response, and
        /// then OnPreRender builds nothing.
        /// </summary>
        private DataTable viewData;
        /// <summary>
        /// View description set by LoadView; the lazy properties and the column lookup read its
        /// ViewId, ListType and Columns, so they need LoadView to have run.
        /// </summary>
        private ViewMessage viewMessage;
        private ArrayList listKeys;
        private string userLanguage;
        /// <summary>
        /// Exception message captured by LoadView and shown HTML-encoded in the internal-error
        /// output.
        /// </summary>
        private string errorMessage = string.Empty;
        private ArrayList customActions;
        private string fennorixUrl;
        /// <summary>
        /// Filled in OnPreRender and written in Render, so it only has rows if pre-render saw
        /// loaded data.
        /// </summary>
        private Table table = new Table();

        #endregion Fields 

        #region Constructors (2) 

        public WebSharepointListView() { }

        /// <summary>
        /// The language goes to the localized messages and the custom action lookup; the
        /// parameterless constructor leaves it null.
        /// </summary>
        public WebSharepointListView(string userLanguage)
        {
            this.userLanguage = userLanguage;
        }

        #endregion Constructors 

        #region Properties (3) 

        public ArrayList ListKeys
        {
            get
            {
                // Fetched once per instance and reused; the keys name data columns copied onto
                // each row and supply the placeholder arguments of client functions.
                if (listKeys == null)
                    listKeys = Fennorix.Sharepoint.WebParts.BusinessLayer.FennorixConfig.GetListKeys(viewMessage.ViewId, viewMessage.ListType.ToString());
                return listKeys;
            }
        }

        public ArrayList CustomActions
        {
            get
            {
                // Fetched once per instance for this view, list type and user language.
                if (customActions == null)
                    customActions = Fennorix.Sharepoint.WebParts.BusinessLayer.FennorixConfig.GetCustomActions(viewMessage.ViewId, viewMessage.ListType.ToString(), userLanguage);
                return customActions;
            }

        }

        public string FennorixUrl
        {
            get
            {
                // A null config value is fetched again on the next access, since only a non-null
                // result ends the lazy check.
                if (fennorixUrl == null)
                    fennorixUrl = Fennorix.Sharepoint.WebParts.BusinessLayer.FennorixConfig.GetConfigValue("FennorixUrl");
                return fennorixUrl;
            }

        }

        #endregion Properties 

        #region Methods (6) 

        /// <summary>
        /// Builds the header row and one row per data row, then registers the scripts; with no
        /// loaded data it only calls the base.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {

            if (viewData != null)
            {
                // Toggled before each row, so the first data row gets "altitem", the second "row",
                // the third "altitem" again.
                string odd = "row";
                table.ID = "table";
                table.Width = Unit.Percentage(95);
                table.HorizontalAlign = HorizontalAlign.Center;
                table.CssClass = "tableframe";
                table.CellSpacing = 0;

                TableRow tr = new TableRow();
                tr.CssClass = "header";
                ColumnMessage cm = null;
                // Only columns with a matching ColumnMessage get a header cell; the body loop uses
                // the same lookup, so header and body cells stay aligned.
                foreach (DataColumn dc in viewData.Columns)
                {
                    cm = GetColumnMessage(dc);
                    if (cm != null)
                    {
                        TableCell tcell = new TableCell();
                        tcell.HorizontalAlign = cm.HorizontalAlign;
                        tcell.Style.Add("FONT-WEIGHT", "bold");
                        // An empty width leaves the cell width unset; otherwise Unit.Parse reads
                        // strings such as "120px" or "30%".
                        if (cm.Width != string.Empty)
                            tcell.Width = Unit.Parse(cm.Width);
                        tcell.Wrap = false;
                        tcell.Text = cm.Header;

                        tr.Cells.Add(tcell);
                    }
                }
                table.Rows.Add(tr);

                // Counts data rows from zero, excluding the header, and supplies each row's
                // onclick argument.
                int rowIndex = 0;
                foreach (DataRow dr in viewData.Rows)
                {
                    if (odd == "row")
                        odd = "altitem";
                    else
                        odd = "row";

                    tr = new TableRow();
                    tr.CssClass = odd;

                    //Insert attributes to row
                    foreach (string colkey in ListKeys)
                    {
                        // Each list key must name a column of the row, as the DataRow indexer
                        // throws on an unknown name; key "ID" with value 5 gives atID="5", which
                        // the generated script reads back.
                        tr.Attributes.Add("at" + colkey, HttpUtility.HtmlAttributeEncode(dr[colkey].ToString()));
                    }

                    // These lookups depend only on the view and list type, so every row gets the
                    // same double-click text; only the onclick argument differs per row.
                    string defaultActionId = Fennorix.Sharepoint.WebParts.BusinessLayer.FennorixConfig.GetDefaultAction(viewMessage.ViewId, viewMessage.ListType.ToString());
                    string defaultClientFunction = Fennorix.Sharepoint.WebParts.BusinessLayer.FennorixConfig.GetClientFunction(viewMessage.ViewId, viewMessage.ListType.ToString(), defaultActionId);
                    string renderedClientFunction = string.Empty;
                    renderedClientFunction = RenderClientFunction(defaultClientFunction);

                    // With ClientID "lv1", the third row gets onclick "lv1_highlight(lv1_2);", the
                    // ClientID prefix giving each view on a page its own handler names.
                    tr.Attributes.Add("onclick", this.ClientID + "_highlight(" + this.ClientID + "_" + rowIndex.ToString() + ");");
                    tr.Attributes.Add("ondblclick", this.ClientID + "_onDbclick(" + renderedClientFunction + ")");
                    tr.Style.Add("cursor", "hand");
                    foreach (DataColumn dc in viewData.Columns)
                    {
                        TableCell tcell = new TableCell();
                        cm = GetColumnMessage(dc);
                        if (cm != null)
                        {
                            tcell.HorizontalAlign = cm.HorizontalAlign;
                            if (cm.Width != string.Empty)
                                tcell.Width = Unit.Parse(cm.Width);
                            tcell.Wrap = false;
                            // Cell values are HTML-encoded before they become cell text.
                            tcell.Text = HttpUtility.HtmlEncode(dr[dc].ToString());
                            tcell.Style.Add("BORDER-BOTTOM", "#404040 1px solid");
                            tcell.Style.Add("BORDER-RIGHT", "#404040 1px solid");
                            tr.Cells.Add(tcell);
                          }
                    }
                    table.Rows.Add(tr);
                    rowIndex++;

                   
                 }

                // Render this javascript script block hit.
                RenderJavascriptBlocks();
            }

            base.OnPreRender(e);
        }

        /// <summary>
        /// Linear search returning the first ColumnMessage whose ColumnId equals the column name,
        /// or null, which both callers treat as a column not to show.
        /// </summary>
        private ColumnMessage GetColumnMessage(DataColumn column)
        {
            ColumnMessage cm = null;
            bool find = false;
            for (int i = 0; !find && i < viewMessage.Columns.Length; i++)
            {
                if (column.ColumnName == viewMessage.Columns[i].ColumnId)
                {
                    find = true;
                    cm = viewMessage.Columns[i];
                }
            }

            return cm;
        }

        /// <summary>
        /// Fills the placeholders of a configured client function with JavaScript variable names
        /// made of ClientID plus each list key, in ListKeys order. With ClientID "lv1", keys ID and
        /// Title and function "open({0},{1})", the result is "open(lv1ID,lv1Title)". string.Format
        /// throws FormatException if a placeholder index reaches the key count, and literal braces
        /// in the function must be doubled.
        /// </summary>
        private string RenderClientFunction(string clientFunction)
        {
            string[] arrArg = new string[ListKeys.Count];
            for (int j = 0; j < ListKeys.Count; j++)
            {
                arrArg[j] = this.ClientID + ListKeys[j].ToString();
            }
            string renderedClientFunction = string.Format(clientFunction, arrArg);
            return renderedClientFunction;
        }

        /// <summary>
        /// Registers the page-wide block, shared variable declarations, a per-view block with
        /// selected-row variables and action menu markup, and a custom block per list type.
        /// </summary>
        private void RenderJavascriptBlocks()
        {
            // The global block is registered once per page under a fixed key, so several list
            // views on one page share it. "$FennorixUrl" in it is replaced with the configured
            // URL.
            if (!Page.ClientScript.IsClientScriptBlockRegistered(typeof(WebSharepointListView), "TheBestNick"))
            {
                string scriptGlobalBlock = Fennorix.Sharepoint.WebParts.BusinessLayer.FennorixConfig.GetGlobalScriptBlock();
                scriptGlobalBlock = scriptGlobalBlock?.Replace("$FennorixUrl", FennorixUrl);
                if (scriptGlobalBlock != null && scriptGlobalBlock != string.Empty)
                    Page.ClientScript.RegisterClientScriptBlock(typeof(WebSharepointListView), "TheBestNick", scriptGlobalBlock, true);
            }
            // With a fixed type and key, only the first view on a page registers this declaration,
            // since ClientScriptManager skips later registrations with the same type and key; the
            // per-view block declares elementId again.
            string var = "var elementId = '{0}';";
            string block = string.Format(var, this.ClientID);
            Page.ClientScript.RegisterClientScriptBlock(typeof(WebSharepointListView), "TheBestNickMix", block, true);


            string varDialogInstance = "var __DIALOG_INSTANCE ='{0}';";
            // Formatting with an empty string yields "var __DIALOG_INSTANCE ='';".
            string blockDialogInstance = string.Format(varDialogInstance, "");
            Page.ClientScript.RegisterClientScriptBlock(typeof(WebSharepointListView), "TheBestNickDialogInstance", blockDialogInstance, true);

            StringBuilder sb = new StringBuilder();
            // Emits JavaScript that assembles the menu HTML in itemActionMenuContent, opening an
            // outer div here and closing it after all actions.
            sb.Append("itemActionMenuContent = '<div style=\"background:#F9FFBF\">';");
            // Each action is appended as a JavaScript string literal delimited by single quotes,
            // and the action text is encoded for such a literal.
            foreach (CustomAction customAction in CustomActions)
            {
                sb.Append("itemActionMenuContent = itemActionMenuContent + '<div>';");
                // The action's function is rendered with this view's variable names, which the
                // per-view block declares from the row attributes.
                sb.Append("itemActionMenuContent = itemActionMenuContent + '<a href=# onclick=\"" + RenderClientFunction(customAction.ClientFunction) + "\">';");
                sb.Append("itemActionMenuContent = itemActionMenuContent + '");
                sb.Append(HttpUtility.JavaScriptStringEncode(customAction.Text) + "';");
            }
            sb.Append("itemActionMenuContent = itemActionMenuContent + '</div>';");

            string lastSelectedId = string.Empty;
            {
                string lastSelectedRow = string.Empty;
                foreach (string colkey in ListKeys)
                {
                    // For key ID and ClientID lv1 this emits if(i != -1) {var lv1ID =
                    // table.rows[i].getAttribute("atID");}, declaring the variable that rendered
                    // client functions pass as an argument.
                    lastSelectedId += "if(i != -1) {";
                    lastSelectedId += "var " + this.ClientID + colkey + " = ";
                    lastSelectedId += "table.rows[i].getAttribute(\"at";
                    lastSelectedId += colkey;
                    lastSelectedId += "\");}";
                    // For the same key this emits a test comparing lv1ID with
                    // idtable.rows[i].getAttribute("ID") that sets lastSelectedRow to i when they
                    // are equal.
                    lastSelectedRow += "  if(i != -1 && " + this.ClientID + colkey + " == idtable.rows[i].getAttribute(\"" + colkey + "\") )";
                    lastSelectedRow += " lastSelectedRow = i;";
                }
                {
                    {
                        // The HTML comment marks stand on lines of their own, so that the
                        // statements between them run.
                        string script = "<!--\n";
                        script += lastSelectedId;
                        script += "\n";
                        script += "var elementId = '" + this.ClientID + "';";
                        script += lastSelectedRow;
                        script += sb.ToString();
                        script += "\n-->";
                        block = script;
                        // Keyed by ClientID plus "0", so each view on a page registers its own
                        // block.
                        Page.ClientScript.RegisterClientScriptBlock(typeof(WebSharepointListView), this.ClientID + "0", block, true);
                        string clientScriptBlockValue = Fennorix.Sharepoint.WebParts.BusinessLayer.FennorixConfig.GetCustomScriptBlock(viewMessage.ViewId, viewMessage.ListType.ToString());
                        // Keyed by list type, so views sharing a list type register the custom
                        // block once per page.
                        Page.ClientScript.RegisterClientScriptBlock(typeof(WebSharepointListView), "Fennorix" + viewMessage.ListType.ToString(), clientScriptBlockValue, true);
                    }
                }
            }
        }

        /// <summary>
        /// Chooses output by the state LoadView set; only Rendering writes the table built in
        /// OnPreRender, the other states write one localized message in an ms-WPTitle div.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
          
            switch (viewState)
            {
                case ViewState.Rendering:
                    TableRow row;
                    TableCell cell;
                    Table titleTable;

                    titleTable = new Table();
                    row = new TableRow();
                    cell = new TableCell();
                    titleTable.Rows.Add(row);
                    //header
                    row = new TableRow();
                    cell = new TableCell();
                    Label labelTitle = new Label();
                    // The title row shows the view name in bold above the data table.
                    labelTitle.Text = viewMessage.Name;
                    labelTitle.Font.Bold = true;
                    cell.Controls.Add(labelTitle);
                    row.Cells.Add(cell);
                    titleTable.Rows.Add(row);

                    titleTable.RenderControl(writer);
                
                    writer.WriteLine("</div>");
                    writer.WriteLine("<br />");
                    table.RenderControl(writer);
                    break; 
                case ViewState.NoData:
                    writer.Write("<div class=\"ms-WPTitle\">" + MlcHelper.GetMessage("ViewNoData", userLanguage) + "</div>");
                    break; 
                case ViewState.NoColumnVisible:
                    writer.Write("<div class=\"ms-WPTitle\">" + MlcHelper.GetMessage("ViewNoColumnVisible", userLanguage) + "</div>");
                    break; 
                case ViewState.InternalError:
                    // The captured exception message is HTML-encoded and placed under the
                    // localized text.
                    writer.Write("<div class=\"ms-WPTitle\">" + MlcHelper.GetMessage("ViewInternalError", userLanguage) + "<br />" + HttpUtility.HtmlEncode(errorMessage) + "</div>");

                    break; 
                default:
                    writer.Write("<div class=\"ms-WPTitle\">" + MlcHelper.GetMessage("ViewUnknownError", userLanguage) + "</div>");
                    break; 
            }
        }

        // Public Methods (1) 

        public void LoadView(Guid viewId, int pageSize, bool isPersonal)
        {
            // Loads the rows and view description of a shared view, or the user's own view when
            // isPersonal is true, and sets ViewState from what came back; it must run before
            // pre-render.
            PackageViewDataResponseBC viewDataResponse = null;
            PackageViewDataRequest viewDataRequest = null;

            // Get the data.
            viewDataRequest = new PackageViewDataRequest();
            viewDataRequest.ViewId = viewId;
            viewDataRequest.PageSize = pageSize;
            try
            {
                // Both calls share one try, so a failure in either sets InternalError even when
                // the data already arrived, and viewData then stays null.
                if (!isPersonal)
                {
                    viewDataResponse = Lists.GetPackageViewData(viewDataRequest);
                    // Get the view message.
                    viewMessage = Views.GetViewMessage(viewId);
                }
                else
                {
                    viewDataResponse = Lists.GetMyPackageViewData(viewDataRequest);
                    // Get the view message.
                    viewMessage = Views.GetMyViewMessage(viewId);
                }
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                viewState = ViewState.InternalError;
            }

            // Proceed if no exception is caught
            if (viewState != ViewState.InternalError)
            {
                // No response leaves viewData null, and the check below shows no data.
                viewData = viewDataResponse?.Data.Tables[0];

                // Evaluate data returned.
                if (viewDataResponse == null || viewDataResponse.Data.Tables[0].Rows.Count == 0)
                {
                    // Rows are checked first: a null response or zero rows gives NoData; otherwise
                    // zero columns gives NoColumnVisible, and 3 rows with 5 columns gives
                    // Rendering.
                    viewState = ViewState.NoData;
                }
                else if (viewDataResponse.Data.Tables[0].Columns.Count == 0)
                {
                    viewState = ViewState.NoColumnVisible;
                }
                else
                {
                    // Rendering needs no column to have a ColumnMessage; with none, the table has
                    // an empty header row and rows without cells.
                    viewState = ViewState.Rendering;
                }
            }
        }

        #endregion Methods 

        #region Nested Classes (1) 

        /// <summary>
        /// States chosen by LoadView and read by Render; Unknown is the default value and is never
        /// assigned.
        /// </summary>
        private enum ViewState
        {
            Unknown,
            Rendering,
            NoData,
            NoColumnVisible,
            InternalError
        }

        #endregion Nested Classes 

      }
}
