using System;

namespace Fennorix.BusinessLayer.Templates.Items
{
	/// <summary>
	/// Form designer configuration.
	/// </summary>
    public partial class FromDesignerConfiguration
    {
        #region Fields

        /// <summary>
        /// The Id of the element that we want to save to DB.
        /// </summary>
        private Guid id;

        /// <summary>
        /// The configuration string of the element that we want to save to DB.
        /// </summary>
        private string content = String.Empty;

        #endregion

        #region Properties

        /// <summary>
        /// The Id of the element that we want to save to DB.
        /// </summary>
        public Guid Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        /// <summary>
        /// The configuration of the element that we want to save to DB.
        /// </summary>        
        public string Content
        {
            // Starts as String.Empty rather than null, but the setter stores whatever it is given,
            // including null.
            get
            {
                return content;
            }
            set
            {
                content = value;
            }
        }

        #endregion

        #region Constructors and destructors

        /// <summary>
        /// Initializes new instance of an element that we want to save to DB.
        /// </summary>
        /// <param name="id">Id of the element that we want to save to DB.</param>
        public FromDesignerConfiguration(Guid id)
        {
            // Content is not set here, so it keeps its String.Empty initial value.
            Id = id;
        }

        #endregion

        #region Additional public methods

        /// <summary>
        /// Copies an element that we want to save to DB.
        /// </summary>
        /// <returns>Copy of the element that we want to save to DB.</returns>
        public FromDesignerConfiguration Copy()
        {
            // The copy carries the same Id and Content, so saving it targets the same element.
            return new FromDesignerConfiguration(Id, Content);
        }

        #endregion
    }
}
