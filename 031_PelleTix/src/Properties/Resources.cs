// Placeholder: the resource file of this part (the service addresses TestingURL and ProductionURL, the
// client certificate test_rallatix_com and its password testCertPass) is not in the repository, so there
// is no data to put in; the texts are empty and the certificate has no bytes (loading it fails, as with
// no certificate).
namespace PelleTix.Properties
{
    internal class Resources
    {
        internal static string TestingURL { get { return string.Empty; } }
        internal static string ProductionURL { get { return string.Empty; } }
        internal static byte[] test_rallatix_com { get { return new byte[0]; } }
        internal static string testCertPass { get { return string.Empty; } }
    }
}
