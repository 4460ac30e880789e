/*
 * Talks to the VisionWeb services through form-encoded HTTP POSTs and turns their XML replies into
 * the program's own tagged strings. Credentials live in a settings XML string, keyed per employee,
 * per location or shared, through the MultiUser get and set helpers. login and getXML share one
 * static cookie container, so the session from login carries into later getXML calls, while
 * webRequest, used by getCatalog and getSups, sends without cookies and folds failures into an
 * ERROR/MESSAGE reply. Order replies are parsed with XmlDocument; catalog replies are scanned as
 * plain text.
 */
using System;
using System.Collections;
using System.Net;
using System.Text;
using System.Web;
using System.Xml;
using normeto.libs;

namespace normeto.libs
{
	/**
	 * This class can be used to communicate with the VisionWeb servers.
	 */
	public class VisionWeb
	{
		/// <summary>
		/// Created lazily by getXML and reused by every later call, so cookies set by the login
		/// reply go out with following requests; being static, it is shared by all instances.
		/// </summary>
		public static CookieContainer cc;

		public static bool getMultiUserFromXML(string xml)
		{
			return CNIcomponent.getBoolFromXML(xml, "multi");
		}

		public static string setMultiUserFromXML(string xml, bool val)
		{
			return CNIcomponent.updateXML(xml, "multi", val);
		}

		/// <summary>
		/// An employee id other than -1 selects "u" plus that id with no fallback; otherwise a
		/// location id above 1 tries "ul" plus the id and, if that is missing or empty, falls back
		/// to the shared "u". For example empid -1 and locid 3 reads "ul3" first, then "u". A
		/// missing key yields an empty string.
		/// </summary>
		public static string getMultiUserNameFromXML(string xml, int empid, int locid)
		{
			if (empid != -1)
			{
				return CNIcomponent.getStrFromXML(xml, "u" + empid.ToString()) ?? "";
			}
			else if (locid > 1)
			{
				string user_loc = CNIcomponent.getStrFromXML(xml, "ul" + locid.ToString());
				if (!string.IsNullOrEmpty(user_loc)) return user_loc;
			}
			return CNIcomponent.getStrFromXML(xml, "u") ?? "";
		}

		/// <summary>
		/// Writes to the key the getter would try first, with no fallback, and returns the updated
		/// XML, which the caller must keep.
		/// </summary>
		public static string setMultiUserNameFromXML(string xml, string val, int empid, int locid)
		{
			if (empid != -1)
				return CNIcomponent.updateXML(xml, "u" + empid.ToString(), val);
			else if (locid > 1)
				return CNIcomponent.updateXML(xml, "ul" + locid.ToString(), val);
			else
				return CNIcomponent.updateXML(xml, "u", val);
		}

		/// <summary>
		/// Mirrors setMultiUserNameFromXML using the "p", "p" plus empid and "pl" plus locid keys.
		/// </summary>
		public static string setMultiUserPasswordFromXML(string xml, string val, int empid, int locid)
		{
			if (empid != -1)
				return CNIcomponent.updateXML(xml, "p" + empid.ToString(), val);
			else if (locid > 1)
				return CNIcomponent.updateXML(xml, "pl" + locid.ToString(), val);
			else
				return CNIcomponent.updateXML(xml, "p", val);
		}

		/// <summary>
		/// Same key choice and fallback as getMultiUserNameFromXML, applied to the password keys.
		/// </summary>
		public static string getMultiUserPasswordFromXML(string xml, int empid, int locid)
		{
			if (empid != -1)
			{
				return CNIcomponent.getStrFromXML(xml, "p" + empid.ToString()) ?? "";
			}
			else if (locid > 1)
			{
				string pswd_loc = CNIcomponent.getStrFromXML(xml, "pl" + locid.ToString());
				if (!string.IsNullOrEmpty(pswd_loc)) return pswd_loc;
			}
			return CNIcomponent.getStrFromXML(xml, "p") ?? "";
		}

		/// <summary>
		/// Scans attributes by exact, case-sensitive name and returns the first match's value, or
		/// an empty string when absent, so callers never get null from it.
		/// </summary>
		private static string getAttrib(XmlNode node, string attrib)
		{
			for (int n = 0; n < node.Attributes.Count; ++n)
			{
				if (string.Equals(node.Attributes.Item(n).Name, attrib))
				{
					return node.Attributes.Item(n).Value;
				}
			}
			return "";
		}

