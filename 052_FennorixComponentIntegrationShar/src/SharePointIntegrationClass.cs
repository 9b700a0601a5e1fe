/*
 * Stands for one content type of the list, where an empty id means "no content type", and offers
 * its calls as members. Create-item is always offered, and upload-document only when a content
 * type id is set. This class adds no initialization or ending code of its own.
 */
using Fennorix.ComponentIntegration.Interfaces;
using Qframework.BusinessLayer.Types;
using System.Collections.Generic;
using System.Data;

namespace Fennorix.ComponentIntegration.SharePointIntegration
{
    public class SharePointIntegrationClass : IIntegrationClass
    {
        private List<IIntegrationCall> _calls;

        public SharePointIntegrationClass(SharePointComponentBase component, string contentTypeId, string contentTypeName)
        {
            SharePointComponent = component;
            ContentTypeId = contentTypeId;
            ContentTypeName = contentTypeName;
        }

        public string ContentTypeId { get; set; }

        public string ContentTypeName { get; set; }

        public SharePointComponentBase SharePointComponent { get; set; }

        public DataTable Fields { get; set; }

        public string ClassName { get { return ContentTypeName; } }

        public IIntegrationComponent Component { get { return SharePointComponent; } }

        public string InstanceString { get { return null; } }

        public IEnumerable<IIntegrationCall> GetMembers()
        {
            if (_calls == null)
            {
                // The calls are created once and cached, so repeated `GetMembers` calls return the
                // same call objects together with their loaded arguments.
                _calls = new List<IIntegrationCall>();
                _calls.Add(new CreateItemCall(this));

				if (!string.IsNullOrEmpty(ContentTypeId))
					_calls.Add(new UploadDocumentCall(this));
            }
            return _calls;
        }

        public string InitializationCode()
        {
            return string.Empty;
        }

        public string EndingCode()
        {
            return string.Empty;
        }
    }
}
