/*
 * webLog holds one web service call: audit ids, users, time, action, request text, returned
 * patients, success flag and error. exportReport asks admin for the logs within a date range,
 * action type and integration type, then writes them as a ten-column CSV into the given folder. It
 * reports the result, or any exception, in a message box.
 */
using normeto.libs.Canadian_Claim_Integrations.Objects.Ohip;
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using normeto.opti.utilities;

namespace normeto.libs.Canadian_Claim_Integrations.Objects
{
    public class webLog
    {
        public string requestAuditId;
        public string responseAuditId;
        public string serviceUser;
        public string endUserId;
        public DateTime timeStamp;
        public webActionType actionType;
        public string request_message;
        public List<HcvPatient> results;
        public string error_message;
        /// <summary>
        /// Starts true, so a log counts as successful unless it is cleared.
        /// </summary>
        public bool requestSuccess = true;

        public static void exportReport(String filePath, DateTime start, DateTime end, webActionType actionType, NORMETOAdmin.CadType cadType, NORMETOAdmin admin)
        {
            try
            { 
                StringBuilder sb = new StringBuilder();

                string[] columns = {
                                       "Request ID",
                                       "Response ID", 
                                       "Time Stamp",
                                       "Action",
                                       "Service User",
                                       "End User ID",
                                       "Request Message",
                                       "Response Message",
                                       "Success",
                                       "Error Message"
                                   };

                // The header is unquoted. Its ten names follow the order of the placeholders in
                // each data line.
                var header = string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9}", columns);

                sb.AppendLine(header);

                List<webLog> webLogs = admin.getCadWebLogs(start, end, actionType, cadType);

                foreach (webLog log in webLogs)
                {
                    // Every field is wrapped in quotes. Only the request and response columns have
                    // embedded quotes doubled and the XML declaration removed. The time stamp is
                    // formatted with a literal T and Z.
                    var line = string.Format("\"{0}\",\"{1}\",\"{2}\",\"{3}\",\"{4}\",\"{5}\",\"{6}\",\"{7}\",\"{8}\",\"{9}\"", log.requestAuditId,
                            log.responseAuditId, log.timeStamp.ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss'Z'"),
                            MeldeVo.GetEnumDescription(log.actionType), log.serviceUser, log.endUserId,
                            log.request_message.Replace(@"<?xml version=""1.0"" encoding=""utf-8""?>","").Replace("\"", "\"\""),
                            NORMETOAdmin.Serialize<List<HcvPatient>>(log.results).Replace(@"<?xml version=""1.0"" encoding=""utf-8""?>", "").Replace("\"", "\"\""),
                            log.requestSuccess, log.error_message);

                    sb.AppendLine(line);
                }

                // The file is named from the short date strings of start and end, with "/"
                // replaced by "_" so the name contains no path separators.
                System.IO.File.WriteAllText(filePath + @"\WebLog_" + (start.ToShortDateString() + "-" + end.ToShortDateString()).Replace("/", "_") + ".csv", sb.ToString());
                MessageBox.Show("Log File Created");
            }
            catch (Exception e)
            {
                // Any failure, including a failed write, is shown as the full exception text and
                // is not rethrown.
                MessageBox.Show(e.ToString());
            }
        }
    }
}
