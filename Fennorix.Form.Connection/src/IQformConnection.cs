namespace Fennorix.Form.Connection
{
    /// <summary>
    /// The form-designer service: a client that acts with the rights of a token.
    /// </summary>
    public interface IQformConnection
    {
        IQformJwtClient GetJwtClient(string jwt);
    }
}
