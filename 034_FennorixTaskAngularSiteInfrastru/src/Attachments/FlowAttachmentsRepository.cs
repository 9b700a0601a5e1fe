/*
 * Wraps the backend's attachment calls: uploading to temporary storage, downloading a flow
 * attachment and deleting one. Each method builds a deferred client call and hands it to the
 * inherited HandleRequest, along with AttachmentException and an error message key. Where a result
 * is expected, the JSON body is then deserialized.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using Fennorix.Task.Angular.Site.Domain.Attachments;
using Fennorix.Task.Angular.Site.Domain.Attachments.Models;
using Fennorix.Task.Angular.Site.Domain.Exceptions;
using Fennorix.Task.Angular.Site.Domain.Localization;
using Fennorix.Task.Angular.Site.Domain.Tasks;
using Qframework.WebCore.Authentication.Sessions;

namespace Fennorix.Task.Angular.Site.Infrastructure.SellaTor.Attachments;

public class FlowAttachmentsRepository : FennorixBackendRepositoryBase, IFlowAttachmentsRepository
{
	public FlowAttachmentsRepository(
		IConfiguration configuration,
		IQSession session,
		ILocalizationService localizationService,
		IHttpContextAccessor httpContextAccessor,
		ITimeZoneService timeZoneService)
		: base(configuration, session, localizationService, httpContextAccessor, timeZoneService)
	{
	}

	public async System.Threading.Tasks.Task<AttachmentResponseResult> UploadTempAttachmentAsync(TempAttachmentMessage attachmentMessage)
	{
		// The lambda is only built here, so HandleRequest decides when the call runs. _isGuest
		// picks the guest upload endpoint.
		System.Func<System.Threading.Tasks.Task<HttpResponseMessage>> httpResponseMessageAction = _isGuest ? () => _client.UploadTempAttachmentAsGuestAsync(attachmentMessage) : () => _client.UploadTempAttachmentAsync(attachmentMessage);
		HttpResponseMessage response = await this.HandleRequest<AttachmentException>(httpResponseMessageAction, "UnexpectedErrorUploadingAttachment");
		var result = await this.DeserializeResponse<AttachmentResponseResult>(response);
		return result;
	}

	public async System.Threading.Tasks.Task<AttachmentMessageBase> DownloadFlowAttachment(DownloadFlowAttachmentRequest input)
	{
		// The guest endpoint is used only when the session is a guest and the input is the guest
		// request subtype. A guest passing a plain DownloadFlowAttachmentRequest goes to the
		// regular endpoint.
		System.Func<System.Threading.Tasks.Task<HttpResponseMessage>> httpResponseMessageAction =
			_isGuest && input is DownloadFlowAttachmentAsGuestRequest guestInput
				? () => _client.DownloadFlowAttachmentAsGuest(guestInput)
				: () => _client.DownloadFlowAttachment(input);
		var response = await this.HandleRequest<AttachmentException>(
			httpResponseMessageAction
			, "UnexpectedErrorDownloadingAttachment");

		var attachment = await this.DeserializeResponse<AttachmentWithContent>(response);

		// The id is echoed from the request, not read from the response. Size is the byte count of
		// the returned content, so a 2048-byte payload gives size 2048.
		return new AttachmentMessageBase(
			attachId: input.AttachId,
			size: attachment.Content.Length,
			attachment.Name,
			attachment.Content);
	}

	public async System.Threading.Tasks.Task DeleteAttachment(System.Guid flowId, System.Guid taskId, System.Guid taskToId, System.Guid attachId, int version)
	{
		// Nothing is deserialized and the response is discarded. The method reports its outcome
		// only by completing or by an exception from HandleRequest.
		await this.HandleRequest<AttachmentException>(
			() => _client.DeleteAttachment(flowId, taskId, taskToId, attachId, version),
			"UnexpectedErrorDeletingAttachment");
	}
}
