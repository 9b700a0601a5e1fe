using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;

namespace Qframework.Common.Forms.PropertyGridUtilities
{
    /// <summary>
    /// A data holder class, an instance of this class is used to define
    /// a property in PropertyBag.
    /// </summary>
    [Serializable]
    public partial class PropertySpec
    {
        /// <summary>
        /// Created once and never replaced, so EnumValues is never null; it starts empty and keeps
        /// duplicates and insertion order.
        /// </summary>
        private readonly List<String> enumValues = new List<String>();

        /// <summary>
        /// Create an instance of property using this constructor. 
        /// </summary>
        /// <param name="name">Property name that will be displayed</param>
        /// <param name="id">Property identifier</param>
        /// <param name="type">Property type name</param>
        /// <param name="category">Category string</param>
        /// <param name="description">Description string</param>
        /// <param name="defaultValue">Default value, can be null.</param>
        public PropertySpec(String name, String id, String type, String category,
            String description, Object defaultValue)
        {
            // No argument is checked, so a null name or id is stored as given. Attributes,
            // ConverterTypeName and EditorTypeName stay null until set.
            Name = name;
            Id = id;
            TypeName = type;
            Category = category;
            Description = description;
            DefaultValue = defaultValue;
        }

        /// <summary>
        /// List of values used with enum types
        /// </summary>
        public List<string> EnumValues
        {
            // This is the live list, with no setter; callers fill or clear it in place, and every
            // reader of this spec sees the change.
            get { return enumValues; }
        }

        /// <summary>
        /// Gets or sets the attributes used when creating the property.
        /// </summary>
        public Attribute[] Attributes { get; set; }

        /// <summary>
        /// Gets or sets category
        /// </summary>
        public String Category { get; set; }

        /// <summary>
        /// Gets or sets the converter type name
        /// </summary>
        public String ConverterTypeName { get; set; }
        
        /// <summary>
        /// Gets or sets the default value
        /// </summary>
        public Object DefaultValue { get; set; }

        /// <summary>
        /// Gets or sets the property description
        /// </summary>
        public String Description { get; set; }

        /// <summary>
        /// Gets or sets the editor type name
        /// </summary>
        public String EditorTypeName { get; set; }

        /// <summary>
        /// Gets or sets the friendly name for the property.
        /// </summary>
        public String Name { get; set; }
        
        /// <summary>
        /// Gets or sets the type of this property (include the full type name, with namespace).
        /// </summary>
        public String TypeName { get; set; }

        /// <summary>
        /// Holds the constructor's id argument, kept apart from Name, which is the display text.
        /// </summary>
        public String Id { get; set; }
    }
}
