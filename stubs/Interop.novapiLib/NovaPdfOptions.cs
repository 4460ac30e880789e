// Stand-in for the novaPDF COM interop (Interop.novapiLib): the options object of the PDF printer driver.
namespace Interop.novapiLib
{
    /// <summary>
    /// The driver's options object; the real one is created from its COM class id, which only an
    /// installed printer driver registers.
    /// </summary>
    public interface NovaPdfOptions
    {
        void Initialize(string printerName, string licenseName, string licenseKey, string applicationName);
        void Initialize2(string printerName, string licenseName, string licenseKey, string applicationName);
        void LicenseApplication(string applicationName);
    }
}
