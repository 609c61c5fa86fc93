// SCRATCH (not committed): wire values until the client's enums can be referenced.
namespace CloudService
{
    internal static class ActionCodes
    {
        public const int New = 1;
        public const int Deleted = 2;
        public const short LocalDelete = 1;
    }
    internal static partial class ServiceErrorsScratch { }
}
