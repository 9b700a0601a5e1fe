/*
 * Carries a column's name and data type for JSON exchange.
 */
namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels
{
	using Newtonsoft.Json;
	using Newtonsoft.Json.Converters;
	using Qframework.Common;

	public class ColumnViewModel
	{
		private string name;
		private DomainDataType type;

		public string Name
		{
			get
			{
				return this.name;
			}

			set
			{
				this.name = value;
			}
		}

		/// <summary>
		/// StringEnumConverter writes the type as its enum member name instead of its numeric
		/// value.
		/// </summary>
		[JsonConverter(typeof(StringEnumConverter))]
		public DomainDataType Type
		{
			get
			{
				return this.type;
			}

			set
			{
				this.type = value;
			}
		}
	}
}