		/// <summary>
		/// Turns one prism entry into a tagged value: bases "0" and "180" are horizontal and become
		/// IN or OUT, swapped for the left eye (os), while "90" and "270" become UP and DOWN.
		/// Horizontal values go under the num_hori tag, all others under num_vert. For example
		/// prism "2" with base "0" on the right eye gives "2 IN" under num_hori. An unrecognised
		/// base leaves only the prism and a space, filed as vertical.
		/// </summary>
		private string getAxis(String prism, String _base, int num_hori, int num_vert, bool os)
		{
			String axis = prism + " ";
			bool hori = false;
			if (String.Equals(_base, "0"))
			{
				hori = true;
				if (!os)
					axis += "IN";
				else
					axis += "OUT";
			}
			else if (String.Equals(_base, "90"))
				axis += "UP";
			else if (String.Equals(_base, "180"))
			{
				hori = true;
				if (!os)
					axis += "OUT";
				else
					axis += "IN";
			}
			else if (String.Equals(_base, "270"))
				axis += "DOWN";
			if (hori)
			{
				return CNIcomponent.makexml(axis, num_hori.ToString());
			}
			else
				return CNIcomponent.makexml(axis, num_vert.ToString());
		}

		/// <summary>
		/// Posts the credentials to the catalog service and splits the reply into four tables in
		/// this order: designs, materials and treatments from the LENS section, then frame types
		/// from the whole reply, each row holding code (or Id) and description. Returns null on an
		/// empty reply or any exception.
		/// </summary>
		public static string[][][] getCatalog(string _username, string _password)
		{
			try
			{
				string[][] catdata = new string[2][];
				catdata[0] = new string[] { "UNAME", "PSWD", "REFID" };
				catdata[1] = new string[] { _username, _password, "YOUR_REFID" };
				string cat = webRequest("https://www.visionwebqa.com/services/StandardCatalog", (catdata));
				if (cat == null || string.Equals(cat, ""))
				{
					return null;
				}

				string lensxml = CNIcomponent.getStrFromXML(cat, "LENS");

				string[][] designs_array = getVisionWebFields(CNIcomponent.getStrFromXML(lensxml, "DESIGNS"), "DESIGN", new string[] { "VwCode", "Description" });
				string[][] materials_array = getVisionWebFields(CNIcomponent.getStrFromXML(lensxml, "MATERIALS"), "MATERIAL", new string[] { "VwCode", "Description" });
				string[][] treatments_array = getVisionWebFields(CNIcomponent.getStrFromXML(lensxml, "TREATMENTS"), "TREATMENT", new string[] { "VwCode", "Description" });
				string[][] frametype_array = getVisionWebFields(CNIcomponent.getStrFromXML(cat, "FRAME_TYPES"), "FRAME_TYPE", new string[] { "Id", "Description" });

				return new string[][][] {designs_array,materials_array,treatments_array,frametype_array};
			}
			catch (Exception) { return null; }
		}

