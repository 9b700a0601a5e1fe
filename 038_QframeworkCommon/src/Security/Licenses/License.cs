using System;

namespace Qframework.Common.Security.Licenses
{
	[Serializable]
	public partial class License
	{
	}
}
