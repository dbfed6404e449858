/*
 * Declares a class with no members, so its instances carry no data.
 */
namespace YGOVN2.Shared
{
    public class PostComment
    {

    }
}
