/*
 * Holds the vendor code constant used by every HASP call.
 */
namespace AC
{
    class VendorCode
    {
        public const string Code = "YOUR_HASP_VENDOR_CODE";
    }
}
