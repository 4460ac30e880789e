/*
 * Models one inventory item: prices, manufacturer data, item type and UPC, plus a quantity and
 * reorder level for each location. Location 1 lives in the quantity and reorderquantity fields.
 * Other locations are fragments inside the locxml string, read and rewritten through
 * getStrFromXML, getIntFromXML and updateXML. Location 0 is a total that can be read but not
 * written. The item is built from and serialized to an XML string with single-letter keys, and can
 * be compared field by field or sorted with three cached comparers.
 */
using System.Collections.Generic;
using System;
namespace normeto.libs
{
		public class InventoryClass : CNIcomponent
		{
				public enum ManuType {
						Unassigned, Manufacturer, Lab, Vendor
				}

				/// <summary>
				/// Holds one fragment per location id, each with 'qnt' and 'reorder' entries;
				/// setQuant and setReorder never write location 1 here.
				/// </summary>
				public string locxml;
				public long bbprice;

				public int cniframeid;

				public string collection;

				public string manufacturer;

				public int manufacturerType;

				public string material;

				public int manid;

				public bool should_update_flag;

				public string name;

				public string notes;

				public long pprice;

				/// <summary>
				/// Quantity for location 1; other locations live in locxml.
				/// </summary>
				private int quantity;

				protected int reorderquantity;

				public long sprice;

				private int type;
				private long upc;

				public bool isDeleted;

				/// <summary>
				/// Comparer instances cached here by the Compare… factory methods on first request.
				/// </summary>
				[NonSerialized] private static IComparer<InventoryClass> ManuTypeAndManuIdComparer;
				[NonSerialized] private static IComparer<InventoryClass> ManuTypeAndNameComparer;
				[NonSerialized] private static IComparer<InventoryClass> UpcComparer;

				/// <summary>
				/// Location 1 is the item's own quantity field. Every other location lives in
				/// locxml under its id, as a "qnt" entry. Location 0 means the total: the own
				/// quantity plus every location listed in locxml. Example: quantity 5 with locxml
				/// entries 2 (qnt 3) and 4 (qnt 1) gives getQuant(0) = 9. Without a location, the
				/// item's own quantity (location 1), the value of its quantity column, is returned.
				/// </summary>
				public int getQuant(int locid = 1)
				{
						if (locid == 1)
								return this.quantity;

						// Any other id reads just that location. Location 0 first adds the item's
						// own quantity and then reads every id listed in locxml.
						int[] locs = new int[]{locid};
						int Ret = 0;

						if (locid == 0)
						{
								Ret += this.quantity;
								locs = MedComp.getIntsFromXML(this.locxml);
						}
			
						for (int i=0; i<locs.Length; i++)
						{
								String xmlstr = getStrFromXML(this.locxml, locs[i].ToString());
								Ret += getIntFromXML(xmlstr, "qnt");
						}
			
						return Ret;
				}

				/// <summary>
				/// Read-modify-write through getQuant and setQuant: if location 3 holds 4,
				/// addQuant(3, 2) stores 6. addQuant(0, n) does nothing because setQuant ignores
				/// location 0.
				/// </summary>
				public void addQuant(int locid, int quant)
				{
						setQuant(locid, getQuant(locid) + quant);
				}

				/// <summary>
				/// Location 0 is a computed total and can't be written, so this returns silently.
				/// </summary>
				public void setQuant(int locid, int num)
				{
						if (locid == 1)
						{
								this.quantity = num;
						}
						else
						{
								if (locid == 0)
										return;
				
								// Rewrites only the 'qnt' entry inside the location's fragment,
								// keeping its 'reorder' entry, then stores the fragment back under
								// the location id.
								String xmlstr = getStrFromXML(this.locxml, locid.ToString());
								xmlstr = updateXML(xmlstr, "qnt", num.ToString());
                                locxml = updateXML(locxml, locid.ToString(), xmlstr);
						}
				}

