namespace Qframework.Common
{
	/// <summary>
	/// Whether a security operation is granted or refused to a role; stored as a number with the
	/// operation.
	/// </summary>
	public enum AccessLevel : ushort
	{
		None = 0,
		Allow = 1,
		Deny = 2
	}
}
