using System;
using Fennorix.BusinessLayer.Organization;
using Qframework.Common;

namespace Fennorix.BusinessLayer.Flows
{
    /// <summary>
    /// Flow comment
    /// </summary>
    public class FlowComment : IComparable<FlowComment>
    {
        /// <summary>
        /// Id for comment
        /// </summary>
        public Guid Id { get; set; }

        private string _comment;
        /// <summary>
        /// The comment
        /// </summary>
        public string Comment { get { return _comment; } set { _comment = value; } }

        private string _response;
        /// <summary>
        /// Response to comment
        /// </summary>
        public string Response { get { return _response; } set { _response = value; } }

        /// <summary>
        /// Date is the only sort key. An unset Date stays DateTime.MinValue, so that comment sorts
        /// before all others.
        /// </summary>
        private DateTime _date;
        /// <summary>
        /// When add comment / response
        /// </summary>
        public DateTime Date { get { return _date; } set { _date = value; } }

        private User _user;
        /// <summary>
        /// User signing for the comment
        /// </summary>
        public User User { get { return _user; } set { _user = value; } }

        /// <summary>
        /// This name is stored on its own and is never looked up from or checked against
        /// FlowStepId.
        /// </summary>
        private string _flowStepName;
        /// <summary>
        /// The name of the current step - for display only
        /// </summary>
        public string FlowStepName { get { return _flowStepName; } set { _flowStepName = value; } }

        private EditActions _editAction;
        /// <summary>
        /// What action did user take regarding the flow
        /// </summary>
        public EditActions EditAction { get { return _editAction; } set { _editAction = value; } }

        private Guid  _flowId;
        /// <summary>
        /// Id to the flow which belongs to the comment
        /// </summary>
        public Guid FlowId { get { return _flowId; } set { _flowId = value; } }

        /// <summary>
        /// FlowStepId and FlowStepToId are nullable, so a comment can belong to the flow alone.
        /// FlowId is a non-nullable Guid and always has a value.
        /// </summary>
        private Guid? _flowStepId;
        /// <summary>
        /// FlowStepId to flowstep which belongs to the comment
        /// </summary>
        public Guid? FlowStepId { get { return _flowStepId; } set { _flowStepId = value; } }

        private Guid?  _flowStepToId;
        /// <summary>
        /// FlowStepId to flowstepTo which belongs to the comment
        /// </summary>
        public Guid? FlowStepToId { get { return _flowStepToId; } set { _flowStepToId = value; } }

        /// <summary>
        /// Compares to a comment - used for sorting
        /// </summary>
        /// <param name="other">Comment to compare with</param>
        public int CompareTo(FlowComment other)
        {
            // Comments sort by Date, earliest first. Equal dates return 0, so List.Sort may leave
            // such comments in any order. A null other throws NullReferenceException here, whereas
            // IComparable usually treats any instance as greater than null.
            return this.Date.CompareTo(other.Date);
        }
    }
}
