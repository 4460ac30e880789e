// Stand-in for Gateway EDI's (Trizetto) connection settings, which are not in this checkout: with no host,
// Utilities.uploadSFTP reports the upload as failed.
namespace normeto.opti.gateway
{
    public static class parameters
    {
        /// <summary>Gateway EDI's SFTP host.</summary>
        public static string sftpurl = null;
        /// <summary>The remote folder claims files go to.</summary>
        public static string claimsFolder = null;
        /// <summary>The remote folder statement files go to.</summary>
        public static string statementFolder = null;
    }
}
