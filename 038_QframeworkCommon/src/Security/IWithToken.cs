/*
 * Contract for objects that expose a token string alongside an ITokenContent object.
 */
namespace Qframework.Common.Security
{
	public interface IWithToken
	{
		string Token { get; }

        ITokenContent GetTokenContent();
	}
}
