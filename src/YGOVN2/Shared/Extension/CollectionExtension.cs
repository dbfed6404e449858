using System.Runtime.InteropServices;

namespace YGOVN2.Shared.Extension
{
    public static class CollectionExtension
    {
        /// <summary>
        /// The list's items as a span; an empty span for a null list.
        /// </summary>
        public static Span<T> SpanLoop<T>(this List<T> list)
        {
            if (list == null)
            {
                return Span<T>.Empty;
            }
            // The span reads the list's backing array, so adding to or removing from the list
            // while the span is in use leaves it stale.
            return CollectionsMarshal.AsSpan(list);
        }

        public static bool Any<T>(this List<T> list)
        {
            // A null list gives false instead of throwing.
            return list != null && list.Count > 0;
        }
    }
}
