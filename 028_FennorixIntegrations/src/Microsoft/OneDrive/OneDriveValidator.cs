/*
 * Checks each request DTO and adds a FunctionalException for every failed rule to one shared list.
 * It then throws them together as a single IntegrationAggregateException whose message joins all
 * their messages. Each ThrowIfInvalid overload runs its checks first and calls ThrowErrorsIfExist
 * last, so a DTO that breaks two rules reports both at once.
 */
namespace Fennorix.Integrations.Microsoft.OneDrive
{
	using System;
	using System.Collections.Generic;
	using Fennorix.Integrations.Common;
	using Fennorix.Integrations.Microsoft.OneDrive.DTOs;
	using Qframework.Common.Exceptions;

	public class OneDriveValidator
	{
		private readonly List<FunctionalException> Errors = new List<FunctionalException>();
		public OneDriveValidator()
		{

		}
		public bool HasErrors()
		{
			return Errors.Count > 0;
		}
		public void ThrowErrorsIfExist()
		{
			if (HasErrors())
				throw new IntegrationAggregateException(GetErrorMessages(), Errors);

		}
		private string GetErrorMessages()
		{
			String errorMessages = string.Empty;

			foreach (var error in Errors)
			{
				// Each message ends with a newline, so two errors give "A\nB\n" with a trailing
				// line break.
				errorMessages += error.Message + Environment.NewLine;
			}

			return errorMessages;
		}
		public void ThrowIfInvalid(UploadFileRequestDTO dto)
		{
			// Either name is enough, since the mapper falls back to OriginalName when Name is
			// empty.
			if (string.IsNullOrEmpty(dto.OriginalName) && string.IsNullOrEmpty(dto.Name))
				Errors.Add(new FunctionalException(Properties.Resources.OneDriveInvalidFileName));

			if (dto.Content == null || dto.Content.Length == 0)
				Errors.Add(new FunctionalException(Properties.Resources.OneDriveInvalidContent));

			ThrowErrorsIfExist();
		}
		public void ThrowIfInvalid(DeleteFileRequestDTO dto)
		{
			if (string.IsNullOrEmpty(dto.Name))
				Errors.Add(new FunctionalException(Properties.Resources.OneDriveInvalidFileName));

			ThrowErrorsIfExist();
		}
		public void ThrowIfInvalid(GetFileRequestDTO dto)
		{
			if (string.IsNullOrEmpty(dto.Name))
				Errors.Add(new FunctionalException(Properties.Resources.OneDriveInvalidFileName));

			ThrowErrorsIfExist();
		}
		public void ThrowIfInvalid(GetFilePreviewLinkRequestDTO dto)
		{
			if (string.IsNullOrEmpty(dto.Name))
				Errors.Add(new FunctionalException(Properties.Resources.OneDriveInvalidFileName));

			ThrowErrorsIfExist();
		}
	}
}
