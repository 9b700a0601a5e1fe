// The site's panels name the log tables' shared field names as ColumnNames, and the form properties as PropertyModel.
global using ColumnNames = Qframework.Web.Shared.Resources.ColumnNames;
global using PropertyModel = Qframework.Web.Mvc.Models.CustomProperties.PropertyModel;
global using ItemScope = Qframework.Common.ItemScope;
global using ServiceStatus = Fennorix.Common.ServiceStatus;
