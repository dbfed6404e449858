/*
 * One cart line; ShopApiService identifies a deck line by ItemId plus Category and stores SubTotal
 * as card count times print price.
 */
namespace YGOVN2.Shared
{
    public class Cart
    {
        public int ItemId { get; set; }
        public string Category { get; set; }
        public string Image { get; set; }
        public string Name { get; set; }
        public double SubTotal { get; set; }
        public string CustomUserId { get; set; }
        public int PrintSetting { get; set; }
    }
}
