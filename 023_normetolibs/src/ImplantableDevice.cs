/*
 * Holds the pieces of a medical device's Unique Device Identifier and converts between them and
 * the full UDI string. infoIsValid checks the pieces against character and length rules for each
 * agency. generateUdi runs that check first, then assembles the UDI text in the GS1, HIBCC or
 * ICCBBA layout. Going the other way, lookupByAndParseUdi sends the udi field through three
 * AccessGUDID web calls in turn (lookup, parse, SNOMED), keeps each raw result and copies the
 * parsed values back into the fields. Clone copies the three stored results through
 * BasicUtilities.clone, and clear resets every field to its initial value.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using normeto.libs.AccessGudidWS;
using normeto.opti.uts;
using normeto.libs.AccessGudidWS.Lookup;
using normeto.libs.AccessGudidWS.Parse;
using normeto.libs.AccessGudidWS.Snomed;
using normeto.opti.utilities;
using DORSAREN;
using GaldeRel;
using VelteRix;
using CYDERO;
namespace normeto.libs
{
    [Serializable]
    public class ImplantableDevice : ICloneable_Custom, ICloneable
    {
        /// <summary>
        /// Full UDI text; written by generateUdi and read by lookupByAndParseUdi as the input for
        /// all three web calls.
        /// </summary>
        public string udi = null;
        /// <summary>
        /// Null means no agency is chosen: infoIsValid then reports it, generateUdi returns false
        /// and getAssignedAuthority returns an empty string.
        /// </summary>
        public DeviceIdIssuingAgency? deviceIdIssuingAgency = null;
        /// <summary>
        /// Consulted only for ICCBBA, where it selects the shorter blood-bag layout and limits.
        /// lookupByAndParseUdi sets it when the parsed UDI contains "=)", the prefix generateUdi
        /// writes for blood bags.
        /// </summary>
        public bool isBloodBag = false;
        public string deviceIdentifier = null;
        public string serialNumber = null;
        public string lotNumber = null;
        public string distinctIdentificationCode = null;
        public DateTime? expirationDate = null;
        /// <summary>
        /// Precision flags for expirationDate, used by the HIBCC encoder. Neither flag set means
        /// month and year only, the day flag adds the day, and both flags add the hour.
        /// </summary>
        public bool expirationDateDaySpecified = false;
        public bool expirationDateHourSpecified = false;
        public DateTime? manufacturingDate = null;
        /// <summary>
        /// Raw results of the three AccessGUDID calls; reset at the start of each
        /// lookupByAndParseUdi and handed to BasicUtilities.clone by Clone.
        /// </summary>
        public gudidDevice lookupResult = null;
        public result parsedResult = null;
        public snomed snomedResult = null;

        public ImplantableDevice() {}
        public ImplantableDevice(string udi) : this() { this.udi = udi; }

        public object Clone()
        {
            return Clone(false);
        }

        /// <summary>
        /// MemberwiseClone copies every field as is, so the clone starts out sharing the three
        /// result objects. The overload below then replaces those three references with what
        /// BasicUtilities.clone returns for them.
        /// </summary>
        public object Clone(bool partial)
        {
            ImplantableDevice clone = (ImplantableDevice)this.MemberwiseClone();
            Clone(clone, partial);
            return clone;
        }

        /// <summary>
        /// Does nothing when clone is null or not an ImplantableDevice. The partial flag is passed
        /// to BasicUtilities.clone for both of its flag arguments.
        /// </summary>
        public void Clone(object clone, bool partial)
        {
            if (clone == null || !(clone is ImplantableDevice))
                return;
            ImplantableDevice objClone = (ImplantableDevice)clone;
            objClone.lookupResult = BasicUtilities.clone<gudidDevice>(lookupResult, partial, partial);
            objClone.parsedResult = BasicUtilities.clone<result>(parsedResult, partial, partial);
            objClone.snomedResult = BasicUtilities.clone<snomed>(snomedResult, partial, partial);
        }

        /// <summary>
        /// Resets every field to the same value as its initializer, the three result objects
        /// included.
        /// </summary>
        public void clear()
        {
            udi = null;
            deviceIdIssuingAgency = null;
            isBloodBag = false;
            deviceIdentifier = null;
            serialNumber = null;
            lotNumber = null;
            distinctIdentificationCode = null;
            expirationDate = null;
            expirationDateDaySpecified = false;
            expirationDateHourSpecified = false;
            manufacturingDate = null;
            lookupResult = null;
            parsedResult = null;
            snomedResult = null;
        }

        /// <summary>
        /// Adds one message per broken rule to errTracker, each with true as the second argument,
        /// and returns false when the tracker reports a fatal error. A null tracker is replaced by
        /// a new one, which the caller receives through ref. Empty fields are skipped, so only
        /// filled fields are measured.
        /// </summary>
        public bool infoIsValid(ref NORMETOErrorTracker errTracker)
        {
            if (errTracker == null)
                errTracker = new NORMETOErrorTracker();
            if (!deviceIdIssuingAgency.HasValue)
                errTracker.addStr("Device ID Issuing Agency is not assigned.", true);
            if (String.IsNullOrEmpty(deviceIdentifier))
                errTracker.addStr("Device Identifier is not assigned.", true);
            // The lot must consist of Char.IsLetterOrDigit characters for every agency, and this
            // check runs even when no agency is set. The flag turns true at the first character
            // that fails: "AB-12" stops at the hyphen and adds one message.
            if (!String.IsNullOrEmpty(lotNumber))
            {
                bool lotIsAlphanumeric = false;
                for (int i = 0; i < lotNumber.Length; i++)
                {
                    if (!Char.IsLetterOrDigit(lotNumber[i]))
                    {
                        lotIsAlphanumeric = true;
                        break;
                    }
                }
                if (lotIsAlphanumeric)
                    errTracker.addStr("Lot Number contains one or more characters that aren't alphanumeric, when all should be alphanumeric.", true);
            }
            // Without an agency, none of the remaining checks run.
            if (deviceIdIssuingAgency.HasValue)
            {
                // GS1 identifiers get a stricter digits-only check further down, so this
                // letters-or-digits check covers the other agencies.
                if (!DeviceIdIssuingAgency.GS1.Equals(deviceIdIssuingAgency.Value))
                {
                    if (!String.IsNullOrEmpty(deviceIdentifier))
                    {
                        bool deviceIdentifierIsAlphanumeric = false;
                        for (int i = 0; i < deviceIdentifier.Length; i++)
                        {
                            if (!Char.IsLetterOrDigit(deviceIdentifier[i]))
                            {
                                deviceIdentifierIsAlphanumeric = true;
                                break;
                            }
                        }
                        if (deviceIdentifierIsAlphanumeric)
                            errTracker.addStr("Device Identifier contains one or more characters that aren't alphanumeric, when all should be alphanumeric.", true);
                    }
                }
                // Serial characters are checked for every agency except an ICCBBA blood bag, whose
                // generated layout carries no serial.
                if (!DeviceIdIssuingAgency.ICCBBA.Equals(deviceIdIssuingAgency.Value) || !isBloodBag)
                {
                    if (!String.IsNullOrEmpty(serialNumber))
                    {
                        bool serialNumberIsAlphanumeric = false;
                        for (int i = 0; i < serialNumber.Length; i++)
                        {
                            if (!Char.IsLetterOrDigit(serialNumber[i]))
                            {
                                serialNumberIsAlphanumeric = true;
                                break;
                            }
                        }
                        if (serialNumberIsAlphanumeric)
                            errTracker.addStr("Serial Number contains one or more characters that aren't alphanumeric, when all should be alphanumeric.", true);
                    }
                }
                // GS1: the identifier must be exactly 14 Char.IsDigit characters. A 13-digit value
                // adds the "less than 14" message, while a 14-character value containing a letter
                // adds only the numeric message. Serial and lot allow up to 20 characters.
                if (DeviceIdIssuingAgency.GS1.Equals(deviceIdIssuingAgency.Value))
                {
                    if (!String.IsNullOrEmpty(deviceIdentifier))
                    {
                        bool deviceIdentifierIsNumeric = false;
                        for (int i = 0; i < deviceIdentifier.Length; i++)
                        {
                            if (!Char.IsDigit(deviceIdentifier[i]))
                            {
                                deviceIdentifierIsNumeric = true;
                                break;
                            }
                        }
                        if (deviceIdentifierIsNumeric)
                            errTracker.addStr("Device Identifier contains one or more characters that aren't numeric, when all should be numeric.", true);
                        if (deviceIdentifier.Length < 14)
                            errTracker.addStr("Device Identifier is less than 14 characters, when it should have 14.", true);
                        else if (deviceIdentifier.Length > 14)
                            errTracker.addStr("Device Identifier is greater than 14 characters, when it should have 14.", true);
                    }
                    if (!String.IsNullOrEmpty(serialNumber))
                    {
                        if (serialNumber.Length > 20)
                            errTracker.addStr("Serial Number is greater than 20 characters, when it should have 20 or less.", true);
                    }
                    if (!String.IsNullOrEmpty(lotNumber))
                    {
                        if (lotNumber.Length > 20)
                            errTracker.addStr("Lot Number is greater than 20 characters, when it should have 20 or less.", true);
                    }
                }
                else if (DeviceIdIssuingAgency.HIBCC.Equals(deviceIdIssuingAgency.Value))
                {
                    // HIBCC: the identifier must be 6 to 23 characters inclusive, so lengths 5 and
                    // 24 both fail. Serial and lot allow up to 18.
                    if (!String.IsNullOrEmpty(deviceIdentifier))
                    {
                        if (deviceIdentifier.Length < 6)
                            errTracker.addStr("Device Identifier is less than 6 characters, when it should have 6 to 23.", true);
                        else if (deviceIdentifier.Length > 23)
                            errTracker.addStr("Device Identifier is greater than 23 characters, when it should have 6 to 23.", true);
                    }
                    if (!String.IsNullOrEmpty(serialNumber))
                    {
                        if (serialNumber.Length > 18)
                            errTracker.addStr("Serial Number is greater than 18 characters, when it should have 18 or less.", true);
                    }
                    if (!String.IsNullOrEmpty(lotNumber))
                    {
                        if (lotNumber.Length > 18)
                            errTracker.addStr("Lot Number is greater than 18 characters, when it should have 18 or less.", true);
                    }
                }
                else if (DeviceIdIssuingAgency.ICCBBA.Equals(deviceIdIssuingAgency.Value))
                {
                    // ICCBBA without blood bag: identifier up to 16, serial up to 6 and lot up to
                    // 18. The distinct identification code must be letters or digits and at most
                    // 15 long, and one value can trigger both of its messages.
                    if (!isBloodBag)
                    {
                        if (!String.IsNullOrEmpty(deviceIdentifier))
                        {
                            if (deviceIdentifier.Length > 16)
                                errTracker.addStr("Device Identifier is greater than 16 characters, when it should have 16 or less.", true);
                        }
                        if (!String.IsNullOrEmpty(serialNumber))
                        {
                            if (serialNumber.Length > 6)
                                errTracker.addStr("Serial Number is greater than 6 characters, when it should have 6 or less.", true);
                        }
                        if (!String.IsNullOrEmpty(lotNumber))
                        {
                            if (lotNumber.Length > 18)
                                errTracker.addStr("Lot Number is greater than 18 characters, when it should have 18 or less.", true);
                        }
                        if (!String.IsNullOrEmpty(distinctIdentificationCode))
                        {
                            bool distinctIdentificationCodeIsAlphanumeric = false;
                            for (int i = 0; i < distinctIdentificationCode.Length; i++)
                            {
                                if (!Char.IsLetterOrDigit(distinctIdentificationCode[i]))
                                {
                                    distinctIdentificationCodeIsAlphanumeric = true;
                                    break;
                                }
                            }
                            if (distinctIdentificationCodeIsAlphanumeric)
                                errTracker.addStr("Distinct Identification Code contains one or more characters that aren't alphanumeric, when all should be alphanumeric.", true);
                            if (distinctIdentificationCode.Length > 15)
                                errTracker.addStr("Distinct Identification Code is greater than 15 characters, when it should be 15 or less.", true);
                        }
                    }
                    else
                    {
                        // Blood-bag limits: identifier and lot up to 10 characters each; serial
                        // and distinct identification code are not checked.
                        if (!String.IsNullOrEmpty(deviceIdentifier))
                        {
                            if (deviceIdentifier.Length > 10)
                                errTracker.addStr("Device Identifier is greater than 10 characters, when it should have 10 or less.", true);
                        }
                        if (!String.IsNullOrEmpty(lotNumber))
                        {
                            if (lotNumber.Length > 10)
                                errTracker.addStr("Lot Number is greater than 10 characters, when it should have 10 or less.", true);
                        }
                    }
                }
            }
            // The result comes from the tracker's ContainsFatalError property rather than from a
            // local count of messages.
            return !errTracker.ContainsFatalError;
        }

        /// <summary>
        /// Builds the UDI text from the fields for the assigned agency and stores it in udi. It
        /// returns false and leaves udi unchanged when no agency is set (adding no message) or when
        /// infoIsValid fails; otherwise it returns true.
        /// </summary>
        public bool generateUdi(ref NORMETOErrorTracker errTracker)
        {
            if (!deviceIdIssuingAgency.HasValue)
                return false;
            if (!infoIsValid(ref errTracker))
                return false;
            StringBuilder udiStrBld = new StringBuilder();
            // The GS1 layout uses application identifiers in parentheses: (01) identifier, (11)
            // manufacturing date and (17) expiration as yyMMdd, (10) lot, (21) serial. Each
            // optional part appears only when present, so a 14-digit identifier with lot A1 and no
            // dates gives "(01)", the identifier, then "(10)A1".
            if (DeviceIdIssuingAgency.GS1.Equals(deviceIdIssuingAgency.Value))
            {
                udiStrBld.Append("(01)").Append(deviceIdentifier);
                if (manufacturingDate.HasValue)
                    udiStrBld.Append("(11)").Append(manufacturingDate.Value.ToString("yyMMdd"));
                if (expirationDate.HasValue)
                    udiStrBld.Append("(17)").Append(expirationDate.Value.ToString("yyMMdd"));
                if (!String.IsNullOrEmpty(lotNumber))
                    udiStrBld.Append("(10)").Append(lotNumber);
                if (!String.IsNullOrEmpty(serialNumber))
                    udiStrBld.Append("(21)").Append(serialNumber);
            }
            else if (DeviceIdIssuingAgency.HIBCC.Equals(deviceIdIssuingAgency.Value))
            {
                // The HIBCC layout starts with "+" and the identifier; which parts follow depends
                // on which of lot, serial and expiration are present.
                udiStrBld.Append("+").Append(deviceIdentifier);
                // A lot without an expiration is written after "/$". With an expiration, the lot
                // goes into the combined "/$$" part below instead.
                if (!String.IsNullOrEmpty(lotNumber) && !expirationDate.HasValue)
                    udiStrBld.Append("/$").Append(lotNumber);
                // An expiration is combined with the lot if there is one, otherwise with the
                // serial. Its format follows the precision flags: MMyy with neither flag, MMddyy
                // with prefix digit 2 when only the day flag is set, and yyMMddHH with prefix
                // digit 4 when both are set. With only the hour flag set, no branch matches and
                // this part is omitted.
                if (expirationDate.HasValue)
                {
                    if (!String.IsNullOrEmpty(lotNumber))
                    {
                        if (!expirationDateDaySpecified && !expirationDateHourSpecified)
                            udiStrBld.Append("/$$").Append(expirationDate.Value.ToString("MMyy")).Append(lotNumber);
                        else if (expirationDateDaySpecified && !expirationDateHourSpecified)
                            udiStrBld.Append("/$$2").Append(expirationDate.Value.ToString("MMddyy")).Append(lotNumber);
                        else if (expirationDateDaySpecified && expirationDateHourSpecified)
                            udiStrBld.Append("/$$4").Append(expirationDate.Value.ToString("yyMMddHH")).Append(lotNumber);
                    }
                    else if (!String.IsNullOrEmpty(serialNumber))
                    {
                        if (!expirationDateDaySpecified && !expirationDateHourSpecified)
                            udiStrBld.Append("/$$+").Append(expirationDate.Value.ToString("MMyy")).Append(serialNumber);
                        else if (expirationDateDaySpecified && !expirationDateHourSpecified)
                            udiStrBld.Append("/$$+2").Append(expirationDate.Value.ToString("MMddyy")).Append(serialNumber);
                        else if (expirationDateDaySpecified && expirationDateHourSpecified)
                            udiStrBld.Append("/$$+4").Append(expirationDate.Value.ToString("yyMMddHH")).Append(serialNumber);
                    }
                }
                // A serial alone, with no lot and no expiration, uses the "/$$+7" prefix.
                if (!String.IsNullOrEmpty(serialNumber) && String.IsNullOrEmpty(lotNumber) && !expirationDate.HasValue)
                    udiStrBld.Append("/$$+7").Append(serialNumber);
                // When both lot and serial exist, the lot already holds the primary position, so
                // the serial follows separately after "/S".
                if (!String.IsNullOrEmpty(serialNumber) && !String.IsNullOrEmpty(lotNumber))
                    udiStrBld.Append("/S").Append(serialNumber);
                // The manufacturing date is appended after "/16D" as a full yyyyMMdd date.
                if (manufacturingDate.HasValue)
                    udiStrBld.Append("/16D").Append(manufacturingDate.Value.ToString("yyyyMMdd"));
                // A standalone expiration after "/14D" is written only when neither a lot nor a
                // serial could carry it.
                if (expirationDate.HasValue && String.IsNullOrEmpty(lotNumber) && String.IsNullOrEmpty(serialNumber))
                    udiStrBld.Append("/14D").Append(expirationDate.Value.ToString("yyyyMMdd"));
            }
            else if (DeviceIdIssuingAgency.ICCBBA.Equals(deviceIdIssuingAgency.Value))
            {
                // The ICCBBA order, without blood bag, is: "=/" identifier, "=," serial, "="
                // distinct identification code, "=>" expiration and "=}" manufacturing date (both
                // through DateTimeHelpers.toJulianDateStr), then the lot after "&,1".
                if (!isBloodBag)
                {
                    udiStrBld.Append("=/").Append(deviceIdentifier);
                    if (!String.IsNullOrEmpty(serialNumber))
                        udiStrBld.Append("=,").Append(serialNumber);
                    if (!String.IsNullOrEmpty(distinctIdentificationCode))
                        udiStrBld.Append("=").Append(distinctIdentificationCode);
                    if (expirationDate.HasValue)
                        udiStrBld.Append("=>").Append(DateTimeHelpers.toJulianDateStr(expirationDate.Value));
                    if (manufacturingDate.HasValue)
                        udiStrBld.Append("=}").Append(DateTimeHelpers.toJulianDateStr(manufacturingDate.Value));
                    if (!String.IsNullOrEmpty(lotNumber))
                        udiStrBld.Append("&,1").Append(lotNumber);
                }
                else
                {
                    // A blood bag carries only the identifier after "=)" and the lot after "%)".
                    // That "=)" prefix is what lookupByAndParseUdi looks for when it sets
                    // isBloodBag.
                    udiStrBld.Append("=)").Append(deviceIdentifier);
                    if (!String.IsNullOrEmpty(lotNumber))
                        udiStrBld.Append("%)").Append(lotNumber);
                }
            }
            udi = udiStrBld.ToString();
            return true;
        }

        /// <summary>
        /// Resolves the udi field through AccessGUDID and fills the other fields from the answer.
        /// The calls are chained: parse runs only after a successful lookup, and SNOMED only after
        /// a successful parse. The return value is lookup success and parse success together, so a
        /// SNOMED failure adds messages but does not change it.
        /// </summary>
        public bool lookupByAndParseUdi(out string responseString, ref NORMETOErrorTracker errTracker)
        {
            if (errTracker == null)
                errTracker = new NORMETOErrorTracker();
            // Clearing the previous results first stops data from an earlier UDI from surviving a
            // failed call.
            responseString = null;
            lookupResult = null;
            parsedResult = null;
            snomedResult = null;
            // An empty udi stops here with a message added with flag true, and no web call is
            // made.
            if (String.IsNullOrEmpty(udi))
            {
                errTracker.addStr("Unique Device Identifier is not assigned.", true);
                return false;
            }
            normeto.opti.uts.AccessGudidWS.ResponseWrapper lookupResponseWrapper = null;
            bool lookupSuccess = normeto.opti.uts.AccessGudidWS.runLookupCmd(null, udi, false, out lookupResponseWrapper);
            // A failure is reported as a bad format unless the wrapper marks a connection error,
            // which instead adds three connection messages. The service's own error text, if any,
            // follows with flag false.
            if (!lookupSuccess)
            {
                if (!lookupResponseWrapper.connectionError)
                {
                    errTracker.addStr("Unique Device Identifier format is incorrect.", true);
                    if (!String.IsNullOrEmpty(lookupResponseWrapper.errResponseStr))
                        errTracker.addStr(lookupResponseWrapper.errResponseStr, false);
                }
                else
                {
                    errTracker.addStr("There was a connection issue when trying to lookup implantable device info from AccessGUDID.", true);
                    errTracker.addStr("AccessGUDID might be down, temporarily down, or your internet connection is down.", false);
                    errTracker.addStr("Please try again.", false);
                }
            }
            else
                lookupResult = lookupResponseWrapper.gudid.Items[0];
            bool parseSuccess = false;
            if (lookupSuccess)
            {
                normeto.opti.uts.AccessGudidWS.ResponseWrapper parseResponseWrapper = null;
                parseSuccess = normeto.opti.uts.AccessGudidWS.runParseCmd(udi, false, out parseResponseWrapper);
                if (!parseSuccess)
                {
                    if (!parseResponseWrapper.connectionError)
                    {
                        errTracker.addStr("Unique Device Identifier format is incorrect", true);
                        if (!String.IsNullOrEmpty(parseResponseWrapper.errResponseStr))
                            errTracker.addStr(parseResponseWrapper.errResponseStr, false);
                    }
                    else
                    {
                        errTracker.addStr("There was a connection issue when trying to lookup implantable device info from AccessGUDID.", true);
                        errTracker.addStr("AccessGUDID might be down, temporarily down, or your internet connection is down.", false);
                        errTracker.addStr("Please try again.", false);
                    }
                }
                else
                    parsedResult = parseResponseWrapper.result;
            }
            bool snomedSuccess = false;
            if (parseSuccess)
            {
                normeto.opti.uts.AccessGudidWS.ResponseWrapper snomedResponseWrapper = null;
                // The SNOMED call passes the deviceIdentifier field as it stands at this point;
                // the parsed identifier is copied into that field only further down.
                snomedSuccess = normeto.opti.uts.AccessGudidWS.runSnomedCmd(deviceIdentifier, udi, false, out snomedResponseWrapper);
                if (!snomedSuccess)
                {
                    if (!snomedResponseWrapper.connectionError)
                    {
                        // A "No SNOMED information found for DI" answer is added with flag false.
                        // Any other failure that is not a connection error gets the format message
                        // with flag true.
                        if (!String.IsNullOrEmpty(snomedResponseWrapper.errResponseStr) && snomedResponseWrapper.errResponseStr.Contains("No SNOMED information found for DI"))
                        {
                            errTracker.addStr("Could not find SNOMED info for the device identifier", false);
                            if (!String.IsNullOrEmpty(snomedResponseWrapper.errResponseStr))
                                errTracker.addStr(snomedResponseWrapper.errResponseStr, false);
                        }
                        else
                        {
                            errTracker.addStr("Unique Device Identifier format is incorrect", true);
                            if (!String.IsNullOrEmpty(snomedResponseWrapper.errResponseStr))
                                errTracker.addStr(snomedResponseWrapper.errResponseStr, false);
                        }
                    }
                    else
                    {
                        errTracker.addStr("There was a connection issue when trying to lookup implantable device info from AccessGUDID.", true);
                        errTracker.addStr("AccessGUDID might be down, temporarily down, or your internet connection is down.", false);
                        errTracker.addStr("Please try again.", false);
                    }
                }
                else
                {
                    snomedResult = snomedResponseWrapper.snomed;
                }
            }
            // Parsed values are copied into the fields whenever parsing succeeded, each
            // overwriting the old value even when the parsed one is null. An unknown agency string
            // leaves deviceIdIssuingAgency as it was, and isBloodBag is only ever set to true
            // here, never reset.
            if (parsedResult != null)
            {
                if (parsedResult.issuingagency.Equals("GS1"))
                    deviceIdIssuingAgency = DeviceIdIssuingAgency.GS1;
                else if (parsedResult.issuingagency.Equals("HIBCC"))
                    deviceIdIssuingAgency = DeviceIdIssuingAgency.HIBCC;
                else if (parsedResult.issuingagency.Equals("ICCBBA"))
                {
                    deviceIdIssuingAgency = DeviceIdIssuingAgency.ICCBBA;
                    if (!String.IsNullOrEmpty(parsedResult.udi) && parsedResult.udi.Contains("=)"))
                        isBloodBag = true;
                }
                deviceIdentifier = parsedResult.di;
                serialNumber = parsedResult.serialnumber;
                lotNumber = parsedResult.lotnumber;
                distinctIdentificationCode = parsedResult.donationid;
                expirationDate = null;
                expirationDateDaySpecified = false;
                expirationDateHourSpecified = false;
                // The expiration is rebuilt only when the parsed date list, its first value and
                // the original format are all present. It is also rebuilt only for 10-character
                // values, the length of yyyy-MM-dd; otherwise it stays null.
                if (NORMETOArray.NotNullOrEmpty(parsedResult.expirationdate) && !String.IsNullOrEmpty(parsedResult.expirationdate[0].Value) && !String.IsNullOrEmpty(parsedResult.expirationdateoriginalformat))
                {
                    if (parsedResult.expirationdate[0].Value.Length == 10)
                    {
                        // For format MMYY the date comes from the original digits. The first two
                        // give the month, the next two are added to 2000 for the year, and the day
                        // is fixed at 1, so the day flag stays false. If either part fails to
                        // parse, the date stays null.
                        if (parsedResult.expirationdateoriginalformat.Equals("MMYY"))
                        {
                            if (!String.IsNullOrEmpty(parsedResult.expirationdateoriginal))
                            {
                                int expirationMonth = -1;
                                int expirationYear = -1;
                                if (int.TryParse(parsedResult.expirationdateoriginal.Substring(0, 2), out expirationMonth) && int.TryParse(parsedResult.expirationdateoriginal.Substring(2, 2), out expirationYear))
                                    expirationDate = new DateTime(2000 + expirationYear, expirationMonth, 1);
                            }
                        }
                        else
                        {
                            // Any other format is taken as carrying a day, and the normalized
                            // yyyy-MM-dd value is parsed.
                            expirationDateDaySpecified = true;
                            expirationDate = DateTimeHelpers.Parse(parsedResult.expirationdate[0].Value, "yyyy-MM-dd");
                        }
                        // When the original format contains HH, the hour is read from the same
                        // position in the original string and added to the midnight date. For
                        // format YYMMDDHH, IndexOf returns 6, so characters 6 and 7 give the hour.
                        if (!String.IsNullOrEmpty(parsedResult.expirationdateoriginal) && parsedResult.expirationdateoriginalformat.Contains("HH") && expirationDate.HasValue)
                        {
                            int hourIndex = parsedResult.expirationdateoriginalformat.IndexOf("HH");
                            string hourStr = parsedResult.expirationdateoriginal.Substring(hourIndex, 2);
                            int hour = -1;
                            if (int.TryParse(hourStr, out hour))
                            {
                                expirationDate = expirationDate.Value.AddHours(hour);
                                expirationDateHourSpecified = true;
                            }
                        }
                    }
                }
                // The manufacturing date is taken only from a 10-character yyyy-MM-dd value;
                // otherwise it stays null.
                manufacturingDate = null;
                if (NORMETOArray.NotNullOrEmpty(parsedResult.manufacturingdate) && !String.IsNullOrEmpty(parsedResult.manufacturingdate[0].Value))
                    if (parsedResult.manufacturingdate[0].Value.Length == 10)
                        manufacturingDate = DateTimeHelpers.Parse(parsedResult.manufacturingdate[0].Value, "yyyy-MM-dd");
            }
            return lookupSuccess && parseSuccess;
        }

        /// <summary>
        /// Returns "FDA" when any of the three agencies is set and an empty string when none is,
        /// since a null agency compares unequal to every value.
        /// </summary>
        public String getAssignedAuthority()
        {
            String assignedAuthority = "";
            if (DeviceIdIssuingAgency.GS1 == deviceIdIssuingAgency || DeviceIdIssuingAgency.HIBCC == deviceIdIssuingAgency || DeviceIdIssuingAgency.ICCBBA == deviceIdIssuingAgency)
                assignedAuthority = "FDA";
            return assignedAuthority;
        }

        /// <summary>
        /// The names match the issuingagency strings that lookupByAndParseUdi maps from the parse
        /// result.
        /// </summary>
        public enum DeviceIdIssuingAgency { GS1, HIBCC, ICCBBA }
    }
}
