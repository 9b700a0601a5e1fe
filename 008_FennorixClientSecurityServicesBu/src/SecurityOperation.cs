/*
 * Describes one operation on an item, with an access level and an inheritance flag, and tracks
 * whether it has changed. Every constructor and every property setter raises the modified flag,
 * even when a value is set to what it already held. Only FinishedLoading clears the flag, so a
 * loader must set all properties first and call it last. Owning roles read IsModified to decide
 * whether they have changed.
 */
using System;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Fennorix.Client.SecurityServices.BusinessLayer
{
    [Serializable]
    [DebuggerDisplay("Operation = {Operation}")]
    public class SecurityOperation
    {
        private ushort _accessLevel;
        private bool _applyInheritance;
        private bool _isModified;
        private string _itemId;
        private string _operation;

        /// <summary>
        /// An object built here counts as modified until FinishedLoading runs, so a new, unsaved
        /// operation makes its role report a change.
        /// </summary>
        public SecurityOperation()
        {
            SetIsModified();
        }

        public SecurityOperation(ushort accessLevel, string operation, string toolName, bool applyInheritance)
        {
            _accessLevel = accessLevel;
            _operation = operation;
            _itemId = toolName;
            _applyInheritance = applyInheritance;

            SetIsModified();
        }

        /// <summary>
        /// Left out of XML serialization, so the flag is never written out with the attributes.
        /// </summary>
        [XmlIgnore]
        public bool IsModified => _isModified;

        [XmlAttribute]
        public string ItemId
        {
            get { return _itemId; }
            set
            {
                _itemId = value;
                SetIsModified();
            }
        }

        [XmlAttribute]
        public string Operation
        {
            get { return _operation; }
            set
            {
                _operation = value;
                SetIsModified();
            }
        }

        [XmlAttribute]
        public ushort AccessLevel
        {
            get { return _accessLevel; }
            set { _accessLevel = value;
                SetIsModified();
            }
        }

        [XmlAttribute]
        public bool ApplyInheritance
        {
            get { return _applyInheritance; }
            set { _applyInheritance = value;
                SetIsModified();
            }
        }

        /// <summary>
        /// Internal, so only this assembly can mark an operation as freshly loaded; any setter
        /// called afterwards makes IsModified true again.
        /// </summary>
        internal void FinishedLoading()
        {
            _isModified = false;
        }

        void SetIsModified()
        {
            _isModified = true;
        }
    }
}
