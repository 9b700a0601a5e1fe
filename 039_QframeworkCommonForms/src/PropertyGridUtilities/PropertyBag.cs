using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace Qframework.Common.Forms.PropertyGridUtilities
{
    /// <summary>
    /// An object the property grid shows with the properties its specs list. Reading and writing a property raise
    /// GetValue and SetValue, whose handlers hold the values.
    /// </summary>
    public class PropertyBag : ICustomTypeDescriptor
    {
        public List<PropertySpec> Properties { get; } = new List<PropertySpec>();

        public event EventHandler<PropertySpecEventArgs> GetValue;

        public event EventHandler<PropertySpecEventArgs> SetValue;

        internal object OnGetValue(PropertySpec property)
        {
            var e = new PropertySpecEventArgs(property, property.DefaultValue);
            GetValue?.Invoke(this, e);
            return e.Value;
        }

        internal void OnSetValue(PropertySpec property, object value)
        {
            SetValue?.Invoke(this, new PropertySpecEventArgs(property, value));
        }

        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            var descriptors = new List<PropertyDescriptor>();
            foreach (PropertySpec spec in Properties)
            {
                var attrs = new List<Attribute>();
                if (spec.Category != null) attrs.Add(new CategoryAttribute(spec.Category));
                if (spec.Description != null) attrs.Add(new DescriptionAttribute(spec.Description));
                if (spec.EditorTypeName != null) attrs.Add(new EditorAttribute(spec.EditorTypeName, typeof(UITypeEditor)));
                if (spec.ConverterTypeName != null) attrs.Add(new TypeConverterAttribute(spec.ConverterTypeName));
                if (spec.Attributes != null) attrs.AddRange(spec.Attributes);
                descriptors.Add(new PropertySpecDescriptor(spec, this, attrs.ToArray()));
            }

            return new PropertyDescriptorCollection(descriptors.ToArray());
        }

        public PropertyDescriptorCollection GetProperties() => GetProperties(new Attribute[0]);
        public AttributeCollection GetAttributes() => TypeDescriptor.GetAttributes(this, true);
        public string GetClassName() => TypeDescriptor.GetClassName(this, true);
        public string GetComponentName() => TypeDescriptor.GetComponentName(this, true);
        public TypeConverter GetConverter() => TypeDescriptor.GetConverter(this, true);
        public EventDescriptor GetDefaultEvent() => TypeDescriptor.GetDefaultEvent(this, true);
        public PropertyDescriptor GetDefaultProperty() => null;
        public object GetEditor(Type editorBaseType) => TypeDescriptor.GetEditor(this, editorBaseType, true);
        public EventDescriptorCollection GetEvents(Attribute[] attributes) => TypeDescriptor.GetEvents(this, attributes, true);
        public EventDescriptorCollection GetEvents() => TypeDescriptor.GetEvents(this, true);
        public object GetPropertyOwner(PropertyDescriptor pd) => this;

        private class PropertySpecDescriptor : PropertyDescriptor
        {
            private readonly PropertySpec _spec;
            private readonly PropertyBag _bag;

            public PropertySpecDescriptor(PropertySpec spec, PropertyBag bag, Attribute[] attributes) : base(spec.Name, attributes)
            {
                _spec = spec;
                _bag = bag;
            }

            public override Type ComponentType => typeof(PropertyBag);
            public override bool IsReadOnly => false;
            public override Type PropertyType => Type.GetType(_spec.TypeName) ?? typeof(string);
            public override bool CanResetValue(object component) => _spec.DefaultValue != null && !_spec.DefaultValue.Equals(GetValue(component));
            public override object GetValue(object component) => _bag.OnGetValue(_spec);
            public override void ResetValue(object component) => SetValue(component, _spec.DefaultValue);
            public override void SetValue(object component, object value) => _bag.OnSetValue(_spec, value);
            public override bool ShouldSerializeValue(object component) => false;
        }
    }
}
