/*
 * Wraps a REST account-management API over HTTP. Each action builds a resource URL under the fixed
 * root and encodes any form fields with getPostData. It then sends them through sendWebData with a
 * pair of basic credentials, maps the JSON reply onto DirectResponse with LitJson, and counts the
 * call as a success only when state equals "PASS". GetData and RemoveInvalidChars turn a message
 * body into bytes, trying base64 first. The plain classes at the end are shapes for LitJson to map
 * replies onto. Only constants are shared; no instance state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Collections;
using System.Windows.Forms;
using LitJson;
using System.Web;

namespace normeto.opti.direct
{
    public class HISPDirect
    {
        /// <summary>
        /// Prefix for every resource URL below except getUsers, which spells out its full URL.
        /// </summary>
        const String rootURL = "https://api.direct.vendor.example";

        //root admin login
        const String adminlogin = "admin@direct.vendor.example";
        /// <summary>
        /// Paired with adminlogin as the credentials for getUser, createAdmin, deleteAdmin and
        /// getUsers.
        /// </summary>
        const String adminloginpass = "<ADMIN_PASSWORD>";

        //test users
        const String login = "user@direct.vendor.example";
        /// <summary>
        /// Paired with login as the credentials for createUser only.
        /// </summary>
        const String loginpass = "<USER_PASSWORD>";
        
        const String smtpurl = "mail.direct.sandbox.hispdirect.com";
        const Int32 smtp_port = 25;

        const String imapurl = "mail.direct.sandbox.hispdirect.com";
        const Int32 imap_port = 143;
        const Int32 imap_port_secure = 993;

        /// <summary>
        /// PUTs a new_password form field to the URL-encoded mail resource and returns true only on
        /// a PASS reply; any exception from sending or mapping is swallowed, the raw reply is shown
        /// and false is returned.
        /// </summary>
        public bool createUser(String username, String password)
        {
            // Declared outside the try so the failure message can show whatever reply text
            // arrived, or nothing if the failure came first.
            String jsondata = "";
            try
            {
                var URL = rootURL + "/AccountManagement/ws/v2/mail/" + HttpUtility.UrlEncode(username);
                var method = "PUT";
                // Row 0 holds field names and row 1 the values at the same index, so this yields
                // "new_password=" followed by the encoded password.
                var postdata = getPostData(
                    new String[][]
                    {
                        new String[]
                        {
                            "new_password"
                        },
                        
                        new String[]
                        {
                            password  
                        }
                    }
                );

                jsondata = sendWebData(URL, method, postdata, new NetworkCredential(login, loginpass));

                DirectResponse dr = JsonMapper.ToObject<DirectResponse>(jsondata);
                if (dr.state == "PASS")
                    return true;

            }
            catch (Exception)
            {

            }

            MessageBox.Show("Failed: " + jsondata);
            return false;
        }

        /// <summary>
        /// There is no try block here, so an exception from JsonMapper reaches the caller, unlike
        /// createUser.
        /// </summary>
        public bool getUser(string email)
        {
            String jsondata = sendWebData(rootURL + "/AccountManagement/ws/v2/mail/" + HttpUtility.UrlEncode(email), "GET", "", new NetworkCredential(adminlogin, adminloginpass));
            DirectResponse dr = JsonMapper.ToObject<DirectResponse>(jsondata);
            return dr.state == "PASS";
        }

        private static String getPostData(
            String[][] data
        )
        {
            return getPostData(data, true);
        }

        /// <summary>
        /// Loops over row 0's length, so row 1 needs at least as many entries; an empty row 0 gives
        /// "". Example with encoding: names {"a","b"} and values {"x y","z"} give "a=x+y&amp;b=z".
        /// </summary>
        private static String getPostData(
            String[][] data,
            bool encoding
        )
        {
            StringBuilder sb = new StringBuilder();
            
            for (int i = 0; i < data[0].Length; i++)
            {
                // Puts the separator before every pair except the first.
                if (i != 0)
                    sb.Append('&');

                if (encoding)
                    sb.Append(HttpUtility.UrlEncode(data[0][i])).Append("=").Append(HttpUtility.UrlEncode(data[1][i]));
                else
                    sb.Append(data[0][i]).Append("=").Append(data[1][i]); 
            }

            return sb.ToString();
        }

        private String sendWebData(String url, String method, String postdata, NetworkCredential creds)
        {
            HttpWebRequest myRequest; 
                
            if (method == "POST" || method == "PUT")
            {
                myRequest = (HttpWebRequest)WebRequest.Create(url);
                // URL-encoded form text is plain ASCII, so this byte count matches the characters
                // sent.
                byte[] requestbytes = Encoding.ASCII.GetBytes(postdata);

                String ct = "application/x-www-form-urlencoded";
                ct = ct + "; charset=UTF-8";

                myRequest.ContentType = ct;
                // Must be set before GetRequestStream and equal the number of bytes written next.
                myRequest.ContentLength = requestbytes.Length;
                myRequest.Method = method;

                Stream requestStream = myRequest.GetRequestStream();

                requestStream.Write(requestbytes, 0, requestbytes.Length);
                requestStream.Close();
            }
            else
            {
                // Any method other than POST or PUT is sent as GET with the data as a query
                // string; empty data leaves a trailing "?".
                myRequest = (HttpWebRequest)WebRequest.Create(url + "?" + postdata);
                myRequest.Method = "GET";
            }

            myRequest.Credentials = creds;

            myRequest.Referer = "http://www.vendor.example/";

            myRequest.AllowAutoRedirect = true;

            // A failure returns the exception message instead of throwing, so callers may receive
            // text that is not JSON.
            try
            {
                HttpWebResponse myReponse =
                   (HttpWebResponse)myRequest.GetResponse();

                StreamReader sr = new StreamReader(myReponse.GetResponseStream());
                string results = sr.ReadToEnd();
                sr.Close();

                return results;
            }
            catch (Exception e)
            {
                return e.Message.ToString();
            }
        }

        /// <summary>
        /// Keeps only base64 alphabet characters, so line breaks and spaces in a wrapped body are
        /// dropped before decoding.
        /// </summary>
        public String RemoveInvalidChars(String strSource)
        {
            return Regex.Replace(strSource, "[^0-9a-zA-Z=+\\/]", "");
        }

        /// <summary>
        /// If the cleaned text is not valid base64, such as "abc" whose length is not a multiple of
        /// 4, the decode throws and the original body's code page 1252 bytes are returned instead.
        /// </summary>
        public virtual byte[] GetData(String body)
        {
            byte[] data = null;
            try
            {
                data = Convert.FromBase64String(RemoveInvalidChars(body));
            }
            catch (Exception)
            {
                data = Encoding.GetEncoding(1252).GetBytes(body);
            }

            return data;
        }

        /// <summary>
        /// Returns the text after the first "name=" in the first matching item, quotes removed, so
        /// "filename=\"a.txt\"" gives "a.txt"; items must be strings or the cast throws.
        /// </summary>
        private String getFileName(ArrayList items)
        {
            for (int i = 0; i < items.Count; i++)
            {
                if (((String)items[i]).Contains("name="))
                    return ((String)items[i]).Substring(((String)items[i]).IndexOf("name=") + 5).Replace("\"", "");
            }

            // Fallback used when no item contains "name=".
            return "test.dat";
        }

        internal bool createAdmin(String username, String password)
        {
            // The username is inserted as is, without the URL encoding createUser applies.
            var URL = rootURL + "/AccountManagement/ws/v2/domain/admin/" + username + "/FACILITY";
            var method = "PUT";

            String[][] data =
            {
                new String[] 
                {
                    "password"
                },
                
                new String[] 
                {
                    password
                }
            }; 
            
            var postdata = getPostData(data);

            var jsondata = sendWebData(URL, method, postdata, new NetworkCredential(adminlogin, adminloginpass));
            DirectResponse dr = JsonMapper.ToObject<DirectResponse>(jsondata);
            return dr.state == "PASS";
        }
        
        internal bool deleteAdmin(String username)
        {
            // Targets the same resource path as createAdmin, with the admin credentials.
            String jsondata = sendWebData(rootURL + "/AccountManagement/ws/v2/domain/admin/" + username + "/FACILITY", "DELETE", "", new NetworkCredential(adminlogin, adminloginpass));
            DirectResponse dr = JsonMapper.ToObject<DirectResponse>(jsondata);
            return dr.state == "PASS";
        }

        /// <summary>
        /// The reply text is not inspected; true is returned whatever sendWebData produced.
        /// </summary>
        internal bool getUsers()
        {
            String jsondata = sendWebData("https://api.direct.vendor.example/AccountManagement/ws/v2/domain/list/admin/", "GET", "", new NetworkCredential(adminlogin, adminloginpass));


            return true;
        }
        
    }

    /// <summary>
    /// Field names match the JSON keys LitJson maps; callers check only state.
    /// </summary>
    public class DirectResponse
    {
        public String state;
        public String description;
        public String action;
        public String resource;
    }

    public class Message
    {
        public String from;
        public String subject;
        public String sentDate;
        public String receivedDate;
        public String messageID;
        public String uid;
    }

    public class MessageResponse
    {
        public int totalMessages;
        public int offset;
        public List<Message> messages;
        public String state;
        public String description;
    }

    public class Account
    {
        /// <summary>
        /// Object-typed fields take whatever JSON value arrives, since their shape is not fixed
        /// here.
        /// </summary>
        public List<Object> directAddresses;
        public String lastLogin;
        public String username;
        public Object alternativeAddress;
        public String lastAttempt;
        public Object modifiedAt;
        public String createdAt;
        public Object description;
        public String passwordSetAt;
        public bool active;
        public String type;
    }

    public class AccountResponse
    {
        public List<Account> accounts;
        public String description;
        public String state;
        public String action;
        public String resource;
    }
}
