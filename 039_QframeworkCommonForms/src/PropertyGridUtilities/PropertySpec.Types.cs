using System;

namespace Qframework.Common.Forms.PropertyGridUtilities
{
    public partial class PropertySpec
    {
        /// <summary>A property of a given type, named by the type's assembly-qualified name.</summary>
        public PropertySpec(string name, string id, Type type, string category, string description, object defaultValue)
            : this(name, id, type.AssemblyQualifiedName, category, description, defaultValue)
        {
        }

        /// <summary>A property of a given type shown with its own editor and converter.</summary>
        public PropertySpec(string name, string id, Type type, string category, string description, object defaultValue, Type editor, Type typeConverter)
            : this(name, id, type, category, description, defaultValue)
        {
            EditorTypeName = editor?.AssemblyQualifiedName;
            ConverterTypeName = typeConverter?.AssemblyQualifiedName;
        }
    }
}
