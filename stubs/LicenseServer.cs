// Stand-in for the licence server's interop library, which can't be had here. It always refuses:
// LcFindLicense finds no licence.
namespace Interop.LicenseServer
{
    public interface ILicenseHandler
    {
        uint LcFindLicense(string feature, int flags);
    }

    public class LicenseHandlerClass : ILicenseHandler
    {
        public uint LcFindLicense(string feature, int flags)
        {
            return 0;
        }
    }
}
