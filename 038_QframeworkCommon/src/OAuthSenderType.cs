namespace Qframework.Common
{
	/// <summary>
	/// Members are numbered 0 and 1 by their order, so inserting a member renumbers those after it.
	/// </summary>
	public enum OAuthSenderType
	{
		Google,
		Microsoft
	}
}
