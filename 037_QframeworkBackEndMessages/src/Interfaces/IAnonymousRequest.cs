/*
 * Lets code read a wrapped request and its hash without knowing its type.
 */
using Newtonsoft.Json;

namespace Qframework.BackEnd.Messages.Interfaces
{
    public interface IAnonymousRequest
    {
        object InnerRequest { get; }

        byte[] Hash { get; set; }
    }
}
