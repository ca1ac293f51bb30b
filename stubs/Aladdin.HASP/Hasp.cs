// Stand-in for the HASP USB key maker's .NET API (Aladdin.HASP): the key is a device, and no registry
// here serves its API. It holds only what RegClass calls, and it never finds a key: Login and GetInfo
// always answer HaspNotFound, and nothing can change that.
using System;

namespace Aladdin.HASP
{
    public enum HaspStatus
    {
        StatusOk,
        HaspNotFound
    }

    public class HaspFeature
    {
        public static readonly HaspFeature Default = new HaspFeature();
    }

    public class Hasp : IDisposable
    {
        public Hasp(HaspFeature feature)
        {
        }

        public HaspStatus Login(string vendorCode, string scope)
        {
            return HaspStatus.HaspNotFound;
        }

        public static HaspStatus GetInfo(string scope, string format, string vendorCode, ref string info)
        {
            return HaspStatus.HaspNotFound;
        }

        public void Dispose()
        {
        }
    }
}
