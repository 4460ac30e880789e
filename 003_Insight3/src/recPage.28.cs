/*
 * Pulls values out of exported instrument files and edits the layout of numbered form fields.
 * readFileSection and readFileXML run a script read line by line from a TextReader against one
 * file and return [key, value] pairs. readFileSection also records the file it read in
 * lastimportfile and can delete it afterwards. reDrawCL, removeField, reorder and resetField
 * redraw the selected tab, remove fields, renumber their tab order and restore their look. The
 * @lock and changing flags stop reentry while a handler or a renumbering pass is running, and the
 * runButtonCommands overloads fill in defaults and forward to the six-argument version.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using normeto.opti.utilities;
using normeto.opti.eyecarrot;
using normeto.libs;
using GARMEMEX;
using NORMETO_Interface;
using Callaren;
using System.Linq;
using mshtml;
using normeto.audio.himsa;
using File = System.IO.File;

namespace Insight3
{
	public partial class recPage : mainPage_win, normeto.libs.I_AuditLog_Control, IRecPage
	{

		/// <summary>
		/// Reads the section file into text and vals, then treats each script line
		/// "num:option:args" as one rule: option picks how a value is extracted, and num becomes
		/// the key of the [num, value] pair added to the result. Because the script line is split
		/// on ':', no argument can contain a colon.
		/// </summary>
		private string[][] readFileSection(string secfile, char splitChar, TextReader tr, bool alwaysUseLatest, bool delete)
		{
			// When alwaysUseLatest is set, secfile is treated as a pattern for getLatestFile. If
			// that finds nothing, a single empty row comes back instead of null, and the script in
			// tr is left unread.
			if (alwaysUseLatest)
			{
				secfile = getLatestFile(secfile, null);
				if (secfile == null)
				{
					return new string[1][] {new string[0]};
				}
			}
			// Holds the path actually opened, after any getLatestFile lookup.
			lastimportfile = secfile;

			TextReader tr1 = new StreamReader(secfile);
			string text = tr1.ReadToEnd();
			// Rules 2-4, 10, 11 and 17-24 search these split pieces as rows. Rules 1, 9, 12, 13
			// and 15 work on offsets into the raw text.
			string[] vals = CSV.readCSV(text, true, splitChar);
			List<string[]> rtnVals = new List<string[]>();

			string temp;
			// A bad script line throws into the catch at the bottom of the loop, so only that
			// line's entry is lost and later lines still run.
			while ((temp = tr.ReadLine()) != null)
			{
				try
				{
					// Example: "5:1:10:14" gives num 5 and option 1, then takes text[10..14), a
					// four-character slice with spaces and line breaks removed.
					string[] scom = temp.Split(':');
					int num = int.Parse(scom[0]);
					int option = int.Parse(scom[1]);
					switch (option)
					{
							case 1:
							{
								int start = int.Parse(scom[2]);
								int stop = int.Parse(scom[3]);
								rtnVals.Add(new string[] { num.ToString(), removeSpace(text.Substring(start, stop - start)) });
								continue;
							}
							case 2:
							{
								string findStr = scom[2];
								int start = int.Parse(scom[3]);
								int stop = int.Parse(scom[4]);
								// Uses the first row that starts with findStr. If start lies past
								// the row, nothing is added but the search still stops; a stop
								// past the end is cut to the row length. Example: row "SPH -1.25"
								// (9 chars) with start 4 and stop 20 gives "-1.25".
								for (int i = 0; i < vals.Length; i++)
								{
									if (vals[i].StartsWith(findStr))
									{
										try
										{
											if (start <= vals[i].Length)
											{
												if (stop > vals[i].Length) stop = vals[i].Length;
												rtnVals.Add(new string[] { num.ToString(), removeSpace(vals[i].Substring(start, stop - start)) });
											}
											break;
										}
										catch (Exception ee)
										{
											Logger.WriteError(ee);
										}
									}
								}
								continue;
							}
							case 3:
							{
								string findStr = scom[2];
								int start = int.Parse(scom[3]);
								int stop = int.Parse(scom[4]);
								// Rule 3 skips the first row starting with findStr and takes the
								// slice from the second.
								bool found1 = false;
								for (int i = 0; i < vals.Length; i++)
								{
									if (vals[i].StartsWith(findStr))
									{
										if (!found1)
										{
											found1 = true;
										}
										else
										{
											try
											{
												rtnVals.Add(new string[] { num.ToString(), removeSpace(vals[i].Substring(start, stop - start)) });
												break;
											}
											catch (Exception ee)
											{
												Logger.WriteError(ee);
											}
										}
									}
								}
								continue;
							}
							case 4:
							{
								// find string: return all rows that startwith
								// find within row each string in array: return all substrings indicated
								// return format: findString x parameter [[x,y],[a,b]] [[2,3],[5,7]] = return substrings 2-3 and 5-7 separated by spaces
								string findStr = scom[2];
								// scom[3] lists markers and scom[4] lists "[a,b]" pairs, both
								// separated by spaces. Each pair is parsed by dropping the first
								// and last characters around the comma; for example "[2,3]" has
								// its comma at index 2, giving start "2" and end "3".
								string[] finds = scom[3].Split(' ');
								string[] dims = scom[4].Split(' ');
								int[][] dims1 = new int[dims.Length][];
								for (int i = 0; i < dims.Length; i++)
								{
									dims1[i] = new int[2];
									int indd = dims[i].IndexOf(',');
									dims1[i][0] = int.Parse(dims[i].Substring(1, indd - 1));
									dims1[i][1] = int.Parse(dims[i].Substring(indd + 1, dims[i].Length - indd - 2));
								}

								// Only the first row starting with findStr is used. That row is
								// added even if no marker matched, in which case the value is
								// empty.
								for (int i = 0; i < vals.Length; i++)
								{
									if (vals[i].StartsWith(findStr))
									{
										StringBuilder sb = new StringBuilder();
										int j = 0;
										while (j < finds.Length)
										{
											try
											{
												int ind = vals[i].IndexOf(finds[j]);
												if (ind != -1)
												{
													ind += finds[j].Length;
													for (int k = 0; k < dims1.Length; k++)
													{
														// Offsets count from the end of the marker. Example:
														// row "R SPH+1.00" with marker "SPH" and pair [0,5]
														// takes 5 characters after "SPH", giving "+1.00".
														// The pieces for one marker are joined by spaces,
														// with one line per marker.
														sb.Append(removeSpace(vals[i].Substring(ind + dims1[k][0], dims1[k][1] - dims1[k][0]))).Append(" ");
													}
													sb.Append("\r\n");
												}
											}
											catch (Exception ee)
											{
												Logger.WriteError(ee);
											}
											j++;
										}
										rtnVals.Add(new string[] { num.ToString(), sb.ToString().Trim() });
										break;
									}
								}
								continue;
							}
							case 5:
							{
								// Builds a value from entries added earlier by their num keys, so
								// the referenced script lines must come before this one. The
								// else-if chain means a key equal to rV1 is never used as rV2, and
								// later duplicates overwrite earlier ones. Example: "-1.00",
								// "-0.50" and "180" give "-1.00-0.50x180"; a missing part keeps
								// its default.
								int rV1 = int.Parse(scom[2]);
								int rV2 = int.Parse(scom[3]);
								int axis = int.Parse(scom[4]);
								string rV1s = "-0.00";
								string rV2s = "-0.00";
								string axiss = "000";
								for (int i = 0; i < rtnVals.Count; i++)
								{
									if (rtnVals[i][0].Equals(rV1.ToString()))
									{
										rV1s = rtnVals[i][1];
									}
									else if (rtnVals[i][0].Equals(rV2.ToString()))
									{
										rV2s = rtnVals[i][1];
									}
									else if (rtnVals[i][0].Equals(axis.ToString()))
									{
										axiss = rtnVals[i][1];
									}
								}
								rtnVals.Add(new string[] { num.ToString(), rV1s + rV2s + "x" + axiss });
								continue;
							}
							case 6:
							{
								// Returns the resolved file path itself.
								rtnVals.Add(new string[] { num.ToString(), secfile });
								continue;
							}
							case 7:
							{
								// Formats the file's last write time as a 12-hour clock with an
								// AM/PM marker, using the current culture.
								rtnVals.Add(new string[] { num.ToString(), File.GetLastWriteTime(secfile).ToString("hh:mm tt") });
								continue;
							}
							case 8:
							{
								// Same lookup as rule 5, but the result looks like
								// "-1.00/-0.50@180" and the defaults are "00.00" and "0".
								int rV1 = int.Parse(scom[2]);
								int rV2 = int.Parse(scom[3]);
								int axis = int.Parse(scom[4]);
								string rV1s = "00.00";
								string rV2s = "00.00";
								string axiss = "0";
								for (int i = 0; i < rtnVals.Count; i++)
								{
									if (rtnVals[i][0].Equals(rV1.ToString()))
									{
										rV1s = rtnVals[i][1];
									}
									else if (rtnVals[i][0].Equals(rV2.ToString()))
									{
										rV2s = rtnVals[i][1];
									}
									else if (rtnVals[i][0].Equals(axis.ToString()))
									{
										axiss = rtnVals[i][1];
									}
								}
								rtnVals.Add(new string[] { num.ToString(), rV1s + '/' + rV2s + '@' + axiss });
								continue;
							}
							case 9:
							{
								string findStr = scom[2];
								string[] finds = scom[3].Split(' ');
								string[] dims = scom[4].Split(' ');
								int[][] dims1 = new int[dims.Length][];
								for (int i = 0; i < dims.Length; i++)
								{
									dims1[i] = new int[2];
									int indd = dims[i].IndexOf(',');
									dims1[i][0] = int.Parse(dims[i].Substring(1, indd - 1));
									dims1[i][1] = int.Parse(dims[i].Substring(indd + 1, dims[i].Length - indd - 2));
								}
								// Searches the raw text. Each marker is looked for after the
								// previous match position plus findStr's length, and offsets again
								// count from the end of the marker. Line breaks go between markers
								// only when there is more than one. Nothing is added when findStr
								// itself is absent.
								int ind = text.IndexOf(findStr);
								if (ind != -1)
								{
									StringBuilder sb = new StringBuilder();
									int j = 0;
									while (j < finds.Length)
									{
										try
										{
											ind = text.IndexOf(finds[j], ind + findStr.Length);
											if (ind != -1)
											{
												ind += finds[j].Length;
												for (int k = 0; k < dims1.Length; k++)
												{
													sb.Append(removeSpace(text.Substring(ind + dims1[k][0], dims1[k][1] - dims1[k][0]))).Append(" ");
												}
												if (finds.Length > 1)
													sb.Append("\r\n");
											}
										}
										catch (Exception ee)
										{
											Logger.WriteError(ee);
										}
										j++;
									}
									rtnVals.Add(new string[] { num.ToString(), sb.ToString().Trim() });
								}
								continue;
							}
							case 10:
							{
								string findStr = scom[2];
								string[] finds = scom[3].Split(' ');
								string[] dims = scom[4].Split(' ');
								int[][] dims1 = new int[dims.Length][];
								for (int i = 0; i < dims.Length; i++)
								{
									dims1[i] = new int[2];
									int indd = dims[i].IndexOf(',');
									dims1[i][0] = int.Parse(dims[i].Substring(1, indd - 1));
									dims1[i][1] = int.Parse(dims[i].Substring(indd + 1, dims[i].Length - indd - 2));
								}
								// Scans from the first row exactly equal to findStr, including
								// that row. The row that matches a marker is read for every
								// marker, and the loop stops at the start of the next row. Offsets
								// count from the row start and are cut to the row length, so an
								// offset past the end gives an empty piece.
								bool found1 = false;
								bool row = false;
								StringBuilder sb = new StringBuilder();
								for (int i = 0; i < vals.Length; i++)
								{
									if (found1 && row) break;
									if (vals[i].Equals(findStr))
									{
										found1 = true;
									}
									if (found1)
									{
										int j = 0;
										while (j < finds.Length)
										{
											try
											{
												if (vals[i].StartsWith(finds[j]))
												{
													row = true;
													for (int k = 0; k < dims1.Length; k++)
													{
														int start = dims1[k][0];
														int stop = dims1[k][1];
														if (start > vals[i].Length)
															start = vals[i].Length;
														if (stop > vals[i].Length) stop = vals[i].Length;

														sb.Append(removeSpace(vals[i].Substring(start, stop - start))).Append(" ");
													}
												}
											}
											catch (Exception ee)
											{
												Logger.WriteError(ee);
											}
											j++;
										}
									}
								}
								// Added whenever the findStr row was found, even if no marker row
								// followed, in which case the value is empty.
								if (found1)
								{
									rtnVals.Add(new string[] { num.ToString(), sb.ToString().Trim() });
								}
								continue;
							}
							case 11:
							{
								// After a row exactly equal to findStr, takes the first later row
								// starting with headerStr and keeps the rest of that row. Example:
								// header "AX" on row "AX 090" gives "090".
								string findStr = scom[2];
								string headerStr = scom[3];
								bool found1 = false;
								for (int i = 0; i < vals.Length; i++)
								{
									if (vals[i].Equals(findStr))
									{
										found1 = true;
									}
									else if (found1 && vals[i].StartsWith(headerStr))
									{
										try
										{
											rtnVals.Add(new string[] { num.ToString(), removeSpace(vals[i].Substring(headerStr.Length)) });
											break;
										}
										catch (Exception ee)
										{
											Logger.WriteError(ee);
										}
									}
								}
								continue;
							}
							case 12:
							{
								// any file - search by whole tag
								string findStr = scom[2];
								int start = int.Parse(scom[3]);
								int stop = int.Parse(scom[4]);
								// A missing tag adds an empty string instead of skipping the
								// entry. Example: for "SPH= -1.25" with findStr "SPH=", start 1
								// and stop 6, the value is "-1.25".
								int ind = text.IndexOf(findStr);
								if (ind == -1)
								{
									rtnVals.Add(new string[] { num.ToString(), "" });
								}
								else
								{
									rtnVals.Add(new string[] { num.ToString(), removeSpace(text.Substring(ind + findStr.Length + start, stop - start)) });
								}
								continue;
							}
							case 13:
							{
								// any file - search by sequence of tags
								string secString = text;
								// The placeholders let tags hold characters that would otherwise
								// break the script line (':', ';') or the space-separated tag
								// list, as well as line breaks.
								string[] tags = scom[2].Split(' ');
								for (int i = 0; i < tags.Length; i++)
								{
									tags[i] = tags[i].Replace("<enter>", "\n").Replace("<space>", " ").Replace("<semicolon>", ";").Replace("<colon>", ":").Replace("<return>", "\r");
								}
								string[] dims = scom[3].Split(' ');
								int[][] dims1 = new int[dims.Length][];
								for (int i = 0; i < dims.Length; i++)
								{
									dims1[i] = new int[2];
									int indd = dims[i].IndexOf(',');
									dims1[i][0] = int.Parse(dims[i].Substring(1, indd - 1));
									dims1[i][1] = int.Parse(dims[i].Substring(indd + 1, dims[i].Length - indd - 2));
								}
								// Each tag is searched for in what is left after the previous one,
								// so the tags must appear in order. A missing tag, or nothing left
								// after the last tag, means no entry is added.
								for (int i = 0; i < tags.Length; i++)
								{
									int ind = secString.IndexOf(tags[i]);
									if (ind == -1)
									{
										secString = "";
										break;
									}

									secString = secString.Substring(ind + tags[i].Length);
								}
								if (!secString.Equals(""))
								{
									StringBuilder sb = new StringBuilder();
									try
									{
										for (int i = 0; i < dims1.Length; i++)
										{
											sb.Append(removeSpace(secString.Substring(dims1[i][0], dims1[i][1] - dims1[i][0]))).Append(" ");
										}
									}
									catch (Exception ee)
									{
										// A failed slice is logged, and the pieces gathered so far
										// are still added.
										Logger.WriteError(ee);
									}
									rtnVals.Add(new string[] { num.ToString(), sb.ToString().Trim() });
								}
								continue;
							}
							case 14:
							{
								// convert position to diopter string
								string findStr = null;
								for (int i = 0; i < rtnVals.Count; i++)
								{
									if (rtnVals[i][0].Equals(scom[2]))
									{
										findStr = rtnVals[i][1];
										break;
									}
								}
								if (findStr != null)
								{
									findStr = MedComp.convertDiopter(findStr);
									rtnVals.Add(new string[] { num.ToString(), findStr });
								}
								break;
							}
							case 15:
							{
								// read line numbers from text, break up lines
								string[] text1 = text.Split(new char[] { '\r', '\n' });
								string text2 = text1[int.Parse(scom[2])];
								string[] findStr = scom[3].Split(' ');
								StringBuilder sb1 = new StringBuilder();
								for (int i = 0; i < findStr.Length; i++)
								{
									int indd = findStr[i].IndexOf(',');
									int st = int.Parse(findStr[i].Substring(1, indd - 1));
									int sp = int.Parse(findStr[i].Substring(indd + 1, findStr[i].Length - indd - 2));
									sb1.Append(text2.Substring(st, sp - st));
								}
								rtnVals.Add(new string[] { num.ToString(), sb1.ToString().Trim() });
								break;
							}
							case 16:
							{
								// convert position to axis string
								string findStr = null;
								for (int i = 0; i < rtnVals.Count; i++)
								{
									if (rtnVals[i][0].Equals(scom[2]))
									{
										findStr = rtnVals[i][1];
										break;
									}
								}
								if (findStr != null)
								{
									findStr = MedComp.convertPAxis(findStr);
									rtnVals.Add(new string[] { num.ToString(), findStr });
								}
								break;
							}
						    case 17:
                            {
                                // Pipe-separated recursive search.
                                // Pipe'd elements specify a precise sequential search for text that must exist exactly matching.
                                // If the recursive match is successful, the value is taken from the line at the given offset.

                                string[] strs = scom[2].Split(new char[] { '|' });
                                // itrk is never reset, so unrelated rows may sit between the
                                // matched elements. Example: "A|B" with offset 2 matches a row
                                // "A", then a later row "B" at index i, and returns vals[i + 2]
                                // unchanged.
                                int itrk = 0;
                                for (int i = 0; i < vals.Length; i++)
                                {
                                    if (vals[i].Equals(strs[itrk]))
                                    {
                                        itrk++;
                                        if (itrk == strs.Length)
                                        {
                                            if(vals.Length > i + int.Parse(scom[3]))    // Bounds check in case of bad format.
                                                rtnVals.Add(new string[] { num.ToString(), vals[i + int.Parse(scom[3])] });
                                            break;
                                        }
                                    }
                                }
                                break;
                            }
                            case 18:
                            {
                                // Get specific line number.
                                int line;
                                // Returns the row at that index unchanged. A non-numeric index, or
                                // one not below vals.Length, adds nothing.
                                if( int.TryParse( scom[2], out line ) && line < vals.Length )
                                    rtnVals.Add( new string[] { num.ToString(),  vals[line] } );
                                break;
                            }
                            case 19:
                            {
                                // Get specific line number and specific delimiter index.
                                int line;
                                if( int.TryParse( scom[2], out line ) && line < vals.Length )
                                {
                                    // A delimiter starting with "*" is a decimal character code,
                                    // for example "*9" splits on the tab character, which lets a
                                    // colon be given as "*58". Any other value splits on that
                                    // literal string.
                                    string[] dels = scom[3].StartsWith( "*" ) ? vals[ line ].Split( new char[] { ( char )int.Parse( scom[3].Substring( 1 ) ) } ) : vals[ line ].Split( new string[] { scom[3] }, StringSplitOptions.None );
                                    int tempInt;
                                    if( int.TryParse( scom[4], out tempInt ) && tempInt < dels.Length ) rtnVals.Add( new string[] { num.ToString(), dels[ tempInt ] } );
                                }
                                break;
                            }
                            case 20:
                            case 21:
                            case 22:
                            case 23:
                            case 24:
                            {
                                // Reads one row as a decimal. Options 20 and 21 round to the
                                // nearest quarter, 22 to hundredths, and 23 and 24 to whole
                                // numbers, all using banker's rounding. Example: 0.375 × 4 = 1.5
                                // rounds to 2, giving 0.5, while 0.125 × 4 = 0.5 rounds to 0. A
                                // row that does not parse leaves dec at 0 and is still added.
                                int line;
                                if( int.TryParse( scom[ 2 ], out line ) && line < vals.Length )
                                {
                                    decimal dec = default( decimal );
                                    if( decimal.TryParse( vals[ line ], out dec ) )
                                    {
                                        if( option == 20 || option == 21 )
                                            dec = Math.Round( dec * 4, MidpointRounding.ToEven ) / 4;
                                        else if( option == 22 )
                                            dec = Math.Round( dec * 100, MidpointRounding.ToEven ) / 100;
                                        else if( option == 23 || option == 24 )
                                            dec = Math.Round( dec, MidpointRounding.ToEven );
                                    }
                                    // Option 24 gives the bare number. The others go through
                                    // getFieldTypeData: Sphere for 20 and 22, Axis for 21, Decimal
                                    // for 23, and the menuItemRoundRX setting.
                                    rtnVals.Add( new string[] { num.ToString(), option == 24 ? dec.ToString() : MedComp.getFieldTypeData( option == 20 || option == 22 ? MedComp.textFieldType.Sphere : option == 21 ? MedComp.textFieldType.Axis : MedComp.textFieldType.Decimal, dec.ToString(), menuItemRoundRX.Checked ) } );
                                }
                                break;
                            }
					}
				}
				catch (Exception ee)
				{
					Logger.WriteError(ee);
				}
			}

			// The section reader is closed only after every script line has run, and the file is
			// deleted after that. A failed delete is logged and shown to the user, but the results
			// are still returned.
			try
			{
				tr1.Close();
			}
			catch (Exception ee)
			{
				Logger.WriteError(ee);
			}
			if (delete)
			{
				try
				{
					File.Delete(secfile);
				}
				catch (Exception ee)
				{
					Logger.WriteError(ee);
					MessageBox.Show("Unable to delete file " + secfile);
				}
			}
			return rtnVals.ToArray();
		}

		/// <summary>
		/// Takes exactly num lines from tr as lookups before opening the file, so the script
		/// advances even if the XML fails to load; a load failure is only logged. Keys run from 1
		/// to num, and getVal receives that 1-based index together with the whole finds array.
		/// </summary>
		private string[][] readFileXML(string xmlfile, int num, TextReader tr)
		{
			string[] finds = new string[num];
			for (int i = 0; i < num; i++)
			{
				finds[i] = tr.ReadLine();
			}

			lastimportfile = xmlfile;
			XmlDocument doc = new XmlDocument();
			TextReader tr1 = null;
			try
			{
				tr1 = new StreamReader(xmlfile);
				string tmp = tr1.ReadToEnd();
				doc.LoadXml(tmp);
			}
			catch (Exception ee)
			{
				Logger.WriteError(ee);
			}
			finally
			{
				if (tr1 != null)
				{
					tr1.Close();
				}
			}

			XmlElement root = doc.DocumentElement;
			List<string[]> rtnVals = new List<string[]>();
			for (int i = 1; i < finds.Length + 1; i++)
			{
				rtnVals.Add(new string[] { i.ToString(), getVal(finds, i, root) });
			}
			return rtnVals.ToArray();
		}

		private void reDrawCL(object sender, EventArgs e)
		{
			if (sender is RadioButton)
			{
				if (!((RadioButton) sender).Checked)
				{
					return;
				}
			}
			if (!@lock)
			{
				@lock = true;
				try
				{
					string temp = "";

					ImportCLRX1.Visible = tcCL.SelectedIndex != 0;

					// Changing the tab clears lastclindex1 and lastclindex2 to -1.
					if (sender == tcCL)
					{
						lastclindex1 = -1;
						lastclindex2 = -1;
					}
					// A null sender skips saving. Any other sender saves the current edits before
					// currentCLtab moves to the new index.
					if (sender != null)
					{
						saveEditCLRX(false);
					}
					currentCLtab = tcCL.SelectedIndex;

					// Loads the "CL" + tab index entry from editCLxml and shows it.
					temp = CNIcomponent.getStrFromXML(editCLxml, "CL" + currentCLtab);

					displayCL(temp, false);
				}
				catch (Exception ee)
				{
					Logger.WriteError(ee);
				}
				finally
				{
					@lock = false;
				}
			}
		}

		/// <summary>
		/// Rebuilds comboBox2 from admin.getRecForProcs and then inserts a blank first entry.
		/// </summary>
		private void reloadRecForProc(object sender, EventArgs e)
		{
			comboBox2.Items.Clear();
			RecForProc[] outp = admin.getRecForProcs();
			for (int i = 0; i < outp.Length; i++)
			{
				comboBox2.Items.Add(outp[i]);
			}
			comboBox2.Items.Insert(0, "");
		}

		/// <summary>
		/// num is a position in editRecsSelectedFields. A stored back color of 0 means none is set,
		/// so the system Control color is used; otherwise the stored color is made fully opaque.
		/// </summary>
		private static void removeEditRecsSelected(int num)
		{
			Control c1 = editRecsSelectedFields[num];
			int back1 = FieldPage.getBackColor(c1);
			if (back1 != 0)
			{
				c1.BackColor = Color.FromArgb(255, Color.FromArgb(back1));
			}
			else
			{
				c1.BackColor = Color.FromKnownColor(KnownColor.Control);
			}
			editRecsSelectedFields.Remove(c1);
		}

		/// <summary>
		/// Removes a field and closes the gap in tab order by calling reorder(num, 0, parent,
		/// false). A label named "lb…" takes its partner named "mc" + the same suffix with it, and
		/// a textbox takes its label; in both cases num is read between '(' and ')' in the text,
		/// for example "4   (12)" gives 12. Any other control uses its TabIndex, and removing a
		/// GroupBox does not renumber. parent is saved first because Controls.Remove leaves Parent
		/// null.
		/// </summary>
		private static void removeField(Control sender)
		{
			try
			{
				int num = 0;
				if (sender != null)
				{
					Control parent = sender.Parent;
					bool changeNeeded = false;
					if (sender is Label)
					{
						Label label1 = (Label) sender;
						string findName = "mc" + label1.Name.Substring(2);
						Control parent1 = label1.Parent;
						if (parent1 == null)
						{
							return;
						}
						Control c1 = MedComp.findItem(findName, parent1);
						if (c1 != null)
						{
							changeNeeded = true;
							parent1.Controls.Remove(c1);
							string temp1 = c1.Text;
							c1.Dispose();
							int ind = temp1.IndexOf('(') + 1;
							num = int.Parse(temp1.Substring(ind, temp1.IndexOf(')', ind) - ind));
						}
						parent1.Controls.Remove(label1);
						label1.Dispose();
					}
					else if (sender is NORMETOTextBox)
					{
						changeNeeded = true;
						string temp1 = sender.Text;
						num = int.Parse(temp1.Substring(temp1.IndexOf('(') + 1, temp1.IndexOf(')') - temp1.IndexOf('(') - 1));
						NORMETOTextBox cnitb1 = (NORMETOTextBox) sender;
						string findLabel = "lb" + cnitb1.Name.Substring(2);
						Control parent1 = cnitb1.Parent;
						if (parent1 == null)
						{
							return;
						}
						Control labelSearch = MedComp.findItem(findLabel, parent1);
						parent1.Controls.Remove(labelSearch);
						parent1.Controls.Remove(cnitb1);
						labelSearch.Dispose();
						cnitb1.Dispose();
					}
					else
					{
						if (!(sender is GroupBox))
							changeNeeded = true;
						Control c1 = sender;
						num = c1.TabIndex;
						Control parent1 = c1.Parent;
						if (parent1 != null)
						{
							parent1.Controls.Remove(c1);
							c1.Dispose();
						}
					}

					if (changeNeeded)
					{
						reorder(num, 0, parent, false);
					}
				}
			}
			catch (Exception ee)
			{
				Logger.WriteError(ee);
			}
		}

		/// <summary>
		/// Drops every space, CR and LF, including inner ones, while tabs stay: " -1.25\r\n"
		/// becomes "-1.25" and "1 000" becomes "1000".
		/// </summary>
		private string removeSpace(string temp)
		{
			StringBuilder sb = new StringBuilder();
			char[] chars = temp.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				if (chars[i] != ' ' && chars[i] != '\r' && chars[i] != '\n')
				{
					sb.Append(chars[i]);
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// Renumbers the TextBox children of tp; changing stops nested calls while TabIndex and
		/// Text are being set. With change false it closes a gap: removing 3 turns 4 into 3 and 5
		/// into 4. With change true it moves origin to num and shifts the fields between them. For
		/// origin 5 and num 2, 5 becomes 2, 2 becomes 3, 3 becomes 4 and 4 becomes 5; for origin 2
		/// and num 5, 2 becomes 5 and 3 to 5 each drop by one.
		/// </summary>
		private static void reorder(int num, int origin, Control tp, bool change)
		{
			if (!changing)
			{
				changing = true;
				for (int i = 0; i < tp.Controls.Count; i++)
				{
					Control c = tp.Controls[i];
					if (c is TextBox)
					{
						int tabindex = c.TabIndex;
						int back1 = FieldPage.getBackColor(c);
						if (change)
						{
							int newTab = 0;
							if ((tabindex >= origin || tabindex >= num) && (tabindex <= origin || !(tabindex > num)))
							{
								if (tabindex == origin)
								{
									newTab = num;
								}
								else if (tabindex < origin && !(tabindex < num))
								{
									newTab = tabindex + 1;
								}
								else if (tabindex > origin && !(tabindex > num))
								{
									newTab = tabindex - 1;
								}

								c.TabIndex = newTab;
								// Text is rebuilt as "<tab>   (<name from its 4th character>)",
								// with " [color]" appended when a stored back color is set.
								c.Text = newTab + "   (" + c.Name.Substring(3) + ")";
								if (back1 != 0)
								{
									c.Text += " [" + back1 + ']';
								}
							}
						}
						else if (tabindex > num)
						{
							tabindex += -1;
							c.TabIndex = tabindex;
							c.Text = tabindex + "   (" + c.Name.Substring(3) + ")";
							if (back1 != 0)
							{
								c.Text += " [" + back1 + ']';
							}
						}
					}
				}

				changing = false;
			}
		}

		/// <summary>
		/// Clears the stored back color to 0 and takes BackColor from the parent. The ForeColor
		/// copied from the parent is then replaced by the FieldPage default, so only BackColor
		/// keeps the parent's value.
		/// </summary>
		private void resetField(Control c)
		{
			Control parent = c.Parent;
			FieldPage.setBackColor(c, 0);
			if (parent != null)
			{
				c.BackColor = parent.BackColor;
				c.ForeColor = parent.ForeColor;
			}
			if (c is TextBox)
			{
				c.Font = FieldPage.DefaultFieldFont;
				c.ForeColor = FieldPage.DefaultTxtForeColor;
			}
			else
			{
				c.Font = FieldPage.DefaultLabelFont;
				c.ForeColor = FieldPage.DefaultLabelForeColor;
			}
		}

		/// <summary>
		/// These overloads pass null for whatever they don't take and forward to the six-argument
		/// version. The two without a ref parameter discard resultLinkRow.
		/// </summary>
		private void runButtonCommands(string[] vals, int index = 0, DateTime? pMedRecDate = null)
		{
			int? resultLinkRow = null;
			runButtonCommands(vals, index, pMedRecDate, null, null, ref resultLinkRow);
		}

		private void runButtonCommands(string[] vals, int index, DateTime? pMedRecDate, int? targetLinkRow, ref int? resultLinkRow)
		{
			runButtonCommands(vals, index, pMedRecDate, null, targetLinkRow, ref resultLinkRow);
		}

		private void runButtonCommands(string[] vals, int index, DateTime? pMedRecDate, int? targetLink, int? targetLinkRow)
		{
			int? resultLinkRow = null;
			runButtonCommands(vals, index, pMedRecDate, targetLink, targetLinkRow, ref resultLinkRow);
		}
	}
}