		/// <summary>
		/// Builds the frame, lens and personalization part of an order from the first DATA
		/// element's RX_SPECTACLE/SP_EQUIPMENT branch, mapping each attribute to a short tag. Each
		/// section has its own try, so a missing node skips only that section.
		/// </summary>
		private string getFrameOrder(XmlElement de)
		{
			StringBuilder bufferFrame = new StringBuilder();

			// Frame
			try
			{
				XmlNode frame = de.GetElementsByTagName("DATA").Item(0).SelectSingleNode("RX_SPECTACLE").SelectSingleNode("SP_EQUIPMENT").SelectSingleNode("FRAME");
				if (frame != null)
				{
					bufferFrame.Append(CNIcomponent.makexml(getAttrib(frame, "A"), "l"));
					bufferFrame.Append(CNIcomponent.makexml(getAttrib(frame, "B"), "m"));
					bufferFrame.Append(CNIcomponent.makexml(getAttrib(frame, "Dbl"), "j"));
					bufferFrame.Append(CNIcomponent.makexml(getAttrib(frame, "ED"), "n"));
					bufferFrame.Append(CNIcomponent.makexml(getAttrib(frame, "Manufacturer"), "c"));
					bufferFrame.Append(CNIcomponent.makexml(getAttrib(frame, "Brand"), "d"));
					bufferFrame.Append(CNIcomponent.makexml(getAttrib(frame, "Model"), "e"));
					bufferFrame.Append(CNIcomponent.makexml(getAttrib(frame, "Color"), "f"));
					bufferFrame.Append(CNIcomponent.makexml(getAttrib(frame, "EyeSize"), "i"));
					bufferFrame.Append(CNIcomponent.makexml(getAttrib(frame, "Bow_length"), "k"));
					bufferFrame.Append(CNIcomponent.makexml(getAttrib(frame, "Model"), "e"));
					bufferFrame.Append(CNIcomponent.makexml(getAttrib(frame, "Name"), "g"));
					bufferFrame.Append(CNIcomponent.makexml(getAttrib(frame, "Comment"), "z"));
				}
			}
			catch (Exception) {}

			// Lens
			try
			{
				// Only the first POSITION element's LENS is read.
				XmlNode position = de.GetElementsByTagName("DATA").Item(0).SelectSingleNode("RX_SPECTACLE").SelectSingleNode("SP_EQUIPMENT").SelectSingleNode("POSITION").SelectSingleNode("LENS");
				if (position != null)
				{
					bufferFrame.Append(CNIcomponent.makexml(getAttrib(position, "Name"), "o"));
					bufferFrame.Append(CNIcomponent.makexml(getNodeAttrib(position, "DESIGN", "Name"), "p"));
					bufferFrame.Append(CNIcomponent.makexml(getNodeAttrib(position, "MATERIAL", "Name"), "q"));
					XmlNode treatments = position.SelectSingleNode("TREATMENTS");
					String otherTreat = "";
					if (treatments != null)
					{
						for (int n = 0; n < treatments.ChildNodes.Count; ++n)
						{
							XmlNode treat = treatments.ChildNodes.Item(n);
							String treatFam = getAttrib(treat, "Family");
							String treatName = getAttrib(treat, "Name");
							// Families EDG, AR, SCR and UV each get their own tag; other treatment
							// names are joined with trailing spaces under tag F. For example an AR
							// "X" plus unknown families named "Y" and "Z" yield t = X and F = "Y Z
							// ".
							if (String.Equals(treatFam, "EDG"))
							{
								bufferFrame.Append(CNIcomponent.makexml(treatName, "s"));
							}
							else if (String.Equals(treatFam, "AR"))
							{
								bufferFrame.Append(CNIcomponent.makexml(treatName, "t"));
							}
							else if (String.Equals(treatFam, "SCR"))
							{
								bufferFrame.Append(CNIcomponent.makexml(treatName, "u"));
							}
							else if (String.Equals(treatFam, "UV"))
							{
								bufferFrame.Append(CNIcomponent.makexml(treatName, "C"));
							}
							else
							{
								otherTreat += treatName + " ";
							}
						}
					}
					if (!String.Equals(otherTreat, ""))
					{
						bufferFrame.Append(CNIcomponent.makexml(otherTreat, "F"));
					}
				}
			}
			catch (Exception) {}

			// Personalize Data
			try
			{
				XmlNode pd = de.GetElementsByTagName("DATA").Item(0).SelectSingleNode("RX_SPECTACLE").SelectSingleNode("SP_EQUIPMENT").SelectSingleNode("PATIENT").SelectSingleNode("PERSONALIZED_DATA");
				if (pd != null)
				{
					bufferFrame.Append(CNIcomponent.makexml(getAttrib(pd, "LeftERCD"), "W"));
					bufferFrame.Append(CNIcomponent.makexml(getAttrib(pd, "CAPE"), "V"));
					bufferFrame.Append(CNIcomponent.makexml(getAttrib(pd, "PantoAngle"), "N"));
					bufferFrame.Append(CNIcomponent.makexml(getAttrib(pd, "WrapAngle"), "M"));
					bufferFrame.Append(CNIcomponent.makexml(getAttrib(pd, "HE_coeff"), "T"));
					bufferFrame.Append(CNIcomponent.makexml(getAttrib(pd, "ST_coeff"), "U"));
					bufferFrame.Append(CNIcomponent.makexml(getAttrib(pd, "RightERCD"), "X"));
					bufferFrame.Append(CNIcomponent.makexml(getAttrib(pd, "Patient_initials"), "Y"));
					bufferFrame.Append(CNIcomponent.makexml(getAttrib(pd, "Progression_Length"), "S"));
					bufferFrame.Append(CNIcomponent.makexml(getAttrib(pd, "RightVertexDistance"), "O"));
					bufferFrame.Append(CNIcomponent.makexml(getAttrib(pd, "LeftVertexDistance"), "Q"));
				}
			}
			catch (Exception) { }

			return bufferFrame.ToString();
		}

