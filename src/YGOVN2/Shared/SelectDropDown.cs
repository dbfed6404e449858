/*
 * Plain data holder for a drop-down entry: id, name and value.
 */
namespace YGOVN2.Shared
{
    public class SelectDropDown
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
