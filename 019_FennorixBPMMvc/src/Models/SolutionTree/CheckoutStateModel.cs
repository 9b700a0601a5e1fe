/*
 * Maps a business-layer checkout state response into a view model by copying each field and
 * converting the checking-out and modifying users into simple user models.
 */
namespace Fennorix.BPM.Mvc.Models.SolutionTree
{
	using System;
	using Newtonsoft.Json;
	using Newtonsoft.Json.Converters;
	using Fennorix.BusinessLayer.Messages.Templates.Actions;
	using Fennorix.Common;
	using Qframework.Web.Mvc;

	public class CheckoutStateModel
	{
		public SimpleUserModel CheckoutBy { get; set; }

		public DateTime? CheckoutDate { get; set; }

		public bool IsCheckoutCompatible { get; set; }

		/// <summary>
		/// Serialized to JSON as the enum member's name rather than its number.
		/// </summary>
		[JsonConverter(typeof(StringEnumConverter))]
		public CheckoutStatus CheckoutStatus { get; set; }

		public SimpleUserModel ModifiedBy { get; set; }

		public DateTime TimeLastModified { get; set; }

		public static CheckoutStateModel From(CheckoutStateResponse response)
		{
			// A null CheckoutBy or ModifiedBy on the response stays null here and is never passed
			// to SimpleUserModel.From.
			return new CheckoutStateModel
			{
				CheckoutBy = response.CheckoutBy != null ? SimpleUserModel.From(response.CheckoutBy) : null,
				CheckoutDate = response.CheckoutDate,
				IsCheckoutCompatible = response.IsCheckoutCompatible,
				CheckoutStatus = response.CheckoutStatus,
				ModifiedBy = response.ModifiedBy != null ? SimpleUserModel.From(response.ModifiedBy) : null,
				TimeLastModified = response.TimeLastModified
			};
		}
	}
}
