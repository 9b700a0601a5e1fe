/*
 * Exposes the license items a filter checks under user-based licensing.
 */
using Fennorix.Common;

namespace Fennorix.Backend.API.Interfaces
{
	public interface IWithLicenseAttribute
	{
		LicenseItem[] ValidateOnUserBasedLicensing { get; }
	}
}
