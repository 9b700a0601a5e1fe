using Fennorix.BusinessLayer.Templates.Items;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Templates.TemplateDataDataAdapters
{
    public partial class TemplateDataDataAdapter
    {
        /// <summary>
        /// Fills the data item with its default values, which Fill reads with it.
        /// </summary>
        public void FillAll(TemplateData templateData, DataAccessContext context)
        {
            Fill(templateData, context);
        }
    }
}
