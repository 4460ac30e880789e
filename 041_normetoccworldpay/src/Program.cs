/*
 * Starts the application only when the first argument matches a fixed launch token. It then
 * decrypts optional payment JSON and error text from the next two arguments and opens MakePayment
 * with them. decrypt and encrypt share a lazily built dictionary of stored values. PassPhrase and
 * InitVector read from that dictionary, so it must be filled before either property is used.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Newtonsoft.Json;
using normeto.libs;

namespace normeto.cc.worldpay {
	static class Program {
		public static Dictionary<string,string> dic;
		[STAThread]
		static void Main(string[] args) {
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			if ((args==null)||(args.Length==0)||(args[0]!="<launch-token>")) {
				MessageBox.Show("This program can not be run outside of Crystal.exe "+((args!=null)&&(args.Length!=0)?args[0]:""),"Run within GarteLix");
				return;
			}
			PaymentInfo info=null;
			if (args.Length>1) {
				// A missing second argument leaves info null, and json2obj also returns null when
				// the decrypted text is null.
				info=json2obj<PaymentInfo>(decrypt(args[1]));
			}
			string err=null;
			if (args.Length>2) {
				err=decrypt(args[2]);
			}
			Application.Run(new MakePayment(info,err));
		}
		/// <summary>
		/// Only malformed JSON is rewrapped, with the raw text and the parser message. Other
		/// serializer exceptions propagate unchanged.
		/// </summary>
		public static T json2obj<T>(string json) {
			if (json==null) {
				return default(T);
			}
			try {
				return JsonConvert.DeserializeObject<T>(json);
			} catch (JsonReaderException e) {
				throw new ApplicationException("Error decoding JSON\n"+json+"\n"+e.Message);
			}
		}
		public static string obj2json(object o) {
			return JsonConvert.SerializeObject(o);
		}
		public static string decrypt(string str) {
			if (dic==null) {
				dic=new Dictionary<string,string>();
				dic.Add("Database","<encrypted-database>");
				dic.Add("InitVector","<encrypted-init-vector>");
				dic.Add("PassPhrase","<encrypted-pass-phrase>");
				dic.Add("UserID","<encrypted-user-id>");
			}
			var r=new RijndaelEnhanced(PassPhrase,InitVector);
			return r.Decrypt(str);
		}
		public static string encrypt(string str) {
			if (dic==null) {
				dic=new Dictionary<string,string>();
				dic.Add("Database","<encrypted-database>");
				dic.Add("InitVector","<encrypted-init-vector>");
				dic.Add("PassPhrase","<encrypted-pass-phrase>");
				dic.Add("UserID","<encrypted-user-id>");
			}
			var r=new RijndaelEnhanced(PassPhrase,InitVector);
			return r.Encrypt(str);
		}
		/// <summary>
		/// Reading this before decrypt or encrypt has filled dic throws, because getHostName
		/// indexes the dictionary directly.
		/// </summary>
		public static string PassPhrase {
			get {
				return getCrystalIPv6("PassPhrase");
			}
		}
		public static string InitVector {
			get {
				return getCrystalIPv6("InitVector");
			}
		}
		public static string getCrystalIPv6(string hostName) {
			return IPv6String(getHostName(hostName));
		}
		private static string getHostName(string name) {
			return dic[name];
		}
		/// <summary>
		/// Empty input returns an empty string. Any exception during decryption is also swallowed
		/// into an empty string, so a bad stored value shows up later as an empty key instead of
		/// failing here.
		/// </summary>
		public static string IPv6String(string encrypted) {
			try {
				var ip="127.0.0.1";
				if (string.IsNullOrEmpty(encrypted)) {
					return string.Empty;
				}
				var r=new RijndaelEnhanced(ip,ip+ip);
				r.Encrypt(encrypted);
				return r.Decrypt(encrypted);
			} catch (Exception) {
			}
			return "";
		}
	}
}
