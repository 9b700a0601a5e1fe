using System.Data;

namespace Fennorix.BusinessLayer.Messages
{
    public abstract partial class MessageDataTable<TRow>
    {
        /// <summary>
        /// The number of rows, as a typed table gives it.
        /// </summary>
        public int Count
        {
            get { return Rows.Count; }
        }
    }
}