		/// <summary>
		/// Loads the order reply, which must be well-formed and contain ORD_ID since neither
		/// failure is caught here, and concatenates the order id (tag H), the prescription block,
		/// the frame block and the status (tag G) into the data string given to FramePageData.
		/// </summary>
		public virtual FramePageData getFrameOrderFromXML(string xml)
		{
			StringBuilder bufferFrame = new StringBuilder();

			XmlDocument xdoc = new XmlDocument();
			xdoc.LoadXml(xml);
			XmlElement de = xdoc.DocumentElement;

			string chitid = de.GetElementsByTagName("ORD_ID").Item(0).FirstChild.Value;
			bufferFrame.Append(CNIcomponent.makexml(chitid, "H"));
			string pres = getPrescription(de);
			string frame = getFrameOrder(de);
			bufferFrame.Append(pres + frame);

			string status = getStatus(de);
			bufferFrame.Append(CNIcomponent.makexml(status, "G"));

			return new FramePageData(0, 0, null, bufferFrame.ToString(), null, null, null, 1, false);
		}



		/// <summary>
		/// Unlike getFrameOrderFromXML, malformed XML here yields the fixed text "Unable to Find
		/// Status" rather than an exception.
		/// </summary>
		public virtual string getFrameStatus(string xml)
		{
			try
			{
				XmlDocument xdoc = new XmlDocument();
				xdoc.LoadXml(xml);
				XmlElement de = xdoc.DocumentElement;
				return getStatus(de);
			}
			catch (Exception) { }
			return "Unable to Find Status";
		}

		/// <summary>
		/// Reads an attribute of the first child matching the given path, returning an empty string
		/// when no such child exists.
		/// </summary>
		private static string getNodeAttrib(XmlNode element, string no, string attrib)
		{
			XmlNode res = element.SelectSingleNode(no);
			if (res == null)
			{
				return "";
			}
			return getAttrib(res, attrib);
		}

		/// <summary>
		/// Row 0 holds field names and row 1 the matching values; both are URL-encoded and joined
		/// as name=value pairs with '&amp;'. For example {"a","b"} and {"1","x y"} give
		/// "a=1&amp;b=x+y". Row 1 must be at least as long as row 0.
		/// </summary>
		public static string getPostData(string[][] data)
		{
			StringBuilder postdata = new StringBuilder();
			for (int n = 0; n < data[0].Length; ++n)
			{
				if (n != 0)
				{
					postdata.Append('&');
				}
				postdata.Append(HttpUtility.UrlEncode(data[0][n]) + "=" + HttpUtility.UrlEncode(data[1][n]));
			}

			return postdata.ToString();
		}

