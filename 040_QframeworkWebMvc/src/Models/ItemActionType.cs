namespace Qframework.Web.Mvc.Models
{
    /// <summary>
    /// How the client runs an item action.
    /// </summary>
    public enum ItemActionType
    {
        /// <summary>
        /// JsonHelper writes these by name, so renaming a member changes what scripts receive.
        /// </summary>
        Standard,
        Call,
        Client,
        ServerSide,
        Resource,
        Child,
        GetPartialView,
        Ajax,
        AjaxPost,
        HttpGet,
        AsyncRequest,
        Modal,
        Custom,
        AddSpecificItem,
        AddRow,
        ActionBarLarge,
        Action,
        TopPanel,
        ShowEditDialog,
        Header,
        FromItems
    }
}