				/// <summary>
				/// Same location rules as getQuant, but it reads reorderquantity for location 1 and
				/// the 'reorder' entries for the others.
				/// </summary>
				public int getReorder(int locid)
				{
            if (locid == 1)
								return this.reorderquantity;

						int[] locs = new int[]{locid};
						int Ret = 0;
						if (locid == 0)
						{
								Ret += this.reorderquantity;
								locs = MedComp.getIntsFromXML(this.locxml);
						}
			
						for (int i=0; i<locs.Length; i++)
						{
								String xmlstr = getStrFromXML(this.locxml, locs[i].ToString());
								Ret += getIntFromXML(xmlstr, "reorder");
						}
						return Ret;
				}

				/// <summary>
				/// Same read-modify-write as addQuant, and location 0 is likewise ignored.
				/// </summary>
				public void addReorder(int locid, int quant)
				{
						setReorder(locid, getReorder(locid) + quant);
				}

				/// <summary>
				/// Mirrors setQuant for the 'reorder' entry and keeps the fragment's 'qnt' entry.
				/// </summary>
				public void setReorder(int locid, int num)
				{
						if (locid == 1)
						{
								this.reorderquantity = num;
						}
						else
						{
								if (locid == 0)
										return;
				
								String xmlstr = getStrFromXML(this.locxml, locid.ToString());
                                xmlstr = updateXML(xmlstr, "reorder", num.ToString());
                                locxml = updateXML(locxml, locid.ToString(), xmlstr);
						}
				}

				public string Name
				{
						get { return name; }
						set{ name = value; }
				}

				/// <summary>
				/// Backed by the int field type, cast to and from InventoryItemType.
				/// </summary>
				public InventoryItemType itemType
				{
						get{return (InventoryItemType)type;}
						set{type = (Int32)value;}
				}

				public InventoryClass()
				{
				}

				public InventoryClass(long upc)
				{
						UpcNum = upc;
				}

				/// <summary>
				/// Builds an item carrying only manufacturer data, which is all the manufacturer
				/// comparers read; every other field stays at its default.
				/// </summary>
				public InventoryClass(string manuName, int manuId, int manuType)
				{
						manufacturer = manuName;
						manid = manuId;
						manufacturerType = manuType;
				}

				public InventoryClass(int id, int quant, long upc, string xml, InventoryItemType type) : this(id, quant, upc, xml, type, false)
				{
				}

				/// <summary>
				/// Id, quantity, UPC, type and the deletion flag come from the arguments. The rest
				/// is read from xml by key: a manufacturer, b collection, c name, o sprice, m
				/// pprice, n bbprice, p notes, r locxml, t manufacturerType, u manid, v
				/// reorderquantity.
				/// </summary>
				public InventoryClass(int id, int quant, long upc, string xml, InventoryItemType type, bool isDeleted)
				{
						cniframeid = id;
						this.upc = upc;
						manufacturer = getStrFromXML(xml, "a");
						collection = getStrFromXML(xml, "b");
						quantity = quant;
						reorderquantity = getIntFromXML(xml, "v");
						itemType = type;
						this.isDeleted = isDeleted;
   
						name = getStrFromXML(xml, "c");
						sprice = getLongFromXML(xml, "o");
						pprice = getLongFromXML(xml, "m");
						bbprice = getLongFromXML(xml, "n");
						notes = getStrFromXML(xml, "p");
						locxml = getStrFromXML(xml, "r");
						manufacturerType = getIntFromXML(xml, "t");
						manid = getIntFromXML(xml, "u");
				}

				public override int GetHashCode()
				{
						return base.GetHashCode();
				}


				/// <summary>
				/// Any object that isn't an InventoryClass, null included, is unequal; otherwise
				/// the full comparison decides.
				/// </summary>
				public override bool Equals(object obj)
				{
						if (obj == null || !(obj is InventoryClass)) return false;
						else return this.Equals((InventoryClass)obj);
				}
		
				public bool Equals(InventoryClass other)
				{
						if(((object)other) == null) return false;
						else return Equals(this, other);
				}
		
