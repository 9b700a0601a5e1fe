using Newtonsoft.Json;

namespace Qframework.Common
{
	public partial class GlobalizationHelper
	{
		/// <summary>
		/// Uses default settings and writes no "$type" names. Typed calls pick this over
		/// SerializeJson(object).
		/// </summary>
		public static string SerializeJson<T>(T value)
		{
			return JsonConvert.SerializeObject(value);
		}
	}
}
