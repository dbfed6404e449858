namespace YGOVN2.Shared.Extension
{
    public static class CollectionExtension
    {
        public static Span<T> SpanLoop<T>(this List<T> list) => System.Runtime.InteropServices.CollectionsMarshal.AsSpan(list);
        public static bool Any<T>(this List<T> list) => list != null && list.Count > 0;
    }
}
