/*
 * Holds one format name taken from a "name:limit" entry of Card.BanList.
 */
namespace YGOVN2.Shared
{
    public class BanListInfo
    {
        public string Name { get; set; }
    }
}
