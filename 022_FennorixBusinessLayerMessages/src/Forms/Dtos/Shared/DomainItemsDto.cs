/*
 * One key/value pair; ListDataSourceXmlHandler writes each one as a Record element with Value and
 * Key children.
 */
#region


#endregion

namespace Fennorix.BusinessLayer.Messages.Forms.Dtos.Shared
{
    public class DomainItemsDto
    {
        #region Public Properties

        public string Key { get; set; }

        public string Value { get; set; }

        #endregion
    }
}
