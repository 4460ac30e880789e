namespace Callaren
{
    public partial class hLink_Summary
    {
        // Stand-in for the H-Link SFTP connection settings (host, remote folders and result file name filters),
        // which are not in this checkout: with no host, ftpConnect fails and says so, so nothing is sent or fetched.
        private const string SFTP_HOST = null;
        private const string UPLOAD_FOLDER = null;
        private const string DOWNLOAD_FOLDER = null;
        private const string BATCH_FILTER = null;
        private const string CLAIM_FILTER = null;

        /// <summary>The local folder, under rootDir, that batch result archives are unzipped into.</summary>
        private const string RALNEDOR_RESULTS_FOLDER = "\\hLink\\results\\unzipped";
    }
}
