using System;
using Fennorix.BusinessLayer.Organization;
using Qframework.Common;
using Fennorix.Common;

namespace Fennorix.BusinessLayer.Flows
{
    /// <summary>
    /// Attachment
    /// </summary>
    public class FlowAttachmentVersion
    {

        /// <summary>
        /// Id has no public setter; only the private SetId assigns it, so callers outside this
        /// class cannot change it.
        /// </summary>
        private int _id;

        /// <summary>
        /// Attachmend id from the database
        /// </summary>
        public int Id { get { return _id; } }
        
        /// <summary>
        /// Sets id from database
        /// </summary>
        private void SetId(int id)
        {
            _id = id;
        }

        private string _description;
        /// <summary>
        /// Attachment description
        /// </summary>
        public string Description { get { return _description; } set { _description = value; } }

        /// <summary>
        /// Created is non-nullable, so an unset value reads as DateTime.MinValue. TimeLastModified,
        /// by contrast, stays null until it is set.
        /// </summary>
        private DateTime _created;
        /// <summary>
        /// When attachment was created
        /// </summary>
        public DateTime Created { get { return _created; } set { _created = value; } }

        private User _createdBy;
        /// <summary>
        /// User responsable for adding this attachment
        /// </summary>
        public User CreatedBy { get { return _createdBy; } set { _createdBy = value; } }

        private FlowStep _flowStep;
        /// <summary>
        /// Flow step where attachment is located
        /// </summary>
        public FlowStep FlowStep { get { return _flowStep; } set { _flowStep = value; } }

        /// <summary>
        /// FlowStep and FlowStepTo can both be set at once; whether FlowStepTo is null decides
        /// which of the two owns this version.
        /// </summary>
        private FlowStepTo _flowStepTo;
        /// <summary>
        /// Step to map - if null, then attachment belongs to flowstep, otherwise flow step to
        /// </summary>
        public FlowStepTo FlowStepTo { get { return _flowStepTo; } set { _flowStepTo = value; } }

        private Guid _storageId;
        /// <summary>
        /// Id for the file storage
        /// </summary>
        public Guid StorageId { get { return _storageId; } set { _storageId = value; } }

        /// <summary>
        /// The last time modified
        /// </summary>
        public DateTime? TimeLastModified { get; set; }
    }
}
