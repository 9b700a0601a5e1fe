using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Qframework.Common.Forms.PropertyGridUtilities
{
    /// <summary>
    /// An object whose properties are the specs it holds, for a property grid: reading a property
    /// raises GetValue and writing one raises SetValue, so the owner keeps the values.
    /// </summary>
    public class PropertyBag : ICustomTypeDescriptor
    {
        /// <summary>
        /// GetProperties reads this on every call, so specs added later appear once the grid
        /// refreshes.
        /// </summary>
        public List<PropertySpec> Properties { get; } = new List<PropertySpec>();

        public event EventHandler<PropertySpecEventArgs> GetValue;

        public event EventHandler<PropertySpecEventArgs> SetValue;

        protected internal virtual void OnGetValue(PropertySpecEventArgs e)
        {
            // With no handler, the grid shows the spec's DefaultValue.
            GetValue?.Invoke(this, e);
        }

        protected internal virtual void OnSetValue(PropertySpecEventArgs e)
        {
            // With no handler, edits are dropped and the grid keeps showing what GetValue gives.
            SetValue?.Invoke(this, e);
        }

        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            // The attributes filter is ignored, so every spec is returned whatever the grid asks
            // for.
            return new PropertyDescriptorCollection(Properties.Select(spec => (PropertyDescriptor)new PropertySpecDescriptor(spec, this)).ToArray());
        }

        public PropertyDescriptorCollection GetProperties() => GetProperties(null);
        /// <summary>
        /// The true argument keeps TypeDescriptor from calling back into this custom descriptor,
        /// which would recurse.
        /// </summary>
        public AttributeCollection GetAttributes() => TypeDescriptor.GetAttributes(this, true);
        public string GetClassName() => TypeDescriptor.GetClassName(this, true);
        public string GetComponentName() => TypeDescriptor.GetComponentName(this, true);
        public TypeConverter GetConverter() => TypeDescriptor.GetConverter(this, true);
        public EventDescriptor GetDefaultEvent() => TypeDescriptor.GetDefaultEvent(this, true);
        /// <summary>
        /// The first spec is the default property, and there is none when the bag is empty.
        /// </summary>
        public PropertyDescriptor GetDefaultProperty() => Properties.Count > 0 ? GetProperties()[0] : null;
        public object GetEditor(Type editorBaseType) => TypeDescriptor.GetEditor(this, editorBaseType, true);
        public EventDescriptorCollection GetEvents() => TypeDescriptor.GetEvents(this, true);
        public EventDescriptorCollection GetEvents(Attribute[] attributes) => TypeDescriptor.GetEvents(this, attributes, true);
        /// <summary>
        /// The bag itself owns every spec's value.
        /// </summary>
        public object GetPropertyOwner(PropertyDescriptor pd) => this;

        /// <summary>
        /// One spec as a property: its type, category, description, editor and converter come from
        /// the spec's names.
        /// </summary>
        private sealed class PropertySpecDescriptor : PropertyDescriptor
        {
            private readonly PropertySpec spec;
            private readonly PropertyBag bag;

            public PropertySpecDescriptor(PropertySpec spec, PropertyBag bag)
                : base(spec.Name, SpecAttributes(spec))
            {
                this.spec = spec;
                this.bag = bag;
            }

            private static Attribute[] SpecAttributes(PropertySpec spec)
            {
                // Category and description are added after the spec's own attributes.
                var attributes = new List<Attribute>(spec.Attributes ?? new Attribute[0])
                {
                    new CategoryAttribute(spec.Category),
                    new DescriptionAttribute(spec.Description)
                };
                if (spec.EditorTypeName != null)
                    attributes.Add(new EditorAttribute(spec.EditorTypeName, typeof(System.Drawing.Design.UITypeEditor)));
                if (spec.ConverterTypeName != null)
                    attributes.Add(new TypeConverterAttribute(spec.ConverterTypeName));
                return attributes.ToArray();
            }

            public override Type ComponentType => bag.GetType();
            /// <summary>
            /// The property is read-only only when the spec's attributes include ReadOnly(true).
            /// </summary>
            public override bool IsReadOnly => Attributes.Matches(ReadOnlyAttribute.Yes);
            /// <summary>
            /// TypeName must be assembly-qualified unless the type is in mscorlib or this assembly.
            /// A name that is not found falls back to string.
            /// </summary>
            public override Type PropertyType => Type.GetType(spec.TypeName) ?? typeof(string);
            /// <summary>
            /// Reset is offered only when a default exists and differs from the current value, so a
            /// null default never resets.
            /// </summary>
            public override bool CanResetValue(object component) => spec.DefaultValue != null && !spec.DefaultValue.Equals(GetValue(component));
            public override void ResetValue(object component) => SetValue(component, spec.DefaultValue);
            /// <summary>
            /// The grid shows the value in bold exactly when it can be reset.
            /// </summary>
            public override bool ShouldSerializeValue(object component) => CanResetValue(component);

            public override object GetValue(object component)
            {
                // The event args start out holding the default, so a handler that sets nothing
                // yields the default.
                var e = new PropertySpecEventArgs(spec, spec.DefaultValue);
                bag.OnGetValue(e);
                return e.Value;
            }

            public override void SetValue(object component, object value)
            {
                bag.OnSetValue(new PropertySpecEventArgs(spec, value));
            }
        }
    }
}
