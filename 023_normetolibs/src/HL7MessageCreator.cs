/*
 * Builds HL7 v2 message text for one patient in one of two ways: from caller-supplied field values
 * (createCustomMessage), or by reading the patient record and building segments for a chosen
 * message type. The full createMessage overload stores its arguments in the public fields, loads a
 * PatientWithInfo and dispatches to a create_XXX_Message method. That method looks up each segment
 * it wants in segTypeList and calls a create_XXX_Segment builder. The builders share the wrap
 * field: segments go in through wrap.addSegment, problems through wrap.addError, and audit entries
 * are merged into wrap.alAddWrap. Because the builders read messageType, messageTypeCode,
 * parentTypeCode, phin, comp and patW from fields, those fields must be set before any builder
 * runs. The ADT, VXU, ORM and QRY methods then pass wrap.segList to an HL7Message and append its
 * buildMsg text to wrap.msg.
 */
using System;
using System.Collections.Generic;
using normeto.opti.allscript;
using normeto.opti.utilities;
using static normeto.opti.utilities.RensaFen;
using CYDERO;
using DORSAREN;
using NHapi.Base;
using NHapi.Model.V231.Group;
using NHapi.Model.V231.Segment;
using System.Windows.Forms;
using normeto.opti.topconrdx;
using normeto.opti.aims;
using BRIBERO;

namespace normeto.libs
{
    /// <summary>
    /// Per-message state lives in public fields rather than in parameters: createMessage fills them
    /// and every segment builder reads them. One instance therefore builds one message at a time. A
    /// second createMessage call replaces wrap, patW and the stored codes, so the wrapper returned
    /// by the first call must be taken before the instance is reused.
    /// </summary>
    public class HL7MessageCreator
    {
        /// <summary>
        /// Set from the shared NORMETOAdmin.Admin in createMessage. The MSH builders call its
        /// updateMessageCountHL7 to get the number that ends a generated message control ID.
        /// </summary>
        public NORMETOAdmin admin;
        
        //segmentTypeList param
        public HL7MessageWrapper wrap;
        /// <summary>
        /// Goes into MSH-7, formatted to the minute in the PHIN layout and through
        /// ccdWrapper.formatTime otherwise. The RXA builder also cuts it to midnight and compares
        /// it with the immunization's day to choose which administered code to send.
        /// </summary>
        public DateTime messageDateTime;
        /// <summary>
        /// Optional caller-set control ID. When it is non-empty, both MSH layouts use it unchanged;
        /// when it is empty, they build one from the group NPI and a counter. Either way the chosen
        /// value is copied to wrap.msgCtrlId so the caller can match replies.
        /// </summary>
        public string messageControlId;
        /// <summary>
        /// Chooses which create_XXX_Message runs. It also steers the OBX value-type mapping (ADT
        /// and VXU differ) and the MSH sending-facility rule, where ADT requires the group NPI, so
        /// it must hold its final value before any segment builder is called.
        /// </summary>
        public HL7Message.MessageType msgType;
        /// <summary>
        /// Message code for MSH-9.1, such as ADT or VXU. It is assigned by the create_XXX_Message
        /// method just before MSH is built.
        /// </summary>
        public string messageType;
        /// <summary>
        /// Action word from the caller, such as admit, discharge, provide or delete, which the ADT
        /// and MDM methods map to a trigger event. The comparison is case-sensitive String.Equals,
        /// so "Admit" matches no branch and keeps the default codes. It must be non-null for those
        /// two message types because Equals is called on it.
        /// </summary>
        public string subMessageType;
        /// <summary>
        /// Trigger event for MSH-9.2, for example A08 for an ADT update or V04 for VXU.
        /// </summary>
        public string messageTypeCode;
        /// <summary>
        /// Message structure for MSH-9.3. ADT keeps ADT_A01 for every event except discharge, which
        /// switches to ADT_A03, so "register" produces ADT^A04^ADT_A01.
        /// </summary>
        public string parentTypeCode;
        /// <summary>
        /// Segment types the caller wants. createMessage sorts it with
        /// HL7SegmentType.CompareSegmentType, and every later SearchList_GetFirstMatching lookup
        /// uses that same comparer. The order of segments in the output comes from the builder call
        /// sequence in each message method, not from the order of this list.
        /// </summary>
        public List<HL7SegmentType> segTypeList;
        /// <summary>
        /// Caller-supplied field values kept by createMessage. In the createMessage path it only
        /// decides customValues; the values themselves are emitted only by createCustomMessage.
        /// </summary>
        public HL7FieldValueCollection fieldValueColl;

        /// <summary>
        /// True when segTypeList holds at least one entry. createMessage stops with the error "No
        /// desired segments were provided." when it is false.
        /// </summary>
        public bool readySegTypeList;
        /// <summary>
        /// Set to true by createMessage when fieldValueColl carries at least one value.
        /// </summary>
        public bool customValues;

        /// <summary>
        /// Office record obtained through admin.getComp(). MSH and EVN take the office name and the
        /// group NPI for the current location from it, and EVN refuses to build without either
        /// value.
        /// </summary>
        public Company comp;

        //msh
        public String receivingFacilityName;
        
        //sending//
        //--application--//
        public String sendingApplicationNamespaceId;
        /// <summary>
        /// When either this field or sendingApplicationNamespaceId is non-empty, the non-PHIN MSH-3
        /// is written from all three sending-application fields instead of the fixed application
        /// name. The PHIN layout ignores all three.
        /// </summary>
        public String sendingApplicationUniversalId;
        public String sendingApplicationUniversalIdType;

        //--facility--//
        public String sendingFacilityNamespaceId;
        /// <summary>
        /// When either this field or sendingFacilityNamespaceId is non-empty, the non-PHIN MSH-4
        /// uses the three sending-facility fields and skips both the office-name default and the
        /// ADT NPI requirement.
        /// </summary>
        public String sendingFacilityUniversalId;
        public String sendingFacilityUniversalIdType;

        //receiving//
        //--application--//
        public String receivingApplicationNamespaceId;
        /// <summary>
        /// The receiving-application fields are passed to the non-PHIN MSH-5 unconditionally, even
        /// when they are null; the PHIN layout does not write MSH-5 at all.
        /// </summary>
        public String receivingApplicationUniversalId;
        public String receivingApplicationUniversalIdType;

        //--facility--//
        public String receivingFacilityNamespaceId;
        /// <summary>
        /// createMessage fills only receivingFacilityNamespaceId, from its receivingFacilityName
        /// argument. The universal ID and its type stay as the caller set them on the instance and
        /// are written only in the non-PHIN MSH-6.
        /// </summary>
        public String receivingFacilityUniversalId;
        public String receivingFacilityUniversalIdType;

        //sending and receiving responsible organization//
        public String sendingOrganizationName;
        /// <summary>
        /// Optional designator for the sending responsible organization. When it is non-null, its
        /// namespace, universal ID and type fill the assigning-authority subcomponents in the
        /// non-PHIN MSH; when it is null, those subcomponents are not written.
        /// </summary>
        public HierarchicalDesignator sendingOrganizationAssigningAuthority;
        public String sendingOrganizationIdentifierTypeCode;
        public String sendingOrganizationIdentifier;

        public String receivingOrganizationName;
        /// <summary>
        /// Receiving counterpart of the sending designator, applied in the same way to the
        /// receiving responsible organization.
        /// </summary>
        public HierarchicalDesignator receivingOrganizationAssigningAuthority;
        public String receivingOrganizationIdentifierTypeCode;
        public String receivingOrganizationIdentifier;

        /// <summary>
        /// Copied from the createMessage argument and written as the accept-acknowledgement type in
        /// the non-PHIN MSH only.
        /// </summary>
        public String acceptAckType;

        /// <summary>
        /// Written as the application-acknowledgement type in the non-PHIN MSH only; the PHIN
        /// layout carries no acknowledgement fields.
        /// </summary>
        public String appAckType;

        // pid
        public String patientIdAssigningAuthorityNamespaceId;
        /// <summary>
        /// The three patient-ID assigning-authority parts are written beside the account number in
        /// the non-PHIN PID-3. createMessage does not set them, so callers assign them on the
        /// instance beforehand.
        /// </summary>
        public String patientIdAssigningAuthorityUniversalId;
        public String patientIdAssigningAuthorityUniversalIdType;

        /// <summary>
        /// Patient account number. createMessage sets it from a non-nullable Int32 argument before
        /// it is read, so the later .Value read cannot meet a null.
        /// </summary>
        public Int32? acctid;
        /// <summary>
        /// Patient loaded with the data sections named in createMessage. The builders read
        /// demographics, lastAppt, observations, diagnoses, next of kin and immunizations from it,
        /// together with the audit wrappers that record each copy.
        /// </summary>
        public PatientWithInfo patW;
        /// <summary>
        /// Selects the *_phin layout for MSH, EVN, PID and OBX. PV1, PV2 and DG1 always use their
        /// _phin layouts, and PD1, NK1, ORC, RXA, RXR, QRD, QRF and TXA always use the plain ones,
        /// whatever this flag holds.
        /// </summary>
        public Boolean phin;

        /// <summary>
        /// initialization only
        /// </summary>
        public HL7MessageCreator()
        {
        }
        
        /// <summary>
        /// for DLL use
        /// </summary>
        public Boolean createCustomMessage(List<HL7SegmentType> segTypeList, HL7FieldValueCollection fieldValueColl, out HL7MessageWrapper hl7MsgWrap)
        {
            // The out parameter is null on every false return and is assigned only after a full
            // build.
            hl7MsgWrap = null;
            // A fresh wrapper on each call, so segments and errors from an earlier call on this
            // instance do not leak into this one.
            wrap = new HL7MessageWrapper();
            // Fails fast when there are no segment types or no collection at all. The next check
            // also rejects a collection whose value list is null or empty, so a true result always
            // means at least one value was offered.
            if (!ValneVo.NotNullOrEmpty<HL7SegmentType>(segTypeList) || fieldValueColl == null)
            {
                return false;

            }
            if (!ValneVo.NotNullOrEmpty<HL7FieldValue>(fieldValueColl.fieldValueList))
            {
                return false;

            }

            // The field and segment dictionaries are static and are filled on first use. Later
            // builds in the same process skip setup because the dictionaries are no longer null.
            if (HL7FieldDictionary.fieldDict == null)
            {
                HL7FieldDictionary.SetupFieldDictionary();
            }

            if (HL7SegmentDictionary.sDict == null)
            {
                HL7SegmentDictionary.SetupSegmentDictionary();
            }

            // Sorting by segment type lets SearchList_GetAllMatching use the same comparer to pull
            // out one type's values. The list is passed by ref through the caller's collection, so
            // the caller's fieldValueList field is the one that ends up sorted.
            ValneVo.Sort<HL7FieldValue>(ref fieldValueColl.fieldValueList, HL7FieldValue.CompareSegType());
            // Custom segments are added straight to this HL7Message and never go through
            // wrap.addSegment, so wrap.segList stays empty on this path and only wrap.msg carries
            // the result.
            HL7Message hl7Msg = new HL7Message();
            // Types are handled in segTypeList order, which is not re-sorted here, so the caller's
            // list order becomes the segment order in the output.
            foreach (HL7SegmentType sType in segTypeList)
            {
                // A type without a segment-type string cannot name an HL7Segment and is skipped.
                if (String.IsNullOrEmpty(sType.segTypeStr))
                {
                    continue;
                }
                // The probe carries only the segment type, so every value whose segment type
                // matches is returned, whatever its index, name or value.
                List<HL7FieldValue> fValList = ValneVo.SearchList_GetAllMatching<HL7FieldValue>(new HL7FieldValue(null, sType.segType, null, null, null, null), fieldValueColl.fieldValueList, HL7FieldValue.CompareSegType());
                // A requested type with no values produces no segment, rather than an empty one.
                if (!ValneVo.NotNullOrEmpty<HL7FieldValue>(fValList))
                {
                    continue;
                }
                //segment index
                ValneVo.Sort<HL7FieldValue>(ref fValList, HL7FieldValue.CompareSegIndex());

                // null stands for values that carry no segment index. It is tried first, followed
                // by 1, 2, 3 and so on.
                Int32? segIndex = null;

                Boolean looping = true;

                // Emits one segment per segment index. Example: values with indexes null, 1 and 2
                // give three segments in that order. Values with only 1 and 2 give two: the null
                // pass finds nothing and moves to 1 without stopping, 1 and 2 each build a
                // segment, and 3 finds nothing and ends the loop. The first empty numbered index
                // ends the type, so values at 4 after an empty 3 are not emitted.
                do
                {
                    // Values of this type whose segment index equals segIndex, including the null
                    // index on the first pass.
                    List<HL7FieldValue> fValList2 = ValneVo.SearchList_GetAllMatching<HL7FieldValue>(new HL7FieldValue(null, null, segIndex, null, null, null), fValList, HL7FieldValue.CompareSegIndex());
                    if (!ValneVo.NotNullOrEmpty<HL7FieldValue>(fValList2))
                    {
                        // An empty match at a numbered index ends this segment type. An empty
                        // match at the null index only advances to index 1, so unindexed values
                        // are optional.
                        if (segIndex != null)
                        {
                            //no segIndex field values were found
                            looping = false;
                            break;
                        }
                        else
                        {
                            if (segIndex == null)
                            {
                                segIndex = 1;
                            }
                            else
                            {
                                segIndex = segIndex + 1;
                            }
                        }
                        continue;
                    }
                    else
                    {
                        //create a segment
                        HL7Segment hl7Seg = new HL7Segment(sType.segTypeStr);
                        //set field names and values
                        for (Int32 i = 0; i < fValList2.Count; i++)
                        {
                            HL7FieldValue fValue = fValList2[i];
                            // Depth 0 is passed. addCustomFieldValue rejects only negative depth
                            // and hands sub-fields to the segment together with their parent
                            // rather than walking them itself.
                            addCustomFieldValue(hl7Seg, fValue, 0);
                        }
                        //return the segment
                        hl7Msg.addSegment(hl7Seg);
                        // Advances after building a segment; the null index is followed by 1,
                        // which keeps the numbering in step with the empty-match branch above.
                        if (segIndex == null)
                        {
                            segIndex = 1;
                        }
                        else
                        {
                            segIndex = segIndex + 1;
                        }

                    }

                } while (looping);


            }

            // buildMsg joins every segment built above. The result is appended to wrap.msg, which
            // was created empty at the top of this call.
            wrap.msg.Append(hl7Msg.buildMsg());

            // Returns true whenever the inputs passed the checks, even if no type matched any
            // value and the message text is empty.
            hl7MsgWrap = wrap;
            return true;
        }

        /// <summary>
        /// adds a filled field value to the segment
        /// </summary>
        public void addCustomFieldValue(HL7Segment hl7Seg, HL7FieldValue fieldValue, Int32 depth)
        {
            // Values with no name, or with neither sub-fields nor a string value, are dropped
            // silently, so an empty field never reaches the segment.
            if (fieldValue == null || depth < 0)
            {
                return;
            }
            if (String.IsNullOrEmpty(fieldValue.name))
            {
                return;
            }
            // A value that has sub-fields is kept even when its own string is empty, because the
            // sub-fields carry the content.
            if (!fieldValue.hasSubFields() && String.IsNullOrEmpty(fieldValue.strValue))
            {
                return;
            }
            // The whole value, sub-fields included, goes to the segment in one call.
            hl7Seg.addFieldValue(fieldValue);
        }

        /// <summary>
        /// overload for all external users that don't want to use segment type list
        /// This method will create every message as far as possiable
        /// </summary>
        public HL7MessageWrapper createMessage(DateTime messageDateTime, String subMessageType, String receivingFacilityName, String acceptAckType, String appAckType, Int32 acctid, HL7Message.MessageType msgType, Boolean phin)
        {
            // Passes null for segTypeList, so the full overload builds its default list of twelve
            // segment types.
            return createMessage(messageDateTime, subMessageType, receivingFacilityName, acceptAckType, appAckType, acctid, msgType, null, phin);
        }

        public HL7MessageWrapper createMessage(DateTime messageDateTime, String subMessageType, String receivingFacilityName, String acceptAckType, String appAckType, Int32 acctid, HL7Message.MessageType msgType, List<HL7SegmentType> segTypeList, Boolean phin)
        {
            // Passes null for fieldValueColl, so customValues is not set by this call.
            return createMessage(messageDateTime, subMessageType, receivingFacilityName, acceptAckType, appAckType, acctid, msgType, segTypeList, null, phin);
        }

        /// <summary>
        /// The order of steps matters here. The segment list, custom values and phin are stored
        /// first, and an empty segment list returns before any dictionary setup or patient load.
        /// Then admin, comp and the patient are loaded, and only after the patient checks pass does
        /// the type-specific method run. The failures detected here are reported as errors inside
        /// the returned wrapper, so callers must inspect it rather than rely on a null result.
        /// </summary>
        public HL7MessageWrapper createMessage(DateTime messageDateTime, String subMessageType, String receivingFacilityName, String acceptAckType, String appAckType, Int32 acctid, HL7Message.MessageType msgType, List<HL7SegmentType> segTypeList, HL7FieldValueCollection fieldValueColl, Boolean phin)
        {
            // Replaced on every call. Everything built below lands in this object, and it is
            // returned on every path through the method.
            wrap = new HL7MessageWrapper();

            //fill segTypeList if not filled
            if (segTypeList == null)
            {
                // The default list holds twelve types and covers every segment the ADT and VXU
                // methods request. OBR, TXA, QRD and QRF are not in it, so an ORM, MDM or QRY
                // built from this default skips those segments. Each message method still picks
                // only the types it uses, so a VXU, for example, ignores EVN, PV1, PV2 and DG1.
                this.segTypeList = new List<HL7SegmentType>();
                //MSH MESSAGE HEADER//
                this.segTypeList.Add(new HL7SegmentType(HL7SegmentType.SegmentType.msh));

                //EVN EVNET TYPE//
                this.segTypeList.Add(new HL7SegmentType(HL7SegmentType.SegmentType.evn));

                //PID PATIENT IDENTIFICATION//
                this.segTypeList.Add(new HL7SegmentType(HL7SegmentType.SegmentType.pid));

                //PD1 PATIENT ADDITIONAL DEMOGRAPHIC//
                this.segTypeList.Add(new HL7SegmentType(HL7SegmentType.SegmentType.pd1));

                //NK1 NEXT OF KIN / ASSOCIATED PARTIES//
                this.segTypeList.Add(new HL7SegmentType(HL7SegmentType.SegmentType.nk1));

                //PV1 PATIENT VISIT//
                this.segTypeList.Add(new HL7SegmentType(HL7SegmentType.SegmentType.pv1));

                //PV2 PATIENT VISIT// - ADDITIONAL INFORMATION
                this.segTypeList.Add(new HL7SegmentType(HL7SegmentType.SegmentType.pv2));

                //DG1 DIAGNOSIS INFORMATION//
                this.segTypeList.Add(new HL7SegmentType(HL7SegmentType.SegmentType.dg1));

                //OBX OBSERVATION/RESULT//
                this.segTypeList.Add(new HL7SegmentType(HL7SegmentType.SegmentType.obx));

                //ORC COMMON ORDER//
                this.segTypeList.Add(new HL7SegmentType(HL7SegmentType.SegmentType.orc));

                //RXA PHARMACY/TREATMENT ADMINISTRATION//
                this.segTypeList.Add(new HL7SegmentType(HL7SegmentType.SegmentType.rxa));

                //RXR PHARMACY ROUTE//
                this.segTypeList.Add(new HL7SegmentType(HL7SegmentType.SegmentType.rxr));
            }
            else
            {
                // The caller's list object is stored directly, not copied.
                this.segTypeList = segTypeList;
            }

            // Stored for reference; customValues below records whether it actually holds values.
            this.fieldValueColl = fieldValueColl;
            if (this.fieldValueColl != null)
            {
                if (ValneVo.NotNullOrEmpty<HL7FieldValue>(this.fieldValueColl.fieldValueList))
                {
                    customValues = true;
                }
            }

            // Stored before any builder runs, because MSH, EVN, PID and OBX choose their layout
            // from it.
            this.phin = phin;
            // Computed before the sort and checked just after it, so a null or empty list never
            // reaches the dictionaries or the database.
            readySegTypeList = ValneVo.NotNullOrEmpty<HL7SegmentType>(this.segTypeList);

            // Sorting with CompareSegmentType lets every SearchList_GetFirstMatching call in the
            // message methods use the same comparer.
            ValneVo.Sort<HL7SegmentType>(ref this.segTypeList, HL7SegmentType.CompareSegmentType());
            //if desired segments is empty - stop
            if (!readySegTypeList)
            {
                wrap.addError("No desired segments were provided.");
                return wrap;
            }

            // The same lazy, once-per-process dictionary setup as in createCustomMessage.
            if (HL7FieldDictionary.fieldDict == null)
            {
                HL7FieldDictionary.SetupFieldDictionary();
            }

            if (HL7SegmentDictionary.sDict == null)
            {
                HL7SegmentDictionary.SetupSegmentDictionary();
            }
            // The shared admin instance supplies the current location ID used for the NPI lookups
            // and the counter used in generated control IDs.
            admin = NORMETOAdmin.Admin;
            this.messageDateTime = messageDateTime;
            this.acctid = acctid;
            this.msgType = msgType;
            this.subMessageType = subMessageType;

            // The receiving facility name argument becomes only the namespace part of the
            // receiving facility in MSH; the other two parts come from the public fields.
            receivingFacilityNamespaceId = receivingFacilityName;

            this.acceptAckType = acceptAckType;
            this.appAckType = appAckType;
            // comp supplies the office name and the group NPI used in MSH and EVN. Both are read
            // for the current location, NORMETOAdmin.Admin.locid.
            comp = admin.getComp();


            // Names the data sections PatientWithInfo is asked to load: demographics, MedComp
            // race, ethnicity and diagnoses, observations, immunizations and the last appointment.
            // InsertIntoSortedList keeps the names ordered by NORMETOString.CompareNormal as they
            // are added.
            List<String> pList = new List<String>();
            ValneVo.InsertIntoSortedList<String>(ref pList, "Patient", NORMETOString.CompareNormal());
            ValneVo.InsertIntoSortedList<String>(ref pList, "MedComp-All", NORMETOString.CompareNormal());
            ValneVo.InsertIntoSortedList<String>(ref pList, "MedComp-Race", NORMETOString.CompareNormal());
            ValneVo.InsertIntoSortedList<String>(ref pList, "MedComp-Ethnicity", NORMETOString.CompareNormal());
            ValneVo.InsertIntoSortedList<String>(ref pList, "MedComp-DiagsAndProblems", NORMETOString.CompareNormal());
            ValneVo.InsertIntoSortedList<String>(ref pList, "Observations-All", NORMETOString.CompareNormal());
            ValneVo.InsertIntoSortedList<String>(ref pList, "Immunizations-All", NORMETOString.CompareNormal());
            ValneVo.InsertIntoSortedList<String>(ref pList, "Appointment-Last", NORMETOString.CompareNormal());

            // acctid was assigned from a non-nullable argument a few lines above, so .Value cannot
            // fail here.
            patW = new PatientWithInfo(this.acctid.Value, true, pList);

            // A patient that could not be loaded ends the build before any message method runs,
            // leaving wrap without segments.
            if (patW.pat == null)
            {
                wrap.addError( "Could not retrieve the current patient.");
                return wrap;
            }

            // Only ADT demands an appointment up front. The other types pass patW.lastAppt to PV1
            // even when it is null, and create_PV1_Segment then writes only the set ID and the
            // patient class.
            if (patW.lastAppt == null && this.msgType.Equals(HL7Message.MessageType.ADT))
            {
                wrap.addError( "A patient must have a previous appointment.");
                return wrap;
            }

            // Dispatch on msgType. A type not listed in this chain leaves wrap with no segments
            // and no error.
            if (msgType.Equals(HL7Message.MessageType.ADT))
            {
                create_ADT_Message();
            }
            else if (msgType.Equals(HL7Message.MessageType.VXU))
            {
                create_VXU_Message();
            }
            else if (msgType.Equals(HL7Message.MessageType.ORM))
            {
                create_ORM_Message();
            }
            else if (msgType.Equals(HL7Message.MessageType.MDM))
            {
                create_MDM_Message();
            }
            else if (msgType.Equals(HL7Message.MessageType.QRY))
            {
                create_QRY_Message();
            }

            return wrap;
        }

