/*
 * One card name with its Before and Later strings.
 */
namespace YGOVN2.Shared
{
    public class ShortBanlist
    {
        public string CardName { get; set; }
        public string Before { get; set; }
        public string Later { get; set; }
    }
}
