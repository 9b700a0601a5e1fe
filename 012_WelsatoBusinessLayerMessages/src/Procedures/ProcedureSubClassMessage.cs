/*
 * Serializable data holder for an item with id, name, description and enabled flag. Its
 * constructors chain so that each one adds values on top of the previous one. XmlSerializer writes
 * Id and IsEnabled as XML attributes and Name and Description as elements.
 */
using System;
using System.Xml.Serialization;

namespace Welsato.BusinessLayer.Messages.Procedures
{
    [Serializable]
    public class ProcedureSubClassMessage
    {
        private Guid _ID;
        private string _Name;
        private string _Description;
        private bool _IsEnabled;

        #region Constructores
        /// <summary>
        /// Starts with an empty Guid and empty strings, so Name and Description are never null
        /// unless a caller sets them that way. IsEnabled keeps its default of false. XmlSerializer
        /// also needs this parameterless constructor to create instances.
        /// </summary>
        public ProcedureSubClassMessage()
        {
            this._ID = Guid.Empty;
            this._Name = String.Empty;
            this._Description = String.Empty;
        }

        public ProcedureSubClassMessage(Guid id) : this()
        {
            this._ID = id;
        }

        public ProcedureSubClassMessage(Guid id, string name) : this(id)
        {
            this._Name = name;
        }

        /// <summary>
        /// A null name or description passed here replaces the empty-string default with null.
        /// </summary>
        public ProcedureSubClassMessage(Guid id, string name, string description, bool isEnabled) : this(id, name)
        {
            this._Description = description;
            this._IsEnabled = isEnabled;
        }
        #endregion

        #region Propiedades
        [XmlAttribute]
        public bool IsEnabled
        {
            get { return this._IsEnabled; }
            set { this._IsEnabled = value; }
        }

        [XmlAttribute]
        public Guid Id
        {
            get { return this._ID; }
            set { this._ID = value; }
        }

        public string Name
        {
            get { return this._Name; }
            set { this._Name = value; }
        }

        public string Description
        {
            get { return this._Description; }
            set { this._Description = value; }
        }
        #endregion
    }
}
