using System;
using Fennorix.BusinessLayer.Messages.Templates;

namespace Fennorix.Export.Messages.Templates
{
    /// <summary>
    /// A view as a views export file holds it: the view's definition.
    /// </summary>
    [Serializable]
    public class ViewMessage : TemplateViewMessage
    {
    }
}