        /// <summary>
        /// Admit / discharge / transfer message
        /// </summary>
        private void create_ADT_Message()
        {
            // The defaults describe an update (A08 with structure ADT_A01), and the chain below
            // overrides them by subMessageType; an unknown word keeps the defaults. Example:
            // "discharge" gives ADT^A03^ADT_A03, "delete" gives ADT^A29^ADT_A01 and "merge" gives
            // ADT^A18^ADT_A01.
            messageType = "ADT";
            messageTypeCode = "A08";
            parentTypeCode = "ADT_A01";

            // "admit" and "create" both map to A01.
            if (subMessageType.Equals("admit") || subMessageType.Equals("create"))
            {
                messageTypeCode = "A01";
            }
            else if (subMessageType.Equals("discharge"))
            {
                messageTypeCode = "A03";
                parentTypeCode = "ADT_A03";
            }
            else if (subMessageType.Equals("register"))
            {
                messageTypeCode = "A04";
            }
            else if (subMessageType.Equals("update"))
            {
                messageTypeCode = "A08";
            }
            else if (subMessageType.Equals("delete"))
            {
                messageTypeCode = "A29";
            }
            else if (subMessageType.Equals("merge"))
            {
                messageTypeCode = "A18";
            }



            // This message receives segments only at the end, through wrap.segList; the builders
            // below never touch it directly.
            HL7Message hl7Msg = new HL7Message();
            HL7SegmentType currSegType = null;
            //create the MSH segment
            currSegType = ValneVo.SearchList_GetFirstMatching<HL7SegmentType>(new HL7SegmentType(HL7SegmentType.SegmentType.msh), segTypeList, HL7SegmentType.CompareSegmentType());
            // Each builder runs only when its type is in segTypeList. The order of these calls
            // fixes the output order: MSH, EVN, PID, PV1, PV2, then OBX and DG1 in an order that
            // depends on the event.
            if(currSegType != null)
                create_MSH_Segment();

            //create the EVN segment
            currSegType = ValneVo.SearchList_GetFirstMatching<HL7SegmentType>(new HL7SegmentType(HL7SegmentType.SegmentType.evn), segTypeList, HL7SegmentType.CompareSegmentType());
            if(currSegType != null)
                create_EVN_Segment();

            //create the PID segment
            currSegType = ValneVo.SearchList_GetFirstMatching<HL7SegmentType>(new HL7SegmentType(HL7SegmentType.SegmentType.pid), segTypeList, HL7SegmentType.CompareSegmentType());
            // PID reads demographics from patW. Its audit entries are recorded only when PID
            // completes without an early return.
            if(currSegType != null)
                create_PID_Segment(patW);

            //create the PV1 segment
            currSegType = ValneVo.SearchList_GetFirstMatching<HL7SegmentType>(new HL7SegmentType(HL7SegmentType.SegmentType.pv1), segTypeList, HL7SegmentType.CompareSegmentType());
            // lastAppt is non-null here because createMessage rejects an ADT without one.
            if(currSegType != null)
                create_PV1_Segment(patW.lastAppt);

            // PV2 is added even when the appointment has no admit reason code, in which case the
            // segment is empty.
            currSegType = ValneVo.SearchList_GetFirstMatching<HL7SegmentType>(new HL7SegmentType(HL7SegmentType.SegmentType.pv2), segTypeList, HL7SegmentType.CompareSegmentType());
            if(currSegType != null)
                create_PV2_Segment(patW.lastAppt);

            // A discharge emits DG1 before OBX; every other ADT event emits OBX before DG1.
            if (subMessageType.Equals("discharge"))
            {
                //create the DG1 segments for diagnosis
                currSegType = ValneVo.SearchList_GetFirstMatching<HL7SegmentType>(new HL7SegmentType(HL7SegmentType.SegmentType.dg1), segTypeList, HL7SegmentType.CompareSegmentType());
                if (currSegType != null)
                {
                    // Diagnoses are copied only when the container has entries. The audit entry is
                    // recorded and merged into wrap.alAddWrap before the segments are built, so
                    // the copy is logged even if an individual DG1 is later rejected.
                    if (NORMETOObjectListContainer_Base<problemWrapper>.NotNullOrEmpty(patW.mcDiagListCont))
                    {
                        AuditLog_RecordAction.convertAndAdd2(patW.alAddWrapMcDiagListCont, NORMETOAdmin.DataActionType.Copy, "Copying", "to HL7 message->DG1 segment");
                        AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref wrap.alAddWrap, patW.alAddWrapMcDiagListCont);

                        create_DG1_Segments(patW.mcDiagListCont.list);
                    }
                }

                //create the OBX segments
                currSegType = ValneVo.SearchList_GetFirstMatching<HL7SegmentType>(new HL7SegmentType(HL7SegmentType.SegmentType.obx), segTypeList, HL7SegmentType.CompareSegmentType());
                if (currSegType != null)
                {
                    if (NORMETOObjectListContainer_Base<File>.NotNullOrEmpty(patW.obsListCont))
                    {
                        // Only Observation objects are taken from the container. If none remain,
                        // neither OBX segments nor an audit entry are added.
                        List<Observation> obsList = patW.obsListCont.getObjListOfType<Observation>();
                        if (ValneVo.NotNullOrEmpty<Observation>(obsList))
                        {
                            AuditLog_RecordAction.convertAndAdd2(patW.alAddWrapObsListCont, NORMETOAdmin.DataActionType.Copy, "Copying", "to HL7 message->OBX segment");
                            AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref wrap.alAddWrap, patW.alAddWrapObsListCont);

                            create_OBX_Segments(obsList);
                        }
                    }
                }

            }
            else
            {
                //create the OBX segments

                currSegType = ValneVo.SearchList_GetFirstMatching<HL7SegmentType>(new HL7SegmentType(HL7SegmentType.SegmentType.obx), segTypeList, HL7SegmentType.CompareSegmentType());
                if (currSegType != null)
                {
                    if (NORMETOObjectListContainer_Base<File>.NotNullOrEmpty(patW.obsListCont))
                    {
                        List<Observation> obsList = patW.obsListCont.getObjListOfType<Observation>();
                        if (ValneVo.NotNullOrEmpty<Observation>(obsList))
                        {
                            AuditLog_RecordAction.convertAndAdd2(patW.alAddWrapObsListCont, NORMETOAdmin.DataActionType.Copy, "Copying", "to HL7 message->OBX segment");
                            AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref wrap.alAddWrap, patW.alAddWrapObsListCont);

                            create_OBX_Segments(obsList);
                        }
                    }
                }

