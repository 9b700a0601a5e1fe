using System;

namespace Qframework.Common.Security.Licenses
{
	[Serializable]
	public class License
	{
	}
}