		/// <summary>
		/// Builds tags per POSITION, numbering from 1 for any eye not marked "L" and from 11 for
		/// "L": sphere at add, cylinder value and axis at add+1 and add+2, prisms at add+3 or
		/// add+4, addition at add+5, boxing height at add+6 and the half PD values at add+8. A left
		/// eye thus uses tags 11 to 19. The whole set is wrapped in tag E; any exception returns an
		/// error text instead.
		/// </summary>
		private string getPrescription(XmlElement de)
		{
			try
			{
				StringBuilder sb = new StringBuilder();
				XmlNodeList poss = de.GetElementsByTagName("DATA").Item(0).SelectSingleNode("RX_SPECTACLE").SelectSingleNode("SP_EQUIPMENT").SelectNodes("POSITION");
				for (int n = 0; n < poss.Count; ++n)
				{
					XmlNode pos = poss.Item(n);
					int add = 1;
					if (String.Equals("L", getAttrib(pos, "Eye")))
					{
						add = 11;
					}
					sb.Append(CNIcomponent.makexml(getNodeAttrib(pos, "PRESCRIPTION", "Sphere"), add.ToString()));
					XmlNode pres = pos.SelectSingleNode("PRESCRIPTION");
					sb.Append(CNIcomponent.makexml(getNodeAttrib(pres, "CYLINDER", "Value"), (add + 1).ToString()));
					sb.Append(CNIcomponent.makexml(getNodeAttrib(pres, "CYLINDER", "Axis"), (add + 2).ToString()));
					XmlNodeList xpr = pres.SelectNodes("PRISM");
					for (int o = 0; o < xpr.Count; ++o)
					{
						XmlNode prni = xpr.Item(o);
						sb.Append(getAxis(getAttrib(prni, "Value"), getAttrib(prni, "Axis"), add + 4, add + 3, (add == 11)));
					}
					sb.Append(CNIcomponent.makexml(getNodeAttrib(pres, "ADDITION", "Value"), (add + 5).ToString()));
					sb.Append(CNIcomponent.makexml(getAttrib(pos, "Boxing_Height"), (add + 6).ToString()));
					String far_half = getAttrib(pos, "Far_Half_Pd");
					String near_half = getAttrib(pos, "Near_Half_Pd");
					// With no near value only the far one is sent; with no far value "0.00/" is
					// put before the near one; otherwise "far/near" is sent.
					if (String.Equals(near_half, ""))
					{
						sb.Append(CNIcomponent.makexml(far_half, (add + 8).ToString()));
					}
					else if (String.Equals(far_half, ""))
					{
						sb.Append(CNIcomponent.makexml("0.00/" + near_half, (add + 8).ToString()));
					}
					else
					{
						sb.Append(CNIcomponent.makexml(far_half + "/" + near_half, (add + 8).ToString()));
					}
				}
				return CNIcomponent.makexml(sb.ToString(), "E");
			}
			catch (Exception e) { return "Error: Status Unknown " + e; }
		}

		/// <summary>
		/// Reads the first STA_TYPE text under the first STATUS: DELETED is returned as is,
		/// NOT_FOUND becomes "NOT FOUND", PENDING stays "PENDING", and any other type is followed
		/// by ": " and the STA_DESCRIPTION text. A missing node gives an error text holding the
		/// exception.
		/// </summary>
		private string getStatus(XmlElement de)
		{
			try
			{
				String result = de.GetElementsByTagName("STATUS").Item(0).SelectNodes("STA_TYPE").Item(0).ChildNodes.Item(0).Value;
				if (String.Equals(result, "DELETED"))
				{
					return result;
				}
				if (String.Equals(result, "NOT_FOUND"))
				{
					return "NOT FOUND";
				}
				if (de.GetElementsByTagName("STATUS").Item(0).SelectNodes("STA_TYPE").Item(0).ChildNodes[0].Value.Equals("PENDING")) return "PENDING";
				return result + ": " +
					de.GetElementsByTagName("STATUS").Item(0).SelectNodes("STA_DESCRIPTION").Item(0).ChildNodes.Item(0).Value;
			}
			catch (Exception e) { return "Error: Status Unknown " + e; }
		}

		/// <summary>
		/// One VisionWebSup per SUPPLIER, taken from its first SUPPLIER_LOCATION only; address
		/// parts are joined with spaces and commas, so missing parts leave bare separators. Any
		/// failure gives an empty array rather than null.
		/// </summary>
		private static VisionWebSup[] getSupplier(string xml)
		{
			try
			{
				XmlDocument xdoc = new XmlDocument();
				xdoc.LoadXml(xml);
				XmlNodeList nl = xdoc.DocumentElement.GetElementsByTagName("SUPPLIERS").Item(0).SelectNodes("SUPPLIER");
				VisionWebSup[] supps = new VisionWebSup[nl.Count];
				for (int n = 0; n < supps.Length; ++n)
				{
					XmlNode no = nl.Item(n);
					String name = getAttrib(no, "Name");
					String type = getAttrib(no, "Type");
					XmlNode no2 = no.SelectSingleNode("SUPPLIER_LOCATIONS").SelectSingleNode("SUPPLIER_LOCATION");
					String id = getAttrib(no2, "Id");
					String city = getNodeAttrib(no2, "ADDRESS", "City");
					String country = getNodeAttrib(no2, "ADDRESS", "Country");
					String ext = getNodeAttrib(no2, "ADDRESS", "Extension");
					String state = getNodeAttrib(no2, "ADDRESS", "State");
					String street_name = getNodeAttrib(no2, "ADDRESS", "Street_Name");
					String street_no = getNodeAttrib(no2, "ADDRESS", "Street_Number");
					String suite = getNodeAttrib(no2, "ADDRESS", "Suite");
					String phone = getNodeAttrib(no2, "ADDRESS", "Telephone");
					String zip = getNodeAttrib(no2, "ADDRESS", "ZipCode");
					supps[n] = new VisionWebSup(name, id, type, country + " " + phone + " " + ext,
						street_no + " " + street_name + " " + suite, city + ", " + state + " " + zip);
				}
				return supps;
			}
			catch (Exception) { return new VisionWebSup[0]; }
		}

