namespace Fennorix.Common.Security;

public abstract partial class FennorixToken
{
    /// <summary>
    /// A new token, to be filled and then issued with GetJwt.
    /// </summary>
    protected FennorixToken()
    {
    }
}
