using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;

namespace Fennorix.Windows.Controls.GraphDesign
{
    /// <summary>Shows a PointF in the property grid as "x; y" and reads it back.</summary>
    public class PointFTypeConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (!(value is string text)) return base.ConvertFrom(context, culture, value);
            string[] parts = text.Split(';');
            // The two parts are split on ';' so that a comma decimal separator does not clash with
            // them. Text with fewer than two parts throws, and any parts beyond two are ignored.
            return new PointF(float.Parse(parts[0].Trim(), culture), float.Parse(parts[1].Trim(), culture));
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // The text is written with the same culture and separator that ConvertFrom reads, so
            // the grid text reads back to the same point.
            if (destinationType == typeof(string) && value is PointF p) return string.Format(culture, "{0}; {1}", p.X, p.Y);
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

    /// <summary>Shows a SizeF in the property grid as "width; height" and reads it back.</summary>
    public class SizeFTypeConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (!(value is string text)) return base.ConvertFrom(context, culture, value);
            string[] parts = text.Split(';');
            // The rules are the same as for PointF: exactly two ';'-separated numbers are read in
            // the given culture.
            return new SizeF(float.Parse(parts[0].Trim(), culture), float.Parse(parts[1].Trim(), culture));
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is SizeF s) return string.Format(culture, "{0}; {1}", s.Width, s.Height);
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
