/*
 * Plain data holder for a menu entry: Name, VietSub, URL, Image, and a protobuf Timestamp for
 * Updated.
 */
using Google.Protobuf.WellKnownTypes;

namespace YGOVN2.Shared.gRPCService
{
    public class MenuSelectionV2
    {
        public string Name { get; set; }
        public string VietSub { get; set; }
        public string URL { get; set; }
        public string Image { get; set; }
        public Timestamp Updated { get; set; }
    }
}
