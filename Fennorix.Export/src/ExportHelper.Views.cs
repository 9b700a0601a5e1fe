using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.Export.Messages.Templates;

namespace Fennorix.Export
{
    public static partial class ExportHelper
    {
        /// <summary>
        /// A view of the back end as its export message: every property of the view.
        /// </summary>
        public static ViewMessage Transform(TemplateViewMessage view)
        {
            var message = new ViewMessage();
            foreach (var property in typeof(TemplateViewMessage).GetProperties())
                if (property.CanWrite && property.GetIndexParameters().Length == 0)
                    property.SetValue(message, property.GetValue(view));
            return message;
        }
    }
}
