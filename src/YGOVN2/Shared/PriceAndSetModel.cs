/*
 * Plain data holder for a name and a value, both strings.
 */
namespace YGOVN2.Shared
{
    public class PriceAndSetModel
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
