using System;

namespace Qframework.Common
{
	public partial class GlobalizationHelper
	{
		/// <summary>
		/// The member of T that bears the name of a member of another enum.
		/// </summary>
		public static T ParseEnum<T>(Enum value) where T : struct
		{
			return ParseEnum<T>(value.ToString());
		}
	}
}