                //create the DG1 segments for diagnosis
                currSegType = ValneVo.SearchList_GetFirstMatching<HL7SegmentType>(new HL7SegmentType(HL7SegmentType.SegmentType.dg1), segTypeList, HL7SegmentType.CompareSegmentType());
                // The same DG1 handling as in the discharge branch, placed after the OBX segments.
                if (currSegType != null)
                {
                    if (NORMETOObjectListContainer_Base<problemWrapper>.NotNullOrEmpty(patW.mcDiagListCont))
                    {
                        AuditLog_RecordAction.convertAndAdd2(patW.alAddWrapMcDiagListCont, NORMETOAdmin.DataActionType.Copy, "Copying", "to HL7 message->DG1 segment");
                        AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref wrap.alAddWrap, patW.alAddWrapMcDiagListCont);

                        create_DG1_Segments(patW.mcDiagListCont.list);
                    }
                }

            }

            // All segments the builders added, in call order, go into the message together.
            hl7Msg.addSegments(wrap.segList);

            // Appended to wrap.msg; segments that failed validation are simply absent from the
            // text.
            wrap.msg.Append(hl7Msg.buildMsg());
        }

        /// <summary>
        /// Immunization Message
        /// </summary>
        private void create_VXU_Message()
        {

            // Sets msgType to the value that createMessage's dispatch already matched, and fixes
            // the codes to VXU^V04^VXU_V04.
            msgType = HL7Message.MessageType.VXU;
            messageType = "VXU";
            messageTypeCode = "V04";
            parentTypeCode = "VXU_V04";

            //build hl7 structure and add messages to it
            HL7Message hl7Msg = new HL7Message();
            // Output order: MSH, PID, PD1, the NK1 segments, then for each immunization its ORC,
            // RXA and RXR followed by its OBX segments.
            HL7SegmentType currSegType = null;
            //create the MSH segment
            currSegType = ValneVo.SearchList_GetFirstMatching<HL7SegmentType>(new HL7SegmentType(HL7SegmentType.SegmentType.msh), segTypeList, HL7SegmentType.CompareSegmentType());
            if(currSegType != null)
                create_MSH_Segment();

            //create the PID segment
            currSegType = ValneVo.SearchList_GetFirstMatching<HL7SegmentType>(new HL7SegmentType(HL7SegmentType.SegmentType.pid), segTypeList, HL7SegmentType.CompareSegmentType());
            if(currSegType != null)
                create_PID_Segment(patW);

            //create the PD1 segment
            currSegType = ValneVo.SearchList_GetFirstMatching<HL7SegmentType>(new HL7SegmentType(HL7SegmentType.SegmentType.pd1), segTypeList, HL7SegmentType.CompareSegmentType());
            if (currSegType != null)
                create_PD1_Segment(patW.pat);

            //create the NK1 segment
            currSegType = ValneVo.SearchList_GetFirstMatching<HL7SegmentType>(new HL7SegmentType(HL7SegmentType.SegmentType.nk1), segTypeList, HL7SegmentType.CompareSegmentType());
            // One NK1 per next-of-kin entry, numbered from 1 by list position. An entry that fails
            // validation adds an error and is dropped, but still uses up its set ID, so the
            // numbers may have gaps.
            if (currSegType != null && ValneVo.NotNullOrEmpty<NextOfKin>(patW.nextOfKinList))
            {
                AuditLog_RecordAction.convertAndAdd2(patW.alAddWrapNextOfKinList, NORMETOAdmin.DataActionType.Copy, "Copying", "to HL7 message->NK1 segment");
                AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref wrap.alAddWrap, patW.alAddWrapNextOfKinList);

                for (int i = 0; i < patW.nextOfKinList.Count; i++)
                    create_NK1_Segment(i + 1, patW.nextOfKinList[i]);
            }

            // All four lookups happen up front so that a single audit entry can name every segment
            // type that will carry immunization data.
            currSegType = ValneVo.SearchList_GetFirstMatching<HL7SegmentType>(new HL7SegmentType(HL7SegmentType.SegmentType.orc), segTypeList, HL7SegmentType.CompareSegmentType());
            HL7SegmentType currSegType2 = ValneVo.SearchList_GetFirstMatching<HL7SegmentType>(new HL7SegmentType(HL7SegmentType.SegmentType.rxa), segTypeList, HL7SegmentType.CompareSegmentType());
            HL7SegmentType currSegType3 = ValneVo.SearchList_GetFirstMatching<HL7SegmentType>(new HL7SegmentType(HL7SegmentType.SegmentType.rxr), segTypeList, HL7SegmentType.CompareSegmentType());
            HL7SegmentType currSegType4 = ValneVo.SearchList_GetFirstMatching<HL7SegmentType>(new HL7SegmentType(HL7SegmentType.SegmentType.obx), segTypeList, HL7SegmentType.CompareSegmentType());
            // Nothing immunization-related is built unless the patient has immunizations and at
            // least one of ORC, RXA, RXR or OBX is requested.
            if (NORMETOObjectListContainer_Base<File>.NotNullOrEmpty(patW.immzListCont) && ((currSegType != null) || (currSegType2 != null) || (currSegType3 != null) || (currSegType4 != null)))
            {
                // The list starts as null and ValneVo.Add fills it. It is joined into text
                // such as "ORC, RXA and OBX" for the audit description.
                List<String> objTypeList = null;
                if (currSegType != null) ValneVo.Add<String>(ref objTypeList, "ORC");
                if (currSegType2 != null) ValneVo.Add<String>(ref objTypeList, "RXA");
                if (currSegType3 != null) ValneVo.Add<String>(ref objTypeList, "RXR");
                if (currSegType4 != null) ValneVo.Add<String>(ref objTypeList, "OBX");
                AuditLog_RecordAction.convertAndAdd2(patW.alAddWrapImmzList, NORMETOAdmin.DataActionType.Copy, "Copying", "to HL7 message->" + NORMETOString.getConjunctiveStrFromList(objTypeList) + " segment");
                AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref wrap.alAddWrap, patW.alAddWrapImmzList);

                // Immunizations are read through the sub-container that getSubForComparer returns
                // for File.CompareCustom4. A null sub-container leaves the list null and skips the
                // loop.
                List<File> immzList = null;
                if (patW.immzListCont != null)
                {
                    NORMETOObjectListContainer_Sub<File> subImmzListCont = patW.immzListCont.getSubForComparer(File.CompareCustom4());
                    if (subImmzListCont != null)
                        immzList = subImmzListCont.list;
                }
                if (ValneVo.NotNullOrEmpty<File>(immzList))
                {
                    for (Int32 k = 0; k < immzList.Count; k++)
                    {
                        // Entries whose payload is not an Immunization are skipped.
                        if (immzList[k].obj == null || !(immzList[k].obj is Immunization)) continue;

                            Immunization immunz = (Immunization)immzList[k].obj;

                            // Immunizations flagged with errors get no ORC, RXA or RXR, but they
                            // still go through the funding check and can still produce OBX
                            // segments.
                            if (!immunz.ContainsErrors)
                            {
                                if (currSegType != null) create_ORC_Segment(immunz);
                                if (currSegType2 != null) create_RXA_Segment(immunz);
                                if (currSegType3 != null) create_RXR_Segment(immunz);
                            }

                            // Funding rule: completion status CP or PA with notes code 00 requires
                            // a related observation whose identifier is 64994-7. Without one, the
                            // dialog is shown and the loop moves to the next immunization. This
                            // skips the OBX segments only; any ORC, RXA and RXR built just above
                            // stay in the message.
                            if (!String.IsNullOrEmpty(immunz.CompletionStatus) && immunz.NotesCode != null)
                            {
                                if ((immunz.CompletionStatus.Equals("CP") || immunz.CompletionStatus.Equals("PA")) && immunz.NotesCode.Code.Equals("00"))
                                {
                                    Boolean foundFunding = false;
                                    // Scans every related observation; a single match is enough to
                                    // pass the check.
                                    foreach (Observation tempObs in immunz.RelatedObs)
                                    {
                                        if (tempObs.Identifier != null)
                                        {
                                            if (tempObs.Identifier.Identifier.Equals("64994-7"))
                                                foundFunding = true;
                                        }
                                    }

                                    // The dialog is modal, so the build waits until the user
                                    // closes it.
                                    if (!foundFunding)
                                    {
                                        System.Windows.Forms.MessageBox.Show("If an Immunization's status is \"complete\" or \"partially administered\", while the notes code is for a \"new immunization\"," +
                                            "then you need to include an Observation with the primary being for \"Vaccine funding program eligibility category (LOINC code 64994-7).\"" + Environment.NewLine +
                                            "Therefore, this Immunization will not be apart of the message.");
                                        continue;
                                    }
                                }
                            }

                            // OBX set IDs restart at 1 for each immunization. Example: with no
                            // errors, three observations get 1, 2 and 3; once wrap holds any
                            // error, even one from an earlier segment, the counter stops
                            // advancing.
                            if (immunz.RelatedObs != null && currSegType4 != null)
                            {
                                Int32 i = 1;
                                foreach (Observation obs in immunz.RelatedObs)
                                {
                                    create_OBX_Segment(i, obs);
                                    if (!wrap.errExists) i++;
                                }
                            }
                    }
                }
            }

            //add segment to the msg
            hl7Msg.addSegments(wrap.segList);
            // Everything built above, in call order, becomes the message text.
            wrap.msg.Append(hl7Msg.buildMsg());
        }

        /// <summary>
        /// Common order message
        /// </summary>
        private void create_ORM_Message()
        {
            //create common order message
            msgType = HL7Message.MessageType.ORM;
            // Fixed codes ORM^O01^ORM_O01. MSH, PID, PV1, ORC and OBR are built in that order when
            // requested.
            messageType = "ORM";

            messageTypeCode = "O01";
            parentTypeCode = "ORM_O01";

            //build hl7 structure and add messages to it
            HL7Message hl7Msg = new HL7Message();
            HL7SegmentType currSegType = null;
            //create the MSH segment
            currSegType = ValneVo.SearchList_GetFirstMatching<HL7SegmentType>(new HL7SegmentType(HL7SegmentType.SegmentType.msh), segTypeList, HL7SegmentType.CompareSegmentType());
            if(currSegType != null)
                create_MSH_Segment();

            //create the PID segment
            currSegType = ValneVo.SearchList_GetFirstMatching<HL7SegmentType>(new HL7SegmentType(HL7SegmentType.SegmentType.pid), segTypeList, HL7SegmentType.CompareSegmentType());
            if(currSegType != null)
                create_PID_Segment(patW);

            // PV1 receives patW.lastAppt, which may be null for ORM; the builder then writes only
            // the set ID and the patient class.
            currSegType = ValneVo.SearchList_GetFirstMatching<HL7SegmentType>(new HL7SegmentType(HL7SegmentType.SegmentType.pv1), segTypeList, HL7SegmentType.CompareSegmentType());
            if(currSegType != null)
            {
                create_PV1_Segment(patW.lastAppt);
            }

            currSegType = ValneVo.SearchList_GetFirstMatching<HL7SegmentType>(new HL7SegmentType(HL7SegmentType.SegmentType.orc), segTypeList, HL7SegmentType.CompareSegmentType());
            if(currSegType != null)
                create_ORC_Segment(null);

            currSegType = ValneVo.SearchList_GetFirstMatching<HL7SegmentType>(new HL7SegmentType(HL7SegmentType.SegmentType.obr), segTypeList, HL7SegmentType.CompareSegmentType());
            if(currSegType != null)
                create_OBR_Segment();

            //add segment to the msg
            hl7Msg.addSegments(wrap.segList);
            wrap.msg.Append(hl7Msg.buildMsg());
        }

        private void create_MDM_Message()
        {
            msgType = HL7Message.MessageType.MDM;
            // "provide" maps to T02 and "delete" to T09. Any other word leaves messageTypeCode and
            // parentTypeCode as they already were on this instance, which is null on a fresh one.
            messageType = "MDM";
            
            if (subMessageType.Equals("provide"))
            {
                messageTypeCode = "T02";
                parentTypeCode = "MDM_T02";
            }
            else if (subMessageType.Equals("delete"))
            {
                messageTypeCode = "T09";
                parentTypeCode = "MDM_T09";
            }
            // Segment order: MSH, EVN (for delete only), PID, PV1, then OBX for provide or TXA for
            // delete.
            HL7Message hl7Msg = new HL7Message();
            HL7SegmentType currSegType = null;
            //create the MSH segment
            currSegType = ValneVo.SearchList_GetFirstMatching<HL7SegmentType>(new HL7SegmentType(HL7SegmentType.SegmentType.msh), segTypeList, HL7SegmentType.CompareSegmentType());
            if (currSegType != null)
                create_MSH_Segment();

            // EVN is built only for the delete event.
            if (subMessageType.Equals("delete"))
            {
                //create the EVN segment
                currSegType = ValneVo.SearchList_GetFirstMatching<HL7SegmentType>(new HL7SegmentType(HL7SegmentType.SegmentType.evn), segTypeList, HL7SegmentType.CompareSegmentType());
                if (currSegType != null)
                    create_EVN_Segment();
            }

            //create the PID segment
            currSegType = ValneVo.SearchList_GetFirstMatching<HL7SegmentType>(new HL7SegmentType(HL7SegmentType.SegmentType.pid), segTypeList, HL7SegmentType.CompareSegmentType());
            if (currSegType != null)
                create_PID_Segment(patW);


            //add pv1 segment
            //optional
            currSegType = ValneVo.SearchList_GetFirstMatching<HL7SegmentType>(new HL7SegmentType(HL7SegmentType.SegmentType.pv1), segTypeList, HL7SegmentType.CompareSegmentType());
            if (currSegType != null)
            {
                create_PV1_Segment(patW.lastAppt);
            }

            if (subMessageType.Equals("provide"))
            {
                currSegType = ValneVo.SearchList_GetFirstMatching<HL7SegmentType>(new HL7SegmentType(HL7SegmentType.SegmentType.obx), segTypeList, HL7SegmentType.CompareSegmentType());
                if (currSegType != null)
                    create_OBX_Segment(1, null);
            }

            if (subMessageType.Equals("delete"))
            {
                currSegType = ValneVo.SearchList_GetFirstMatching<HL7SegmentType>(new HL7SegmentType(HL7SegmentType.SegmentType.txa), segTypeList, HL7SegmentType.CompareSegmentType());
                if (currSegType != null)
                    create_TXA_segment(1);
            }

            wrap.msg.Append(hl7Msg.buildMsg());
        }

        private void create_QRY_Message()
        {
            msgType = HL7Message.MessageType.QRY;
            messageType = "QRY";

            // Fixed codes QRY^T12^QRY_T12. MSH, QRD and QRF are built in that order when
            // requested.
            messageTypeCode = "T12";
            parentTypeCode = "QRY_T12";

            // The QRD and QRF builders reach this message only through wrap.segList, like the
            // other builders.
            HL7Message hl7Msg = new HL7Message();
            HL7SegmentType currSegType = null;
            //create the MSH segment
            currSegType = ValneVo.SearchList_GetFirstMatching<HL7SegmentType>(new HL7SegmentType(HL7SegmentType.SegmentType.msh), segTypeList, HL7SegmentType.CompareSegmentType());
            if(currSegType != null)
                create_MSH_Segment();

            currSegType = ValneVo.SearchList_GetFirstMatching<HL7SegmentType>(new HL7SegmentType(HL7SegmentType.SegmentType.qrd), segTypeList, HL7SegmentType.CompareSegmentType());
            if (currSegType != null)
                create_QRD_segment();

            currSegType = ValneVo.SearchList_GetFirstMatching<HL7SegmentType>(new HL7SegmentType(HL7SegmentType.SegmentType.qrf), segTypeList, HL7SegmentType.CompareSegmentType());
            if (currSegType != null)
                create_QRF_segment();

            //add segment to the msg
            hl7Msg.addSegments(wrap.segList);
            wrap.msg.Append(hl7Msg.buildMsg());
        }

        #region create segment methods

        #region Discharging
        /// <summary>
		/// creates a DG1 segments and adds them to the segment list
		/// used for a discharge summary
		/// </summary>
        private void create_DG1_Segments(List<problemWrapper> diagList)
		{
            // Set IDs start at 1 and advance for every problemWrapper entry, even when its DG1 is
            // rejected for a missing type, so rejected diagnoses leave gaps in the numbering.
            Int32 i = 1;
            foreach (Object obj in diagList)
            {
                if (obj is problemWrapper)
                {
                    problemWrapper probW = (problemWrapper)obj;
                    create_DG1_Segment(i, probW.Problem);
                    i++;
                }
            }
		}

        private void create_OBX_Segments(List<Observation> obsList)
        {
            // An empty list is reported as an error. Both ADT call sites check for a non-empty
            // list first, so this branch matters only for other callers.
            if (obsList.Count == 0)
            {
                wrap.addError("You must include at least one Observation with the current patient.");
                return;
            }
            else
            {
                // Set IDs are 1-based while the list is 0-based, hence obsList[i - 1]. A rejected
                // observation still uses up its number.
                for (Int32 i = 1; i <= obsList.Count; i++)
                {
                    create_OBX_Segment(i, obsList[i - 1]);
                }
            }
        }
        #endregion

        #region VXU - Immunization
		/// <summary>
		/// creates a MSH segment and adds it to the segment list
		/// </summary>
        private void create_MSH_Segment()
		{
			//create the segment
            HL7Segment hl7Seg = null;
            // PHIN layout: a fixed sending application, the office name as sending facility, a
            // minute-precision time, a fixed message profile, and no receiving application,
            // acknowledgement or responsible-organization fields.
            if (phin)
            {
                hl7Seg = new HL7Segment("msh_phin");

                //msh-1, field seperator
                hl7Seg.addField("msh_phin", HL7Segment.MSH_PHIN.Encoding_Characters, null, null, "^~\\&");

                //msh-3,  sending application
                hl7Seg.addField("msh_phin", HL7Segment.MSH_PHIN.Sending_Application, HL7Segment.MSH_PHIN.Namespace_ID, null, "GarteLix");

                //msh-4, sending facility
                hl7Seg.addField("msh_phin", HL7Segment.MSH_PHIN.Sending_Facility, HL7Segment.MSH_PHIN.Namespace_ID, null, comp.name);
                // For ADT, the group NPI for the current location goes into MSH-4 with type NPI. A
                // missing NPI adds an error and returns before wrap.addSegment, so the message
                // gets no MSH.
                if (msgType.Equals(HL7Message.MessageType.ADT))
                {
                    if (!String.IsNullOrEmpty(comp.getGroupNPI(NORMETOAdmin.Admin.locid)))
                    {
                        hl7Seg.addField("msh_phin", HL7Segment.MSH_PHIN.Sending_Facility, HL7Segment.MSH_PHIN.Universal_ID, null, comp.getGroupNPI(NORMETOAdmin.Admin.locid));
                        hl7Seg.addField("msh_phin", HL7Segment.MSH_PHIN.Sending_Facility, HL7Segment.MSH_PHIN.Universal_ID_Type, null, "NPI");
                    }
                    else
                    {
                        wrap.addError("The office NPI number has not been recorded.");
                        return;
                    }
                }
                // Only the namespace part of the receiving facility is written in this layout.
                hl7Seg.addField("msh_phin", HL7Segment.MSH_PHIN.Receiving_Facility, HL7Segment.MSH_PHIN.Namespace_ID, null, receivingFacilityNamespaceId);
                // yyyyMMddHHmm yields twelve digits with minute precision; for example 14:07 ends
                // the value with 1407.
                hl7Seg.addField("msh_phin", HL7Segment.MSH_PHIN.Date_Time_Of_Message, null, null, messageDateTime.ToString("yyyyMMddHHmm"));

                //msh-9, message type
                hl7Seg.addField("msh_phin", HL7Segment.MSH_PHIN.Message_Type, HL7Segment.MSH_PHIN.Message_Code, null, messageType);
                hl7Seg.addField("msh_phin", HL7Segment.MSH_PHIN.Message_Type, HL7Segment.MSH_PHIN.Trigger_Event, null, messageTypeCode);
                hl7Seg.addField("msh_phin", HL7Segment.MSH_PHIN.Message_Type, HL7Segment.MSH_PHIN.Message_Structure, null, parentTypeCode);

                // Control ID choice: a caller-set messageControlId wins. Otherwise the ID is the
                // NPI, then "_HL7251_", then the value returned by admin.updateMessageCountHL7; an
                // NPI of 1234567890 with a returned count of 42 gives 1234567890_HL7251_42. With
                // neither available, the segment is dropped with an error.
                if (!string.IsNullOrEmpty(messageControlId))
                {
                    wrap.msgCtrlId = messageControlId;
                    hl7Seg.addField("msh_phin", HL7Segment.MSH_PHIN.Message_Control_ID, null, null, messageControlId);
                }
                else if (!String.IsNullOrEmpty(comp.getGroupNPI(NORMETOAdmin.Admin.locid)))
                {
                    string messageCount = comp.getGroupNPI(NORMETOAdmin.Admin.locid) + "_HL7251_" + admin.updateMessageCountHL7().ToString();
                    wrap.msgCtrlId = messageCount;
                    hl7Seg.addField("msh_phin", HL7Segment.MSH_PHIN.Message_Control_ID, null, null, messageCount);
                }
                else
                {
                    wrap.addError("The office NPI number has not been recorded.");
                    return;
                }

                //msh-11, once control type
                hl7Seg.addField("msh_phin", HL7Segment.MSH_PHIN.Processing_ID, null, null, "P");

                //msh-12, hl7 version nuber
                hl7Seg.addField("msh_phin", HL7Segment.MSH_PHIN.Version_ID, null, null, "2.5.1");
                
                // A fixed four-part message profile identifier; none of the public fields change
                // it.
                hl7Seg.addField("msh_phin", HL7Segment.MSH_PHIN.Message_Profile_Identifier, HL7Segment.MSH_PHIN.Entity_Identifier, null, "PH_SS-NoAck");
                hl7Seg.addField("msh_phin", HL7Segment.MSH_PHIN.Message_Profile_Identifier, HL7Segment.MSH_PHIN.Namespace_ID, null, "SS Sender");
                hl7Seg.addField("msh_phin", HL7Segment.MSH_PHIN.Message_Profile_Identifier, HL7Segment.MSH_PHIN.Universal_ID, null, "2.16.840.1.114222.4.10.3");
                hl7Seg.addField("msh_phin", HL7Segment.MSH_PHIN.Message_Profile_Identifier, HL7Segment.MSH_PHIN.Universal_ID_Type, null, "ISO");
            }
            else
            {
                // Plain layout: the caller's public fields take priority, with defaults drawn from
                // the office record.
                hl7Seg = new HL7Segment("msh");

                //msh-1, field seperator
                hl7Seg.addField("msh", HL7Segment.MSH.Encoding_Characters, null, null, "^~\\&");
                // A non-empty value in either sending-application field switches to the caller's
                // three components; otherwise only the fixed namespace is written.
                if (!String.IsNullOrEmpty(sendingApplicationNamespaceId) || !String.IsNullOrEmpty(sendingApplicationUniversalId))
                {
                    hl7Seg.addField("msh", HL7Segment.MSH.Sending_Application, HL7Segment.MSH.Namespace_ID, null, sendingApplicationNamespaceId);
                    hl7Seg.addField("msh", HL7Segment.MSH.Sending_Application, HL7Segment.MSH.Universal_ID, null, sendingApplicationUniversalId);
                    hl7Seg.addField("msh", HL7Segment.MSH.Sending_Application, HL7Segment.MSH.Universal_ID_Type, null, sendingApplicationUniversalIdType);
                }
                else
                {
                    //msh-3,  sending application
                    hl7Seg.addField("msh", HL7Segment.MSH.Sending_Application, HL7Segment.MSH.Namespace_ID, null, "GarteLix");
                }

                // A caller-set sending facility wins. Otherwise ADT requires the group NPI,
                // written as universal ID with type NPI and no namespace, while the other types
                // use the office name as namespace and no NPI.
                if (!String.IsNullOrEmpty(sendingFacilityNamespaceId) || !String.IsNullOrEmpty(sendingFacilityUniversalId))
                {
                    hl7Seg.addField("msh", HL7Segment.MSH.Sending_Facility, HL7Segment.MSH.Namespace_ID, null, sendingFacilityNamespaceId);
                    hl7Seg.addField("msh", HL7Segment.MSH.Sending_Facility, HL7Segment.MSH.Universal_ID, null, sendingFacilityUniversalId);
                    hl7Seg.addField("msh", HL7Segment.MSH.Sending_Facility, HL7Segment.MSH.Universal_ID_Type, null, sendingFacilityUniversalIdType);
                }
                else
                {
                    if (msgType.Equals(HL7Message.MessageType.ADT))
                    {
                        if (!String.IsNullOrEmpty(comp.getGroupNPI(NORMETOAdmin.Admin.locid)))
                        {
                            hl7Seg.addField("msh", HL7Segment.MSH.Sending_Facility, HL7Segment.MSH.Universal_ID, null, comp.getGroupNPI(NORMETOAdmin.Admin.locid));
                            hl7Seg.addField("msh", HL7Segment.MSH.Sending_Facility, HL7Segment.MSH.Universal_ID_Type, null, "NPI");
                        }
                        else
                        {
                            wrap.addError("The office NPI number has not been recorded.");
                            return;
                        }
                    }
                    else
                    {
                        //msh-4, sending facility
                        hl7Seg.addField("msh", HL7Segment.MSH.Sending_Facility, HL7Segment.MSH.Namespace_ID, null, comp.name);
                    }
                }

                // Receiving application and facility parts are written as they stand, including
                // null parts.
                hl7Seg.addField("msh", HL7Segment.MSH.Receiving_Application, HL7Segment.MSH.Namespace_ID, null, receivingApplicationNamespaceId);
                hl7Seg.addField("msh", HL7Segment.MSH.Receiving_Application, HL7Segment.MSH.Universal_ID, null, receivingApplicationUniversalId);
                hl7Seg.addField("msh", HL7Segment.MSH.Receiving_Application, HL7Segment.MSH.Universal_ID_Type, null, receivingApplicationUniversalIdType);

                hl7Seg.addField("msh", HL7Segment.MSH.Receiving_Facility, HL7Segment.MSH.Namespace_ID, null, receivingFacilityNamespaceId);
                hl7Seg.addField("msh", HL7Segment.MSH.Receiving_Facility, HL7Segment.MSH.Universal_ID, null, receivingFacilityUniversalId);
                hl7Seg.addField("msh", HL7Segment.MSH.Receiving_Facility, HL7Segment.MSH.Universal_ID_Type, null, receivingFacilityUniversalIdType);
                // Formatted through ccdWrapper.formatTime here, rather than the fixed minute
                // pattern of the PHIN layout.
                hl7Seg.addField("msh", HL7Segment.MSH.Date_Time_Of_Message, null, null, ccdWrapper.formatTime(messageDateTime));

                //msh-9, message type
                hl7Seg.addField("msh", HL7Segment.MSH.Message_Type, HL7Segment.MSH.Message_Code, null, messageType);
                hl7Seg.addField("msh", HL7Segment.MSH.Message_Type, HL7Segment.MSH.Trigger_Event, null, messageTypeCode);
                hl7Seg.addField("msh", HL7Segment.MSH.Message_Type, HL7Segment.MSH.Message_Structure, null, parentTypeCode);

                // The same control-ID rule as in the PHIN branch; it also drops the segment when
                // there is neither a caller ID nor an NPI.
                if (!string.IsNullOrEmpty(messageControlId))
                {
                    wrap.msgCtrlId = messageControlId;
                    hl7Seg.addField("msh", HL7Segment.MSH.Message_Control_ID, null, null, messageControlId);
                }
                else if (!String.IsNullOrEmpty(comp.getGroupNPI(NORMETOAdmin.Admin.locid)))
                {
                    string messageCount = comp.getGroupNPI(NORMETOAdmin.Admin.locid) + "_HL7251_" + admin.updateMessageCountHL7().ToString();
                    wrap.msgCtrlId = messageCount;
                    hl7Seg.addField("msh", HL7Segment.MSH.Message_Control_ID, null, null, messageCount);
                }
                else
                {
                    wrap.addError("The office NPI number has not been recorded.");
                    return;
                }

                //msh-11, once control type
                hl7Seg.addField("msh", HL7Segment.MSH.Processing_ID, null, null, "P");

                //msh-12, hl7 version nuber
                hl7Seg.addField("msh", HL7Segment.MSH.Version_ID, null, null, "2.5.1");

                // The acknowledgement types come straight from the createMessage arguments without
                // any check.
                hl7Seg.addField("msh", HL7Segment.MSH.Accept_Acknowledgement_Type, null, null, acceptAckType);
                hl7Seg.addField("msh", HL7Segment.MSH.Application_Acknowledgement_Type, null, null, appAckType);

                // A fixed two-part message profile identifier.
                hl7Seg.addField("msh", HL7Segment.MSH.Message_Profile_Identifier, HL7Segment.MSH.Entity_Identifier, null, "Z22");
                hl7Seg.addField("msh", HL7Segment.MSH.Message_Profile_Identifier, HL7Segment.MSH.Namespace_ID, null, "CDCPHINVS");

                // Responsible organizations come from the public fields. The assigning-authority
                // subcomponents are written only when their designator object is set, while name,
                // identifier type and identifier are always passed.
                hl7Seg.addField("msh", HL7Segment.MSH.Sending_Responsible_Organization, HL7Segment.MSH.Organization_Name, null, sendingOrganizationName);

                if (sendingOrganizationAssigningAuthority != null)
                {
                    hl7Seg.addField("msh", HL7Segment.MSH.Sending_Responsible_Organization, HL7Segment.MSH.Assigning_Authority, HL7Segment.MSH.Namespace_ID, sendingOrganizationAssigningAuthority.NamespaceId);
                    hl7Seg.addField("msh", HL7Segment.MSH.Sending_Responsible_Organization, HL7Segment.MSH.Assigning_Authority, HL7Segment.MSH.Universal_ID, sendingOrganizationAssigningAuthority.UniversalId);
                    hl7Seg.addField("msh", HL7Segment.MSH.Sending_Responsible_Organization, HL7Segment.MSH.Assigning_Authority, HL7Segment.MSH.Universal_ID_Type, sendingOrganizationAssigningAuthority.UniversalIdType);
                }
                hl7Seg.addField("msh", HL7Segment.MSH.Sending_Responsible_Organization, HL7Segment.MSH.Identifier_Type_Code, null, sendingOrganizationIdentifierTypeCode);
                hl7Seg.addField("msh", HL7Segment.MSH.Sending_Responsible_Organization, HL7Segment.MSH.Organization_Identifier, null, sendingOrganizationIdentifier);

                hl7Seg.addField("msh", HL7Segment.MSH.Receiving_Responsible_Organization, HL7Segment.MSH.Organization_Name, null, receivingOrganizationName);

                if (receivingOrganizationAssigningAuthority != null)
                {
                    hl7Seg.addField("msh", HL7Segment.MSH.Receiving_Responsible_Organization, HL7Segment.MSH.Assigning_Authority, HL7Segment.MSH.Namespace_ID, receivingOrganizationAssigningAuthority.NamespaceId);
                    hl7Seg.addField("msh", HL7Segment.MSH.Receiving_Responsible_Organization, HL7Segment.MSH.Assigning_Authority, HL7Segment.MSH.Universal_ID, receivingOrganizationAssigningAuthority.UniversalId);
                    hl7Seg.addField("msh", HL7Segment.MSH.Receiving_Responsible_Organization, HL7Segment.MSH.Assigning_Authority, HL7Segment.MSH.Universal_ID_Type, receivingOrganizationAssigningAuthority.UniversalIdType);
                }
                hl7Seg.addField("msh", HL7Segment.MSH.Receiving_Responsible_Organization, HL7Segment.MSH.Identifier_Type_Code, null, receivingOrganizationIdentifierTypeCode);
                hl7Seg.addField("msh", HL7Segment.MSH.Receiving_Responsible_Organization, HL7Segment.MSH.Organization_Identifier, null, receivingOrganizationIdentifier);
            }

            // Reached only when no branch returned early; every early return above leaves the
            // message without an MSH.
            wrap.addSegment(hl7Seg);
        }

		/// <summary>
		/// creates a EVN segment and adds it to the segment list
		/// </summary>
        private void create_EVN_Segment()
		{
			//create the segment
            HL7Segment hl7Seg = null;
            // Both layouts write the same content: the event time from the local clock, to the
            // second, and the office name plus group NPI as the event facility.
            if (phin)
            {
                hl7Seg = new HL7Segment("evn_phin");

                // Uses DateTime.Now rather than messageDateTime, so the event time reflects when
                // the segment was built, not the time the caller passed.
                hl7Seg.addField("evn_phin", HL7Segment.EVN_PHIN.Date_Time_Of_Event, null, null, DateTime.Now.ToString("yyyyMMddHHmmss"));
                // The name is checked before the NPI, so an office missing both reports only the
                // name error. Either error drops the segment.
                if (String.IsNullOrEmpty(comp.name))
                {
                    wrap.addError("The name of this office has not been recorded.");
                    return;
                }
                else if (String.IsNullOrEmpty(comp.getGroupNPI(NORMETOAdmin.Admin.locid)))
                {
                    wrap.addError("The office NPI number has not been recorded.");
                    return;
                }
                hl7Seg.addField("evn_phin", HL7Segment.EVN_PHIN.Event_Facility, HL7Segment.EVN_PHIN.Namespace_ID, null, comp.name);
                hl7Seg.addField("evn_phin", HL7Segment.EVN_PHIN.Event_Facility, HL7Segment.EVN_PHIN.Universal_ID, null, comp.getGroupNPI(NORMETOAdmin.Admin.locid));
                hl7Seg.addField("evn_phin", HL7Segment.EVN_PHIN.Event_Facility, HL7Segment.EVN_PHIN.Universal_ID_Type, null, "NPI");
            }
            else
            {
                hl7Seg = new HL7Segment("evn");

                hl7Seg.addField("evn", HL7Segment.EVN.Date_Time_Of_Event, null, null, DateTime.Now.ToString("yyyyMMddHHmmss"));
                if (String.IsNullOrEmpty(comp.name))
                {
                    wrap.addError("The name of this office has not been recorded.");
                    return;
                }
                else if (String.IsNullOrEmpty(comp.getGroupNPI(NORMETOAdmin.Admin.locid)))
                {
                    wrap.addError("The office NPI number has not been recorded.");
                    return;
                }
                hl7Seg.addField("evn", HL7Segment.EVN.Event_Facility, HL7Segment.EVN.Namespace_ID, null, comp.name);
                hl7Seg.addField("evn", HL7Segment.EVN.Event_Facility, HL7Segment.EVN.Universal_ID, null, comp.getGroupNPI(NORMETOAdmin.Admin.locid));
                hl7Seg.addField("evn", HL7Segment.EVN.Event_Facility, HL7Segment.EVN.Universal_ID_Type, null, "NPI");
            }
            wrap.addSegment(hl7Seg);
        }

		/// <summary>
		/// creates a PID: patient identifier segment and adds it to the segment list
		/// also if available will add additional demographic info to the PID
		/// </summary>
        private void create_PID_Segment(PatientWithInfo patW)
		{
			//create segment
            HL7Segment hl7Seg = null;
            // These flags record whether race or ethnicity was written, so the audit entry at the
            // end names only the MedComp data actually copied.
            Boolean raceSIExists = false;
            Boolean ethnicitySIExists = false;
            if (phin)
            {
                hl7Seg = new HL7Segment("pid_phin");

                //pid-1, sequence
                hl7Seg.addField("pid_phin", HL7Segment.PID_PHIN.Seg_ID, null, null, "1");

                //pid-3, patient id
                if (!patW.pat.ssn.Equals("-  -"))
                {
                    // PHIN PID-3 uses the SSN, with assigning authority SSN, unless ssn equals the
                    // literal "-  -"; in that case the account number is sent instead. The
                    // identifier type is MR either way.
                    hl7Seg.addField("pid_phin", HL7Segment.PID_PHIN.Internal_Patient_ID, HL7Segment.PID_PHIN.Patient_ID, null, patW.pat.ssn);
                    hl7Seg.addField("pid_phin", HL7Segment.PID_PHIN.Internal_Patient_ID, HL7Segment.PID_PHIN.Assigning_Authority, HL7Segment.PID_PHIN.Entity_Identifier, "SSN");
                }
                else
                {
                    hl7Seg.addField("pid_phin", HL7Segment.PID_PHIN.Internal_Patient_ID, HL7Segment.PID_PHIN.Patient_ID, null, patW.acctid.ToString());
                }
                hl7Seg.addField("pid_phin", HL7Segment.PID_PHIN.Internal_Patient_ID, HL7Segment.PID_PHIN.Identifier_Type_Code, null, "MR");

                //pid-5, patient name
                Boolean nameOut = false;

                // In the PHIN layout, a name type that renders as an empty string stops the
                // segment with an error.
                if (String.IsNullOrEmpty(patW.pat.nameType.ToString()))
                {
                    wrap.addError("The current patient's name type is missing (i.e. Legal).");
                    return;
                }
                else
                    nameOut = (patW.pat.nameType.Equals('S') || patW.pat.nameType.Equals('U') ? true : false);
                

                // Name types S and U withhold the name: only the type code is written, passed with
                // the extra index argument 1. Any other type writes last, first, middle, prefix,
                // suffix and type.
                if (!nameOut)
                {
                    hl7Seg.addField("pid_phin", HL7Segment.PID_PHIN.Patient_Name, HL7Segment.PID_PHIN.Last, HL7Segment.PID_PHIN.Surname, patW.pat.patient_last_name.ToString());
                    hl7Seg.addField("pid_phin", HL7Segment.PID_PHIN.Patient_Name, HL7Segment.PID_PHIN.First, null, patW.pat.patient_first_name.ToString());
                    hl7Seg.addField("pid_phin", HL7Segment.PID_PHIN.Patient_Name, HL7Segment.PID_PHIN.Middle, null, patW.pat.patient_middle_name.ToString());
                    hl7Seg.addField("pid_phin", HL7Segment.PID_PHIN.Patient_Name, HL7Segment.PID_PHIN.Prefix, null, patW.pat.patient_title.ToString());
                    hl7Seg.addField("pid_phin", HL7Segment.PID_PHIN.Patient_Name, HL7Segment.PID_PHIN.Suffix, null, patW.pat.patient_suffix.ToString());
                    hl7Seg.addField("pid_phin", HL7Segment.PID_PHIN.Patient_Name, HL7Segment.PID_PHIN.Name_Type_Code, null, patW.pat.nameType.ToString());
                }
                else
                    hl7Seg.addField("pid_phin", HL7Segment.PID_PHIN.Patient_Name, HL7Segment.PID_PHIN.Name_Type_Code, null, patW.pat.nameType.ToString(), 1);

                // The mother's maiden name is written without a name type code in this layout,
                // unlike the plain layout, which adds M.
                hl7Seg.addField("pid_phin", HL7Segment.PID_PHIN.Mothers_Maiden_Name, HL7Segment.PID_PHIN.Last, HL7Segment.PID_PHIN.Surname, patW.pat.mothersMaidenName);
                hl7Seg.addField("pid_phin", HL7Segment.PID_PHIN.Mothers_Maiden_Name, HL7Segment.PID_PHIN.First, null, patW.pat.mothersFirstName);

                //pid-7, dob
                hl7Seg.addField("pid_phin", HL7Segment.PID_PHIN.Date_of_Birth, null, null, patW.pat.birthday.HasValue ? patW.pat.birthday.Value.ToString("yyyyMMdd") : "");

                //pid-8, gender
                hl7Seg.addField("pid_phin", HL7Segment.PID_PHIN.Sex, null, null, patW.pat.patient_sex.ToString());

                //room for pid-9, patient alias
                hl7Seg.addField("pid_phin", HL7Segment.PID_PHIN.Patient_Address, HL7Segment.PID_PHIN.Address_Line_1, null, patW.pat.patient_address1.ToString());
                hl7Seg.addField("pid_phin", HL7Segment.PID_PHIN.Patient_Address, HL7Segment.PID_PHIN.Address_Line_2, null, patW.pat.patient_address2.ToString());
                hl7Seg.addField("pid_phin", HL7Segment.PID_PHIN.Patient_Address, HL7Segment.PID_PHIN.City, null, patW.pat.patient_city.ToString());
                // The state is converted by Utilities.getFIPSNumericFromStateCode before it is
                // written.
                hl7Seg.addField("pid_phin", HL7Segment.PID_PHIN.Patient_Address, HL7Segment.PID_PHIN.State, null, normeto.opti.utilities.Utilities.getFIPSNumericFromStateCode(patW.pat.patient_state));
                hl7Seg.addField("pid_phin", HL7Segment.PID_PHIN.Patient_Address, HL7Segment.PID_PHIN.Zip, null, patW.pat.patient_zip.ToString());
                // In this layout the address is written whether or not an address type is set;
                // only the type itself is conditional.
                hl7Seg.addField("pid_phin", HL7Segment.PID_PHIN.Patient_Address, HL7Segment.PID_PHIN.County_Parish_Code, null, patW.pat.countyParishCode);

                if (!String.IsNullOrEmpty(patW.pat.addressType))
                    hl7Seg.addField("pid_phin", HL7Segment.PID_PHIN.Patient_Address, HL7Segment.PID_PHIN.Type, null, patW.pat.addressType);

                //pid-10, race
                if (patW.raceSI != null && !String.IsNullOrEmpty(patW.raceSI.Code))
                {
                    // Race is written only when a code exists, with a fixed coding system name.
                    hl7Seg.addField("pid_phin", HL7Segment.PID_PHIN.Race, HL7Segment.PID_PHIN.Identifier, null, patW.raceSI.Code);
                    hl7Seg.addField("pid_phin", HL7Segment.PID_PHIN.Race, HL7Segment.PID_PHIN.Text, null, patW.raceSI.Text);
                    hl7Seg.addField("pid_phin", HL7Segment.PID_PHIN.Race, HL7Segment.PID_PHIN.NameOfCodingSystem, null, "CDCREC");
                    raceSIExists = true;
                }

                // pid-22, ethnicity
                if (patW.ethnicitySI != null && !String.IsNullOrEmpty(patW.ethnicitySI.Code))
                {
                    // Short ethnicity codes are mapped: H becomes 2135-2 and N becomes 2186-5. Any
                    // other code is sent as stored.
                    String currEthnicityStr = patW.ethnicitySI.Code;
                    if (patW.ethnicitySI.Code.Equals("H"))
                        currEthnicityStr = "2135-2";
                    else if (patW.ethnicitySI.Code.Equals("N"))
                        currEthnicityStr = "2186-5";
                    hl7Seg.addField("pid_phin", HL7Segment.PID_PHIN.Ethnic_Group, HL7Segment.PID_PHIN.Identifier, null, currEthnicityStr);
                    hl7Seg.addField("pid_phin", HL7Segment.PID_PHIN.Ethnic_Group, HL7Segment.PID_PHIN.Text, null, patW.ethnicitySI.Text);
                    hl7Seg.addField("pid_phin", HL7Segment.PID_PHIN.Ethnic_Group, HL7Segment.PID_PHIN.NameOfCodingSystem, null, "CDCREC");
                    ethnicitySIExists = true;
                }

                //pid-30, patient death indicator
                if ((patW.lastAppt != null) && (patW.lastAppt.dischargeDisposition != null) && (patW.lastAppt.dischargeDisposition.Equals("20")))
                {
                    // PID-30 is written only when the last appointment's discharge disposition is
                    // "20". It is then Y, plus the death time when recorded, or N. With any other
                    // disposition, or no appointment, this layout omits PID-30.
                    if (patW.pat.deathIndicator)
                    {
                        hl7Seg.addField("pid_phin", HL7Segment.PID_PHIN.Patient_Death_Indicator, null, null, "Y");
                        if (patW.pat.deathDateTime.HasValue)
                            hl7Seg.addField("pid_phin", HL7Segment.PID_PHIN.Patient_Death_Date_and_Time, null, null, patW.pat.deathDateTime.Value.ToString("yyyyMMddHHmm"));
                    }
                    else
                    {
                        hl7Seg.addField("pid_phin", HL7Segment.PID_PHIN.Patient_Death_Indicator, null, null, "N");
                    }
                }
            }
            else
            {
                // The plain layout adds extra identifiers, phone and contact fields, country,
                // multiple birth, and a mandatory birth date.
                hl7Seg = new HL7Segment("pid");

                //pid-1, sequence
                hl7Seg.addField("pid", HL7Segment.PID.Seg_ID, null, null, "1");

                //pid-3, patient id
                hl7Seg.addField("pid", HL7Segment.PID.Internal_Patient_ID, HL7Segment.PID.Patient_ID, null, patW.acctid.ToString());
                // The primary identifier is the account number, with the caller-set
                // assigning-authority parts and type MR.
                hl7Seg.addField("pid", HL7Segment.PID.Internal_Patient_ID, HL7Segment.PID.Assigning_Authority, HL7Segment.PID.Namespace_ID,                                   patientIdAssigningAuthorityNamespaceId);
                hl7Seg.addField("pid", HL7Segment.PID.Internal_Patient_ID, HL7Segment.PID.Assigning_Authority, HL7Segment.PID.Universal_ID,                                      patientIdAssigningAuthorityUniversalId);
                hl7Seg.addField("pid", HL7Segment.PID.Internal_Patient_ID, HL7Segment.PID.Assigning_Authority, HL7Segment.PID.Universal_ID_Type,                                patientIdAssigningAuthorityUniversalIdType);
                hl7Seg.addField("pid", HL7Segment.PID.Internal_Patient_ID, HL7Segment.PID.Identifier_Type_Code, null, "MR");

                if (patW.pat.identList != null)
                {
                    if (patW.pat.identList.Count > 0)
                    {
                        // Extra identifiers are passed with an index counter starting at 1. Only
                        // the namespace part of each assigning authority is copied.
                        Int32 tempCtr = 1;
                        foreach (Identification ident in patW.pat.identList)
                        {
                            hl7Seg.addField("pid", HL7Segment.PID.Internal_Patient_ID, HL7Segment.PID.Patient_ID, null, ident.IdNumber, tempCtr);
                            if (ident.AssigningAuthority != null)
                                hl7Seg.addField("pid", HL7Segment.PID.Internal_Patient_ID, HL7Segment.PID.Assigning_Authority, HL7Segment.PID.Namespace_ID, ident.AssigningAuthority.NamespaceId, tempCtr);
                            hl7Seg.addField("pid", HL7Segment.PID.Internal_Patient_ID, HL7Segment.PID.Identifier_Type_Code, null, ident.IdTypeCode, tempCtr);
                            tempCtr++;
                        }
                    }
                }

                //pid-5, patient name
                Boolean nameOut = false;

                // Unlike the PHIN branch, a missing name type does not stop the segment; nameOut
                // stays false and all name parts are written.
                if (!String.IsNullOrEmpty(patW.pat.nameType.ToString()))
                    nameOut = patW.pat.nameType.Equals('S') || patW.pat.nameType.Equals('U');

                if (!nameOut)
                {
                    hl7Seg.addField("pid", HL7Segment.PID.Patient_Name, HL7Segment.PID.Last, HL7Segment.PID.Surname, patW.pat.patient_last_name.ToString());
                    hl7Seg.addField("pid", HL7Segment.PID.Patient_Name, HL7Segment.PID.First, null, patW.pat.patient_first_name.ToString());
                    // The middle-name slot is taken from givenNamesOther and written only when it
                    // is non-empty.
                    if (!String.IsNullOrEmpty(patW.pat.givenNamesOther))
                        hl7Seg.addField("pid", HL7Segment.PID.Patient_Name, HL7Segment.PID.Middle, null, patW.pat.givenNamesOther);
                    hl7Seg.addField("pid", HL7Segment.PID.Patient_Name, HL7Segment.PID.Prefix, null, patW.pat.patient_title.ToString());
                    hl7Seg.addField("pid", HL7Segment.PID.Patient_Name, HL7Segment.PID.Suffix, null, patW.pat.patient_suffix.ToString());
                    hl7Seg.addField("pid", HL7Segment.PID.Patient_Name, HL7Segment.PID.Name_Type_Code, null, patW.pat.nameType.ToString());
                }
                else
                    hl7Seg.addField("pid", HL7Segment.PID.Patient_Name, HL7Segment.PID.Name_Type_Code, null, patW.pat.nameType.ToString(), 1);

                hl7Seg.addField("pid", HL7Segment.PID.Mothers_Maiden_Name, HL7Segment.PID.Last, HL7Segment.PID.Surname, patW.pat.mothersMaidenName);
                hl7Seg.addField("pid", HL7Segment.PID.Mothers_Maiden_Name, HL7Segment.PID.First, null, patW.pat.mothersFirstName);
                // The mother's maiden name type is fixed to M.
                hl7Seg.addField("pid", HL7Segment.PID.Mothers_Maiden_Name, HL7Segment.PID.Name_Type_Code, null, "M");

                //pid-7, dob
                if (patW.pat.birthday.HasValue)
                    hl7Seg.addField("pid", HL7Segment.PID.Date_of_Birth, null, null, patW.pat.birthday.HasValue ? patW.pat.birthday.Value.ToString("yyyyMMdd") : "");
                else
                {
                    // A missing birth date drops the whole plain PID with an error, whereas the
                    // PHIN branch writes an empty date.
                    wrap.addError("The current patient is missing a recorded date of birth.");
                    return;
                }

                //pid-8, gender
                hl7Seg.addField("pid", HL7Segment.PID.Sex, null, null, patW.pat.patient_sex.ToString());

                //room for pid-9, patient alias
                if (!String.IsNullOrEmpty(patW.pat.addressType))
                {
                    // Address parts are written only when an address type is set, so an address
                    // without a type is left out entirely.
                    hl7Seg.addField("pid", HL7Segment.PID.Patient_Address, HL7Segment.PID.Address_Line_1, null, patW.pat.patient_address1.ToString());
                    hl7Seg.addField("pid", HL7Segment.PID.Patient_Address, HL7Segment.PID.Address_Line_2, null, patW.pat.patient_address2.ToString());
                    hl7Seg.addField("pid", HL7Segment.PID.Patient_Address, HL7Segment.PID.City, null, patW.pat.patient_city.ToString());
                    hl7Seg.addField("pid", HL7Segment.PID.Patient_Address, HL7Segment.PID.State, null, normeto.opti.utilities.Utilities.getFIPSNumericFromStateCode(patW.pat.patient_state));
                    hl7Seg.addField("pid", HL7Segment.PID.Patient_Address, HL7Segment.PID.Zip, null, patW.pat.patient_zip.ToString());
                    hl7Seg.addField("pid", HL7Segment.PID.Patient_Address, HL7Segment.PID.County_Parish_Code, null, patW.pat.countyParishCode);
                    // Country defaults to USA when it is not recorded.
                    if (!String.IsNullOrEmpty(patW.pat.country))
                        hl7Seg.addField("pid", HL7Segment.PID.Patient_Address, HL7Segment.PID.Country, null, patW.pat.country);
                    else
                        hl7Seg.addField("pid", HL7Segment.PID.Patient_Address, HL7Segment.PID.Country, null, "USA");

                    hl7Seg.addField("pid", HL7Segment.PID.Patient_Address, HL7Segment.PID.Type, null, patW.pat.addressType);
                }

                // Primary phone: the use code first, the equipment type when known, then the email
                // for NET or the area code and local number for anything else.
                if (!String.IsNullOrEmpty(patW.pat.phoneNumberType))
                {
                    hl7Seg.addField("pid", HL7Segment.PID.Home_Phone_Number, HL7Segment.PID.Telecommunication_Use_Code, null, patW.pat.phoneNumberType);
                    if (!String.IsNullOrEmpty(patW.pat.primaryCommDevice))
                        hl7Seg.addField("pid", HL7Segment.PID.Home_Phone_Number, HL7Segment.PID.Telecommunication_Equipment_Type, null, patW.pat.primaryCommDevice);
                    // phoneNumberType is known to be non-empty here, so Equals cannot meet a null.
                    if (patW.pat.phoneNumberType.Equals("NET"))
                        hl7Seg.addField("pid", HL7Segment.PID.Home_Phone_Number, HL7Segment.PID.Email_Address, null, patW.pat.getEmailAddress());
                    else
                    {
                        hl7Seg.addField("pid", HL7Segment.PID.Home_Phone_Number, HL7Segment.PID.Area_Code, null, patW.pat.getAreaCode());
                        hl7Seg.addField("pid", HL7Segment.PID.Home_Phone_Number, HL7Segment.PID.Local_Pone_Number, null, patW.pat.getLocalPhoneNumber());
                    }
                }
                if (patW.pat.contactInfoList != null)
                {
                    if (patW.pat.contactInfoList.Count > 0)
                    {
                        // Extra contacts use the same layout, indexed from 1. tempCtr advances for
                        // every contact, so a contact without a phone type leaves its index
                        // unused.
                        Int32 tempCtr = 1;
                        foreach (ContactInfo cont in patW.pat.contactInfoList)
                        {
                            if (!String.IsNullOrEmpty(cont.PhoneNumberType))
                            {
                                hl7Seg.addField("pid", HL7Segment.PID.Home_Phone_Number, HL7Segment.PID.Telecommunication_Use_Code, null, cont.PhoneNumberType, tempCtr);
                                if (!String.IsNullOrEmpty(cont.PrimCommDevice))
                                    hl7Seg.addField("pid", HL7Segment.PID.Home_Phone_Number, HL7Segment.PID.Telecommunication_Equipment_Type, null, cont.PrimCommDevice, tempCtr);
                                if (cont.PhoneNumberType.Equals("NET"))
                                    hl7Seg.addField("pid", HL7Segment.PID.Home_Phone_Number, HL7Segment.PID.Email_Address, null, cont.Email, tempCtr);
                                else
                                {
                                    hl7Seg.addField("pid", HL7Segment.PID.Home_Phone_Number, HL7Segment.PID.Area_Code, null, cont.AreaCode, tempCtr);
                                    hl7Seg.addField("pid", HL7Segment.PID.Home_Phone_Number, HL7Segment.PID.Local_Pone_Number, null, cont.LocalPhoneNumber, tempCtr);
                                }
                            }
                            tempCtr++;
                        }
                    }
                }

                //pid-10, race
                if (patW.raceSI != null && !String.IsNullOrEmpty(patW.raceSI.Code))
                {
                    hl7Seg.addField("pid", HL7Segment.PID.Race, HL7Segment.PID.Identifier, null, patW.raceSI.Code);
                    hl7Seg.addField("pid", HL7Segment.PID.Race, HL7Segment.PID.Text, null, patW.raceSI.Text);
                    hl7Seg.addField("pid", HL7Segment.PID.Race, HL7Segment.PID.NameOfCodingSystem, null, "CDCREC");
                    raceSIExists = true;
                }

                // pid-22, ethnicity
                if (patW.ethnicitySI != null && !String.IsNullOrEmpty(patW.ethnicitySI.Code))
                {
                    String currEthnicityStr = patW.ethnicitySI.Code;
                    if (patW.ethnicitySI.Code.Equals("H"))
                        currEthnicityStr = "2135-2";
                    else if (patW.ethnicitySI.Code.Equals("N"))
                        currEthnicityStr = "2186-5";
                    hl7Seg.addField("pid", HL7Segment.PID.Ethnic_Group, HL7Segment.PID.Identifier, null, currEthnicityStr);
                    hl7Seg.addField("pid", HL7Segment.PID.Ethnic_Group, HL7Segment.PID.Text, null, patW.ethnicitySI.Text);
                    hl7Seg.addField("pid", HL7Segment.PID.Ethnic_Group, HL7Segment.PID.NameOfCodingSystem, null, "CDCREC");
                    ethnicitySIExists = true;
                }

                // Birth order is sent only when the multiple-birth flag is exactly "Y".
                if (patW.pat.multipleBirth != null)
                {
                    hl7Seg.addField("pid", HL7Segment.PID.Multiple_Birth_Indicator, null, null, patW.pat.multipleBirth);
                    if (patW.pat.multipleBirth.Equals("Y"))
                        hl7Seg.addField("pid", HL7Segment.PID.Birth_Order, HL7Segment.PID.Numeric, null, patW.pat.birthOrder);
                }

                //pid-30, patient death indicator
                if ((patW.lastAppt != null) && (patW.lastAppt.dischargeDisposition != null) && (patW.lastAppt.dischargeDisposition.Equals("20")) && (patW.pat.deathIndicator))
                {
                    // Y requires both the disposition "20" and the death flag, with the death time
                    // added when recorded.
                    hl7Seg.addField("pid", HL7Segment.PID.Patient_Death_Indicator, null, null, "Y");
                    if (patW.pat.deathDateTime.HasValue)
                        hl7Seg.addField("pid", HL7Segment.PID.Patient_Death_Date_and_Time, null, null, patW.pat.deathDateTime.Value.ToString("yyyyMMddHHmm"));
                }
                else
                {
                    // This layout writes N whenever that combined test fails, so PID-30 is always
                    // present here, unlike in the PHIN layout.
                    hl7Seg.addField("pid", HL7Segment.PID.Patient_Death_Indicator, null, null, "N");
                }


            }
            // Auditing makes one entry for the demographics copy. A second entry, taken from the
            // MedComp audit wrapper, is added only when race or ethnicity was written, and its
            // description names what was copied, such as "race and ethnicity from MedComp data".
            if (AuditLog_Status.auditLogIsEnabled())
            {
                AuditLog_RecordAction tempAl0 = new AuditLog_RecordAction(patW.acctid, null, false, NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataActionType.None);
                tempAl0.subDataTypeList = new List<NORMETOAdmin.SubDataType>() { NORMETOAdmin.SubDataType.Demographics };
                tempAl0.description = "Patient Demographics";
                AuditLog_RecordAction.AddWrapper tempAlAw = new AuditLog_RecordAction.AddWrapper(tempAl0);
                AuditLog_RecordAction.convertAndAdd2(tempAlAw, NORMETOAdmin.DataActionType.Copy, "Copying", "to HL7 message->PID segment");
                AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref wrap.alAddWrap, tempAlAw);

                if (raceSIExists || ethnicitySIExists)
                {
                    List<String> tempList = null;
                    if (raceSIExists) ValneVo.Add<String>(ref tempList, "race");
                    if (ethnicitySIExists) ValneVo.Add<String>(ref tempList, "ethnicity");

                    // The MedComp wrapper from patW is passed through clone before its audit
                    // fields are rewritten for this copy.
                    tempAlAw = VelteRix.BasicUtilities.clone<AuditLog_RecordAction.AddWrapper>(patW.alAddWrapMedCompListCont);
                    // The audit fields are rewritten only when the cloned wrapper carries an audit
                    // log; the merge below runs either way.
                    if (tempAlAw.auditLog != null)
                    {
                        tempAlAw.auditLog.dataType = NORMETOAdmin.DataType.MedComp;
                        tempAlAw.auditLog.dataTypeList = null;
                        tempAlAw.auditLog.subDataTypeList = new List<NORMETOAdmin.SubDataType>() { NORMETOAdmin.SubDataType.Demographics };
                        tempAlAw.auditLog.description = NORMETOString.getConjunctiveStrFromList(tempList) + " from MedComp data";
                    }

                    AuditLog_RecordAction.convertAndAdd2(tempAlAw, NORMETOAdmin.DataActionType.Copy, "Copying", "to HL7 message->PID segment");
                    AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref wrap.alAddWrap, tempAlAw);
                }
            }

            // Reached only without an early return, so a rejected PID adds neither the segment nor
            // its audit entries.
            wrap.addSegment(hl7Seg);
        }

        private void create_PV1_Segment(Schedule appt)
        {
            // Always uses the pv1_phin layout regardless of phin, with set ID 1 and patient class
            // O.
            HL7Segment hl7Seg = new HL7Segment("pv1_phin");

            hl7Seg.addField("pv1_phin", HL7Segment.PV1_PHIN.Set_ID, null, null, "1");
            
            // pv1-2
            hl7Seg.addField("pv1_phin", HL7Segment.PV1_PHIN.Patient_Class, null, null, "O");
            
            // Without an appointment, only the set ID and the class are written, and the segment
            // is still added.
            if (appt != null)
            {
                // The visit number is the appointment's schedid, with identifier type VN.
                hl7Seg.addField("pv1_phin", HL7Segment.PV1_PHIN.Visit_Number, HL7Segment.PV1_PHIN.ID_Number, null, appt.schedid.ToString());
                hl7Seg.addField("pv1_phin", HL7Segment.PV1_PHIN.Visit_Number, HL7Segment.PV1_PHIN.Identifier_Type_Code, null, "VN");

                //pv1-4
                if (appt.signedinTime != null)
                {
                    // The admit time is written as yyyyMMddHHmmss.ffff followed by the UTC offset
                    // with its colon removed, so an offset shown as -05:00 becomes -0500.
                    hl7Seg.addField("pv1_phin", HL7Segment.PV1_PHIN.Admit_Date_Time, null, null, appt.signedinTime.Value.ToString("yyyyMMddHHmmss.ffffzzzz").Replace(":", ""));
                }
                else
                {
                    wrap.addError("The current patient's last appointment is missing a signed-in (admit) time.");
                    return;
                }
                //pv1-36
                if (!String.IsNullOrEmpty(appt.dischargeDisposition))
                    hl7Seg.addField("pv1_phin", HL7Segment.PV1_PHIN.Discharge_Disposition, null, null, appt.dischargeDisposition);

                // Audited only when the appointment has a positive account number; a missing
                // sign-in time returns before this point, so nothing is logged.
                if ((appt.acctid > 0))
                {
                    AuditLog_RecordAction tempAl = new AuditLog_RecordAction(appt.acctid, null, false, appt.schedid, null, "appts", 0, NORMETOAdmin.DataType.Appointment);
                    tempAl.description = "Appointment details";
                    AuditLog_RecordAction.AddWrapper tempAwAl = new AuditLog_RecordAction.AddWrapper(tempAl);
                    AuditLog_RecordAction.convertAndAdd2(tempAwAl, NORMETOAdmin.DataActionType.Copy, "Copying", "to HL7 message->PV1 segment");
                    AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref wrap.alAddWrap, tempAwAl);
                }
            }

            wrap.addSegment(hl7Seg);
        }

        private void create_PV2_Segment(Schedule appt)
        {
            // Always uses the pv2_phin layout. The segment is added even when empty, that is, with
            // no appointment or no admit reason code.
            HL7Segment hl7Seg = new HL7Segment("pv2_phin");

            if (appt != null)
            {
                //pv2-3
                if (appt.admitReasonCode != null)
                {
                    if (!String.IsNullOrEmpty(appt.admitReasonCode.CodeStr))
                    {
                        hl7Seg.addField("pv2_phin", HL7Segment.PV2_PHIN.Admit_Reason, HL7Segment.PV2_PHIN.Identifier, null, appt.admitReasonCode.CodeStr);
                        hl7Seg.addField("pv2_phin", HL7Segment.PV2_PHIN.Admit_Reason, HL7Segment.PV2_PHIN.Text, null, appt.admitReasonCode.Description);
                        // The admit reason coding system goes through convertNameOfCodingSystem,
                        // so a stored "LOINC" is sent as LN.
                        hl7Seg.addField("pv2_phin", HL7Segment.PV2_PHIN.Admit_Reason, HL7Segment.PV2_PHIN.NameOfCodingSystem, null, convertNameOfCodingSystem(appt.admitReasonCode.CodeSystem));

                        // Audited only when an admit reason was actually written and the
                        // appointment has a positive account number.
                        if (appt.acctid > 0)
                        {
                            AuditLog_RecordAction tempAl = new AuditLog_RecordAction(appt.acctid, null, false, appt.schedid, default(DateTime?), "appts", 0, NORMETOAdmin.DataType.Appointment);
                            tempAl.description = "Appointment details";
                            AuditLog_RecordAction.AddWrapper tempAwAl = new AuditLog_RecordAction.AddWrapper(tempAl);
                            AuditLog_RecordAction.convertAndAdd2(tempAwAl, NORMETOAdmin.DataActionType.Copy, "Copying", "to HL7 message->PV2 segment");
                            AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref wrap.alAddWrap, tempAwAl);
                        }
                    }
                }
            }
            wrap.addSegment(hl7Seg);
        }

		
		/// <summary>
		/// creates a OBX segment and adds it to the segment list
		/// </summary>
        private void create_OBX_Segment(Int32 segCount, Observation obs)
		{
			//create the segment
            HL7Segment hl7Seg = null;
            // The two layouts differ as follows. PHIN fixes the sub ID at 0, defaults an unknown
            // ADT value type to CWE and always labels units. The plain layout uses obs.SubId, adds
            // the DT type for VXU and writes the observation method.
            if (phin)
            {
                hl7Seg = new HL7Segment("obx_phin");

                // For VXU, a null observation value is rejected up front. For other types, a null
                // value makes the obx-5 reads throw inside the try below, and the catch lets them
                // continue without obx-5.
                if (msgType.Equals(HL7Message.MessageType.VXU) && obs.ObservationValue == null)
                {
                    wrap.addError("Each Observation under an Immunization must have an Observation Value (i.e. Timestamp, Numeric value, etc...)");
                    return;
                }
                // The set ID comes from the caller's counter, so numbering is managed outside this
                // method.
                hl7Seg.addField("obx_phin", HL7Segment.OBX_PHIN.Set_ID, null, null, segCount.ToString());

                //obx-2 value type
                if (msgType.Equals(HL7Message.MessageType.ADT))
                {
                    // ADT mapping: CWE, NM, TS and TX pass through, HD is rejected with an error,
                    // and any other type is labelled CWE.
                    if (obs.ValueType.Equals(Observation.Type.CWE))
                        hl7Seg.addField("obx_phin", HL7Segment.OBX_PHIN.Value_Type, null, null, "CWE");
                    else if (obs.ValueType.Equals(Observation.Type.NM))
                        hl7Seg.addField("obx_phin", HL7Segment.OBX_PHIN.Value_Type, null, null, "NM");
                    else if (obs.ValueType.Equals(Observation.Type.TS))
                        hl7Seg.addField("obx_phin", HL7Segment.OBX_PHIN.Value_Type, null, null, "TS");
                    else if (obs.ValueType.Equals(Observation.Type.TX))
                        hl7Seg.addField("obx_phin", HL7Segment.OBX_PHIN.Value_Type, null, null, "TX");
                    else if (obs.ValueType.Equals(Observation.Type.HD))
                    {
                        wrap.addError("Unusable Observation value (\"HD\" - Facility Info)");
                        return;
                    }
                    else
                        hl7Seg.addField("obx_phin", HL7Segment.OBX_PHIN.Value_Type, null, null, "CWE");
                }
                else if (msgType.Equals(HL7Message.MessageType.VXU))
                {
                    // VXU mapping: CWE is sent as CE, HD is allowed, and any other type defaults
                    // to CE.
                    if (obs.ValueType.Equals(Observation.Type.CWE))
                        hl7Seg.addField("obx_phin", HL7Segment.OBX_PHIN.Value_Type, null, null, "CE");
                    else if (obs.ValueType.Equals(Observation.Type.HD))
                        hl7Seg.addField("obx_phin", HL7Segment.OBX_PHIN.Value_Type, null, null, "HD");
                    else if (obs.ValueType.Equals(Observation.Type.NM))
                        hl7Seg.addField("obx_phin", HL7Segment.OBX_PHIN.Value_Type, null, null, "NM");
                    else if (obs.ValueType.Equals(Observation.Type.TS))
                        hl7Seg.addField("obx_phin", HL7Segment.OBX_PHIN.Value_Type, null, null, "TS");
                    else if (obs.ValueType.Equals(Observation.Type.TX))
                        hl7Seg.addField("obx_phin", HL7Segment.OBX_PHIN.Value_Type, null, null, "TX");
                    else
                        hl7Seg.addField("obx_phin", HL7Segment.OBX_PHIN.Value_Type, null, null, "CE");
                }
                //obx-3 identifier and description
                if (obs.Identifier != null)
                {
                    // The observation identifier is required; its coding system name goes through
                    // convertNameOfCodingSystem.
                    hl7Seg.addField("obx_phin", HL7Segment.OBX_PHIN.Observation_Identifier, HL7Segment.OBX_PHIN.Identifier, null, obs.Identifier.Identifier);
                    hl7Seg.addField("obx_phin", HL7Segment.OBX_PHIN.Observation_Identifier, HL7Segment.OBX_PHIN.Text, null, obs.Identifier.Text);
                    hl7Seg.addField("obx_phin", HL7Segment.OBX_PHIN.Observation_Identifier, HL7Segment.OBX_PHIN.NameOfCodingSystem, null, convertNameOfCodingSystem(obs.Identifier.NameOfCodingSystem));
                }
                else
                {
                    wrap.addError("An Observation " + segCount.ToString() + " is missing a primary identifier.");
                    return;
                }
                //setup obx-4 - sub id
                hl7Seg.addField("obx_phin", HL7Segment.OBX_PHIN.Observation_Sub_ID, null, null, "0");
                //set obx-5 - observation value
                try
                {
                    // setFieldValueType is called before the components are added, selecting the
                    // field dictionary that matches the value type for obx-5.
                    if (obs.ValueType.Equals(Observation.Type.CWE))
                    {
                        hl7Seg.setFieldValueType("obx_phin", HL7Segment.OBX_PHIN.Observation_Value, HL7FieldDictionary.obxValueDataTypeCweFieldDict);
                        // The primary and alternate codings are each written only when their
                        // identifier is present; the original text is always passed.
                        if (!String.IsNullOrEmpty(obs.ObservationValue.Cwe.Identifier))
                        {
                            hl7Seg.addField("obx_phin", HL7Segment.OBX_PHIN.Observation_Value, HL7Segment.OBX_PHIN.Identifier, null, obs.ObservationValue.Cwe.Identifier);
                            hl7Seg.addField("obx_phin", HL7Segment.OBX_PHIN.Observation_Value, HL7Segment.OBX_PHIN.Text, null, obs.ObservationValue.Cwe.Text);
                            hl7Seg.addField("obx_phin", HL7Segment.OBX_PHIN.Observation_Value, HL7Segment.OBX_PHIN.NameOfCodingSystem, null, convertNameOfCodingSystem(obs.ObservationValue.Cwe.NameOfCodingSystem));
                        }

                        if (!String.IsNullOrEmpty(obs.ObservationValue.Cwe.AlternateIdentifier))
                        {
                            hl7Seg.addField("obx_phin", HL7Segment.OBX_PHIN.Observation_Value, HL7Segment.OBX_PHIN.Alternate_Identifier, null, obs.ObservationValue.Cwe.AlternateIdentifier);
                            hl7Seg.addField("obx_phin", HL7Segment.OBX_PHIN.Observation_Value, HL7Segment.OBX_PHIN.Alternate_Text, null, obs.ObservationValue.Cwe.AlternateText);
                            hl7Seg.addField("obx_phin", HL7Segment.OBX_PHIN.Observation_Value, HL7Segment.OBX_PHIN.Name_of_Alternate_Coding_System, null, convertNameOfCodingSystem(obs.ObservationValue.Cwe.NameOfAlternateCodingSystem));
                        }
                        hl7Seg.addField("obx_phin", HL7Segment.OBX_PHIN.Observation_Value, HL7Segment.OBX_PHIN.Original_Text, null, obs.ObservationValue.Cwe.OriginalText);
                    }
                    else if (obs.ValueType.Equals(Observation.Type.HD))
                    {
                        // HD takes obs.ObservationValue.Hd's Identifier, Text and coding system as
                        // namespace, universal ID and universal ID type.
                        hl7Seg.setFieldValueType("obx_phin", HL7Segment.OBX_PHIN.Observation_Value, HL7FieldDictionary.obxValueDataTypeHdFieldDict);
                        hl7Seg.addField("obx_phin", HL7Segment.OBX_PHIN.Observation_Value, HL7Segment.OBX_PHIN.Namespace_ID, null, obs.ObservationValue.Hd.Identifier);
                        hl7Seg.addField("obx_phin", HL7Segment.OBX_PHIN.Observation_Value, HL7Segment.OBX_PHIN.Universal_ID, null, obs.ObservationValue.Hd.Text);
                        hl7Seg.addField("obx_phin", HL7Segment.OBX_PHIN.Observation_Value, HL7Segment.OBX_PHIN.Universal_ID_Type, null, convertNameOfCodingSystem(obs.ObservationValue.Hd.NameOfCodingSystem));
                    }
                    else if (obs.ValueType.Equals(Observation.Type.NM))
                    {
                        hl7Seg.setFieldValueType("obx_phin", HL7Segment.OBX_PHIN.Observation_Value, HL7FieldDictionary.obxValueDataTypeNmFieldDict);
                        // The numeric value is written with NumericValue.ToString(), so its text
                        // follows the current culture's formatting.
                        hl7Seg.addField("obx_phin", HL7Segment.OBX_PHIN.Observation_Value, HL7Segment.OBX_PHIN.Numeric_Value, null, obs.ObservationValue.Nm.NumericValue.ToString());
                    }
                    else if (obs.ValueType.Equals(Observation.Type.TS))
                    {
                        hl7Seg.setFieldValueType("obx_phin", HL7Segment.OBX_PHIN.Observation_Value, HL7FieldDictionary.obxValueDataTypeTsFieldDict);
                        // Timestamp values are cut to the date, in the form yyyyMMdd.
                        hl7Seg.addField("obx_phin", HL7Segment.OBX_PHIN.Observation_Value, HL7Segment.OBX_PHIN.Time, null, obs.ObservationValue.Ts.dateValue.ToString("yyyyMMdd"));
                    }
                    else if (obs.ValueType.Equals(Observation.Type.TX))
                    {
                        hl7Seg.setFieldValueType("obx_phin", HL7Segment.OBX_PHIN.Observation_Value, HL7FieldDictionary.obxValueDataTypeTxFieldDict);
                        hl7Seg.addField("obx_phin", HL7Segment.OBX_PHIN.Observation_Value, HL7Segment.OBX_PHIN.Text_Data, null, obs.ObservationValue.Tx.Narrative);
                    }
                }
                catch (Exception)
                {
                    // A failed read is fatal only for VXU. For other message types the segment
                    // continues, possibly with part of obx-5 written.
                    if (msgType.Equals(HL7Message.MessageType.VXU))
                    {
                        wrap.addError("An Observation Value is missing from an Immunization Observation. Skipping this Observation.");
                        return;
                    }
                }

                #region obx-6 units
                // Numeric observations must have units. UNK sends only the identifier with coding
                // system NULLFL; any other unit sends identifier, text and UCUM.
                if (obs.ValueType.Equals(Observation.Type.NM))
                {
                    if (obs.Units != null)
                    {
                        Boolean isTableZero = false;
                        if (!String.IsNullOrEmpty(obs.Units.Identifier))
                        {
                            if (obs.Units.Identifier.Equals("UNK"))
                                isTableZero = true;
                        }

                        hl7Seg.addField("obx_phin", HL7Segment.OBX_PHIN.Units, HL7Segment.OBX_PHIN.Identifier, null, obs.Units.Identifier);
                        if (!isTableZero)
                        {
                            hl7Seg.addField("obx_phin", HL7Segment.OBX_PHIN.Units, HL7Segment.OBX_PHIN.Text, null, obs.Units.Text);
                            hl7Seg.addField("obx_phin", HL7Segment.OBX_PHIN.Units, HL7Segment.OBX_PHIN.NameOfCodingSystem, null, "UCUM");
                        }
                        else
                            hl7Seg.addField("obx_phin", HL7Segment.OBX_PHIN.Units, HL7Segment.OBX_PHIN.NameOfCodingSystem, null, "NULLFL");
                    }
                    else
                    {
                        wrap.addError("If an Observation's Value type is numerical, it must have a Unit identifier associated with it (i.e. inch, year, etc...). Skipping this Observation");
                        return;
                    }
                }
                #endregion

                // obx-11 result status
                hl7Seg.addField("obx_phin", HL7Segment.OBX_PHIN.Observation_Result_Status, null, null, "F");
                // The observation time is cut to yyyyMMdd and omitted when not set.
                if (obs.DateTime.HasValue)
                    hl7Seg.addField("obx_phin", HL7Segment.OBX_PHIN.Date_Time_of_the_Observation, null, null, obs.DateTime.Value.ToString("yyyyMMdd"));
            }
            else
            {
                // The plain layout follows the same flow with different mapping rules.
                hl7Seg = new HL7Segment("obx");

                // The same up-front rejection of a null value for VXU as in the PHIN layout.
                if (msgType.Equals(HL7Message.MessageType.VXU) && obs.ObservationValue == null)
                {
                    wrap.addError("Each Observation under an Immunization must have an Observation Value (i.e. Timestamp, Numeric value, etc...)");
                    return;
                }
                hl7Seg.addField("obx", HL7Segment.OBX.Set_ID, null, null, segCount.ToString());





                #region obx-2 value type
                // Unlike the PHIN layout, an ADT value type outside CWE, NM, TS, TX and HD writes
                // no obx-2 at all.
                if (msgType.Equals(HL7Message.MessageType.ADT))
                {
                    if (obs.ValueType.Equals(Observation.Type.CWE))
                        hl7Seg.addField("obx", HL7Segment.OBX.Value_Type, null, null, "CWE");
                    else if (obs.ValueType.Equals(Observation.Type.NM))
                        hl7Seg.addField("obx", HL7Segment.OBX.Value_Type, null, null, "NM");
                    else if (obs.ValueType.Equals(Observation.Type.TS))
                        hl7Seg.addField("obx", HL7Segment.OBX.Value_Type, null, null, "TS");
                    else if (obs.ValueType.Equals(Observation.Type.TX))
                        hl7Seg.addField("obx", HL7Segment.OBX.Value_Type, null, null, "TX");
                    else if (obs.ValueType.Equals(Observation.Type.HD))
                    {
                        wrap.addError("Unusable Observation value (\"HD\" - Facility Info)");
                        return;
                    }
                }
                else if (msgType.Equals(HL7Message.MessageType.VXU))
                {
                    // VXU here also maps DT, which the PHIN layout sends as CE.
                    if (obs.ValueType.Equals(Observation.Type.CWE))
                        hl7Seg.addField("obx", HL7Segment.OBX.Value_Type, null, null, "CE");
                    else if (obs.ValueType.Equals(Observation.Type.HD))
                        hl7Seg.addField("obx", HL7Segment.OBX.Value_Type, null, null, "HD");
                    else if (obs.ValueType.Equals(Observation.Type.NM))
                        hl7Seg.addField("obx", HL7Segment.OBX.Value_Type, null, null, "NM");
                    else if (obs.ValueType.Equals(Observation.Type.TS))
                        hl7Seg.addField("obx", HL7Segment.OBX.Value_Type, null, null, "TS");
                    else if (obs.ValueType.Equals(Observation.Type.DT))
                        hl7Seg.addField("obx", HL7Segment.OBX.Value_Type, null, null, "DT");
                    else if (obs.ValueType.Equals(Observation.Type.TX))
                        hl7Seg.addField("obx", HL7Segment.OBX.Value_Type, null, null, "TX");
                    else
                        hl7Seg.addField("obx", HL7Segment.OBX.Value_Type, null, null, "CE");
                }
                #endregion obx-2 value type


                #region obx-3 identifier and description
                // The error text here carries no observation number, unlike the PHIN layout's.
                if (obs.Identifier != null)
                {
                    hl7Seg.addField("obx", HL7Segment.OBX.Observation_Identifier, HL7Segment.OBX.Identifier, null, obs.Identifier.Identifier);
                    hl7Seg.addField("obx", HL7Segment.OBX.Observation_Identifier, HL7Segment.OBX.Text, null, obs.Identifier.Text);
                    hl7Seg.addField("obx", HL7Segment.OBX.Observation_Identifier, HL7Segment.OBX.NameOfCodingSystem, null, convertNameOfCodingSystem(obs.Identifier.NameOfCodingSystem));
                }
                else
                {
                    wrap.addError("An Observation is missing a primary identifier.");
                    return;
                }
                #endregion obx-3 identifier and description

                //setup obx-4 - sub id
                hl7Seg.addField("obx", HL7Segment.OBX.Observation_Sub_ID, null, null, obs.SubId.ToString());
                #region set obx-5 - observation value
                // The sub ID above comes from obs.SubId rather than the PHIN layout's fixed 0. The
                // value reads below follow the same type switch, with DT added.
                try
                {
                    if (obs.ValueType.Equals(Observation.Type.CWE))
                    {
                        hl7Seg.setFieldValueType("obx", HL7Segment.OBX.Observation_Value, HL7FieldDictionary.obxValueDataTypeCweFieldDict);
                        if (!String.IsNullOrEmpty(obs.ObservationValue.Cwe.Identifier))
                        {
                            hl7Seg.addField("obx", HL7Segment.OBX.Observation_Value, HL7Segment.OBX.Identifier, null, obs.ObservationValue.Cwe.Identifier);
                            hl7Seg.addField("obx", HL7Segment.OBX.Observation_Value, HL7Segment.OBX.Text, null, obs.ObservationValue.Cwe.Text);
                            hl7Seg.addField("obx", HL7Segment.OBX.Observation_Value, HL7Segment.OBX.NameOfCodingSystem, null, convertNameOfCodingSystem(obs.ObservationValue.Cwe.NameOfCodingSystem));
                        }

                        if (!String.IsNullOrEmpty(obs.ObservationValue.Cwe.AlternateIdentifier))
                        {
                            hl7Seg.addField("obx", HL7Segment.OBX.Observation_Value, HL7Segment.OBX.Alternate_Identifier, null, obs.ObservationValue.Cwe.AlternateIdentifier);
                            hl7Seg.addField("obx", HL7Segment.OBX.Observation_Value, HL7Segment.OBX.Alternate_Text, null, obs.ObservationValue.Cwe.AlternateText);
                            hl7Seg.addField("obx", HL7Segment.OBX.Observation_Value, HL7Segment.OBX.Name_of_Alternate_Coding_System, null, convertNameOfCodingSystem(obs.ObservationValue.Cwe.NameOfAlternateCodingSystem));
                        }
                        hl7Seg.addField("obx", HL7Segment.OBX.Observation_Value, HL7Segment.OBX.Original_Text, null, obs.ObservationValue.Cwe.OriginalText);
                    }
                    else if (obs.ValueType.Equals(Observation.Type.HD))
                    {
                        hl7Seg.setFieldValueType("obx", HL7Segment.OBX.Observation_Value, HL7FieldDictionary.obxValueDataTypeHdFieldDict);
                        hl7Seg.addField("obx", HL7Segment.OBX.Observation_Value, HL7Segment.OBX.Namespace_ID, null, obs.ObservationValue.Hd.Identifier);
                        hl7Seg.addField("obx", HL7Segment.OBX.Observation_Value, HL7Segment.OBX.Universal_ID, null, obs.ObservationValue.Hd.Text);
                        hl7Seg.addField("obx", HL7Segment.OBX.Observation_Value, HL7Segment.OBX.Universal_ID_Type, null, convertNameOfCodingSystem(obs.ObservationValue.Hd.NameOfCodingSystem));
                    }
                    else if (obs.ValueType.Equals(Observation.Type.NM))
                    {
                        hl7Seg.setFieldValueType("obx", HL7Segment.OBX.Observation_Value, HL7FieldDictionary.obxValueDataTypeNmFieldDict);
                        hl7Seg.addField("obx", HL7Segment.OBX.Observation_Value, HL7Segment.OBX.Numeric_Value, null, obs.ObservationValue.Nm.NumericValue.ToString());
                    }
                    else if (obs.ValueType.Equals(Observation.Type.TS))
                    {
                        hl7Seg.setFieldValueType("obx", HL7Segment.OBX.Observation_Value, HL7FieldDictionary.obxValueDataTypeTsFieldDict);
                        hl7Seg.addField("obx", HL7Segment.OBX.Observation_Value, HL7Segment.OBX.Time, null, obs.ObservationValue.Ts.dateValue.ToString("yyyyMMdd"));
                    }
                    else if (obs.ValueType.Equals(Observation.Type.DT))
                    {
                        // DT reuses the TS field dictionary and the Time component, but reads its
                        // date from Dt.
                        hl7Seg.setFieldValueType("obx", HL7Segment.OBX.Observation_Value, HL7FieldDictionary.obxValueDataTypeTsFieldDict);
                        hl7Seg.addField("obx", HL7Segment.OBX.Observation_Value, HL7Segment.OBX.Time, null, obs.ObservationValue.Dt.dateValue.ToString("yyyyMMdd"));
                    }

                    else if (obs.ValueType.Equals(Observation.Type.TX))
                    {
                        hl7Seg.setFieldValueType("obx", HL7Segment.OBX.Observation_Value, HL7FieldDictionary.obxValueDataTypeTxFieldDict);
                        hl7Seg.addField("obx", HL7Segment.OBX.Observation_Value, HL7Segment.OBX.Text_Data, null, obs.ObservationValue.Tx.Narrative);
                    }
                }
                catch (Exception)
                {
                    if (msgType.Equals(HL7Message.MessageType.VXU))
                    {
                        wrap.addError("An Observation Value is missing from an Immunization Observation. Skipping this Observation.");
                        return;
                    }
                }
                #endregion set obx-5 - observation value
                #region obx-6 units
                // Numeric observations must have units. UNK omits only the text, while the
                // identifier and the observation's own coding system are always written,
                // unconverted.
                if (obs.ValueType.Equals(Observation.Type.NM))
                {
                    if (obs.Units != null)
                    {
                        Boolean isUnk = false;
                        if (!String.IsNullOrEmpty(obs.Units.Identifier))
                        {
                            if (obs.Units.Identifier.Equals("UNK"))
                                isUnk = true;
                        }

                        if (!isUnk)
                            hl7Seg.addField("obx", HL7Segment.OBX.Units, HL7Segment.OBX.Text, null, obs.Units.Text);

                        hl7Seg.addField("obx", HL7Segment.OBX.Units, HL7Segment.OBX.Identifier, null, obs.Units.Identifier);
                        hl7Seg.addField("obx", HL7Segment.OBX.Units, HL7Segment.OBX.NameOfCodingSystem, null, obs.Units.NameOfCodingSystem);
                    }
                    else
                    {
                        wrap.addError("If an Observation's Value type is numerical, it must have a Unit identifier associated with it (i.e. inch, year, etc...). Skipping this Observation");
                        return;
                    }
                }
                #endregion obx-6 units

                // obx-11 result status
                hl7Seg.addField("obx", HL7Segment.OBX.Observation_Result_Status, null, null, "F");
                // The observation time is cut to yyyyMMdd, as in the PHIN layout.
                if (obs.DateTime.HasValue)
                    hl7Seg.addField("obx", HL7Segment.OBX.Date_Time_of_the_Observation, null, null, obs.DateTime.Value.ToString("yyyyMMdd"));
                
                // obx-17 obs method
                if (obs.ObsMethodIdentifier != null)
                {
                    // The observation method is copied as stored; its coding system is not passed
                    // through convertNameOfCodingSystem.
                    hl7Seg.addField("obx", HL7Segment.OBX.Observation_Method, HL7Segment.OBX.Identifier, null, obs.ObsMethodIdentifier.Identifier);
                    hl7Seg.addField("obx", HL7Segment.OBX.Observation_Method, HL7Segment.OBX.Text, null, obs.ObsMethodIdentifier.Text);
                    hl7Seg.addField("obx", HL7Segment.OBX.Observation_Method, HL7Segment.OBX.NameOfCodingSystem, null, obs.ObsMethodIdentifier.NameOfCodingSystem);
            
                }
            }
            // Reached only when no check above returned, so a rejected observation adds no
            // segment.
            wrap.addSegment(hl7Seg);
        }

		
		/// <summary>
		/// creates a DG1 segment and adds it to the segment list
		/// </summary>
        private void create_DG1_Segment(Int32 segCount, MedRecProblem diag)
		{
			//create the segment
            HL7Segment hl7Seg = new HL7Segment("dg1_phin");

            // Always uses the dg1_phin layout. Code and CodingSystem are read through a
            // SelectableObject cast, while Text is read from diag.code directly.
            hl7Seg.addField("dg1_phin", HL7Segment.DG1_PHIN.Set_ID, null, null, segCount.ToString());
            hl7Seg.addField("dg1_phin", HL7Segment.DG1_PHIN.Diagnosis_Code, HL7Segment.DG1_PHIN.Identifier, null, ((SelectableObject)diag.code).Code);
            hl7Seg.addField("dg1_phin", HL7Segment.DG1_PHIN.Diagnosis_Code, HL7Segment.DG1_PHIN.Text, null, diag.code.Text);
            hl7Seg.addField("dg1_phin", HL7Segment.DG1_PHIN.Diagnosis_Code, HL7Segment.DG1_PHIN.NameOfCodingSystem, null, convertNameOfCodingSystem(((SelectableObject)diag.code).CodingSystem));
            
            // A diagnosis type is required; without it the DG1 is dropped with an error, and the
            // caller's set ID still advances.
            if(!String.IsNullOrEmpty(diag.diagnosisType.ToString()))
                hl7Seg.addField("dg1_phin", HL7Segment.DG1_PHIN.Diagnosis_Type, null, null, diag.diagnosisType.ToString());
            else
            {
                wrap.addError("A patient diagnosis is missing a type (i.e. Admitting, Working, or Final). Skipping this diagnosis.");
                return;
            }

            wrap.addSegment(hl7Seg);
        }

        private void create_PD1_Segment(Patient pat)
        {
            // Always uses the plain pd1 layout, and the segment is added even when only the
            // protection indicator is set.
            HL7Segment hl7Seg = new HL7Segment("pd1");

            // The publicity text is looked up in SelectableItem.publicity, and the coding system
            // is fixed as HL70215.
            if (!String.IsNullOrEmpty(pat.publicityType))
            {
                hl7Seg.addField("pd1", HL7Segment.PD1.Publicity_Code, HL7Segment.PD1.Identifier, null, pat.publicityType);
                hl7Seg.addField("pd1", HL7Segment.PD1.Publicity_Code, HL7Segment.PD1.Text, null, SelectableItem.getText(SelectableItem.publicity, pat.publicityType));
                hl7Seg.addField("pd1", HL7Segment.PD1.Publicity_Code, HL7Segment.PD1.NameOfCodingSystem, null, "HL70215");
            }

            // The protection indicator is always written: Y only for exactly "Y", and N for
            // anything else, including null.
            if (String.Equals(pat.protectionType, "Y"))
                hl7Seg.addField("pd1", HL7Segment.PD1.Protection_Indicator, null, null, "Y");
            else
                hl7Seg.addField("pd1", HL7Segment.PD1.Protection_Indicator, null, null, "N");

            // Effective dates are written as yyyyMMdd and only when present.
            if (pat.protectionEffectiveDate != null)
                hl7Seg.addField("pd1", HL7Segment.PD1.Protection_Indicator_Effective_Date, null, null, pat.protectionEffectiveDate.Value.ToString("yyyyMMdd"));

            // The registry status effective date is written only together with a status.
            if (!String.IsNullOrEmpty(pat.immzRegistryStatusType))
            {
                hl7Seg.addField("pd1", HL7Segment.PD1.Immunization_Registry_Status, null, null, pat.immzRegistryStatusType);

                if (pat.immzRegistryStatusEffectiveDate != null)
                    hl7Seg.addField("pd1", HL7Segment.PD1.Immunization_Registry_Status_Effective_Date, null, null, pat.immzRegistryStatusEffectiveDate.Value.ToString("yyyyMMdd"));
            }

            // The publicity effective date is written only when a publicity code was written
            // above.
            if(!String.IsNullOrEmpty(pat.publicityType) && pat.publicityEffectiveDate!=null)
                hl7Seg.addField("pd1", HL7Segment.PD1.Publicity_Code_Effective_Date, null, null, pat.publicityEffectiveDate.Value.ToString("yyyyMMdd"));

            // The segment is added before auditing and no check can drop it, so every PD1 built is
            // audited.
            wrap.addSegment(hl7Seg);

            // The audit entry names the patients table and the Patient data type for this account.
            AuditLog_RecordAction tempAl = new AuditLog_RecordAction(pat.acctid, null, false, default(Int64?), default(DateTime?), "patients", 0, NORMETOAdmin.DataType.Patient);
            tempAl.description = "Patient Demographics";
            AuditLog_RecordAction.AddWrapper tempAlAw = new AuditLog_RecordAction.AddWrapper(tempAl);
            AuditLog_RecordAction.convertAndAdd2(tempAlAw, NORMETOAdmin.DataActionType.Copy, "Copying", "to HL7 message->PD1 segment");
            AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref wrap.alAddWrap, tempAlAw);
        }

        private void create_NK1_Segment(Int32 segCount, NextOfKin nextOfKin)
        {
            // Always uses the plain nk1 layout, built from the next of kin's person record p.
            HL7Segment hl7Seg = new HL7Segment("nk1");

            // The set ID comes from the caller, following the position in the next-of-kin list.
            hl7Seg.addField("nk1", HL7Segment.NK1.Set_ID, null, null, Convert.ToString(segCount));

            // Last name, first name and a known relationship are required and are checked in that
            // order; the first failure drops this NK1 with an error.
            if (!String.IsNullOrEmpty(nextOfKin.p.patient_last_name))
                hl7Seg.addField("nk1", HL7Segment.NK1.Name, HL7Segment.NK1.Last, HL7Segment.NK1.Surname, nextOfKin.p.patient_last_name);
            else
            {
                wrap.addError("A next of kin is missing a last name.");
                return;
            }

            if (!String.IsNullOrEmpty(nextOfKin.p.patient_first_name))
                hl7Seg.addField("nk1", HL7Segment.NK1.Name, HL7Segment.NK1.First, null, nextOfKin.p.patient_first_name);
            else
            {
                wrap.addError("A next of kin is missing a first name.");
                return;
            }

            hl7Seg.addField("nk1", HL7Segment.NK1.Name, HL7Segment.NK1.Middle, null, nextOfKin.p.patient_middle_name);
            hl7Seg.addField("nk1", HL7Segment.NK1.Name, HL7Segment.NK1.Name_Type_Code, null, nextOfKin.p.getNameType().ToString());

            // The relationship code must resolve to text in SelectableItem.relationship; being
            // non-empty is not enough.
            if (!String.IsNullOrEmpty(nextOfKin.relationshipCode) && !String.IsNullOrEmpty(SelectableItem.getText(SelectableItem.relationship, nextOfKin.relationshipCode)))
            {
                hl7Seg.addField("nk1", HL7Segment.NK1.Relationship, HL7Segment.NK1.Identifier, null, nextOfKin.relationshipCode);
                hl7Seg.addField("nk1", HL7Segment.NK1.Relationship, HL7Segment.NK1.Text, null, SelectableItem.getText(SelectableItem.relationship, nextOfKin.relationshipCode));
                hl7Seg.addField("nk1", HL7Segment.NK1.Relationship, HL7Segment.NK1.NameOfCodingSystem, null, SelectableItem.relationshipSystem);
            }
            else
            {
                wrap.addError("A next of kin is missing a relationship to the current patient.");
                return;
            }

            // Address parts are written only when an address type is set, with country defaulting
            // to USA.
            if (!String.IsNullOrEmpty(nextOfKin.p.addressType))
            {
                hl7Seg.addField("nk1", HL7Segment.NK1.Address, HL7Segment.NK1.Street_Address, null, nextOfKin.p.patient_address1);
                hl7Seg.addField("nk1", HL7Segment.NK1.Address, HL7Segment.NK1.Other_Designation, null, nextOfKin.p.patient_address2);
                hl7Seg.addField("nk1", HL7Segment.NK1.Address, HL7Segment.NK1.City, null, nextOfKin.p.patient_city);
                hl7Seg.addField("nk1", HL7Segment.NK1.Address, HL7Segment.NK1.State_or_Province, null, nextOfKin.p.patient_state);
                hl7Seg.addField("nk1", HL7Segment.NK1.Address, HL7Segment.NK1.Zip_or_Postal_Code, null, nextOfKin.p.patient_zip);

                if (!String.IsNullOrEmpty(nextOfKin.p.country))
                    hl7Seg.addField("nk1", HL7Segment.NK1.Address, HL7Segment.NK1.Country, null, nextOfKin.p.country);
                else
                    hl7Seg.addField("nk1", HL7Segment.NK1.Address, HL7Segment.NK1.Country, null, "USA");

                hl7Seg.addField("nk1", HL7Segment.NK1.Address, HL7Segment.NK1.Address_Type, null, nextOfKin.p.addressType);
            }

            // Phone details are written only when primaryCommDevice is set. NET then sends the
            // email; any other type sends area code and local number.
            if (!String.IsNullOrEmpty(nextOfKin.p.primaryCommDevice))
            {
                hl7Seg.addField("nk1", HL7Segment.NK1.Phone_Number, HL7Segment.NK1.Telecommunication_Use_Code, null, nextOfKin.p.primaryCommDevice);

                if (!String.IsNullOrEmpty(nextOfKin.p.phoneNumberType))
                    hl7Seg.addField("nk1", HL7Segment.NK1.Phone_Number, HL7Segment.NK1.Telecommunication_Equipment_Type, null, nextOfKin.p.phoneNumberType);

                if (!String.IsNullOrEmpty(nextOfKin.p.phoneNumberType))
                {
                    if (nextOfKin.p.phoneNumberType.Equals("NET"))
                    {
                        hl7Seg.addField("nk1", HL7Segment.NK1.Phone_Number, HL7Segment.NK1.Email_Address, null, nextOfKin.p.getEmailAddress());
                    }
                    if (!nextOfKin.p.phoneNumberType.Equals("NET"))
                    {
                        hl7Seg.addField("nk1", HL7Segment.NK1.Phone_Number, HL7Segment.NK1.Area_Code, null, nextOfKin.p.getAreaCode());
                        hl7Seg.addField("nk1", HL7Segment.NK1.Phone_Number, HL7Segment.NK1.Local_Number, null, nextOfKin.p.getLocalPhoneNumber());
                    }
                }
            }

            wrap.addSegment(hl7Seg);
        }

        private void create_ORC_Segment(Immunization immunz)
        {
            // Always uses the plain orc layout, with order control fixed as RE.
            HL7Segment hl7Seg = new HL7Segment("orc");

            hl7Seg.addField("orc", HL7Segment.ORC.Order_Control, null, null, "RE");

            // The placer order number is optional; when its code is present, the HD parts or the
            // fallback namespace NDA follow it.
            if (immunz.PlaceOrderNumber != null)
            {
                if (!String.IsNullOrEmpty(immunz.PlaceOrderNumber.Code))
                {
                    hl7Seg.addField("orc", HL7Segment.ORC.Placer_Order_Number, HL7Segment.ORC.Entity_Identifier, null, immunz.PlaceOrderNumber.Code);
                    // The HD parts are used when a namespace exists, or when both a universal ID
                    // and its type exist; otherwise NDA stands in as the namespace.
                    if (immunz.PlacerOrderNumberHD != null && (!(String.IsNullOrEmpty(immunz.PlacerOrderNumberHD.NamespaceId)) || ((!String.IsNullOrEmpty(immunz.PlacerOrderNumberHD.UniversalId)) && (!String.IsNullOrEmpty(immunz.PlacerOrderNumberHD.UniversalIdType)))))
                    {
                        hl7Seg.addField("orc", HL7Segment.ORC.Placer_Order_Number, HL7Segment.ORC.Namespace_ID, null, immunz.PlacerOrderNumberHD.NamespaceId);
                        hl7Seg.addField("orc", HL7Segment.ORC.Placer_Order_Number, HL7Segment.ORC.Universal_ID, null, immunz.PlacerOrderNumberHD.UniversalId);
                        hl7Seg.addField("orc", HL7Segment.ORC.Placer_Order_Number, HL7Segment.ORC.Universal_ID_Type, null, immunz.PlacerOrderNumberHD.UniversalIdType);
                    }
                    else
                        hl7Seg.addField("orc", HL7Segment.ORC.Placer_Order_Number, HL7Segment.ORC.Namespace_ID, null, "NDA");
                }
            }

            // The filler order number is required; missing it drops the ORC with an error. The HD
            // parts use the same rule and NDA fallback as the placer.
            if (immunz.FillerOrderNumber != null && !String.IsNullOrEmpty(immunz.FillerOrderNumber.Code))
            {
                hl7Seg.addField("orc", HL7Segment.ORC.Filler_Order_Number, HL7Segment.ORC.Entity_Identifier, null, immunz.FillerOrderNumber.Code);
                if (immunz.FillerOrderNumberHD != null && (!(String.IsNullOrEmpty(immunz.FillerOrderNumberHD.NamespaceId)) || ((!String.IsNullOrEmpty(immunz.FillerOrderNumberHD.UniversalId)) && (!String.IsNullOrEmpty(immunz.FillerOrderNumberHD.UniversalIdType)))))
                {
                    hl7Seg.addField("orc", HL7Segment.ORC.Filler_Order_Number, HL7Segment.ORC.Namespace_ID, null, immunz.FillerOrderNumberHD.NamespaceId);
                    hl7Seg.addField("orc", HL7Segment.ORC.Filler_Order_Number, HL7Segment.ORC.Universal_ID, null, immunz.FillerOrderNumberHD.UniversalId);
                    hl7Seg.addField("orc", HL7Segment.ORC.Filler_Order_Number, HL7Segment.ORC.Universal_ID_Type, null, immunz.FillerOrderNumberHD.UniversalIdType);
                }
                else
                    hl7Seg.addField("orc", HL7Segment.ORC.Filler_Order_Number, HL7Segment.ORC.Namespace_ID, null, "NDA");
            }
            else
            {
                wrap.addError("An Immunization is missing the Filler Order Number.");
                return;
            }

            // The entered-by person is written only when a surname exists; the optional parts
            // follow when present.
            if (immunz.EnteredBy != null)
            {
                if (immunz.EnteredBy.Person != null)
                {
                    ExtendedCompositePerson tempUser = immunz.EnteredBy.Person;
                    if (tempUser.LastName != null)
                    {
                        if (!String.IsNullOrEmpty(tempUser.LastName.Surname))
                        {
                            hl7Seg.addField("orc", HL7Segment.ORC.Entered_By, HL7Segment.ORC.ID_Number, null, tempUser.IdNumber);
                            hl7Seg.addField("orc", HL7Segment.ORC.Entered_By, HL7Segment.ORC.Family_Name, HL7Segment.ORC.Surname, tempUser.LastName.Surname);
                            hl7Seg.addField("orc", HL7Segment.ORC.Entered_By, HL7Segment.ORC.Given_Name, null, tempUser.FirstName);
                            if (!String.IsNullOrEmpty(tempUser.GivenNamesOther))
                                hl7Seg.addField("orc", HL7Segment.ORC.Entered_By, HL7Segment.ORC.Second_and_Further_Given_Names_or_Intitials, null, tempUser.GivenNamesOther);
                            if (tempUser.AssigningAuthority != null)
                            {
                                HierarchicalDesignator tempHD = tempUser.AssigningAuthority;
                                hl7Seg.addField("orc", HL7Segment.ORC.Entered_By, HL7Segment.ORC.Assigning_Authority, HL7Segment.ORC.Namespace_ID, tempHD.NamespaceId);
                                hl7Seg.addField("orc", HL7Segment.ORC.Entered_By, HL7Segment.ORC.Assigning_Authority, HL7Segment.ORC.Universal_ID, tempHD.UniversalId);
                                hl7Seg.addField("orc", HL7Segment.ORC.Entered_By, HL7Segment.ORC.Assigning_Authority, HL7Segment.ORC.Universal_ID_Type, tempHD.UniversalIdType);
                            }
                            if (!String.IsNullOrEmpty(tempUser.NameType))
                                hl7Seg.addField("orc", HL7Segment.ORC.Entered_By, HL7Segment.ORC.Name_Type_Code, null, tempUser.NameType);
                            if (!String.IsNullOrEmpty(tempUser.IdType))
                                hl7Seg.addField("orc", HL7Segment.ORC.Entered_By, HL7Segment.ORC.Identifier_Type_Code, null, tempUser.IdType);
                        }
                    }
                }
            }

            // orc-12
            if (immunz.OrderingProvider != null)
            {
                // The ordering provider uses the same person layout and surname requirement as
                // entered-by.
                if (immunz.OrderingProvider.Person != null)
                {
                    ExtendedCompositePerson tempUser = immunz.OrderingProvider.Person;
                    if (tempUser.LastName != null)
                    {
                        if (!String.IsNullOrEmpty(tempUser.LastName.Surname))
                        {
                            hl7Seg.addField("orc", HL7Segment.ORC.Ordering_Provider, HL7Segment.ORC.ID_Number, null, tempUser.IdNumber);
                            hl7Seg.addField("orc", HL7Segment.ORC.Ordering_Provider, HL7Segment.ORC.Family_Name, HL7Segment.ORC.Surname, tempUser.LastName.Surname);
                            hl7Seg.addField("orc", HL7Segment.ORC.Ordering_Provider, HL7Segment.ORC.Given_Name, null, tempUser.FirstName);
                            if (!String.IsNullOrEmpty(tempUser.GivenNamesOther))
                                hl7Seg.addField("orc", HL7Segment.ORC.Ordering_Provider, HL7Segment.ORC.Second_and_Further_Given_Names_or_Intitials, null, tempUser.GivenNamesOther);
                            if (tempUser.AssigningAuthority != null)
                            {
                                HierarchicalDesignator tempHD = tempUser.AssigningAuthority;
                                hl7Seg.addField("orc", HL7Segment.ORC.Ordering_Provider, HL7Segment.ORC.Assigning_Authority, HL7Segment.ORC.Namespace_ID, tempHD.NamespaceId);
                                hl7Seg.addField("orc", HL7Segment.ORC.Ordering_Provider, HL7Segment.ORC.Assigning_Authority, HL7Segment.ORC.Universal_ID, tempHD.UniversalId);
                                hl7Seg.addField("orc", HL7Segment.ORC.Ordering_Provider, HL7Segment.ORC.Assigning_Authority, HL7Segment.ORC.Universal_ID_Type, tempHD.UniversalIdType);
                            }
                            if (!String.IsNullOrEmpty(tempUser.NameType))
                                hl7Seg.addField("orc", HL7Segment.ORC.Ordering_Provider, HL7Segment.ORC.Name_Type_Code, null, tempUser.NameType);
                            if (!String.IsNullOrEmpty(tempUser.IdType))
                                hl7Seg.addField("orc", HL7Segment.ORC.Ordering_Provider, HL7Segment.ORC.Identifier_Type_Code, null, tempUser.IdType);
                        }
                    }
                }
            }

            // orc-17
            if (immunz.EnteringOrganization != null)
            {
                // The entering organization is written only when it has an identifier, with its
                // text and coding system as stored.
                if (!String.IsNullOrEmpty(immunz.EnteringOrganization.identifier))
                {
                    hl7Seg.addField("orc", HL7Segment.ORC.Entering_Organization, HL7Segment.ORC.Identifier, null, immunz.EnteringOrganization.identifier);
                    hl7Seg.addField("orc", HL7Segment.ORC.Entering_Organization, HL7Segment.ORC.Text, null, immunz.EnteringOrganization.text);
                    hl7Seg.addField("orc", HL7Segment.ORC.Entering_Organization, HL7Segment.ORC.NameOfCodingSystem, null, immunz.EnteringOrganization.codingSystem);
                }
            }
            wrap.addSegment(hl7Seg);
        }

        private void create_OBR_Segment()
        {
            HL7Segment hl7Seg = new HL7Segment("obr");

            wrap.addSegment(hl7Seg);
        }

        private void create_RXA_Segment(Immunization immunz)
        {
            // Always uses the plain rxa layout. The sub ID counters are fixed at 0 and 1, and the
            // dates are cut to yyyyMMdd.
            HL7Segment hl7Seg = new HL7Segment("rxa");

            // rxa-1
            hl7Seg.addField("rxa", HL7Segment.RXA.Give_Sub_ID_Counter, null, null, "0");
            // rxa-2
            hl7Seg.addField("rxa", HL7Segment.RXA.Administration_Sub_ID_Counter, null, null, "1");
            // rxa-3
            hl7Seg.addField("rxa", HL7Segment.RXA.DateTime_Start_of_Administration, HL7Segment.RXA.Time, null, immunz.StartTime.Value.ToString("yyyyMMdd"));

            if (immunz.EndTime != null)
                hl7Seg.addField("rxa", HL7Segment.RXA.DateTime_End_of_Administration, HL7Segment.RXA.Time, null, immunz.StartTime.Value.ToString("yyyyMMdd"));

            // temp2 is the immunization's day at midnight, taken from StartTime, else EndTime,
            // else Date when DateSet. temp is messageDateTime cut to midnight.
            DateTime? temp2 = null;
            DateTime temp = messageDateTime;
                        
            if (immunz.StartTime != null)
                temp2 = new DateTime(immunz.StartTime.Value.Year, immunz.StartTime.Value.Month, immunz.StartTime.Value.Day, 0, 0, 0);
            else if (immunz.EndTime != null)
                temp2 = new DateTime(immunz.EndTime.Value.Year, immunz.EndTime.Value.Month, immunz.EndTime.Value.Day, 0, 0, 0);
            else if (immunz.DateSet)
                temp2 = new DateTime(immunz.Date.Year, immunz.Date.Month, immunz.Date.Day, 0, 0, 0);

            // Both values are at midnight so that only the calendar day is compared.
            temp = new DateTime(temp.Year, temp.Month, temp.Day, 0, 0, 0);

            // Administered code choice: AdministeredId is used when the immunization falls on the
            // same day as messageDateTime and has a code. Otherwise ID is used, with its coding
            // system looked up. Example: a dose dated the day of messageDateTime with an
            // AdministeredId code sends that code, and a dose from an earlier day sends ID.
            if (temp2 != null && temp2.Value.Equals(temp) && immunz.AdministeredId != null && !String.IsNullOrEmpty(immunz.AdministeredId.Code))
            {
                hl7Seg.addField("rxa", HL7Segment.RXA.Administered_Code, HL7Segment.RXA.Identifier, null, immunz.AdministeredId.Code);
                hl7Seg.addField("rxa", HL7Segment.RXA.Administered_Code, HL7Segment.RXA.Text, null, immunz.AdministeredId.Name);
                String nameOfCodingSystem = convertNameOfCodingSystem(immunz.AdministeredId.CodingSystem);
                hl7Seg.addField("rxa", HL7Segment.RXA.Administered_Code, HL7Segment.RXA.NameOfCodingSystem, null, convertNameOfCodingSystem(nameOfCodingSystem));
            }
            else if (immunz.ID != null)
            {
                hl7Seg.addField("rxa", HL7Segment.RXA.Administered_Code, HL7Segment.RXA.Identifier, null, immunz.ID.Code);
                hl7Seg.addField("rxa", HL7Segment.RXA.Administered_Code, HL7Segment.RXA.Text, null, immunz.ID.Name);

                // Combines the CVX and vaccine NDC lists, sorts them by code, and takes the first
                // entry whose code matches ID.Code to supply the coding system.
                List<SelectableItem> tempSelectableItemList = null;
                ValneVo.AddRange<SelectableItem>(ref tempSelectableItemList, NORMETOArray.ToList<SelectableItem>(SelectableItem.cvx, false));
                ValneVo.AddRange<SelectableItem>(ref tempSelectableItemList, NORMETOArray.ToList<SelectableItem>(SelectableItem.vaccineNdc, false));
                
                ValneVo.Sort<SelectableItem>(ref tempSelectableItemList, SelectableItem.CompareCode());
                SelectableObject tempObj = ValneVo.SearchList_GetFirstMatching<SelectableItem>(new SelectableItem(immunz.ID.Code, ""), tempSelectableItemList, SelectableItem.CompareCode());

                hl7Seg.addField("rxa", HL7Segment.RXA.Administered_Code, HL7Segment.RXA.NameOfCodingSystem, null, convertNameOfCodingSystem(tempObj.CodingSystem));
            }
            else
            {
                wrap.addError("An Immunization's Administration Code is missing.");
                return;
            }
            // rxa-6
            if (!String.IsNullOrEmpty(immunz.Amount))
                hl7Seg.addField("rxa", HL7Segment.RXA.Administered_Amount, null, null, immunz.Amount.ToString());
            else
            {
                // An empty amount drops the RXA with an error.
                wrap.addError("An Immunization's Administered Amount.");
                return;
            }

            // rxa-7
            Boolean tempBool = true;
            // Units are written only when they exist and the amount is not "999".
            if (immunz.Units != null && !String.IsNullOrEmpty(immunz.Amount))
            {
                if (immunz.Amount != "999")
                {
                    hl7Seg.addField("rxa", HL7Segment.RXA.Administered_Units, HL7Segment.RXA.Identifier, null, immunz.Units.Code);
                    hl7Seg.addField("rxa", HL7Segment.RXA.Administered_Units, HL7Segment.RXA.Text, null, immunz.Units.Name);
                    hl7Seg.addField("rxa", HL7Segment.RXA.Administered_Units, HL7Segment.RXA.NameOfCodingSystem, null, convertNameOfCodingSystem(immunz.Units.CodingSystem));
                }
            }
            else if (immunz.Units == null && !String.IsNullOrEmpty(immunz.Amount))
            {
                if (immunz.Amount != "999")
                    tempBool = true;
                else
                    tempBool = false;
            }
            else
            {
                if (!tempBool)
                {
                    wrap.addError("An Immunization's Administered Unit code.");
                    return;
                }
            }

            // rxa-9
            if (immunz.NotesCode != null)
            {
                // Notes code parts are written as stored, with the coding system converted.
                hl7Seg.addField("rxa", HL7Segment.RXA.Administered_Notes, HL7Segment.RXA.Identifier, null, immunz.NotesCode.Code);
                hl7Seg.addField("rxa", HL7Segment.RXA.Administered_Notes, HL7Segment.RXA.Text, null, immunz.NotesCode.Name);
                hl7Seg.addField("rxa", HL7Segment.RXA.Administered_Notes, HL7Segment.RXA.NameOfCodingSystem, null, convertNameOfCodingSystem(immunz.NotesCode.CodingSystem));
            }

            // rxa-10
            if (immunz.AdministeringProvider != null && immunz.AdministeringProvider.Person != null)
            {
                // The administering provider is written only when a surname exists, using the same
                // person layout as ORC.
                ExtendedCompositePerson tempUser = immunz.AdministeringProvider.Person;
                if (tempUser.LastName != null)
                {
                    if (!String.IsNullOrEmpty(tempUser.LastName.Surname))
                    {
                        hl7Seg.addField("rxa", HL7Segment.RXA.Administering_Provider, HL7Segment.RXA.ID_Number, null, tempUser.IdNumber);
                        hl7Seg.addField("rxa", HL7Segment.RXA.Administering_Provider, HL7Segment.RXA.Family_Name, HL7Segment.RXA.Surname, tempUser.LastName.Surname);
                        hl7Seg.addField("rxa", HL7Segment.RXA.Administering_Provider, HL7Segment.RXA.Given_Name, null, tempUser.FirstName);
                        if (!String.IsNullOrEmpty(tempUser.GivenNamesOther))
                            hl7Seg.addField("rxa", HL7Segment.RXA.Administering_Provider, HL7Segment.RXA.Second_and_Further_Given_Names_or_Intitials, null, tempUser.GivenNamesOther);
                        if (tempUser.AssigningAuthority != null)
                        {
                            HierarchicalDesignator tempHD = tempUser.AssigningAuthority;
                            hl7Seg.addField("rxa", HL7Segment.RXA.Administering_Provider, HL7Segment.RXA.Assigning_Authority, HL7Segment.RXA.Namespace_ID, tempHD.NamespaceId);
                            hl7Seg.addField("rxa", HL7Segment.RXA.Administering_Provider, HL7Segment.RXA.Assigning_Authority, HL7Segment.RXA.Universal_ID, tempHD.UniversalId);
                            hl7Seg.addField("rxa", HL7Segment.RXA.Administering_Provider, HL7Segment.RXA.Assigning_Authority, HL7Segment.RXA.Universal_ID_Type, tempHD.UniversalIdType);
                        }
                        if (!String.IsNullOrEmpty(tempUser.NameType))
                            hl7Seg.addField("rxa", HL7Segment.RXA.Administering_Provider, HL7Segment.RXA.Name_Type_Code, null, tempUser.NameType);
                        if (!String.IsNullOrEmpty(tempUser.IdType))
                            hl7Seg.addField("rxa", HL7Segment.RXA.Administering_Provider, HL7Segment.RXA.Identifier_Type_Code, null, tempUser.IdType);
                    }
                }
            }

            // rxa-11
            if (immunz.AdministeringLocation != null)
            {
                // The location is written as the facility's namespace, universal ID and type.
                if (immunz.AdministeringLocation.Location != null)
                {
                    hl7Seg.addField("rxa", HL7Segment.RXA.Administered_at_Location, HL7Segment.RXA.Facility, HL7Segment.RXA.Namespace_ID, immunz.AdministeringLocation.Location.NamespaceId);
                    hl7Seg.addField("rxa", HL7Segment.RXA.Administered_at_Location, HL7Segment.RXA.Facility, HL7Segment.RXA.Universal_ID, immunz.AdministeringLocation.Location.UniversalId);
                    hl7Seg.addField("rxa", HL7Segment.RXA.Administered_at_Location, HL7Segment.RXA.Facility, HL7Segment.RXA.Universal_ID_Type, immunz.AdministeringLocation.Location.UniversalIdType);
                }

            }

            // rxa-15
            tempBool = false;
            // tempBool now marks notes code 00, which the errors below call a new immunization;
            // such an immunization must have a lot number and a manufacturer.
            if (immunz.NotesCode != null)
                tempBool = immunz.NotesCode.Code == "00";

            // A lot number is written whenever present; only a new immunization fails without one.
            if (!String.IsNullOrEmpty(immunz.Lot))
                hl7Seg.addField("rxa", HL7Segment.RXA.Substance_Lot_Number, null, null, immunz.Lot);
            else if (String.IsNullOrEmpty(immunz.Lot) & tempBool)
            {
                wrap.addError("A new Immunization is missing a Substance Lot Number.");
                return;
            }

            // rxa-16
            if (immunz.SubstanceExpirationDate != null)
                hl7Seg.addField("rxa", HL7Segment.RXA.Substance_Expiration_Date, HL7Segment.RXA.Time, null, immunz.SubstanceExpirationDate.Value.ToString("yyyyMMdd"));

            // rxa-17
            if (immunz.Manufacturer != null)
            {
                //code system is fixed to MVX
                hl7Seg.addField("rxa", HL7Segment.RXA.Substance_Manufacturer_Name, HL7Segment.RXA.Identifier, null, immunz.Manufacturer.Code);
                // Manufacturer parts are written as stored.
                hl7Seg.addField("rxa", HL7Segment.RXA.Substance_Manufacturer_Name, HL7Segment.RXA.Text, null, immunz.Manufacturer.Name);
                hl7Seg.addField("rxa", HL7Segment.RXA.Substance_Manufacturer_Name, HL7Segment.RXA.NameOfCodingSystem, null, "MVX");
            }
            else if (immunz.Manufacturer == null & tempBool)
            {
                wrap.addError("A new Immunization is missing a Substance Manufacturer Name.");
                return;
            }

            // rxa-18
            if (immunz.RefusalCode != null)
            {
                // A refusal reason is written only when it has a code, with the coding system
                // taken from SelectableItem.refusalSystem.
                if (!String.IsNullOrEmpty(immunz.RefusalCode.Code))
                {
                    hl7Seg.addField("rxa", HL7Segment.RXA.Substance_Refusal_Reason, HL7Segment.RXA.Identifier, null, immunz.RefusalCode.Code);
                    hl7Seg.addField("rxa", HL7Segment.RXA.Substance_Refusal_Reason, HL7Segment.RXA.Text, null, immunz.RefusalCode.Name);
                    hl7Seg.addField("rxa", HL7Segment.RXA.Substance_Refusal_Reason, HL7Segment.RXA.NameOfCodingSystem, null, SelectableItem.refusalSystem);
                }
            }

            // Completion status and action code are sent as stored when non-null.
            if (immunz.CompletionStatus != null)
                hl7Seg.addField("rxa", HL7Segment.RXA.Completion_Status, null, null, immunz.CompletionStatus);

            if (immunz.ActionCode != null)
                hl7Seg.addField("rxa", HL7Segment.RXA.Action_Code, null, null, immunz.ActionCode);

            wrap.addSegment(hl7Seg);
        }

        private void create_RXR_Segment(Immunization immunz)
        {
            // Always uses the plain rxr layout.
            HL7Segment hl7Seg = new HL7Segment("rxr");

            // Without a route there is no RXR at all. With a route, the site is added when
            // present.
            if (immunz.RouteCode != null)
            {
                hl7Seg.addField("rxr", HL7Segment.RXR.Route, HL7Segment.RXR.Identifier, null, immunz.RouteCode.Code);
                hl7Seg.addField("rxr", HL7Segment.RXR.Route, HL7Segment.RXR.Text, null, immunz.RouteCode.Name);
                hl7Seg.addField("rxr", HL7Segment.RXR.Route, HL7Segment.RXR.NameOfCodingSystem, null, convertNameOfCodingSystem(immunz.RouteCode.CodingSystem));
            }
            else
                return;

            // The site's coding system is sent as stored, unlike the route's, which is converted.
            if (immunz.SiteCode != null)
            {
                if (immunz.SiteCode != null)
                {
                    hl7Seg.addField("rxr", HL7Segment.RXR.Administration_Site, HL7Segment.RXR.Identifier, null, immunz.SiteCode.Code);
                    hl7Seg.addField("rxr", HL7Segment.RXR.Administration_Site, HL7Segment.RXR.Text, null, immunz.SiteCode.Name);
                    hl7Seg.addField("rxr", HL7Segment.RXR.Administration_Site, HL7Segment.RXR.NameOfCodingSystem, null, immunz.SiteCode.CodingSystem);
                }
            }

            wrap.addSegment(hl7Seg);
        }

        private void create_QRD_segment()
        {
            create_QRD_segment(null, null, null, null, null, null, null);
        }

        /// <summary>
        /// Validates and normalises the arguments first, adding every problem to wrap, and builds
        /// the QRD only when wrap holds no errors. The who-subject, what-subject and
        /// department-code lists are required.
        /// </summary>
        private void create_QRD_segment(Char? queryResponseFormatCode, Char? queryPriority, CompositeQuantityWithUnits quantityLimitedRequest, List<ExtendedCompositeIdNumberAndName> whoSubjectFilterList, List<CodedEntry> whatSubjectFilterList, List<CodedEntry> whatDepartmentDataCodeList, Char? queryResultsLevel)
        {
            
            //initialize
            if (queryResponseFormatCode == null)
                queryResponseFormatCode = 'D';
            else if (!queryResponseFormatCode.Equals('D') && !queryResponseFormatCode.Equals('R') && !queryResponseFormatCode.Equals('T'))
                queryResponseFormatCode = 'D';
            if (queryPriority == null)
                queryPriority = 'I';
            else if (!queryPriority.Equals('D') && !queryPriority.Equals('I'))
                queryPriority = 'I';
            // The units identifier is forced to ZO whatever was passed.
            if (quantityLimitedRequest == null)
                quantityLimitedRequest = new CompositeQuantityWithUnits();
            if (quantityLimitedRequest.units == null)
                quantityLimitedRequest.units = new CodedEntry();
            if (quantityLimitedRequest.units.identifier == null)
                quantityLimitedRequest.units.identifier = "ZO";
            else if (!quantityLimitedRequest.units.identifier.Equals("ZO"))
                quantityLimitedRequest.units.identifier = "ZO";

            // Each who-filter entry needs a surname and a given name, and each problem is numbered
            // from 1 in the error text.
            if (!ValneVo.NotNullOrEmpty<ExtendedCompositeIdNumberAndName>(whoSubjectFilterList))
                wrap.addError("QRD->WhoSubjectFilter missing an entry.");
            else
            {
                for (int i = 0; i < whoSubjectFilterList.Count; i++)
                {
                    ExtendedCompositeIdNumberAndName currEntry = whoSubjectFilterList[i];
                    // A null familyName is replaced by an empty one before the check, which
                    // changes the caller's entry.
                    if (currEntry.familyName == null)
                        currEntry.familyName = new FamilyName2();
                    if (String.IsNullOrEmpty(currEntry.familyName.surname))
                        wrap.addError("QRD->WhoSubjectFilter Entry " + (i + 1).ToString() + ": missing family (last) name.");

                    if (String.IsNullOrEmpty(currEntry.givenName))
                        wrap.addError("QRD->WhoSubjectFilter Entry " + (i + 1).ToString() + ": missing given (first) name.");
                }
            }

            if (!ValneVo.NotNullOrEmpty<CodedEntry>(whatSubjectFilterList))
                wrap.addError("QRD->WhatSubjectFilter missing an entry.");
            else
            {
                for (int i = 0; i < whatSubjectFilterList.Count; i++)
                {
                    CodedEntry currEntry = whatSubjectFilterList[i];
                    // What-subject identifiers are overwritten with OTH in the caller's list.
                    if (currEntry.identifier == null)
                        currEntry.identifier = "OTH";
                    if (!currEntry.identifier.Equals("OTH"))
                        currEntry.identifier = "OTH";
                }
            }

            // Each department code needs identifier, text, coding system and alternate identifier,
            // and each missing part is reported separately.
            if (!ValneVo.NotNullOrEmpty<CodedEntry>(whatDepartmentDataCodeList))
                wrap.addError("QRD->WhatDepartmentDataCode missing an entry.");
            else
            {
                for (int i = 0; i < whatDepartmentDataCodeList.Count; i++)
                {
                    CodedEntry currEntry = whatDepartmentDataCodeList[i];
                    if (String.IsNullOrEmpty(currEntry.identifier))
                        wrap.addError("QRD->WhatDepartmentDataCode Entry " + (i + 1).ToString() + " missing identifier.");
                    if (String.IsNullOrEmpty(currEntry.text))
                        wrap.addError("QRD->WhatDepartmentDataCode Entry " + (i + 1).ToString() + " missing text.");
                    if (String.IsNullOrEmpty(currEntry.nameOfCodingSystem))
                        wrap.addError("QRD->WhatDepartmentDataCode Entry " + (i + 1).ToString() + " missing name of coding system.");
                    if (String.IsNullOrEmpty(currEntry.alternateIdentifier))
                        wrap.addError("QRD->WhatDepartmentDataCode Entry " + (i + 1).ToString() + " missing alternate identifer.");
                }
            }

            if (queryResultsLevel == null)
                queryResultsLevel = 'T';
            else if (!queryResultsLevel.Equals('O') && !queryResultsLevel.Equals('R') && !queryResultsLevel.Equals('S') && !queryResultsLevel.Equals('T'))
                queryResultsLevel = 'T';
            // errExists also covers errors from earlier segments, so any earlier failure in this
            // message suppresses the QRD too.
            if (wrap.errExists)
                return;


            HL7Segment hl7Seg = new HL7Segment("qrd");

            // The query time comes from NORMETOClock.getNow(), to the second, and the query ID is
            // fixed at 1.
            hl7Seg.addField("qrd", HL7Segment.QRD.Query_DateTime, HL7Segment.QRD.Time, null, NORMETOClock.getNow().ToString("yyyyMMddHHmmss"));
            hl7Seg.addField("qrd", HL7Segment.QRD.Query_Format_Code, null, null, queryResponseFormatCode.Value.ToString());
            hl7Seg.addField("qrd", HL7Segment.QRD.Query_Priority, null, null, queryPriority.Value.ToString());
            hl7Seg.addField("qrd", HL7Segment.QRD.Query_ID, null, null, 1.ToString());
            hl7Seg.addField("qrd", HL7Segment.QRD.Quantity_Limited_Request, HL7Segment.QRD.Units, HL7Segment.QRD.Identifier, quantityLimitedRequest.units.identifier);
            // Repeated entries are indexed from 0 by list position.
            for (int i = 0; i < whoSubjectFilterList.Count; i++)
            {
                ExtendedCompositeIdNumberAndName currEntry = whoSubjectFilterList[i];
                hl7Seg.addField("qrd", HL7Segment.QRD.Who_Subject_Filter, HL7Segment.QRD.Family_Name, HL7Segment.QRD.Surname, currEntry.familyName.surname, i);
                hl7Seg.addField("qrd", HL7Segment.QRD.Who_Subject_Filter, HL7Segment.QRD.Given_Name, null, currEntry.givenName, i);
            }
            for (int i = 0; i < whatSubjectFilterList.Count; i++)
            {
                CodedEntry currEntry = whatSubjectFilterList[i];
                hl7Seg.addField("qrd", HL7Segment.QRD.What_Subject_Filter, HL7Segment.QRD.Identifier, null, currEntry.identifier, i);
            }
            for (int i = 0; i < whatDepartmentDataCodeList.Count; i++)
            {
                CodedEntry currEntry = whatDepartmentDataCodeList[i];
                hl7Seg.addField("qrd", HL7Segment.QRD.What_Department_Data_Code, HL7Segment.QRD.Identifier, null, currEntry.identifier, i);
                hl7Seg.addField("qrd", HL7Segment.QRD.What_Department_Data_Code, HL7Segment.QRD.Text, null, currEntry.text, i);
                hl7Seg.addField("qrd", HL7Segment.QRD.What_Department_Data_Code, HL7Segment.QRD.NameOfCodingSystem, null, currEntry.nameOfCodingSystem, i);
                hl7Seg.addField("qrd", HL7Segment.QRD.What_Department_Data_Code, HL7Segment.QRD.Alternate_Identifier, null, currEntry.alternateIdentifier, i);
            }
            // The results level is always written, with T when it was missing or invalid.
            hl7Seg.addField("qrd", HL7Segment.QRD.Query_Results_Level, null, null, queryResultsLevel.Value.ToString());

            wrap.addSegment(hl7Seg);
        }

        private void create_QRF_segment()
        {
            create_QRF_segment(null, null, null, null);
        }

        /// <summary>
        /// All checks run first, then the segment is built only when wrap has no errors. The
        /// where-subject list is required; the times and the other filters are optional.
        /// </summary>
        private void create_QRF_segment(List<String> whereSubjectFilterList, TimeStamp whenDataStartDateTime, TimeStamp whenDataEndDateTime, List<String> otherQuerySubjectFilterList)
        {
            //initialize
            if (!ValneVo.NotNullOrEmpty<String>(whereSubjectFilterList))
                wrap.addError("QRF->WhereSubjectFilter missing an entry.");
            else
            {
                // Each empty where-filter entry is reported, numbered from 1.
                for (int i = 0; i < whereSubjectFilterList.Count; i++)
                {
                    String currEntry = whereSubjectFilterList[i];
                    if (String.IsNullOrEmpty(currEntry))
                        wrap.addError("QRD->WhereSubjectFilter Entry " + (i + 1).ToString() + " is empty.");
                }
            }

            // A start or end time, when given, must carry a value, and the start must not be after
            // the end.
            if (whenDataStartDateTime != null)
            {
                if (whenDataStartDateTime.time == null)
                    wrap.addError("QRD->WhenDataStartDateTime time is empty.");
            }

            if (whenDataEndDateTime != null)
            {
                if (whenDataEndDateTime.time == null)
                    wrap.addError("QRD->WhenDataEndDateTime time is empty.");
                else if (whenDataStartDateTime != null && whenDataStartDateTime.time != null)
                if (whenDataStartDateTime.time.Value > whenDataEndDateTime.time.Value)
                    wrap.addError("QRD->WhenDataStartDateTime is greater than QRD->WhenDataEndDateTime");
            }

            // Other filters are optional, but empty entries are reported.
            if (ValneVo.NotNullOrEmpty<String>(otherQuerySubjectFilterList))
            {
                for (int i = 0; i < otherQuerySubjectFilterList.Count; i++)
                {
                    String currEntry = otherQuerySubjectFilterList[i];
                    if (String.IsNullOrEmpty(currEntry))
                        wrap.addError("QRD->OtherQuerySubjectFilter Entry " + (i + 1).ToString() + " is empty.");
                }
            }

            // errExists includes errors from earlier segments, which suppresses the QRF in that
            // case too.
            if (wrap.errExists)
                return;

            HL7Segment hl7Seg = new HL7Segment("qrf");

            // Where filters are indexed from 0.
            for (int i = 0; i < whereSubjectFilterList.Count; i++)
            {
                String currEntry = whereSubjectFilterList[i];
                hl7Seg.addField("qrf", HL7Segment.QRF.Where_Subject_Filter, null, null, currEntry, i);
            }

            // Times are cut to yyyyMMdd.
            if (whenDataStartDateTime != null)
                hl7Seg.addField("qrf", HL7Segment.QRF.When_Data_Start_DateTime, HL7Segment.QRF.Time, null, whenDataStartDateTime.time.Value.ToString("yyyyMMdd"));

            if (whenDataEndDateTime != null)
                hl7Seg.addField("qrf", HL7Segment.QRF.When_Data_End_DateTime, HL7Segment.QRF.Time, null, whenDataEndDateTime.time.Value.ToString("yyyyMMdd"));

            if (ValneVo.NotNullOrEmpty<String>(otherQuerySubjectFilterList))
            {
                for (int i = 0; i < otherQuerySubjectFilterList.Count; i++)
                {
                    String currEntry = otherQuerySubjectFilterList[i];
                    hl7Seg.addField("qrf", HL7Segment.QRF.Other_QRY_Subject_Filter, null, null, currEntry, i);
                }
            }

            wrap.addSegment(hl7Seg);
        }

        private void create_TXA_segment(Int32 segCount)
        {
            create_TXA_segment(segCount, null, null, null, null, null, null, null);
        }

        /// <summary>
        /// Checks every required item, reporting each one, and builds the TXA only when wrap holds
        /// no errors.
        /// </summary>
        private void create_TXA_segment(Int32 segCount, String documentType, String documentContentPresentation, TimeStamp originationDateTime, EntityIdentifier2 uniqueDocumentNumber, List<EntityIdentifier2> placerOrderNumberList, String documentCompletionStatus, String documentConfidentialityStatus)
        {
            HL7Segment hl7Seg = new HL7Segment("txa");

            // The set ID must be at least 1. Type, presentation, a unique document number with
            // entity identifier, and completion status are all required.
            if (segCount < 1)
                wrap.addError("TXA->SetID is less than one.");
            if (String.IsNullOrEmpty(documentType))
                wrap.addError("TXA->DocumentType is missing.");
            if (String.IsNullOrEmpty(documentContentPresentation))
                wrap.addError("TXA->DocumentContentPresentation is missing.");
            if (originationDateTime != null)
                if (originationDateTime.time == null)
                    wrap.addError("TXA->OriginationDateTime time is missing.");
            if (uniqueDocumentNumber == null)
                wrap.addError("TXA->UniqueDocumentNumber is missing.");
            else
            {
                if (String.IsNullOrEmpty(uniqueDocumentNumber.entityIdentifier))
                    wrap.addError("TXA->UniqueDocumentNumber->entityIdentifier is missing.");
            }
            if (ValneVo.NotNullOrEmpty<EntityIdentifier2>(placerOrderNumberList))
            {
                for (int i = 0; i < placerOrderNumberList.Count; i++)
                {
                    EntityIdentifier2 temp = placerOrderNumberList[i];
                    if (String.IsNullOrEmpty(temp.entityIdentifier))
                        wrap.addError("TXA->PlacerOrderNumber Entry " + (i + 1).ToString() + " entityIdentifier is missing.");
                }
            }
            if (String.IsNullOrEmpty(documentCompletionStatus))
                wrap.addError("TXA->DocumentCompletionStatus is missing.");
            // Errors from earlier segments also stop the TXA.
            if (wrap.errExists)
                return;

            

            // From here on each value has passed the checks above, so uniqueDocumentNumber is
            // known to be non-null.
            hl7Seg.addField("txa", HL7Segment.TXA.Set_ID, null, null, segCount.ToString());
            hl7Seg.addField("txa", HL7Segment.TXA.Document_Type, null, null, documentType);
            hl7Seg.addField("txa", HL7Segment.TXA.Document_Content_Presentation, null, null, documentContentPresentation);
            if (originationDateTime != null)
                hl7Seg.addField("txa", HL7Segment.TXA.Origination_Date_Time, HL7Segment.TXA.Time, null, originationDateTime.time.Value.ToString("yyyyMMdd"));
            // Each HD part of the document number is written only when non-empty.
            if (!String.IsNullOrEmpty(uniqueDocumentNumber.entityIdentifier))
                hl7Seg.addField("txa", HL7Segment.TXA.Unique_Document_Number, HL7Segment.TXA.Entity_Identifier, null, uniqueDocumentNumber.entityIdentifier);
            if (!String.IsNullOrEmpty(uniqueDocumentNumber.namespaceId))
                hl7Seg.addField("txa", HL7Segment.TXA.Unique_Document_Number, HL7Segment.TXA.Namespace_ID, null, uniqueDocumentNumber.namespaceId);
            if (!String.IsNullOrEmpty(uniqueDocumentNumber.universalId))
                hl7Seg.addField("txa", HL7Segment.TXA.Unique_Document_Number, HL7Segment.TXA.Universal_ID, null, uniqueDocumentNumber.universalId);
            if (!String.IsNullOrEmpty(uniqueDocumentNumber.universalIdType))
                hl7Seg.addField("txa", HL7Segment.TXA.Unique_Document_Number, HL7Segment.TXA.Universal_ID_Type, null, uniqueDocumentNumber.universalIdType);

            // Placer order numbers are indexed from 0, with each part written only when present.
            if (ValneVo.NotNullOrEmpty<EntityIdentifier2>(placerOrderNumberList))
            {
                for (int i = 0; i < placerOrderNumberList.Count; i++)
                {
                    EntityIdentifier2 temp = placerOrderNumberList[i];
                    if (!String.IsNullOrEmpty(temp.entityIdentifier))
                        hl7Seg.addField("txa", HL7Segment.TXA.Placer_Order_Number, HL7Segment.TXA.Entity_Identifier, null, temp.entityIdentifier, i);
                    if (!String.IsNullOrEmpty(temp.namespaceId))
                        hl7Seg.addField("txa", HL7Segment.TXA.Placer_Order_Number, HL7Segment.TXA.Namespace_ID, null, temp.namespaceId, i);
                    if (!String.IsNullOrEmpty(temp.universalId))
                        hl7Seg.addField("txa", HL7Segment.TXA.Placer_Order_Number, HL7Segment.TXA.Universal_ID, null, temp.universalId, i);
                    if (!String.IsNullOrEmpty(temp.universalIdType))
                        hl7Seg.addField("txa", HL7Segment.TXA.Placer_Order_Number, HL7Segment.TXA.Universal_ID_Type, null, temp.universalIdType, i);
                }
            }

            hl7Seg.addField("txa", HL7Segment.TXA.Document_Completion_Status, null, null, documentCompletionStatus);
            // Confidentiality status is optional.
            if (!String.IsNullOrEmpty(documentConfidentialityStatus))
                hl7Seg.addField("txa", HL7Segment.TXA.Document_Confidentiality_Status, null, null, documentConfidentialityStatus);

            wrap.addSegment(hl7Seg);
        }
        #endregion

        #endregion

        #region HL7 code conversion
        /// <summary>
        /// Maps coding system names and dotted identifiers to short HL7 table names; unknown values
        /// pass through unchanged.
        /// </summary>
        public static String convertNameOfCodingSystem(String nameOfCodingSystem)
        {
            // A null or empty input returns an empty string.
            if (String.IsNullOrEmpty(nameOfCodingSystem))
                return String.Empty;
            // Examples: "LOINC" gives LN, "ICD9" gives I9CDX and "SNOMED CT" gives SCT, while
            // "CVX" passes through as CVX because only its dotted form is listed.
            switch (nameOfCodingSystem)
            {
                case "SNOMED CT":
                case "SNOMEDCT":
                case "2.16.840.1.113883.6.96":
                    return "SCT";
                case "2.16.840.1.113883.12.292":
                    return "CVX";
                case "2.16.840.1.113883.12.162":
                    return "HL70162";
                case "LOINC":
                case "LNC":
                    return "LN";
                case "ICD10":
                case "2.16.840.1.113883.6.90":
                    return "I10C";
                case "2.16.840.1.113883.6.88":
                    return "NCIT";
                case "ICD9CM":
                case "ICD9":
                case "2.16.840.1.113883.6.2":
                case "":
                    return "I9CDX";
                case "2.16.840.1.113883.6.69":
                    return "NDC";
                default:
                    return nameOfCodingSystem;
            }
        }
        #endregion HL7 code conversion


    }
}
