using System.Collections.Generic;

namespace Fennorix.SAM.Mvc.Models
{
    /// <summary>
    /// A file parameter's uploader settings, as its configuration holds them: the attributes of the
    /// file input (accept, data-max-size, ...).
    /// </summary>
    public class FileConfigurationModel : Dictionary<string, object>
    {
    }
}
