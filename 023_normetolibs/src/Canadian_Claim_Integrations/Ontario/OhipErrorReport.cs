/*
 * Parses a fixed-width OHIP error report file into a tree of providers, claims and items, and
 * marks each stored OHIP transaction it can match as an error. The character at index 2 gives the
 * record type: '1' starts a provider, 'H' starts a claim, and 'T' adds an item to the current
 * claim. The loop carries the current provider, claim and transaction from one line to the next,
 * so lines must appear in file order, with each T after its H and each H after a '1'. A claim's
 * transaction is saved when the next H line arrives and once more after the last line.
 */
using System;
using System.Collections.Generic;
using System.IO;

using normeto.libs.Canadian_Claim_Integrations;
namespace normeto.libs.Canadian_Claim_Integrations.Ontario
{
    public class OhipErrorReport
    {
        public List<OhipErrorProvClaims> ProvClaims;
        /// <summary>
        /// Every line needs at least three characters for the type test, and H and T lines need at
        /// least 79, because the five error-code slots end at index 78; shorter lines throw
        /// ArgumentOutOfRangeException. The file must contain a '1' line, because the code after
        /// the loop uses provClaim without a null check.
        /// </summary>
        public static OhipErrorReport getErrorReport(string file, NORMETOAdmin admin)
        {
           
            // The whole file is read into memory before any parsing starts.
            string[] lines = System.IO.File.ReadAllLines(file);
            OhipErrorReport or = new OhipErrorReport();
            or.ProvClaims = new List<OhipErrorProvClaims>();
            OhipErrorClaim claim = null;
            OhipErrorProvClaims provClaim = null;
            OhipTransaction trans = null;
            foreach (string line in lines)
            {
               
                // Provider header columns: operator 17-22, group 23-26, provider 27-32, specialty
                // 33-34, station 35-37, process date 38-45.
                if (line.Substring(2, 1).Equals("1"))
                {
                    // The previous provider is stored once, and only after some claim has been
                    // seen. claim is not reset here, so the pending claim is attached to whichever
                    // provider is current when the next H line or the end of the file arrives.
                    if(provClaim!=null)
                        if(!or.ProvClaims.Contains(provClaim)&& claim != null)
                        or.ProvClaims.Add(provClaim);
                    provClaim = new OhipErrorProvClaims();
                    provClaim.OperatorNum = line.Substring(17, 6);
                    provClaim.GroupNum = line.Substring(23, 4);
                    provClaim.ProviderNum = line.Substring(27, 6);
                    provClaim.SpecialityCode = line.Substring(33, 2);
                    provClaim.StationNum = line.Substring(35, 3);
                    // Today's date is the fallback when columns 38-45 are not a valid yyyyMMdd
                    // date; a bad date here does not throw, unlike on T lines.
                    provClaim.ClaimProcessDate = DateTime.Today;
                    DateTime d = DateTime.MinValue;
                    if (DateTime.TryParseExact(line.Substring(38, 8), "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out d))
                        provClaim.ClaimProcessDate = d;
                   
                }
                if (line.Substring(2, 1).Equals("H"))
                {
                    // Closes the previous claim: it is added and its transaction saved only if it
                    // is not already in the list, so this branch saves each claim's transaction at
                    // most once.
                    if (claim != null && provClaim != null && provClaim.Claims != null)
                        if (!provClaim.Claims.Contains(claim))
                        {
                            provClaim.Claims.Add(claim);
                            if (trans != null)
                                admin.saveCanadaTrans(NORMETOAdmin.CadType.Ohip, trans, trans.BaseSegment.Locid);
                        }
                   
                    claim = new OhipErrorClaim();

                    // The invoice id is taken from the 8 characters at 23-30; TryParse accepts
                    // surrounding spaces, and a non-numeric field becomes 0, which then goes
                    // through the normal invoice lookup.
                    if (!Int32.TryParse(line.Substring(23, 8), out claim.Invoiceid))
                        claim.Invoiceid = 0;

                    AuditLog_RecordAction.AddWrapper lcWrapper;
                    Invoice lcInv = admin.getInvoice(claim.Invoiceid,out lcWrapper);

                    // With no invoice found, the raw id text goes into firstName and a marker into
                    // lastName for display. trans is cleared so the following T lines are skipped,
                    // and this claim's error codes are never read.
                    if (lcInv == null)
                    {
                        claim.firstName = line.Substring(23, 8);
                        claim.lastName = "Invoice Not Found";
                        trans = null;
                        continue;
                    }

                    // Same handling when the invoice XML does not contain "ohip".
                    if (!lcInv.xml.Contains("ohip"))
                    {
                        claim.firstName = line.Substring(23, 8);
                        claim.lastName = "Claim Not Found";
                        trans = null;
                        continue;
                    }

                    // Five 3-character error-code slots start at 64, 67, 70, 73 and 76, and blank
                    // slots are dropped; for example "EH1V22" followed by nine spaces gives
                    // ["EH1", "V22"].
                    int c = 64;
                    for (int j = 0; j < 5; j++)
                    {
                        string code = line.Substring(c, 3).Trim();

                        if (!code.Equals(""))
                            claim.errorCodes.Add(code);

                        c += 3;
                    }

                    // Loads the transaction named in the invoice XML; its first person segment
                    // supplies the name shown in the report.
                    trans = (OhipTransaction)admin.getCanadaTrans(NORMETOAdmin.CadType.Ohip, CNIcomponent.getStrFromXML(lcInv.xml,"ohip"));
                    claim.Locid = trans.BaseSegment.Locid;
                    claim.claimDate = trans.BaseSegment.ServiceStartDate;
                    claim.firstName = trans.PersonSegments[0].FirstName;
                    claim.lastName = trans.PersonSegments[0].Surname;
                    // The status becomes Error, and each claim code is appended to InterceptReason
                    // with a trailing space, after any text already there, e.g. "EH1 V22 ".
                    trans.Status = hLinkTransaction.TransStatus.Error;

                  
                    for (int j=0;j< claim.errorCodes.Count; j++)
                        trans.BaseSegment.InterceptReason += claim.errorCodes[j]+" ";
                }
                // Item lines are processed only while a transaction is loaded for the current
                // claim, which also means that claim was created from a found invoice.
                if (line.Substring(2, 1).Equals("T") && trans!= null)
                {
                    OhipErrorItem item = new OhipErrorItem();
                    // Item columns: service code 3-7, fee 10-15 and count 16-17 kept as raw text,
                    // service date 18-25, diagnosis 26-29, explanation code 62-63.
                    item.serviceCode = line.Substring(3, 5);
                    item.fee = line.Substring(10, 6);
                    item.numOfServs = line.Substring(16, 2);
                    // ParseExact throws FormatException on a bad date, which aborts the whole
                    // report, including any pending save.
                    item.serviceDate = DateTime.ParseExact(line.Substring(18, 8), "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture);
                    item.diag = line.Substring(26, 4);
                    item.explaination = line.Substring(62, 2);
                    // Error-code slots are read the same way as on H lines.
                    int c=64;
                    for (int j = 0; j < 5; j++)
                    {
                        string code = line.Substring(c, 3).Trim();
                        if (!code.Equals(""))
                            item.errorCodes.Add(code);
                        c += 3;
                    }
                    // Item codes are appended to the same claim-level InterceptReason, after the
                    // header codes.
                    for (int j = 0; j < item.errorCodes.Count; j++)
                        trans.BaseSegment.InterceptReason += item.errorCodes[j] + " ";
                    claim.Items.Add(item);
                }
            }
            // Adds the last claim without the Contains check used above, then saves its
            // transaction.
            provClaim.Claims.Add(claim);

            if(trans!=null)
                admin.saveCanadaTrans(NORMETOAdmin.CadType.Ohip, trans, trans.BaseSegment.Locid);
            // The last provider can only be added here, because the '1' branch adds a provider
            // only when the next one begins.
            or.ProvClaims.Add(provClaim);
            
            return or;
        }
    }
    /// <summary>
    /// Provider header fields from a '1' line, plus the claims that follow it.
    /// </summary>
    public class OhipErrorProvClaims
    {
        public string id;
        public string recID;
        public string Version;
        public string MOHcode;
        public string OperatorNum;
        public string GroupNum;
        public string ProviderNum;
        public string SpecialityCode;
        public string StationNum;
        public DateTime ClaimProcessDate;
        private List<OhipErrorClaim> claims;
        /// <summary>
        /// The list is created on first read, so callers can Add without a null check; assigning
        /// null makes the next read create a new empty list.
        /// </summary>
        public List<OhipErrorClaim> Claims
        {
            get
            {
                if (claims == null)
                    claims = new List<OhipErrorClaim>();
                return claims;
            }
            set
            {
                claims = value;
            }
        }
    }
    /// <summary>
    /// One claim from an H line. Invoiceid is 0 when the id field is not numeric, and the name
    /// fields hold marker text when the invoice or its OHIP claim is missing.
    /// </summary>
    public class OhipErrorClaim
    {
        public int Invoiceid;
        public int Locid;
        public string lastName;
        public string firstName;
        public DateTime claimDate;
        private List<OhipErrorItem> items;
        /// <summary>
        /// The list is created on first read, the same way as Claims.
        /// </summary>
        public List<OhipErrorItem> Items
        {
            get
            {
                if (items == null)
                    items = new List<OhipErrorItem>();
                return items;
            }
            set
            {
                items = value;
            }
        }
        /// <summary>
        /// Codes from the H line's five slots, with blanks removed.
        /// </summary>
        public List<string> errorCodes=new List<string>();
    }

    /// <summary>
    /// One T line, with fee and count kept exactly as the text in the file.
    /// </summary>
    public class OhipErrorItem
    {
        public string serviceCode;
        public string fee;
        public string numOfServs;
        public DateTime serviceDate;
        public string diag;
        public string explaination;
        public List<string> errorCodes = new List<string>();
    }

} 
