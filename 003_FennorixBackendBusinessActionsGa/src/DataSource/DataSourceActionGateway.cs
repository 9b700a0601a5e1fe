using System.Data;
using Fennorix.BackEnd.BusinessActions.DataSource;
using Qframework.BusinessLayer.Messages.DataSource;

namespace Fennorix.Backend.BusinessActionsGateway.DataSource
{
    /// <summary>
    /// DataSource action gateway
    /// </summary>
    public class DataSourceActionGateway:BaseGateway
    {
        /// <summary>
        ///  Class that contains methods to get data source info
        /// </summary>
        private DataSourceAction DataSourceAction
        {
            // A new DataSourceAction is created on each access with the current ActionId.
            get { return new DataSourceAction(ActionId); }
        }

        /// <summary>
        /// Gets the data from the Outside the Domain Data source.
        /// </summary>
        /// <param name="req"></param>
        /// <returns>Returns a a certain rows of data for a datasource</returns>
        public DataSet GetDataSourceData(DataSourceRequest req)
        {
            // Returns a plain ADO.NET DataSet. The domain variant below returns a
            // DataSourceResponse instead.
            return DataSourceAction.GetDataSourceData(req);
        }

        /// <summary>
        /// Gets the data from the Domain data source.
        /// </summary>
        /// <param name="req"></param>
        /// <returns>Returns a a certain rows of data for a datasource</returns>
        public DataSourceResponse GetDomainDataSourceData(DomainDataSourceRequest req)
        {
            return DataSourceAction.GetDomainDataSourceData(req);
        }

        /// <summary>
        /// Returns a string description of a item 
        /// for a dataSource.
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public string GetDataSourceItemDescription(DataSourceItemDescriptionRequest req)
        {
            // Returns the item description string exactly as the action produces it.
            return DataSourceAction.GetDataSourceItemDescription(req);
        }
    }
}
