using System;
using System.Linq;

namespace Fennorix.Steps.Configuration
{
	/// <summary>
	/// Helpers of the mail step configurations.
	/// </summary>
	public static class StepMailConfig
	{
		/// <summary>
		/// The items of a list written as text, separated by ';' or ',' (empty items dropped).
		/// </summary>
		public static string[] ParseItemsFromText(string text)
		{
			if (string.IsNullOrWhiteSpace(text))
				return new string[0];
			return text.Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries).Select(item => item.Trim()).Where(item => item.Length > 0).ToArray();
		}
	}
}
