using System.ComponentModel.DataAnnotations;

namespace YGOVN2.Shared
{
    // Print quality of a deck ordered from the shop; the value is the id kept in Cart.PrintSetting.
    public enum PrintSettings
    {
        /// <summary>
        /// GetDisplayName gives these names; changing a number changes what stored ids mean.
        /// </summary>
        [Display(Name = "Thường")] Standard = 1,
        [Display(Name = "Kim loại")] Metal = 2,
        [Display(Name = "Mực thường")] Ink = 3,
        [Display(Name = "Cao cấp")] Ultimate = 4
    }
}
