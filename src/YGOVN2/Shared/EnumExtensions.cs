using System.ComponentModel.DataAnnotations;
using System.Reflection;

namespace YGOVN2.Shared
{
    public static class EnumExtensions
    {
        /// <summary>
        /// Throws OverflowException for an enum whose value does not fit in an int, such as a long
        /// beyond int.MaxValue.
        /// </summary>
        public static int GetIntValue(this Enum value)
        {
            return Convert.ToInt32(value);
        }

        /// <summary>
        /// The [Display(Name = ...)] of the member, or its name when it has none.
        /// </summary>
        public static string GetDisplayName(this Enum value)
        {
            if (value == null)
            {
                return string.Empty;
            }
            // A value that names no member, e.g. (PrintSettings)9, finds no field and so gives
            // "9".
            var field = value.GetType().GetField(value.ToString());
            var display = field?.GetCustomAttribute<DisplayAttribute>();
            return display?.GetName() ?? value.ToString();
        }
    }
}