				/// <summary>
				/// Compares every field.
				/// </summary>
				public static bool Equals(InventoryClass a, InventoryClass b)
				{
						return Equals(a, b, true, true, true, true);
				}
		
				/// <summary>
				/// Field-by-field comparison in which the four flags let callers leave collection,
				/// name, upc or isDeleted out of the test. Two nulls are equal and a single null is
				/// unequal. Strings are compared with String.Equals, so two null strings match.
				/// </summary>
				public static bool Equals(InventoryClass a, InventoryClass b, bool includeCollection, bool includeName, bool includeUpc, bool includeIsDeleted)
				{
						if (((object)a) == null && ((object)b) == null)
								return true;
						else if (((object)a) == null && ((object)b) != null || ((object)a) != null && ((object)b) == null)
								return false;
						else if (!String.Equals(a.locxml, b.locxml))
								return false;
						else if (!a.bbprice.Equals(b.bbprice))
								return false;
						else if (!a.cniframeid.Equals(b.cniframeid))
								return false;
						else if (includeCollection && !String.Equals(a.collection, b.collection))
								return false;
						else if (!String.Equals(a.manufacturer, b.manufacturer))
								return false;
						else if (!a.manufacturerType.Equals(b.manufacturerType))
								return false;
						else if (!String.Equals(a.material, b.material))
								return false;
						else if (!a.manid.Equals(b.manid))
								return false;
						else if (includeName && !String.Equals(a.name, b.name))
								return false;
						else if (!String.Equals(a.notes, b.notes))
								return false;
						else if (!a.pprice.Equals(b.pprice))
								return false;
						else if (!a.quantity.Equals(b.quantity))
								return false;
						else if (!a.reorderquantity.Equals(b.reorderquantity))
								return false;
						else if (!a.sprice.Equals(b.sprice))
								return false;
						else if (!a.type.Equals(b.type))
								return false;
						else if (includeUpc && !a.upc.Equals(b.upc))
								return false;
						else if (includeIsDeleted && !a.isDeleted.Equals(b.isDeleted))
								return false;
						else
								return true;
				}

				/// <summary>
				/// Returns a field by its XML key. Unknown keys, including b and e, and null string
				/// fields give an empty string.
				/// </summary>
				public virtual string getValue(string pattern)
				{
						String ret = null;
						if (pattern.Equals("a"))
								ret = manufacturer;
						if (pattern.Equals("c"))
								ret = name;
						if (pattern.Equals("o"))
								ret = sprice.ToString();
						if (pattern.Equals("m"))
								ret = pprice.ToString();
						if (pattern.Equals("n"))
								ret = bbprice.ToString();
						if (pattern.Equals("p"))
								ret = notes;
                        if (pattern.Equals("r"))
								ret = locxml;
						if (pattern.Equals("t"))
								ret = manufacturerType.ToString();
						if (pattern.Equals("u"))
								ret = manid.ToString();
						if (pattern.Equals("v"))
								ret = reorderquantity.ToString();

						if (ret != null)
								return ret;
						else
								return "";
				}

				/// <summary>
				/// Writes twelve keyed entries through newXML. Quantity, cniframeid, upc, type and
				/// isDeleted are not included, so the constructor takes them as separate arguments.
				/// </summary>
				public  virtual String getXML()
				{
						String[] pat = new String[12];
						String[] data = new String[12];
						pat[0] = "a";
						pat[1] = "b";
						pat[2] = "c";
						pat[3] = "e";
						pat[4] = "o";
						pat[5] = "m";
						pat[6] = "n";
						pat[7] = "p";
                        pat[8] = "r";
						pat[9] = "t";
						pat[10] = "u";
						pat[11] = "v";
						data[0] = manufacturer;
						data[1] = "";
						data[2] = name;
						data[3] = material;
						data[4] = sprice.ToString();
						data[5] = pprice.ToString();
						data[6] = bbprice.ToString();
						data[7] = notes;
                        data[8] = locxml;
						data[9] = manufacturerType.ToString();
						data[10] = manid.ToString();
						data[11] = reorderquantity.ToString();

						return newXML(pat, data);
				}

