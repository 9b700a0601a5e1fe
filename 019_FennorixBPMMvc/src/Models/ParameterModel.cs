namespace Fennorix.BPM.Mvc.Models
{
    /// <summary>
    /// A parameter whose properties the parameter panel shows (TemplatesController.ParameterProperties).
    /// </summary>
    public class ParameterModel
    {
    }
}