		/// <summary>
		/// A reply carrying ERROR or ERROR_MESSAGE comes back as a single entry named after that
		/// tag, with the MESSAGE text as its second field; since webRequest turns transport
		/// failures into an ERROR reply, those appear the same way. Only an exception here returns
		/// null.
		/// </summary>
		public static VisionWebSup[] getSups(string _username, string _password, string url)
		{
			try
			{
				string[][] catdata = new string[2][];
				catdata[0] = new string[] { "UNAME", "PSWD", "REFID" };
				catdata[1] = new string[] { _username, _password, "YOUR_REFID" };
				string cat = webRequest(url, (catdata));
				string err = CNIcomponent.getStrFromXML(cat, "ERROR");
				if (err != null)
				{
					VisionWebSup[] supp = new VisionWebSup[1];
					supp[0] = new VisionWebSup("ERROR", CNIcomponent.getStrFromXML(err, "MESSAGE"), "", "", "", "");
					return supp;
				}
				err = CNIcomponent.getStrFromXML(cat, "ERROR_MESSAGE");
				if (err != null)
				{
					VisionWebSup[] supp = new VisionWebSup[1];
					supp[0] = new VisionWebSup("ERROR_MESSAGE", CNIcomponent.getStrFromXML(err, "MESSAGE"), "", "", "", "");
					return supp;
				}

				return getSupplier(cat);
			}
			catch (Exception) { return null; }
		}

		/// <summary>
		/// Reads one element: finds "&lt;" plus desc, cuts up to the next "&gt;", and for each
		/// pattern takes the text between the first two double quotes after it, or an empty string
		/// if the pattern is absent.
		/// </summary>
		public static string[] getVisionWebField(string data, string desc, string[] patterns)
		{
			String startString = "<" + desc;
			String endString = ">";
			int start = data.IndexOf(startString);
			if (start == -1)
			{
				return new string[0];
			}
			int end = data.IndexOf(endString, start + 1);
			string temp = StringExtensions.DoSubString(data, start + startString.Length, end);
			string[] retMe = new string[patterns.Length];
			for (int n = 0; n < patterns.Length; ++n)
			{
				int stp = temp.IndexOf(patterns[n]);
				if (stp == -1)
				{
					retMe[n] = "";
				}
				else
				{
					int quote1 = temp.IndexOf('\"', stp + patterns[n].Length);
					int quote2 = temp.IndexOf('\"', quote1 + 1);

					retMe[n] = StringExtensions.DoSubString(temp, quote1 + 1, quote2);
				}
			}
			return retMe;
		}

		/// <summary>
		/// Applies the same extraction to every "&lt;" plus desc element ending in "/&gt;", one row
		/// per element in document order. For example &lt;DESIGN VwCode="A1"
		/// Description="Clear"/&gt; with patterns VwCode and Description yields the row
		/// ["A1","Clear"]. No match at all returns an empty array.
		/// </summary>
		public static string[][] getVisionWebFields(string data, string desc, string[] patterns)
		{
			String startString = "<" + desc;
			String endString = "/>";
			int start = data.IndexOf(startString);
			if (start == -1)
			{
				return new string[0][];
			}

			ArrayList ret = new ArrayList();
			while (start != -1)
			{
				int end = data.IndexOf(endString, start + 1);
				string temp = StringExtensions.DoSubString(data, start + startString.Length, end);

				string[] retMe = new string[patterns.Length];
				for (int n = 0; n < patterns.Length; ++n)
				{
					// Pattern:
					int stp = temp.IndexOf(patterns[n]);
					if (stp == -1)
					{
						retMe[n] = "";
					}
					else
					{
						// Payload:
						int quote1 = temp.IndexOf('\"', stp + patterns[n].Length);
						int quote2 = temp.IndexOf('\"', quote1 + 1);

						retMe[n] = StringExtensions.DoSubString(temp, quote1 + 1, quote2);
					}
				}
				ret.Add(retMe);
				// Searching resumes after the terminator just found.
				start = data.IndexOf(startString, end + 3);
			}

			return (string[][])ret.ToArray(typeof(string[]));
		}

