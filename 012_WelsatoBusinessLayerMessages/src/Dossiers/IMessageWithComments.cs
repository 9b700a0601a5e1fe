using System;

namespace Welsato.BusinessLayer.Messages.Dossiers
{
    /// <summary>
    /// A message that carries the user's comments.
    /// </summary>
    public interface IMessageWithComments
    {
        String Comments { get; set; }
    }
}