				public long UpcNum
				{
				get{return upc;}
				set{upc = value;}
				}

				/**
     * The string representation is a textual representation of the objects upc value.
     * This is only meant for debugging, should not be used in production code.
     * @return String the string representation of the upc value.
     */
				public override string ToString(){return upc.ToString();}

				/// <summary>
				/// Builds a placeholder from an InventoryObject: only UPC, type and frame id are
				/// copied and the name is fixed, while prices, quantities and locations stay at
				/// their defaults.
				/// </summary>
				public static InventoryClass convertFrom(InventoryObject o)
				{
						InventoryClass ret = new InventoryClass(o.UpcNum);
						ret.itemType = o.Type;
						ret.cniframeid = o.NormetoFrameID;
						ret.Name = "Previously Deleted Inventory Item";
						return ret;
				}

				/// <summary>
				/// Every call after the first returns the same cached instance.
				/// </summary>
				public static IComparer<InventoryClass> CompareManuTypeAndManuId()
				{
						if(ManuTypeAndManuIdComparer == null)
								ManuTypeAndManuIdComparer = new ComparerClasses.CompareManuTypeAndManuId();
						return ManuTypeAndManuIdComparer;
				}

				public static IComparer<InventoryClass> CompareManuTypeAndName()
				{
						if(ManuTypeAndNameComparer == null)
								ManuTypeAndNameComparer = new ComparerClasses.CompareManuTypeAndName();
						return ManuTypeAndNameComparer;
				}

				public static IComparer<InventoryClass> CompareUpc()
				{
						if(UpcComparer == null)
								UpcComparer = new ComparerClasses.CompareUpc();
						return UpcComparer;
				}
		
				/// <summary>
				/// Each comparer sorts a null item before any non-null one and treats two nulls as
				/// equal.
				/// </summary>
				public class ComparerClasses
				{
						
						public class CompareManuTypeAndManuId : IComparer<InventoryClass>
						{
								public int Compare(InventoryClass upcA, InventoryClass upcB)
								{
										if(((object)upcA) == null)
										{
												if(((object)upcB) == null) return 0;
												else return -1;
										}
										else
										{
												if(((object)upcB) == null) return 1;
												else
												{
														// When manufacturerType ties, cniframeid decides:
														// two items of type 2 with ids 7 and 3 sort id 3
														// first.
														int result = upcA.manufacturerType.CompareTo(upcB.manufacturerType);
														return (result != 0) ? result : upcA.cniframeid.CompareTo(upcB.cniframeid);
												}
										}
								}		
						}
		
						public class CompareManuTypeAndName : IComparer<InventoryClass>
						{
								public int Compare(InventoryClass upcA, InventoryClass upcB)
								{
										if(((object)upcA) == null)
										{
												if(((object)upcB) == null) return 0;
												else return -1;
										}
										else
										{
												if(((object)upcB) == null) return 1;
												else
												{
														int result = upcA.manufacturerType.CompareTo(upcB.manufacturerType);
														// The second key is the manufacturer string, not
														// name. It uses culture-sensitive string.CompareTo,
														// and upcA's manufacturer must not be null.
														return (result != 0) ? result : upcA.manufacturer.CompareTo(upcB.manufacturer);
												}
										}
								}		
						}

						public class CompareUpc : IComparer<InventoryClass>
						{
								public int Compare(InventoryClass upcA, InventoryClass upcB)
								{
										if(((object)upcA) == null)
										{
												if(((object)upcB) == null) return 0;
												else return -1;
										}
										else
										{
												// Sorts by the numeric value of the long UPC.
												if(((object)upcB) == null) return 1;
												else return upcA.UpcNum.CompareTo(upcB.UpcNum);
										}
								}		
						}
				}
		}
}
