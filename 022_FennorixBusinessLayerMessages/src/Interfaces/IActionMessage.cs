namespace Fennorix.BusinessLayer.Messages.Interfaces
{
    /// <summary>
    /// A message of an action on a package (check-in, publish) that carries the comment of the
    /// action.
    /// </summary>
    public interface IActionMessage
    {
        string Comment { get; set; }
    }
}