		/// <summary>
		/// Sends the form data as ASCII in a POST using the shared cookie container and returns the
		/// whole response body; network and HTTP errors propagate to the caller.
		/// </summary>
		public static string getXML(string url, string postdata)
		{
			var dataStream = Encoding.ASCII.GetBytes(postdata);
			String contentTypeH = "application/x-www-form-urlencoded";

			HttpWebRequest response = (HttpWebRequest)WebRequest.Create(url);
			response.Method = "POST";
			response.ContentType = contentTypeH;
			response.ContentLength = dataStream.Length;
			response.Referer = "http://www.practice-vendor.example/";
			response.KeepAlive = true;
			response.AllowAutoRedirect = true;
			response.UserAgent = "Mozilla/5.0 (Windows; U; Windows NT 5.1; en-US; rv:1.7) Gecko/20040707 Firefox/0.9.2";
			if (cc == null)
			{
				cc = new CookieContainer();
			}
			response.CookieContainer = cc;
			//////POST REQUEST
			System.IO.Stream newStream = response.GetRequestStream();
			newStream.Write(dataStream, 0, dataStream.Length);
			newStream.Close();
			HttpWebResponse gis = (HttpWebResponse)response.GetResponse();
			System.IO.StreamReader sr = new System.IO.StreamReader(gis.GetResponseStream());
			string result = sr.ReadToEnd();
			sr.Close();
			return result;
		}

		public virtual string getXML(string url, string[][] postdata)
		{
			return getXML(url, getPostData(postdata));
		}

		/// <summary>
		/// Returns the SESSIONID when the reply has a non-empty one; otherwise null if there is no
		/// ERROR element, or else the reply's MESSAGE wrapped in an ERROR tag. Exceptions come back
		/// the same way, so callers must tell a session id from an ERROR-tagged string.
		/// </summary>
		public static string login(string loginurl, string _username, string _password)
		{
			try
			{
				string[][] logindata = new string[2][];
				logindata[0] = new string[] { "loginname", "loginpassword", "REFID" };
				logindata[1] = new string[] { _username, _password, "YOUR_REFID" };
				string postdata = getPostData(logindata);

				string loginresult = getXML(loginurl, postdata);
				string sessionid = CNIcomponent.getStrFromXML(loginresult, "SESSIONID");
				if (sessionid != null && !string.Equals(sessionid, ""))
				{
					return sessionid;
				}
				sessionid = CNIcomponent.getStrFromXML(loginresult, "ERROR");
				if (sessionid == null || string.Equals(sessionid, ""))
				{
					return null;
				}

				return CNIcomponent.makexml(CNIcomponent.getStrFromXML(loginresult, "MESSAGE"), "ERROR");
			}
			catch (Exception e) { return CNIcomponent.makexml(e.Message, "ERROR"); }
		}

		private static string webRequest(string url, string[][] data)
		{
			return webRequest(url, getPostData(data));
		}

		/// <summary>
		/// Uses a fresh WebClient without the shared cookies; any failure becomes an ERROR/MESSAGE
		/// string instead of an exception, so getSups reports it as an error entry.
		/// </summary>
		private static string webRequest(string url, string postdata)
		{
			try
			{
				var webService = new WebClient();
                webService.Headers.Add("Content-Type", "application/x-www-form-urlencoded");

                var dataStream = Encoding.ASCII.GetBytes(postdata);

                byte[] cat = webService.UploadData(url, "POST", dataStream);
                string result = Encoding.ASCII.GetString(cat);
                return result;
			}
			catch (Exception e)
			{
				return "<ERROR><MESSAGE>Error:" + e + "</MESSAGE></ERROR>";
			}
		}
	}
}
