using System;
using System.Collections.Generic;
using Qframework.Common;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    /// <summary>
    /// Mensaje scope seccion de definicion de alcance para el host de la comunicacion entre componentes
    /// </summary>
    [Serializable]
    public class ScopeMessage
    {
        /// <summary>
        /// The scope of an item a step may leave empty.
        /// </summary>
        public const string Optional = "Optional";

        #region Properties
        /// <summary>
        /// Listado de Datos a configurar.
        /// </summary>
        public List<ScopeMessageDataItem> DataScope { get; set; }
        /// <summary>
        /// Listado de Roles a configurar.
        /// </summary>
        public List<ScopeMessageRoleItem> RoleScope { get; set; }
        /// <summary>
        /// Listado de Grillas a configurar.
        /// </summary>
        public List<ScopeMessageLineItem> LineScope { get; set; }
        /// <summary>
        /// Configuracion de adjuntos.
        /// </summary>
        public ScopeMessageAttachmentItem AttachmentsConfiguration { get; set; }
        /// <summary>
        /// Configuracion de comentarios.
        /// </summary>
        public ScopeMessageCommentItem CommentsScope { get; set; }
        /// <summary>
        /// Each entry pairs a group name with its Order. Nothing here checks for duplicate names or
        /// duplicate Order values, or sorts the list, so the order of the list itself does not have
        /// to match Order.
        /// </summary>
        public List<ScopeMessageOrderedGroup> OrderedGroups { get; set; }
        #endregion

        /// <summary>
        /// Attachments Scope Message Item
        /// </summary>
        [Serializable]
        public class ScopeMessageAttachmentItem
        {
            #region Variables
            /// <summary>
            /// The four filter strings are independent, so a type allowed by ShowFilter is not
            /// allowed for add, edit or delete unless it also appears in those filters. A null
            /// filter stays null because nothing here replaces it with an empty value.
            /// </summary>
            private String _showFilter;
            private String _editFilter;
            private String _addFilter;
            private String _deleteFilter;
            /// <summary>
            /// Holds an AttachAccess member name as text (READ, READ_WRITE or ALL), not the enum
            /// itself. A value that matches no member is stored as given, because the setter does
            /// not check it.
            /// </summary>
            private String _accesibility;
            /// <summary>
            /// This flag is separate from AddFilter and from MaxAttachmentCount. Setting it true
            /// does not lift the count limit, and setting it false does not clear the filter.
            /// </summary>
            private Boolean _addAllowed;
            /// <summary>
            /// The count and size limits are plain Int32 values with no checks in the setters.
            /// Zero, negative values, or a minimum above the maximum pass through unchanged, and
            /// any limit is enforced by whatever code reads this message.
            /// </summary>
            private Int32 _maxAttachmentCount;
            private Int32 _minAttachmentCount;
            /// <summary>
            /// No unit is given here for the size. Producer and consumer have to agree on one,
            /// since the setter stores the number as given.
            /// </summary>
            private Int32 _maxAttachmentSize;
            #endregion
            #region Properties
            /// <summary>
            /// Shows the predefined list of MIME filters that determine
            /// which local attachment files can be dropped onto a process
            /// action form in order to create attachments (e.g. princi -
            /// ple files and supporting document types for supplier busines -
            /// sses).
            /// </summary>
            public String ShowFilter
            {
                get { return this._showFilter; }
                set { this._showFilter = value; }
            }

            /// <summary>
            /// Shows the predefined list of file MIME filters that deter -
            /// mine which local attachment files can be dropped onto an * 
            /// instantiated action form in order to edit existing attachments
            /// </summary>
            public String EditFilter
            {
                get { return this._editFilter; }
                set { this._editFilter = value; }
            }

            /// <summary>
            /// Shows the predefined list of file MIME filters that determine
            /// which local attachment files can be dropped onto a process
            /// action form in order to create attachments (e.g. principle
            /// files and supporting document types for supplier busines-
            /// ses). This is used if the envisaged end users are not required 
            /// to use all attachment facility functions but only to create 
            /// new attachments.
            /// </summary>
            public String AddFilter
            {
                get { return this._addFilter; }
                set { this._addFilter = value; }
            }

            /// <summary>
            /// Indicates the predefined list of file MIME filters that de -
            /// termine which local attachment files can be dropped onto 
            /// an instantiated
            /// action form in order to delete existing attachments. 
            /// </summary>
            public String DeleteFilter
            {
                get { return this._deleteFilter; }
                set { this._deleteFilter = value; }
            }

            /// <summary>
            /// Indicates the accessibility requirement of the check 
            ///  of new inserted attachments. 
            ///   
            /// Enumeration:
            ///      READ: maintains unchanged access rights.
            ///      READ_WRITE: This setting is necessary to add new rows to the table. 
            ///      ALL: This setting confers participating roles the right to change 
            ///     the check field and to delete rows in the table. This right is only
            ///     of relevance if dynamically created rows are of interest in the further course of the process instance.
            /// </summary>
            public String Accesibility
            {
                // The comment above lists READ, READ_WRITE and ALL. The constructor's default
                // matches only READ, the most restrictive of the three.
                get { return this._accesibility; }
                set { this._accesibility = value; }
            }

            /// <summary>
            /// Indicates if the user is allowed to add more attachements.
            /// </summary>
            public Boolean AddAllowed
            {
                // This flag is stored as a field separate from the filters, so the add permission
                // and the add filter can disagree.
                get { return this._addAllowed; }
                set { this._addAllowed = value; }
            }

            /// <summary>
            /// Number that represents the maximun attachments that an instance can have
            /// </summary>
            public Int32 MaxAttachmentCount
            {
                // When MinAttachmentCount is 0 and MaxAttachmentCount is 3, an instance may have
                // from zero up to three attachments. Both bounds come straight from the caller.
                get { return this._maxAttachmentCount; }
                set { this._maxAttachmentCount = value; }
            }

            /// <summary>
            /// Number that represents the minimun attachments that an instance can have.
            /// </summary>
            public Int32 MinAttachmentCount
            {
                get { return this._minAttachmentCount; }
                set { this._minAttachmentCount = value; }
            }
            /// <summary>
            /// Size of the maximun attachment 
            /// </summary>
            public Int32 MaxAttachmentSize
            {
                get { return this._maxAttachmentSize; }
                set { this._maxAttachmentSize = value; }
            }
            #endregion

            #region Constructor
            /// <summary>
            /// Initializes a new instance of the <see cref="ScopeMessageAttachmentItem"/> class.
            /// </summary>
            public ScopeMessageAttachmentItem()
            {
                // Accesibility starts as READ, the enum name as text, so a new item never grants
                // write or delete rights until a caller sets another value. Deserializers that
                // call this constructor get the same default, and a payload with no Accesibility
                // keeps it.
                this.Accesibility = AttachAccess.READ.ToString();
            }
            #endregion
        }

        /// <summary>
        /// Comments Scope Message Item
        /// </summary>
        [Serializable]
        public class ScopeMessageCommentItem
        {
            /// <summary>
            /// Indica si el comentario puede o nó ingresarse
            /// </summary>
            public Boolean AddAllowed { get; set; }
            /// <summary>
            /// Indica si se requiere o nó el comentario en la acción en particular
            /// </summary>
            public Boolean Required { get; set; }
            /// <summary>
            /// Indica si el comentario debe mostrarse como visible o no
            /// </summary>
            public Boolean Visible { get; set; }
        }

        /// <summary>
        /// Data Scope Message Item
        /// </summary>
        [Serializable]
        public class ScopeMessageDataItem
        {
            /// <summary>
            /// Id of the item 
            /// </summary>
            public Guid DataId { get; set; }
            /// <summary>
            /// Indica si existen propiedades para determinar el alcance.
            /// </summary>
            public String Scope { get; set; }
            /// <summary>
            /// Number that represents the minimum instances of item.
            /// </summary>
            public Int32 MinInstances { get; set; }
            /// <summary>
            /// Number that represents the maximun instances of item.
            /// </summary>
            public Int32 MaxInstances { get; set; }
            /// <summary>
            /// Indica si puede o no agregar filas. 
            /// </summary>
            public Boolean AddAllowed { get; set; }
            /// <summary>
            /// Indica si puede o no remover filas.
            /// </summary>
            public Boolean RemoveAllowed { get; set; }
            /// <summary>
            /// Declara si es editable.
            /// </summary>
            public Boolean IsEditable { get; set; }
        }

        /// <summary>
        /// Line Scope Message Item
        /// </summary>
        [Serializable]
        public class ScopeMessageLineItem
        {
            /// <summary>
            /// Identificador del auto grupo
            /// </summary>
            public String LineBlock { get; set; }
            /// <summary>
            /// Indica si puede o no remover filas
            /// </summary>
            public Boolean RemoveAllowed { get; set; }
            /// <summary>
            /// Indica si puede o no agregar filas
            /// </summary>
            public Boolean AddAllowed { get; set; }
            /// <summary>
            /// Número que representa el máximo de filas que puede ingresar el usuario
            /// </summary>
            public Int32 MaxLines { get; set; }
            /// <summary>
            /// Número que representa el mínimo de filas que puede ingresar el usuario
            /// </summary>
            public Int32 MinLines { get; set; }
        }

        /// <summary>
        /// Lista de grupos ordenados
        /// </summary>
        [Serializable]
        public class ScopeMessageOrderedGroup
        {
            /// <summary>
            /// This name is matched by text; the class does not link it to a group Id.
            /// </summary>
            public String GroupName { get; set; }

            /// <summary>
            /// Consumers should sort by this value instead of relying on the list position. Two
            /// groups with the same Order have no tie-break defined in this message.
            /// </summary>
            public Int32 Order { get; set; }
        }

        /// <summary>
        /// Roles Scope Message Item
        /// </summary>
        [Serializable]
        public class ScopeMessageRoleItem
        {
            /// <summary>
            /// Id of the Role
            /// </summary>
            public Guid RoleId { get; set; }
            /// <summary>
            /// Indica si existen propiedades para determinar el alcance.
            /// </summary>
            public String Scope { get; set; }
            /// <summary>
            /// Minimun instances that Role can have .
            /// </summary>
            public Int32 MinInstances { get; set; }
            /// <summary>
            /// Maximun instances that Role can have .
            /// </summary>
            public Int32 MaxInstances { get; set; }
            /// <summary>
            /// Indicates if Role allows add something.
            /// </summary>
            public Boolean AddAllowed { get; set; }
            /// <summary>
            /// Indicates if Role allows remove something.
            /// </summary>
            public Boolean RemoveAllowed { get; set; }
            /// <summary>
            /// Indicates if Role could edit something.
            /// </summary>
            public Boolean IsEditable { get; set; }
        }
    }
}
