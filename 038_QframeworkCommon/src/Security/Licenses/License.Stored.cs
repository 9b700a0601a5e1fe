using System;

namespace Qframework.Common.Security.Licenses
{
	/// <summary>
	/// A licence as the tenant's licence store keeps it: the signed document as it was added, and
	/// the figures read from it once it was verified.
	/// </summary>
	public partial class License
	{
		public Guid Id { get; set; }

		public Guid ProductId { get; set; }

		public ProductLicenseType LicenseType { get; set; }

		public int UsersCount { get; set; }

		public int AICredits { get; set; }

		public DateTime DueDate { get; set; }

		public DateTime? MonthlyStartDate { get; set; }

		public bool Enabled { get; set; }

		public string Content { get; set; }
	}
}
