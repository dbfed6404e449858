using System.ComponentModel.DataAnnotations;

namespace YGOVN2.Shared
{
    public enum PrintSettings
    {
        [Display(Name = "Standard")] Standard,
        [Display(Name = "Metal")] Metal,
        [Display(Name = "Ink")] Ink,
        [Display(Name = "Ultimate")] Ultimate
    }
}
