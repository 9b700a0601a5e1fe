/*
 * Contract for content that renders itself as a token string and checks a given token.
 */
namespace Qframework.Common.Security
{
	public interface ITokenContent
	{
		string ToToken();
		bool IsTokenValid(string token);

    }
}
