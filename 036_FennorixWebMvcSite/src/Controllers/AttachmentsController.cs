/*
 * Uploads, deletes, downloads and opens file attachments for flows, for task steps and for
 * temporary template uploads. Upload actions choose task or flow scope with IsTask, read the first
 * posted file through ReadFile, build an AttachmentViewModel with GetAttachmentViewModel and pass
 * the bytes to FlowActions. A supplied uploadedId means the attachment is updated; without one, it
 * is added under a new Guid. The *Async uploads reply with JSON, while the *Attachment uploads
 * first check a size limit and then render the UploadResult view. Downloads go through
 * GetDownloadedAttachment, which picks a task, form-flow or general source and then the
 * checked-out or normal variant.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Web.Mvc;
using Newtonsoft.Json;
using Fennorix.BusinessLayer.Models;
using Fennorix.Web.Mvc.Models;
using Fennorix.Web.Mvc.Site.Handlers;
using Fennorix.Web.Mvc.Site.Properties;
using Fennorix.Web.Mvc.Site.ViewModels;
using Qframework.BusinessLayer.Messages;
using Qframework.Common;
using Qframework.Common.Exceptions;
using Qframework.Common.Security;
using Qframework.Web.Authentication.Attributes;
using Qframework.Web.Mvc;
using System.Globalization;
using System.IO;
using System.Web;
using Qframework.Web.Mvc.SessionManagement;
using Fennorix.Web.Mvc.SessionManagement;

namespace Fennorix.Web.Mvc.Site.Controllers
{
    /// <summary>
    /// QAuthorize at class level applies to every action here; each Guest* action adds a
    /// GuestPolicy attribute and otherwise just forwards its arguments to the matching non-guest
    /// action.
    /// </summary>
    [QAuthorize]
    public class AttachmentsController : FennorixController
    {
        /// <summary>
        /// Passes email and token through explicitly, so guest uploads carry them into the guest
        /// attachment model instead of the empty defaults.
        /// </summary>
        [HttpPost]
        [GuestPolicy(GuestUserPolicy.AllowEndingTask)]
        public async Task<ContentResult> GuestUploadAsync(Guid flowId,
            Guid? stepId,
            Guid? stepToId,
            Guid? uploadedId,
            string email,
            string token)
        {
            return await UploadAsync(flowId, stepId, stepToId, uploadedId, email, token);
        }

        /// <summary>
        /// JSON upload entry point used both directly and by GuestUploadAsync; email and token
        /// default to empty for signed-in users.
        /// </summary>
        [HttpPost]
        public async Task<ContentResult> UploadAsync(Guid flowId,
            Guid? stepId,
            Guid? stepToId,
            Guid? uploadedId,
            string email = "",
            string token = "")
        {
            // Any exception is caught, including FunctionalException from empty files, so failures
            // reach the client as an ordinary JSON body with an error property rather than as an
            // error status.
            try
            {
                AttachmentViewModel uploadedAttachment;

                // The task path runs only when both step ids are present and non-empty; otherwise
                // stepId and stepToId are ignored and the file attaches to the flow itself.
                if (IsTask(stepId, stepToId))
                {
                    uploadedAttachment = await UploadTaskAttachment(flowId,
                        stepId.Value,
                        stepToId.Value,
                        uploadedId,
                        email,
                        token);
                }
                else
                {
                    uploadedAttachment = await UploadFlowAttachment(flowId, uploadedId);
                }
                
                // The count in the success message is fixed at 1 because ReadFile reads only the
                // first posted file.
                return Content(GetJsonResult("OK", new List<AttachmentViewModel> { uploadedAttachment }, string.Format(Resources.SuccessfullUpload, 1)), "application/json");
            }
            catch (Exception e)
            {
                // The error reply has a different shape from GetJsonResult's envelope: it holds
                // only an error property with the exception message.
                return Content(JsonConvert.SerializeObject(new { error = e.Message }), "application/json");
            }
        }

        /// <summary>
        /// Guest variant of the temporary template upload; it takes no email or token.
        /// </summary>
        [HttpPost]
        [GuestPolicy(GuestUserPolicy.AllowEndingTask)]
        public async Task<ContentResult> GuestUploadTempAsync(Guid templateId, Guid versionId)
        {
            return await UploadTempAsync(templateId, versionId);
        }

        /// <summary>
        /// Stores the posted file against a template version instead of a running flow, always as a
        /// new attachment.
        /// </summary>
        [HttpPost]
        public async Task<ContentResult> UploadTempAsync(Guid templateId, Guid versionId)
        {
            try
            {
                var uploadedAttachment = await UploadTempFlowAttachment(templateId, versionId);
                return Content(GetJsonResult("OK", new List<AttachmentViewModel> { uploadedAttachment }, string.Format(Resources.SuccessfullUpload, 1)), "application/json");
            }
            catch (Exception e)
            {
                return Content(JsonConvert.SerializeObject(new { error = e.Message }), "application/json");
            }
        }

        /// <summary>
        /// Stores a flow-level attachment and returns the model describing it, or null without
        /// calling FlowActions when the request has no files.
        /// </summary>
        private async Task<AttachmentViewModel> UploadFlowAttachment(Guid flowId, Guid? attachmentId)
        {
            var request = HttpContext.Request;
            if (!IsValidRequest(request)) return null;

            // ReadFile runs outside the try below, so its empty-file FunctionalException
            // propagates with its own message.
            var fileDetails = await ReadFile(request);
            
            // Reusing the given id on update keeps the attachment identity stable; a new Guid is
            // made only for additions.
            var attachmentModel = GetAttachmentViewModel(attachmentId ?? Guid.NewGuid(),
                fileDetails.Name,
                fileDetails.Content.Length);
            // FunctionalException is rethrown unchanged so its message reaches the user; any other
            // failure is replaced by a generic functional message, so callers only ever see
            // functional text.
            try
            {
                if (attachmentId.HasValue)
                {
                    await FlowActions.UpdateFlowAttachment(flowId, attachmentModel, fileDetails.Content);
                }
                else
                {
                    await FlowActions.AddFlowAttachment(flowId, attachmentModel, fileDetails.Content);
                }
            }
            catch (FunctionalException e)
            {
                throw;
            }
            catch
            {
                throw new FunctionalException(Resources.AttachmentsCouldNotBeAttachedCorreclty);
            }
            
            return attachmentModel;
        }

        /// <summary>
        /// Unlike the flow and task uploads, this has no update path: every call creates a new
        /// Guid.
        /// </summary>
        private async Task<AttachmentViewModel> UploadTempFlowAttachment(Guid templateId, Guid versionId)
        {
            var request = HttpContext.Request;
            if (!IsValidRequest(request)) return null;

            var fileDetails = await ReadFile(request);

            var attachmentModel = GetAttachmentViewModel(Guid.NewGuid(),
                fileDetails.Name,
                fileDetails.Content.Length);
            try
            {                
                await FlowActions.UploadTempAttachment(templateId, versionId, attachmentModel, fileDetails.Content);
            }
            catch (FunctionalException e)
            {
                throw;
            }
            catch
            {
                throw new FunctionalException(Resources.AttachmentsCouldNotBeAttachedCorreclty);
            }

            return attachmentModel;
        }

        /// <summary>
        /// Same add-or-update flow as UploadFlowAttachment, but scoped to a step transition, with
        /// email and token passed into the model for guest sessions.
        /// </summary>
        private async Task<AttachmentViewModel> UploadTaskAttachment(Guid flowId,
            Guid stepId,
            Guid stepToId,
            Guid? attachmentId,
            string email,
            string token)
        {
            var request = HttpContext.Request;
            if (!IsValidRequest(request)) return null;

            var fileDetails = await ReadFile(request);

            var attachmentModel = GetAttachmentViewModel(attachmentId ?? Guid.NewGuid(),
                fileDetails.Name,
                fileDetails.Content.Length,
                email,
                token);
            
            try
            {
                if (attachmentId.HasValue)
                {
                    await FlowActions.UpdateTaskAttachment(flowId, stepId, stepToId, attachmentModel, fileDetails.Content);
                }
                else
                {
                    await FlowActions.AddTaskAttachment(flowId, stepId, stepToId, attachmentModel, fileDetails.Content);    
                }
            }
            catch (FunctionalException e)
            {
                throw;
            }
            catch
            {
                throw new FunctionalException(Resources.AttachmentsCouldNotBeAttachedCorreclty);
            }

            return attachmentModel;
        }

        /// <summary>
        /// A request counts as valid only if it has at least one posted file; extra files beyond
        /// the first are never read by the upload paths.
        /// </summary>
        private bool IsValidRequest(HttpRequestBase request)
        {
            return request.Files != null && request.Files.Count > 0;
        }

        /// <summary>
        /// Reads the first posted file into memory. Any client path is stripped from the name by
        /// keeping the text after the last backslash: "C:\docs\report.pdf" becomes "report.pdf",
        /// and "report.pdf" stays as it is. The input stream is disposed when the method returns.
        /// </summary>
        private async Task<(string Name, byte[] Content)> ReadFile(HttpRequestBase request)
        {
            var notUploadedFile = request.Files[0];
            var fileName = notUploadedFile.FileName.Split('\\');
            var name = fileName[fileName.Count() - 1];

            using (var stream = notUploadedFile.InputStream)
            {
                // Zero-length files are rejected before any model is built or FlowActions is
                // called.
                if (stream.Length == 0)
                {
                    throw new FunctionalException(Resources.FileMustHaveContent);
                }

                var content = new byte[stream.Length];
                await stream.ReadAsync(content, 0, content.Length);

                return (name, content);
            }
        }

        /// <summary>
        /// Builds the attachment model. A guest session gets a GuestAttachmentViewModel that also
        /// carries email, token and the resolved tenant id; other sessions get a plain model.
        /// Version is always set to 1, even when the model is used for an update. The timestamp is
        /// formatted with the invariant culture, and Size is the byte count of the read content.
        /// </summary>
        private AttachmentViewModel GetAttachmentViewModel(Guid attachmentId, string fileName, int fileContentLength, string email = "", string token = "")
        {
            var attachmentModel = SessionManager.IsGuest switch
                                  {
                                      true =>  new GuestAttachmentViewModel
                                               {
                                                   Email = email,
                                                   TenantId = SessionManager.ResolveTenantId(),
                                                   Token = token
                                               },
                                      false => new AttachmentViewModel()
                                  };            
            attachmentModel.Id = attachmentId;
            attachmentModel.Name = fileName;
            attachmentModel.Version = 1;
            attachmentModel.TimeLastModified = TimestampFactory.Instance.Now.ToString(CultureInfo.InvariantCulture);
            attachmentModel.Size = fileContentLength;
            
            return attachmentModel;
        }

        /// <summary>
        /// Guest variant of the view-based upload; it also forwards the per-request size limit.
        /// </summary>
        [HttpPost]
        [GuestPolicy(GuestUserPolicy.AllowEndingTask)]
        public async Task<ActionResult> GuestUploadAttachment(Guid flowId,
            Guid? stepId,
            Guid? stepToId,
            Guid? uploadedId,
            int maxAttachmentSize,
            string email,
            string token)
        {
            return await UploadAttachment(flowId, stepId, stepToId, uploadedId, maxAttachmentSize, email, token);
        }

        /// <summary>
        /// View-based upload for callers that render the UploadResult view instead of parsing JSON.
        /// It shares the task/flow routing with UploadAsync.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> UploadAttachment(Guid flowId,
            Guid? stepId,
            Guid? stepToId,
            Guid? uploadedId,
            int maxAttachmentSize,
            string email = "",
            string token = "")
        {
            try
            {
                // The size check runs before the file is read, so an oversize file is rejected
                // without being copied into memory.
                ValidateMaxAttachmentSize(maxAttachmentSize);

                AttachmentViewModel uploadedAttachment;
                if (IsTask(stepId, stepToId))
                {
                    uploadedAttachment = await UploadTaskAttachment(flowId,
                        stepId.Value,
                        stepToId.Value,
                        uploadedId,
                        email,
                        token);
                }
                else
                {
                    uploadedAttachment = await UploadFlowAttachment(flowId, uploadedId);
                }

                // Both outcomes render the same view; only Result, Message and the attachment list
                // differ.
                return View("UploadResult", new AttachmentUploadResultViewModel
                                            {
                                                Result = "OK",
                                                Attachments = new List<AttachmentViewModel> { uploadedAttachment }
                                            });
            }
            catch (Exception e)
            {
                // On error the attachment list is empty rather than null, so the view can iterate
                // it without a null check.
                return View("UploadResult", new AttachmentUploadResultViewModel
                                            {
                                                Result = "Error",
                                                Message = e.Message,
                                                Attachments = new List<AttachmentViewModel>()
                                            });
            }
        }

        /// <summary>
        /// Guest variant of the temporary view-based upload.
        /// </summary>
        [HttpPost]
        [GuestPolicy(GuestUserPolicy.AllowEndingTask)]
        public async Task<ActionResult> GuestUploadTempAttachment(Guid templateId, Guid versionId, int maxAttachmentSize)
        {
            return await UploadTempAttachment(templateId, versionId, maxAttachmentSize);
        }

        /// <summary>
        /// Combines the size check with the temporary template upload and reports through the
        /// UploadResult view.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> UploadTempAttachment(Guid templateId, Guid versionId, int maxAttachmentSize)
        {
            try
            {
                ValidateMaxAttachmentSize(maxAttachmentSize);

                var uploadedAttachment = await UploadTempFlowAttachment(templateId, versionId);

                return View("UploadResult", new AttachmentUploadResultViewModel
                {
                    Result = "OK",
                    Attachments = new List<AttachmentViewModel> { uploadedAttachment }
                });
            }
            catch (Exception e)
            {
                return View("UploadResult", new AttachmentUploadResultViewModel
                {
                    Result = "Error",
                    Message = e.Message,
                    Attachments = new List<AttachmentViewModel>()
                });
            }
        }

        /// <summary>
        /// maxAttachmentSize is in kilobytes, and 0 turns the check off. For example, 2048 allows
        /// up to 2,097,152 bytes, so a file whose posted ContentLength is 3,000,000 throws. Only
        /// the first file is checked, which matches the one file the upload paths read.
        /// </summary>
        private void ValidateMaxAttachmentSize(int maxAttachmentSize)
        {
            if (maxAttachmentSize != 0 && Request.Files.Count > 0 && Request.Files[0].ContentLength > maxAttachmentSize * 1024)
            {
                throw new FunctionalException(Resources.YouCannotUploadSoLargeFiles);
            }
        }

        /// <summary>
        /// Both ids are needed to identify a task. For example, stepId set but stepToId equal to
        /// Guid.Empty is treated as a flow-level operation.
        /// </summary>
        private bool IsTask(Guid? stepId, Guid? stepToId)
        {
            return stepId.HasValue
                && stepId.Value != Guid.Empty
                && stepToId.HasValue
                && stepToId.Value != Guid.Empty;
        }

        /// <summary>
        /// Guest variant of Delete, reached by GET; JsonErrorHandler turns any failure into a JSON
        /// error.
        /// </summary>
        [JsonErrorHandler]
        [HttpGet]
        [GuestPolicy(GuestUserPolicy.AllowEndingTask)]
        public async Task<ContentResult> GuestDelete(Guid flowId,
            Guid? stepId,
            Guid? stepToId,
            Guid uploadedId,
            int version,
            string email,
            string token)
        {
            return await Delete(flowId, stepId, stepToId, uploadedId, version, email, token);
        }

        /// <summary>
        /// Removes the given version of an attachment. Only the task path forwards email and token.
        /// </summary>
        [JsonErrorHandler]
        [HttpGet]
        public async Task<ContentResult> Delete(Guid flowId,
            Guid? stepId,
            Guid? stepToId,
            Guid uploadedId,
            int version,
            string email = "",
            string token = "")
        {
            if (IsTask(stepId, stepToId))
            {
                await FlowActions.DeleteTaskAttachment(flowId, stepId.Value, stepToId.Value, uploadedId, version, email, token);
            }
            else
            {
                await FlowActions.DeleteFlowAttachment(flowId, uploadedId, version);
            }
            
            // The success body is a JsonResultViewModel serialized by
            // JsonHelper.SerializeObjectWithoutCamel, unlike the hand-built upload envelope.
            return Content(JsonHelper.SerializeObjectWithoutCamel(new JsonResultViewModel
            {
                Message = Resources.SuccessfullDelete,
                Result = JsonResultType.OK
            }, DateParseHandling.DateTime).ToString(), "application/json");
        }

        /// <summary>
        /// Deletes a temporary file stored under ~/Temp with the Guid as its file name, the same
        /// location DownloadTemp reads. File.Delete does not throw when the file is already gone.
        /// </summary>
        [JsonErrorHandler]
        [HttpGet]
        [GuestPolicy(GuestUserPolicy.Basic)]
        public ContentResult DeleteTemp(Guid uploadedId)
        {
            System.IO.File.Delete(Path.Combine(Server.MapPath("~/Temp"), uploadedId.ToString()));
            return Content(JsonHelper.SerializeObjectWithoutCamel(new JsonResultViewModel
            {
                Message = Resources.SuccessfullDelete,
                Result = JsonResultType.OK
            }, DateParseHandling.DateTime).ToString(), "application/json");
        }
        
        /// <summary>
        /// Adds every posted file to the flow and step, unlike the upload actions, which take only
        /// the first. Each file gets a new Guid and the current user as modifier. Files are added
        /// one at a time, so an exception part-way propagates after the earlier FlowActions calls
        /// have already run.
        /// </summary>
        [HttpPost]
        public async Task<ContentResult> AddFlowAttachment(Guid flowId, Guid stepId, Guid stepToId)
        {
            var attachmentsViewModel = new List<AttachmentViewModel>();
            var request = HttpContext.Request;
            if (request.Files != null)
            {
                int cont = 0;
                while (cont < request.Files.Count)
                {
                    var notUploadedFile = request.Files[cont];

                    var fileName = notUploadedFile.FileName.Split('\\');
                    var name = fileName[fileName.Count() - 1];
                    var stream = notUploadedFile.InputStream;
                    // Size comes from the posted ContentLength, while the buffer is sized from the
                    // stream length.
                    var fileContent = new Byte[stream.Length];
                    stream.Read(fileContent, 0, fileContent.Length);

                    var id = Guid.NewGuid();
                    var attachment = new AttachmentViewModel
                    {
                        Id = id,
                        Name = name,
                        ModifiedByName = SessionManager.SessionInformation.UserName,
                        ModifiedBy = SessionManager.SessionInformation.UserId,
                        Version = 1,
                        TimeLastModified = TimestampFactory.Instance.Now.ToString(CultureInfo.InvariantCulture),
                        Size = notUploadedFile.ContentLength
                    };
                                                                                
                    await FlowActions.AddAttachment(attachment, fileContent, flowId, stepId, stepToId);
                                                                    
                    attachmentsViewModel.Add(attachment);

                    cont++;
                }
            }

            // The count in the message is the number of posted files.
            return Content(GetJsonResult("OK", attachmentsViewModel, string.Format(Resources.SuccessfullUpload, request.Files.Count)), "application/json");
        }

        /// <summary>
        /// Builds the upload reply by hand as {"result":..,"msg":..,"total":"N","rows":[...]}, with
        /// total written as a string. Each row is serialized by GlobalizationHelper.SerializeJson.
        /// </summary>
        private string GetJsonResult(string operationResult, List<AttachmentViewModel> attachmentsViewModel, string message)
        {
            StringBuilder sb = new StringBuilder();
            if (attachmentsViewModel != null)
            {                
                sb.Append(string.Format("{{\"result\":\"{0}\",\"msg\":\"{1}\",\"total\":\"{2}\",\"rows\":[", operationResult, message, attachmentsViewModel.Count));
                if (attachmentsViewModel.Count > 0)
                {
                    foreach (var data in attachmentsViewModel)
                    {
                        // A comma follows every row, and the trailing one is removed below: rows
                        // "a,b," become "a,b".
                        sb.Append(GlobalizationHelper.SerializeJson(data) + ",");
                    }

                    sb = sb.Remove(sb.Length - 1, 1);
                }
            }

            sb.Append("]}");
            //Replaces an invalid character in javascript
            sb = sb.Replace("\\", "/");
            return sb.ToString();
        }

        /// <summary>
        /// Reads the whole temporary file into memory. The download name comes from the caller, not
        /// from the stored file, which is named only by its Guid.
        /// </summary>
        [HttpGet]
        [GuestPolicy(GuestUserPolicy.Basic)]
        public async Task<FileResult> DownloadTemp(Guid fileId, string fileName)
        {
            byte[] fileBytes = System.IO.File.ReadAllBytes(Path.Combine(Server.MapPath("~/Temp"), fileId.ToString()));
            return File(fileBytes, "application/octet-stream", fileName);
        }

        /// <summary>
        /// Reorders the arguments, because Download places isForm and isCheckedOut before email and
        /// token.
        /// </summary>
        [HttpGet]
        [GuestPolicy(GuestUserPolicy.AllowEndingTask)]
        public async Task<FileResult> GuestDownload(Guid idFile,
            int fileVersion,
            Guid? flowId,
            Guid? stepId,
            Guid? stepToId,
            string email,
            string token,
            bool isForm = false,
            bool isCheckedOut = false)
        {
            return await Download(idFile, fileVersion, flowId, stepId, stepToId, isForm, isCheckedOut, email, token);
        }

        /// <summary>
        /// Sends an attachment as a binary download named after the stored attachment.
        /// </summary>
        [HttpGet]
        public async Task<FileResult> Download(Guid idFile,
            int fileVersion,
            Guid? flowId,
            Guid? stepId,
            Guid? stepToId,
            bool isForm = false,
            bool isCheckedOut = false,
            string email = "",
            string token = "")
        {
            // Without a flow id nothing is looked up, and an empty file with an empty name is
            // returned.
            if (!flowId.HasValue)
            {
                return File(new byte[] { }, "application/octet-stream", "");
            }

            var fileAttachment = await GetDownloadedAttachment(idFile,
                fileVersion,
                flowId.Value,
                stepId,
                stepToId,
                isCheckedOut,
                isForm,
                email,
                token);

            return File(fileAttachment.Content, "application/octet-stream", fileAttachment.Name);
        }

        /// <summary>
        /// Streams a document data item for inline display, loaded from a task when both step ids
        /// are set, otherwise from the start event.
        /// </summary>
        [HttpGet]
        public async Task<FileResult> OpenFile(Guid dataId, int instance, Guid? flowId, Guid? stepId, Guid? stepToId)
        {
            if (!flowId.HasValue)
            {
                return File(new byte[] { }, "application/octet-stream", "");
            }

            AttachmentContentModel model;
            if (IsTask(stepId, stepToId))
            {
                model = await FlowActions.OpenTaskDocumentData(flowId.Value, dataId, instance, stepId.Value, stepToId.Value);
            }
            else
            {
                model = await FlowActions.OpenStartEventDocumentData(flowId.Value, dataId, instance);
            }

            // The MIME type is derived from the file name's extension, so "report.pdf" maps to
            // application/pdf.
            var contentType = MimeMapping.GetMimeMapping(model.Name);

            // The inline Content-Disposition header lets the browser show the file. File is called
            // without a download name so that it does not replace this header with an attachment
            // disposition.
            Response.Headers.Add("Content-Disposition", "inline; filename=\"" + model.Name + "\"");

            return File(model.Content, contentType);
        }

        /// <summary>
        /// Guest open always goes through the task lookup; no IsTask check picks a start-event
        /// source here.
        /// </summary>
        [HttpGet]
        [GuestPolicy(GuestUserPolicy.AllowEndingTask)]
        public async Task<FileResult> GuestOpenFile(Guid dataId,
            int instance,
            Guid? flowId,
            Guid? stepId,
            Guid? stepToId,
            string email,
            string token)
        {
            if (!flowId.HasValue)
            {
                return File(new byte[] { }, "application/octet-stream", "");
            }

            var model = await FlowActions.OpenGuestTaskDocumentData(flowId.Value, dataId, instance, stepId.Value, stepToId.Value, email, token);
            
            var contentType = MimeMapping.GetMimeMapping(model.Name);

            Response.Headers.Add("Content-Disposition", "inline; filename=\"" + model.Name + "\"");

            return File(model.Content, contentType);
        }

        /// <summary>
        /// Picks the checked-out or normal task download. Email and token are passed on in both
        /// cases.
        /// </summary>
        private async Task<AttachmentContentModel> DownloadTaskAttachmentAsync(Guid idFile,
            int fileVersion,
            Guid flowId,
            Guid stepId,
            Guid stepToId,
            bool isCheckedOut,
            string email = "",
            string token = "")
        {
            AttachmentContentModel content;
            if (isCheckedOut)
            {
                content = await FlowActions.DownloadCheckOutTaskAttachmentAsync(idFile,
                    fileVersion,
                    flowId,
                    stepId,
                    stepToId,
                    email,
                    token);
            }
            else
            {
                content = await FlowActions.DownloadTaskAttachmentAsync(idFile,
                    fileVersion,
                    flowId,
                    stepId,
                    stepToId,
                    email,
                    token);
            }

            return content;
        }

        /// <summary>
        /// Form-flow download, split by checked-out state, with no guest credentials.
        /// </summary>
        private async Task<AttachmentContentModel> DownloadFlowAttachmentAsync(Guid idFile, int fileVersion, Guid flowId, bool isCheckedOut)
        {
            AttachmentContentModel content;
            if (isCheckedOut)
            {
                content = await FlowActions.DownloadCheckOutFlowAttachmentAsync(idFile, fileVersion, flowId);
            }
            else
            {
                content = await FlowActions.DownloadFlowAttachmentAsync(idFile, fileVersion, flowId);
            }

            return content;
        }

        /// <summary>
        /// General flow attachment download, used when the request is neither task-scoped nor a
        /// form.
        /// </summary>
        private async Task<AttachmentContentModel> DownloadAttachmentAsync(Guid idFile, int fileVersion, Guid flowId, bool isCheckedOut)
        {
            AttachmentContentModel content;

            if (isCheckedOut)
            {
                content = await FlowActions.DownloadCheckOutAttachmentAsync(idFile, fileVersion, flowId);
            }
            else
            {
                content = await FlowActions.DownloadAttachmentAsync(idFile, fileVersion, flowId);
            }

            return content;
        }

        /// <summary>
        /// Order of precedence: a task first, then a form, then a general attachment. For example,
        /// isForm true together with both step ids still takes the task path, and isForm is
        /// ignored.
        /// </summary>
        private async Task<AttachmentContentModel> GetDownloadedAttachment(Guid idFile,
            int fileVersion,
            Guid flowId,
            Guid? stepId,
            Guid? stepToId,
            bool isCheckedOut,
            bool isForm = false,
            string email = "",
            string token = "")
        {
            if (IsTask(stepId, stepToId))
            {
                return await DownloadTaskAttachmentAsync(idFile,
                    fileVersion,
                    flowId,
                    stepId.Value,
                    stepToId.Value,
                    isCheckedOut,
                    email,
                    token);
            }

            if (isForm)
            {
                return await DownloadFlowAttachmentAsync(idFile, fileVersion, flowId, isCheckedOut);
            }

            return await DownloadAttachmentAsync(idFile, fileVersion, flowId, isCheckedOut);            
        }
    }
}
