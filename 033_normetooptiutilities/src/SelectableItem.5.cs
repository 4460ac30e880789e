/*
 * Supplies fixed lookup lists of code-and-label pairs as static properties on the partial
 * SelectableItem class. The lists cover countries, result flags, result and order status, specimen
 * actions, rejection reasons and conditions, name types and value types. Each getter builds a
 * brand-new array of new SelectableItem objects on every read, so no state is shared between calls
 * or between properties. A caller can modify or reorder what it receives without affecting any
 * other caller. The same code can appear in more than one list with a different label, so a code
 * has meaning only together with the list it came from.
 */
using System;

#region External Constants
namespace normeto.opti.utilities
{
	public partial class SelectableItem : normeto.opti.utilities.SelectableObject, ICloneable
	{
		/// <summary>
		/// Country list of 238 entries, each pairing a three-letter code with an upper-case country
		/// name. The entries are ordered by name rather than by code, so "DZA" for ALGERIA sits at
		/// index 2, between "ALB" and "ASM".
		/// </summary>
		public static SelectableItem[] country
		{
			// Every read allocates one array and 238 objects. A caller that uses the list inside a
			// loop should read it once into a local variable, otherwise it rebuilds the whole list
			// on each pass.
			get
			{
				// The array length must equal the number of assignments below. Adding a line
				// without raising 238 makes the new index throw IndexOutOfRangeException. Raising
				// 238 without adding a line leaves a null slot at the end that callers would
				// iterate over.
				SelectableItem[] items = new SelectableItem[238];
				// In each entry the first argument is the short code and the second is the
				// readable label. This shape is the same in every list in the class.
				items[0] = new SelectableItem("AFG","AFGHANISTAN");
				items[1] = new SelectableItem("ALB","ALBANIA");
				items[2] = new SelectableItem("DZA","ALGERIA");
				items[3] = new SelectableItem("ASM","AMERICAN SAMOA");
				items[4] = new SelectableItem("AND","ANDORRA");
				items[5] = new SelectableItem("AGO","ANGOLA");
				items[6] = new SelectableItem("AIA","ANGUILLA");
				items[7] = new SelectableItem("ATA","ANTARCTICA");
				items[8] = new SelectableItem("ATG","ANTIGUA AND BARBUDA");
				items[9] = new SelectableItem("ARG","ARGENTINA");
				items[10] = new SelectableItem("ARM","ARMENIA");
				items[11] = new SelectableItem("ABW","ARUBA");
				items[12] = new SelectableItem("AUS","AUSTRALIA");
				items[13] = new SelectableItem("AUT","AUSTRIA");
				items[14] = new SelectableItem("AZE","AZERBAIJAN");
				items[15] = new SelectableItem("BHS","BAHAMAS");
				items[16] = new SelectableItem("BHR","BAHRAIN");
				items[17] = new SelectableItem("BGD","BANGLADESH");
				items[18] = new SelectableItem("BRB","BARBADOS");
				items[19] = new SelectableItem("BLR","BELARUS");
				items[20] = new SelectableItem("BEL","BELGIUM");
				items[21] = new SelectableItem("BLZ","BELIZE");
				items[22] = new SelectableItem("BEN","BENIN");
				items[23] = new SelectableItem("BMU","BERMUDA");
				items[24] = new SelectableItem("BTN","BHUTAN");
				items[25] = new SelectableItem("BOL","BOLIVIA");
				items[26] = new SelectableItem("BIH","BOSNIA AND HERZEGOVINA");
				items[27] = new SelectableItem("BWA","BOTSWANA");
				items[28] = new SelectableItem("BVT","BOUVET ISLAND");
				items[29] = new SelectableItem("BRA","BRAZIL");
				items[30] = new SelectableItem("IOT","BRITISH INDIAN OCEAN TERRITORY");
				items[31] = new SelectableItem("BRN","BRUNEI DARUSSALAM");
				items[32] = new SelectableItem("BGR","BULGARIA");
				items[33] = new SelectableItem("BFA","BURKINA FASO");
				items[34] = new SelectableItem("BDI","BURUNDI");
				items[35] = new SelectableItem("KHM","CAMBODIA");
				items[36] = new SelectableItem("CMR","CAMEROON");
				items[37] = new SelectableItem("CAN","CANADA");
				items[38] = new SelectableItem("CPV","CAPE VERDE");
				items[39] = new SelectableItem("CYM","CAYMAN ISLANDS");
				items[40] = new SelectableItem("CAF","CENTRAL AFRICAN REPUBLIC");
				items[41] = new SelectableItem("TCD","CHAD");
				items[42] = new SelectableItem("CHL","CHILE");
				items[43] = new SelectableItem("CHN","CHINA");
				items[44] = new SelectableItem("CXR","CHRISTMAS ISLAND");
				items[45] = new SelectableItem("CCK","COCOS (KEELING) ISLANDS");
				items[46] = new SelectableItem("COL","COLOMBIA");
				// The names are not all bare country names. Some carry qualifiers after a comma,
				// as in "IRAN, ISLAMIC REPUBLIC OF", so any split or search on the label must
				// allow for commas and parentheses.
				items[47] = new SelectableItem("COM","COMOROS");
				items[48] = new SelectableItem("COG","CONGO");
				items[49] = new SelectableItem("COD","CONGO, THE DEMOCRATIC REPUBLIC OF THE");
				items[50] = new SelectableItem("COK","COOK ISLAND");
				items[51] = new SelectableItem("CRI","COSTA RICA");
				items[52] = new SelectableItem("CIV","COTE D'VOIRE");
				items[53] = new SelectableItem("HRV","CROATIA");
				items[54] = new SelectableItem("CUB","CUBA");
				items[55] = new SelectableItem("CYP","CYPRUS");
				items[56] = new SelectableItem("CZE","CZECH REPUBLIC");
				items[57] = new SelectableItem("DNK","DENMARK");
				items[58] = new SelectableItem("DJI","DJIBOUTI");
				items[59] = new SelectableItem("DMA","DOMINICA");
				items[60] = new SelectableItem("DOM","DOMINICAN REPUBLIC");
				items[61] = new SelectableItem("TMP","EAST TIMOR");
				items[62] = new SelectableItem("ECU","ECUADOR");
				items[63] = new SelectableItem("EGY","EGYPT");
				items[64] = new SelectableItem("SLV","EL SALVADOR");
				items[65] = new SelectableItem("GNQ","EQUATORIAL GUINEA");
				items[66] = new SelectableItem("ERI","ERITREA");
				items[67] = new SelectableItem("EST","ESTONIA");
				items[68] = new SelectableItem("ETH","ETHIOPIA");
				items[69] = new SelectableItem("FLK","FALKLAND ISLANDS (MALVINAS)");
				items[70] = new SelectableItem("FRO","FAROE ISLANDS");
				items[71] = new SelectableItem("FJI","FIJI");
				items[72] = new SelectableItem("FIN","FINLAND");
				items[73] = new SelectableItem("FRA","FRANCE");
				items[74] = new SelectableItem("GUF","FRENCH GUIANA");
				items[75] = new SelectableItem("PYF","FRENCH POLYNESIA");
				items[76] = new SelectableItem("AFT","FRENCH SOUTHERN TERRITORIES");
				items[77] = new SelectableItem("GAB","GABON");
				items[78] = new SelectableItem("GMB","GAMBIA");
				items[79] = new SelectableItem("GEO","GEORGIA");
				items[80] = new SelectableItem("DEU","GERMANY");
				items[81] = new SelectableItem("GHA","GHANA");
				items[82] = new SelectableItem("GIB","GIBRALTAR");
				items[83] = new SelectableItem("GRC","GREECE");
				items[84] = new SelectableItem("GRL","GREENLAND");
				items[85] = new SelectableItem("GRD","GRENADA");
				items[86] = new SelectableItem("GLP","GUADELOUPE");
				items[87] = new SelectableItem("GUM","GUAM");
				items[88] = new SelectableItem("GTM","GUATEMALA");
				items[89] = new SelectableItem("GIN","GUINEA");
				items[90] = new SelectableItem("GNB","GUINEA-BISSAU");
				items[91] = new SelectableItem("GUY","GUYANA");
				items[92] = new SelectableItem("HTI","HAITI");
				items[93] = new SelectableItem("HMD","HEARD ISLAND AND MCDONALD ISLANDS");
				items[94] = new SelectableItem("VAT","HOLY SEE (VATICAN CITY STATE)");
				items[95] = new SelectableItem("HND","HONDURAS");
				items[96] = new SelectableItem("HKG","HONG KONG");
				items[97] = new SelectableItem("HUN","HUNGARY");
				items[98] = new SelectableItem("ISL","ICELAND");
				items[99] = new SelectableItem("IND","INDIA");
				items[100] = new SelectableItem("IDN","INDONESIA");
				items[101] = new SelectableItem("IRN","IRAN, ISLAMIC REPUBLIC OF");
				items[102] = new SelectableItem("IRQ","IRAQ");
				items[103] = new SelectableItem("IRL","IRELAND");
				items[104] = new SelectableItem("ISR","ISRAEL");
				items[105] = new SelectableItem("ITA","ITALY");
				items[106] = new SelectableItem("JAM","JAMAICA");
				items[107] = new SelectableItem("JPN","JAPAN");
				items[108] = new SelectableItem("JOR","JORDAN");
				items[109] = new SelectableItem("KAZ","KAZAKSTAN");
				items[110] = new SelectableItem("KEN","KENYA");
				items[111] = new SelectableItem("KIR","KIRIBATI");
				items[112] = new SelectableItem("PRK","KOREA, DEMOCRATIC PEOPLES REPUBLIC OF");
				items[113] = new SelectableItem("KOR","KOREA, REPUBLIC OF");
				items[114] = new SelectableItem("KWT","KUWAIT");
				items[115] = new SelectableItem("KGZ","KYRGYZSTAN");
				items[116] = new SelectableItem("LAO","LAO PEOPLES DEMOCRATIC REPUBLIC");
				items[117] = new SelectableItem("LVA","LATIVA");
				items[118] = new SelectableItem("LBN","LEBANNON");
				items[119] = new SelectableItem("LSO","LESOTHO");
				items[120] = new SelectableItem("LBR","LIBERIA");
				items[121] = new SelectableItem("LBY","LIBYAN ARAB JAMAHIRIYA");
				items[122] = new SelectableItem("LIE","LIECHTENSTEIN");
				items[123] = new SelectableItem("LTU","LITHUANIA");
				items[124] = new SelectableItem("LUX","LUXEMBOURG");
				items[125] = new SelectableItem("MAC","MACAU");
				items[126] = new SelectableItem("MKD","MACEDONIA, THE FORMER YUGOSLAV REPUBLIC OF");
				items[127] = new SelectableItem("MDG","MADAGASCAR");
				items[128] = new SelectableItem("MWI","MALAWI");
				items[129] = new SelectableItem("MYS","MALAYSIA");
				items[130] = new SelectableItem("MDV","MALDIVES");
				items[131] = new SelectableItem("MLI","MALI");
				items[132] = new SelectableItem("MLT","MALTA");
				items[133] = new SelectableItem("MHL","MARSHALL ISLANDS");
				items[134] = new SelectableItem("MTQ","MARTINIQUE");
				items[135] = new SelectableItem("MRT","MAURITANIA");
				items[136] = new SelectableItem("MUS","MAURITUS");
				items[137] = new SelectableItem("MYT","MAYOTTE");
				items[138] = new SelectableItem("MEX","MEXICO");
				items[139] = new SelectableItem("FSM","MICRONESIA, FEDERATED STATES OF");
				items[140] = new SelectableItem("MDA","MOLDOVA, REPUBLIC OF");
				items[141] = new SelectableItem("MCO","MONACO");
				items[142] = new SelectableItem("MNG","MONGOLIA");
				items[143] = new SelectableItem("MSR","MONTSERRAT");
				items[144] = new SelectableItem("MAR","MOROCCO");
				items[145] = new SelectableItem("MOZ","MOZAMBIQUE");
				items[146] = new SelectableItem("MMR","MYANMAR");
				items[147] = new SelectableItem("NAM","NAMIBIA");
				items[148] = new SelectableItem("NRU","NAURU");
				items[149] = new SelectableItem("NPL","NEPAL");
				items[150] = new SelectableItem("NLD","NETHERLANDS");
				items[151] = new SelectableItem("ANT","NETHERLANDS ANTILLES");
				items[152] = new SelectableItem("NCL","NEW CALEDONIA");
				items[153] = new SelectableItem("NZL","NEW ZEALAND");
				items[154] = new SelectableItem("NIC","NICARAGUA");
				items[155] = new SelectableItem("NER","NIGER");
				items[156] = new SelectableItem("NGA","NIGERIA");
				items[157] = new SelectableItem("NIU","NIUE");
				items[158] = new SelectableItem("NFK","NORFOLK ISLAND");
				items[159] = new SelectableItem("MNP","NORTHERN MARIANA ISLANDS");
				items[160] = new SelectableItem("NOR","NORWAY");
				items[161] = new SelectableItem("OMN","OMAN");
				items[162] = new SelectableItem("PAK","PAKISTAN");
				items[163] = new SelectableItem("PLW","PALAU");
				items[164] = new SelectableItem("PAN","PANAMA");
				items[165] = new SelectableItem("PNG","PAPUA NEW GUINEA");
				items[166] = new SelectableItem("PRY","PARAGUAY");
				items[167] = new SelectableItem("PER","PERU");
				items[168] = new SelectableItem("PHL","PHILIPPINES");
				items[169] = new SelectableItem("PCN","PITCAIRN");
				items[170] = new SelectableItem("POL","POLAND");
				items[171] = new SelectableItem("PRT","PORTUGAL");
				items[172] = new SelectableItem("PRI","PUERTO RICO");
				items[173] = new SelectableItem("QAT","QATAR");
				items[174] = new SelectableItem("REU","REUNION");
				items[175] = new SelectableItem("ROM","ROMANIA");
				items[176] = new SelectableItem("RUS","RUSSIAN FEDERATION");
				items[177] = new SelectableItem("RWA","RWANDA");
				items[178] = new SelectableItem("SHN","SAINT HELENA");
				items[179] = new SelectableItem("KNA","SAINT KITTS AND NEVIS");
				items[180] = new SelectableItem("LCA","SAINT LUCIA");
				items[181] = new SelectableItem("SPM","SAINT PIERRE AND MIQUELON");
				items[182] = new SelectableItem("VCT","SAINT VINCENT AND THE GRENADINES");
				items[183] = new SelectableItem("WSM","SAMOA");
				items[184] = new SelectableItem("SMR","SAN MARINO");
				items[185] = new SelectableItem("STP","SAO TOME AND PRINCIPE");
				items[186] = new SelectableItem("SAU","SAUDI ARABIA");
				items[187] = new SelectableItem("SEN","SENEGAL");
				items[188] = new SelectableItem("SYC","SEYCHELLES");
				items[189] = new SelectableItem("SLE","SIERRA LEONE");
				items[190] = new SelectableItem("SGP","SINGAPORE");
				items[191] = new SelectableItem("SVK","SLOVAKIA");
				items[192] = new SelectableItem("SVN","SLOVENIA");
				items[193] = new SelectableItem("SLB","SOLOMON ISLANDS");
				items[194] = new SelectableItem("SOM","SOMALIA");
				items[195] = new SelectableItem("ZAF","SOUTH AFRICA");
				items[196] = new SelectableItem("SGS","SOUTH GEORGIA AND THE SOUTH SANDWICH ISLANDS");
				items[197] = new SelectableItem("ESP","SPAIN");
				items[198] = new SelectableItem("LKA","SRI LANKA");
				items[199] = new SelectableItem("SDN","SUDAN");
				items[200] = new SelectableItem("SUR","SURINAME");
				items[201] = new SelectableItem("SJM","SVALBARD AND JAN MAYEN");
				items[202] = new SelectableItem("SWZ","SWAZILAND");
				items[203] = new SelectableItem("SWE","SWEDEN");
				items[204] = new SelectableItem("CHE","SWITZERLAND");
				items[205] = new SelectableItem("SYR","SYRIAN ARAB REPUBLIC");
				items[206] = new SelectableItem("TWN","TAIWAN, PROVINCE OF CHINA");
				items[207] = new SelectableItem("TJK","TAJIKISTAN");
				items[208] = new SelectableItem("TZA","TANZANIA, UNITED REPUBLIC OF");
				items[209] = new SelectableItem("THA","THAILAND");
				items[210] = new SelectableItem("TGO","TOGO");
				items[211] = new SelectableItem("TKL","TOKELAU");
				items[212] = new SelectableItem("TON","TONGA");
				items[213] = new SelectableItem("TTO","TRINIDAD AND TOBAGO");
				items[214] = new SelectableItem("TUN","TUNISIA");
				items[215] = new SelectableItem("TUR","TURKEY");
				items[216] = new SelectableItem("TKM","TURKMENISTAN");
				items[217] = new SelectableItem("TCA","TURKS AND CAICOS ISLANDS");
				items[218] = new SelectableItem("TUV","TUVALU");
				items[219] = new SelectableItem("UGA","UGANDA");
				items[220] = new SelectableItem("UKR","UKRAINE");
				items[221] = new SelectableItem("ARE","UNITED ARAB EMIRATES");
				items[222] = new SelectableItem("GBR","UNITED KINGDOM");
				items[223] = new SelectableItem("USA","UNITED STATES");
				items[224] = new SelectableItem("UMI","UNITED STATES MINOR OUTLYING ISLANDS");
				items[225] = new SelectableItem("URY","URUGUAY");
				items[226] = new SelectableItem("UZB","UZBEKISTAN");
				items[227] = new SelectableItem("VUT","VANUATU");
				items[228] = new SelectableItem("VEN","VENEZUELA");
				items[229] = new SelectableItem("VNM","VIET NAM");
				items[230] = new SelectableItem("VGB","VIRGIN ISLANDS, BRITISH");
				items[231] = new SelectableItem("VIR","VIRGIN ISLANDS, U.S.");
				items[232] = new SelectableItem("WLF","WALLIS AND FUTUNA");
				items[233] = new SelectableItem("ESH","WESTERN SAHARA");
				items[234] = new SelectableItem("YEM","YEMEN");
				items[235] = new SelectableItem("YUG","YUGOSLAVIA");
				items[236] = new SelectableItem("ZMB","ZAMBIA");
				items[237] = new SelectableItem("ZWE","ZIMBABWE");
				// The whole array is returned to the caller. Because nothing keeps a reference to
				// it, replacing or clearing entries affects only that caller's copy.
				return items;
			}
		}
		/// <summary>
		/// Result flags with 19 entries, whose codes are one or two characters or symbols. Single
		/// and doubled letters mark different severities: "L" means below low normal, while "LL"
		/// means below the panic limits.
		/// </summary>
		public static SelectableItem[] flagtype
		{
			get
			{
				// The size 19 must match the assignments from index 0 to 18. Insert new flags at
				// the end to keep the existing indexes where they are.
				SelectableItem[] items = new SelectableItem[19];
				items[0] = new SelectableItem("L","Below low normal");
				items[1] = new SelectableItem("H","Above high normal");
				// The doubled forms "LL" and "HH" are separate codes, not repeats of "L" and "H".
				// Matching on the first character alone would merge panic values with ordinary
				// abnormal values.
				items[2] = new SelectableItem("LL","Below lower panic limits");
				items[3] = new SelectableItem("HH","Above upper panic limits");
				// The codes "<" and ">" are punctuation. Code that stores them in markup or
				// delimited text must escape them for that format.
				items[4] = new SelectableItem("<","Below absolute low-off instrument scale");
				items[5] = new SelectableItem(">","Above absolute high-off instrument scale");
				// The codes "N", "A" and "AA" are described as applying to non-numeric results.
				// The numeric ranges above do not apply to them.
				items[6] = new SelectableItem("N","Normal (applies to non-numeric results)");
				items[7] = new SelectableItem("A","Abnormal (applies to non-numeric results)");
				items[8] = new SelectableItem("AA","Very abnormal (applies to non-numeric units, analogous to panic limits for numeric units)");
				// This code is the four-letter text "null", not a null reference. A comparison
				// against null, or a test for an empty string, will not find this entry.
				items[9] = new SelectableItem("null","No range defined, or normal ranges don't apply");
				// The codes "U" and "D" describe a change relative to an earlier result, not a
				// position against a normal range.
				items[10] = new SelectableItem("U","Significant change up");
				items[11] = new SelectableItem("D","Significant change down");
				// The codes "B" and "W" judge a result as better or worse when the direction of
				// change is not relevant.
				items[12] = new SelectableItem("B","Better--use when direction not relevant");
				items[13] = new SelectableItem("W","Worse--use when direction not relevant");
				// The last five codes, at indexes 14 to 18, are limited by their labels to
				// microbiology susceptibilities.
				items[14] = new SelectableItem("S","Susceptible. Indicates for microbiology susceptibilities only.");
				items[15] = new SelectableItem("R","Resistant. Indicates for microbiology susceptibilities only.");
				items[16] = new SelectableItem("I","Intermediate. Indicates for microbiology susceptibilities only.");
				items[17] = new SelectableItem("MS","Moderately susceptible. Indicates for microbiology susceptibilities only.");
				items[18] = new SelectableItem("VS","Very susceptible. Indicates for microbiology susceptibilities only.");
				return items;
			}
		}
		/// <summary>
		/// Result statuses with 12 single-letter codes. The labels refer to OBX records and to
		/// field OBR-4. The same letters appear with different meanings in laborderstatus.
		/// </summary>
		public static SelectableItem[] resultstatus
		{
			get
			{
				// The 12 codes are not in alphabetical order: "U" and "W" follow "X". A caller
				// that needs them sorted must sort them itself.
				SelectableItem[] items = new SelectableItem[12];
				// The "C" label says a correction replaces a final result, which ties it to "F" at
				// index 2.
				items[0] = new SelectableItem("C","Record coming over is a correction and thus replaces a final result");
				items[1] = new SelectableItem("D","Deletes the OBX record");
				// "F" marks a result as final. Its label allows a change only through a corrected
				// result, meaning the "C" entry.
				items[2] = new SelectableItem("F","Final results; Can only be changed with a corrected result.");
				items[3] = new SelectableItem("I","Specimen in lab; results pending");
				// This is the longest label in the list. A caller that shows labels in a
				// fixed-width control should expect text of this length and allow for wrapping or
				// truncation.
				items[4] = new SelectableItem("N","Not asked; used to affirmatively document that the observation identified in the OBX was not sought when the universal service ID in OBR-4 implies that it would be sought.");
				items[5] = new SelectableItem("O","Order detail description only (no result)");
				items[6] = new SelectableItem("P","Preliminary results");
                items[7] = new SelectableItem("R", "Results entered -- not verified");
				items[8] = new SelectableItem("S","Partial results");
				items[9] = new SelectableItem("X","Results cannot be obtained for this observation");
				// "U" moves a status to final without resending the result values already sent as
				// preliminary under "P".
				items[10] = new SelectableItem("U","Results status change to final without retransmitting results already sent as preliminary. E.g., radiology changes status from preliminary to final");
				// "W" marks an earlier posted result as wrong, for example one sent for the wrong
				// patient.
				items[11] = new SelectableItem("W","Post original as wrong, e.g., transmitted for wrong patient");
				return items;
			}
		}
		/// <summary>
		/// Order statuses with 11 single-letter codes. Letters such as "C", "I", "P", "R", "S" and
		/// "F" also appear in resultstatus with other labels, so a code must be read against this
		/// list.
		/// </summary>
		public static SelectableItem[] laborderstatus
		{
			get
			{
				// Eleven slots hold the assignments from index 0 to 10. The size and the highest
				// index must change together.
				SelectableItem[] items = new SelectableItem[11];
				// The entries follow the labels' progression of an order, from received, through
				// incomplete, partial and preliminary results, to final. Index order therefore
				// carries meaning here, not the alphabet.
				items[0] = new SelectableItem("O","Order received; specimen not yet received");
				items[1] = new SelectableItem("I","No results available; specimen received, procedure incomplete");
				items[2] = new SelectableItem("S","No results available; procedure scheduled, but not done");
				items[3] = new SelectableItem("A","Some, but not all, results available");
				items[4] = new SelectableItem("P","Preliminary: A verified early result is available, final results not yet obtained");
				items[5] = new SelectableItem("C","Correction to results");
                items[6] = new SelectableItem("R", "Results stored; not yet verified");
                items[7] = new SelectableItem("F", "Final results; results stored and verified. Can only be changed with a corrected result.");
				// "X" reports the order as canceled, not as still pending.
				items[8] = new SelectableItem("X","No results available; Order canceled.");
				// The labels say that "Y" and "Z" are used only on queries. They describe a
				// missing order or a missing patient rather than the state of an existing order.
				items[9] = new SelectableItem("Y","No order on record for this test. (Used only on queries)");
				items[10] = new SelectableItem("Z","No record of this patient. (Used only on queries)");
				return items;
			}
		}
        /// <summary>
        /// Specimen action codes, four single letters in alphabetical order, each telling who
        /// obtains the specimen or why the order exists.
        /// </summary>
        public static SelectableItem[] specimenActionCode
        {
            get
            {
                // The array is sized to exactly four entries. Any new action needs both a larger
                // size and a new assignment.
                SelectableItem[] items = new SelectableItem[4];
                items[0] = new SelectableItem("A", "Add ordered tests to the existing specimen");
                items[1] = new SelectableItem("G", "Generated order; reflex order");
                items[2] = new SelectableItem("L", "Lab to obtain specimen from patient");
                items[3] = new SelectableItem("O", "Specimen obtained by service other than lab");
                return items;
            }
        }
        /// <summary>
        /// Specimen rejection reasons with 14 two-letter codes, ordered by label rather than by
        /// code. Most codes begin with "R", but "EX" and "QS" do not, so a test on the leading
        /// letter would miss them.
        /// </summary>
        public static SelectableItem[] specimenRejectReason
		{
			get
			{
				// The fourteen slots match the assignments from index 0 to 13. "RP" at index 11
				// also appears in valuetype with an unrelated meaning.
				SelectableItem[] items = new SelectableItem[14];
				// Because the list is ordered alphabetically by label, a new reason placed in its
				// alphabetical position shifts the index of every later entry.
				items[0] = new SelectableItem("RB","Broken container");
				items[1] = new SelectableItem("RC","Clotting");
				items[2] = new SelectableItem("RN","Contamination");
				// "EX" for expired is one of the two codes that break the leading-"R" pattern.
				items[3] = new SelectableItem("EX","Expired");
				items[4] = new SelectableItem("RH","Hemolysis");
				items[5] = new SelectableItem("RI","Identification problem");
				items[6] = new SelectableItem("RR","Improper storage");
				items[7] = new SelectableItem("RM","Labeling");
				items[8] = new SelectableItem("RD","Missing collection date");
				items[9] = new SelectableItem("RA","Missing patient ID number");
				items[10] = new SelectableItem("RE","Missing patient name");
				items[11] = new SelectableItem("RP","Missing phlebotomist ID");
				items[12] = new SelectableItem("RS","Name misspelling");
				// "QS" is the other exception and also the last entry, at index 13.
				items[13] = new SelectableItem("QS","Quantity not sufficient");
				return items;
			}
		}
		/// <summary>
		/// Specimen conditions with codes of three or four letters, ordered alphabetically by code
		/// from "AUT" to "WRM". The labels cover temperature, physical state and one case where no
		/// sample was received.
		/// </summary>
		public static SelectableItem[] specimenCondition
		{
			get
			{
				// The ten slots match indexes 0 to 9. "SNR" at index 8 records an absent sample,
				// not the condition of a sample that arrived.
				SelectableItem[] items = new SelectableItem[10];
				items[0] = new SelectableItem("AUT","Autolyzed");
				items[1] = new SelectableItem("CLOT","Clotted");
				items[2] = new SelectableItem("CON","Contaminated");
				items[3] = new SelectableItem("COOL","Cool");
				items[4] = new SelectableItem("FROZ","Frozen");
				items[5] = new SelectableItem("HEM","Hemolyzed");
				items[6] = new SelectableItem("LIVE","Live");
				items[7] = new SelectableItem("ROOM","Room temperature");
				items[8] = new SelectableItem("SNR","Sample not received");
				items[9] = new SelectableItem("WRM","Warm");
				return items;
			}
		}
        /// <summary>
        /// Name types, with four entries in the order alias, legal, display and stock exchange
        /// listing. This order is not alphabetical by code. "SL" is the only two-letter code.
        /// </summary>
        public static SelectableItem[] nametype
        {
            get
            {
                // The array holds exactly four items. A fifth type needs the size raised as well
                // as a new line.
                SelectableItem[] items = new SelectableItem[4];
                items[0] = new SelectableItem("A","Alias name");
                items[1] = new SelectableItem("L","Legal name");
                items[2] = new SelectableItem("D","Display name");
                items[3] = new SelectableItem("SL","Stock exchange listing name");
                return items;
            }
        }
        /// <summary>
        /// Data value types, 25 entries ordered alphabetically by code. Two-letter codes come
        /// first, followed by the five three-letter codes that begin with "X".
        /// </summary>
        public static SelectableItem[] valuetype
        {
            get
            {
                // Twenty-five slots, indexes 0 to 24. Because the list is sorted by code,
                // inserting a new type in its sorted position moves every later index up by one.
                SelectableItem[] items = new SelectableItem[25];
                items[0] = new SelectableItem("AD","Address");
                // "CE" and "CF" are separate coded types, and "CF" adds formatted values. Prefix
                // matching on "C" would merge them with the composite types that follow.
                items[1] = new SelectableItem("CE","Coded Entry");
                items[2] = new SelectableItem("CF","Coded Element With Formatted Values");
                items[3] = new SelectableItem("CK","Composite ID With Check Digit");
                items[4] = new SelectableItem("CN","Composite ID And Name");
                items[5] = new SelectableItem("CP","Composite Price");
                items[6] = new SelectableItem("CX","Extended Composite ID With Check Digit");
                items[7] = new SelectableItem("DT","Date");
                items[8] = new SelectableItem("ED","Encapsulated Data");
                items[9] = new SelectableItem("FT","Formatted Text (Display)");
                items[10] = new SelectableItem("MO","Money");
                items[11] = new SelectableItem("NM","Numeric");
                items[12] = new SelectableItem("PN","Person Name");
                items[13] = new SelectableItem("RP","Reference Pointer");
                items[14] = new SelectableItem("SN","Structured Numeric");
                items[15] = new SelectableItem("ST","String Data.");
                items[16] = new SelectableItem("TM","Time");
                items[17] = new SelectableItem("TN","Telephone Number");
                items[18] = new SelectableItem("TS","Time Stamp (Date & Time)");
                items[19] = new SelectableItem("TX","Text Data (Display)");
                // Each "X" type is labelled as an extended form of a shorter type: "XAD" extends
                // "AD" at index 0, and "XPN" extends "PN" at index 12.
                items[20] = new SelectableItem("XAD","Extended Address");
                items[21] = new SelectableItem("XCN","Extended Composite Name And Number For Persons");
                items[22] = new SelectableItem("XON","Extended Composite Name And Number For Organizations");
                items[23] = new SelectableItem("XPN","Extended Person Name");
                items[24] = new SelectableItem("XTN","Extended Telecommunications Number");
                // As in the other properties, each call returns a new array, so callers may filter
                // or sort it freely.
                return items;
            }
        }
	}
}
#endregion
