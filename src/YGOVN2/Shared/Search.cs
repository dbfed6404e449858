/*
 * Plain data holder carrying one search string.
 */
namespace YGOVN2.Shared
{
    public class Search
    {
        public string SearchString { get; set; }
    }
}
