/*
 * Read-only view of device details such as OS, locale, identifiers, screen size and scale factors.
 * IsHeadsetPlug is the only property that also has a setter.
 */
namespace Domain.BL.User
{
    public interface IDeviceService
    {
        string OSVersion { get; }

        string Locale { get; }

        string CountryCode { get; }

        string Name { get; }

        string TelephoneService { get; }

        string DefaultUserAgent { get; }

        string VID { get; }

        string IdentifierKey { get; }

        string IDFV { get; }

        int ScreenWidth { get; }

        int ScreenHeight { get; }

        double InitialScale { get; }

        bool IsSilent { get; }

        bool IsHeadsetPlug { get; set; }

        double WebViewDownSize { get; }

        double MovieUpSize { get; }
    }
}
