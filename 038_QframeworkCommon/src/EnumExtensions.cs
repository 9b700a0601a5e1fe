namespace Qframework.Common
{
    /// <summary>Enum parsing as an extension of the stored text.</summary>
    public static class EnumExtensions
    {
        /// <summary>The enum value a name stands for (GlobalizationHelper.ParseEnum).</summary>
        public static T ParseEnum<T>(this string value) where T : struct
        {
            return GlobalizationHelper.ParseEnum<T>(value);
        }
    }
}
