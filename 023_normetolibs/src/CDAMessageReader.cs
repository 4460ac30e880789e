/*
 * Reads an HL7 CDA clinical document from disk and turns it into a PatientWithInfo holding
 * demographics, one demographic MedComp record, and any problems, medications and allergies it
 * contains. readFile checks the root element, the typeId and the presence of
 * recordTarget/patientRole. It then passes the patientRole node to readPatient and readMedComp,
 * and passes each structuredBody section, chosen by its section code, to the matching section
 * reader. All readers share one XmlNamespaceManager that binds the prefix cda, so every XPath they
 * run must carry that prefix. Coded elements go through readCode or readCodeString, and timestamps
 * go through parseDate, which returns DateTime.MinValue when no pattern fits.
 */
using System;
using System.Web.Services;
using System.Web;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using normeto.opti.utilities;
using normeto.opti.umls.restful;
using System.Collections.Generic;


namespace normeto.libs
{
  public class CDAMessageReader
  {
    /// <summary>
    /// Returns null unless three checks pass: the root element is ClinicalDocument, a typeId has
    /// the expected root and the extension POCD_HD000040, and a recordTarget/patientRole exists.
    /// Otherwise it returns a PatientWithInfo of type "imported" built from that patient and the
    /// recognised sections. The document's effectiveTime dates the MedComp record and every
    /// problem.
    /// </summary>
    public static PatientWithInfo readFile(string path)
    {
      XmlDocument doc = new XmlDocument();
      using (StreamReader reader = new StreamReader(path))
      {
        // The whole document is loaded into memory before any node is read, so a malformed file
        // fails here, before any PatientWithInfo exists.
        doc.Load(reader);
        reader.Close();
      }
      PatientWithInfo patientInfo = null;
      XmlNamespaceManager xmlnsManager = new XmlNamespaceManager(doc.NameTable);
      // CDA elements sit in the HL7 v3 default namespace, and XPath 1.0 cannot match
      // default-namespace elements by unprefixed names, so every query below uses this cda prefix.
      xmlnsManager.AddNamespace("cda", "urn:hl7-org:v3");
      XmlNode docRoot = doc.DocumentElement;

      if (docRoot.Name == "ClinicalDocument")
      {
        //verify that this is a CCD/CCDA document
        bool typeIDfound = false;
        // The typeId root to require is looked up in the ccdTemplates table by the text
        // POCD_HD000040 and placed into the XPath predicate.
        var templateId = SelectableItem.getText(SelectableItem.ccdTemplates, "POCD_HD000040");
        XmlNode node = docRoot.SelectSingleNode($"cda:typeId[@root=\"{templateId}\"]", xmlnsManager);
        if (node != null)
        {
          typeIDfound = true;

          // A typeId with the right root counts only when its extension attribute exists and
          // equals POCD_HD000040. A missing or different extension leaves typeIDfound false, and
          // the method then returns null.
          if ((node.Attributes["extension"] != null) && //make sure it is a CCD template
              (node.Attributes["extension"].InnerText == "POCD_HD000040"))
          {
            typeIDfound = true;
          }
          else
          {
            typeIDfound = false;
          }
        }

        bool codeFound = true;

        // Fallback when the document has no usable effectiveTime value: the current time from
        // NORMETOClock.
        var effectiveTime = NORMETOClock.getNow();

        XmlNode effectiveTimeNode = docRoot.SelectSingleNode("cda:effectiveTime", xmlnsManager);
        // Only a non-empty value attribute replaces the fallback. Text that fits none of
        // parseDate's patterns still replaces it, as DateTime.MinValue.
        if (effectiveTimeNode.Attributes["value"] != null)
        {
          if(!string.IsNullOrEmpty(effectiveTimeNode.Attributes["value"].InnerText))
          {
            effectiveTime = parseDate(effectiveTimeNode.Attributes["value"].InnerText);
          }
        };

        // patientRole is the single source for both the Patient (ids, address, phones, names) and
        // the MedComp demographics. When it is missing, nothing is imported and null is returned.
        XmlNode recordTargetNode = docRoot.SelectSingleNode("cda:recordTarget/cda:patientRole", xmlnsManager);
        if (typeIDfound && codeFound && recordTargetNode != null)
        {
          patientInfo = new PatientWithInfo();
          patientInfo.type = "imported";

          //get patient identifications
          patientInfo.pat = readPatient(recordTargetNode, xmlnsManager);

          //get imported medcomp
          if (patientInfo.medCompListCont == null)
            patientInfo.medCompListCont = new MedComp.ListContainer(true);
          // Exactly one MedComp is appended per document, dated with the document effectiveTime.
          // The problem loop below reads that date back through medComp.date.
          MedComp medComp = readMedComp(recordTargetNode, xmlnsManager);
          medComp.date = effectiveTime;
          patientInfo.medCompListCont.list.Add(medComp);

          XmlNode componentOfNode = docRoot.SelectSingleNode("cda:componentOf", xmlnsManager);
          if (componentOfNode != null)
          {
          }

          //get imported components
          var sections = docRoot.SelectNodes("cda:component/cda:structuredBody/cda:component/cda:section", xmlnsManager);
          // A section with no cda:code child reaches readCodeString as a null node and is read as
          // an empty string. Sections whose code matches none of the three table entries are
          // skipped.
          for (var n = 0; n < sections.Count; n++)
          {
            //determine the codesystem of the section; this is how we will determine which message we're looking at, we dont want to go by the
            //display text, it might be in another language
            var sectionCode = readCodeString(sections[n].SelectSingleNode("cda:code", xmlnsManager), xmlnsManager);

            // The section type is decided by the section code, looked up in ccdSections by its
            // English name for every section, not by the section's display text.
            if (sectionCode == SelectableItem.getCode(SelectableItem.ccdSections, "Problem Section"))
            {
              var probs = readProblemsSection(sections[n], xmlnsManager);
              foreach(MedRecProblem mrp in probs)
              {
                // medRecDate and lastModifiedDate both end up holding the document effectiveTime,
                // because medComp.date was set from it above.
                mrp.medRecDate = medComp.date;
                mrp.lastModifiedDate = effectiveTime;
              }

              patientInfo.AddToDiags(probs);
            }
            else if (sectionCode == SelectableItem.getCode(SelectableItem.ccdSections, "Medications Section"))
            {
              // Medication orders get no document-level date. Each order carries only the start
              // date read from its own effectiveTime.
              var meds = readMedicationsSection(sections[n], xmlnsManager);
              patientInfo.AddToMeds(meds);
            }
            else if (sectionCode == SelectableItem.getCode(SelectableItem.ccdSections,"Allergies Section"))
            {
              // Allergies are added with only the dates found in their own observations.
              patientInfo.AddToAlrgs(readAllergiesSection(sections[n], xmlnsManager));
            }

          }

        } //end of if typeIDfound

      } //end of if document is ClinicalDocument
      // null whenever one of the acceptance checks above failed.
      return patientInfo;
    }

    #region helper methods

    /// <summary>
    /// Builds a MedComp whose xml starts as a fixed status block. CNIcomponent.updateXML then adds
    /// preferred language, race, more granular race and ethnicity, each as a value under a field
    /// key plus a bracketed code under that key with suffix r. For example, a raceCode with code
    /// "X" and displayName "Y" stores "Y" under the FID_RACE key and "[X]" under that key plus "r".
    /// Children are matched by qualified name, so sdtc:raceCode matches only when the document uses
    /// that exact prefix.
    /// </summary>
    private static MedComp readMedComp(XmlNode patientRole, XmlNamespaceManager nsmgr)
    {
      MedComp mc = new MedComp();
      mc.xml = "<sts><st0>ARRA</st0><numst>1</numst></sts>";
      XmlNode patientNode = patientRole.SelectSingleNode("cda:patient", nsmgr);
      if (patientNode != null)
      {
        for (var n = 0; n < patientNode.ChildNodes.Count; n++)
        {
          XmlNode child = patientNode.ChildNodes[n];
          // Cases with an empty body leave the xml untouched. readPatient reads name, gender,
          // birth time and marital status into the Patient instead.
          switch (child.Name)
          {
            case "name":
              break;
            case "administrativeGenderCode":
              break;
            case "birthTime":
              break;
            case "maritalStatusCode":
              break;
            case "languageCommunication":
              for (var i = 0; i < child.ChildNodes.Count; i++)
              {
                XmlNode languageCodeChild = child.ChildNodes[i];
                switch (languageCodeChild.Name)
                {
                  case "languageCode":
                    // readCode gives an empty item when the code is null-flavoured and has no
                    // coded translation. Only the code en-US writes anything here (English with
                    // [eng]); every other code leaves the preferred-language entries unset.
                    SelectableItem language = readCode(languageCodeChild, nsmgr);
                    if (language == null)
                    {
                      mc.xml = CNIcomponent.updateXML(mc.xml, (MedComp.FID_PREFERRED_LANGUAGE).ToString(), "Patient Declined to Specify");
                      mc.xml = CNIcomponent.updateXML(mc.xml, (MedComp.FID_PREFERRED_LANGUAGE).ToString() + "r", "[ASKU]");
                    }
                    else if (language.Code == "en-US")
                    {
                      mc.xml = CNIcomponent.updateXML(mc.xml, (MedComp.FID_PREFERRED_LANGUAGE).ToString(), "English");
                      mc.xml = CNIcomponent.updateXML(mc.xml, (MedComp.FID_PREFERRED_LANGUAGE).ToString() + "r", "[eng]");
                    }
                    break;
                }
              }
              break;
            case "religiousAffiliationCode":
              break;
            case "raceCode":
              SelectableItem rc = readCode(child, nsmgr);
              // Display text and bracketed code come from readCode, which prefers the element's
              // own attributes and falls back to the first translation that has a code.
              mc.xml = CNIcomponent.updateXML(mc.xml, (MedComp.FID_RACE).ToString(), rc.Text);
              mc.xml = CNIcomponent.updateXML(mc.xml, (MedComp.FID_RACE).ToString() + "r", "[" + rc.Code + "]");
              break;
            case "sdtc:raceCode":
              SelectableItem sdtcrc = readCode(child, nsmgr);
              mc.xml = CNIcomponent.updateXML(mc.xml, (MedComp.FID_RACE_MORE_GRANULAR).ToString(), sdtcrc.Text);
              mc.xml = CNIcomponent.updateXML(mc.xml, (MedComp.FID_RACE_MORE_GRANULAR).ToString() + "r", "[" + sdtcrc.Code + "]");
              break;
            case "ethnicGroupCode":
              SelectableItem egc = readCode(child, nsmgr);
              mc.xml = CNIcomponent.updateXML(mc.xml, (MedComp.FID_ETHNICITY).ToString(), egc.Text);
              mc.xml = CNIcomponent.updateXML(mc.xml, (MedComp.FID_ETHNICITY).ToString() + "r", "[" + egc.Code + "]");
              break;
          }
        }
      }
      return mc;
    }

    /// <summary>
    /// Fills a Patient from patientRole in this order: SSN from ids, the first addr, phone numbers
    /// by use, then names, gender, birth date and marital status from the patient child. Repeated
    /// elements overwrite earlier ones field by field. For example, with two streetAddressLine
    /// children only the second is kept.
    /// </summary>
    private static Patient readPatient(XmlNode patientRole, XmlNamespaceManager nsmgr)
    {
      Patient patient = new Patient();

      //identifications
      XmlNodeList nodeList = patientRole.SelectNodes("cda:id", nsmgr);
      for (var n = 0; n < nodeList.Count; n++)
      {
        XmlNode idNode = nodeList[n];
        // Ids without a root attribute are skipped. Of the roots listed, only the first case
        // stores anything, and it reads the extension attribute as the SSN.
        if (idNode.Attributes != null && idNode.Attributes.Count > 0 && idNode.Attributes["root"] != null)
        {
          switch (idNode.Attributes["root"].Value)
          {
            case "2.16.840.1.113883.4.1"://ssn
              patient.ssn = idNode.Attributes["extension"].Value;
              break;
            case "2.16.840.1.113883.4.2":
              break;
            case "2.16.840.1.113883.4.3":
              break;
            case "2.16.840.1.113883.4.4":
              break;
            case "2.16.840.1.113883.4.7":
              break;
            case "2.16.840.1.113883.4.6":
              break;
          }
        }
      }

      //addr
      XmlNode addrNode = patientRole.SelectSingleNode("cda:addr", nsmgr);
      // Only the first cda:addr is read. Its children are compared by unprefixed name, so they
      // must be in the default namespace.
      if (addrNode != null)
      {
        for (var n = 0; n < addrNode.ChildNodes.Count; n++)
        {
          XmlNode child = addrNode.ChildNodes[n];
          switch (child.Name)
          {
            case "streetAddressLine":
              patient.patient_address1 = child.InnerText;
              break;
            case "city":
              patient.patient_city = child.InnerText;
              break;
            case "state":
              patient.patient_state = child.InnerText;
              break;
            case "postalCode":
              patient.patient_zip = child.InnerText;
              break;
          }
        }
      }

      //telecom
      nodeList = patientRole.SelectNodes("cda:telecom", nsmgr);
      for (var i = 0; i < nodeList.Count; i++)
      {
        XmlNode telecom = nodeList[i];
        if (telecom != null)
        {
          // A telecom without a use attribute counts as a home phone. The number starts as the
          // digits of the element text and is replaced by the digits of the value attribute when
          // there is one. For example, value "tel:+1(555)010-0100" gives "15550100100" before
          // displayPhLong formats it.
          string use = "HP";
          string num = getNum(telecom.InnerText);
          // Attributes are scanned by name, so any other attributes on the element are ignored.
          foreach (XmlAttribute attribute in telecom.Attributes)
          {
            //guard against additional attributes
            if (attribute.Name.Equals("use")) use = attribute.Value;
            else if (attribute.Name.Equals("value")) num = getNum(attribute.Value);
          }

          // Use values other than HP, WP and MC drop the number. A later telecom with the same use
          // overwrites the earlier one.
          switch (use)
          {
            case "HP":
              patient.patient_home_phone = NORMETOAdmin.displayPhLong(num);
              break;
            case "WP":
              patient.patient_work_phone = NORMETOAdmin.displayPhLong(num);
              break;
            case "MC":
              patient.setPatValue(Patient.pfields.cellPhone, NORMETOAdmin.displayPhLong(num));
              break;
          }
        }
      }
      XmlNode patientNode = patientRole.SelectSingleNode("cda:patient", nsmgr);
      if (patientNode != null)
      {
        for (var n = 0; n < patientNode.ChildNodes.Count; n++)
        {
          XmlNode child = patientNode.ChildNodes[n];
          switch (child.Name)
          {
            case "name":
              // Only the use values L and o set nameType; any other or missing use leaves it as it
              // was. Every name element is processed, so a later family, suffix or prefix
              // overwrites an earlier one.
              XmlAttribute nameTypeAttr = child.Attributes["use"];
              if (nameTypeAttr != null)
              {
                switch (nameTypeAttr.Value)
                {
                  case "L":
                    patient.nameType = 'L';
                    break;
                  case "o":
                    patient.nameType = 'o';
                    break;
                }
              }

              for (var i = 0; i < child.ChildNodes.Count; i++)
              {
                XmlNode xchild = child.ChildNodes[i];
                switch (xchild.Name)
                {
                  case "given":
                    try
                    {
                      // Given names are sorted by qualifier. BR always sets birthName and mirrors
                      // it into patient.xml; CL fills an empty nickname; IN fills an empty middle
                      // name. Anything else fills the first empty slot among first name and
                      // givenNamesOther. Example: given Ann, given Marie and given Jo with
                      // qualifier CL yield first name Ann, givenNamesOther Marie and nickname Jo.
                      // A fourth unqualified given is dropped, and a second CL falls through to
                      // the first-name and other slots.
                      XmlAttribute qualifierAttr = xchild.Attributes["qualifier"];

                      if ((qualifierAttr != null) && string.Equals("BR", qualifierAttr.InnerText))
                      {
                        patient.birthName = xchild.InnerText;
                        patient.xml = CNIcomponent.updateXML(patient.xml, "birthName", xchild.InnerText);
                      }
                      else if (string.IsNullOrEmpty(patient.patient_nickname) && (qualifierAttr != null) && string.Equals("CL", qualifierAttr.InnerText))
                        patient.patient_nickname = xchild.InnerText;
                      else if (string.IsNullOrEmpty(patient.patient_middle_name) && (qualifierAttr != null) && string.Equals("IN", qualifierAttr.InnerText))
                        patient.patient_middle_name = xchild.InnerText;
                      else if (string.IsNullOrEmpty(patient.patient_first_name))
                        patient.patient_first_name = xchild.InnerText;
                      else if (string.IsNullOrEmpty(patient.givenNamesOther))
                      {
                        patient.givenNamesOther = xchild.InnerText;
                        patient.xml = CNIcomponent.updateXML(patient.xml, "givenNamesOther", xchild.InnerText);
                      }
                    }
                    finally
                    { }
                    break;
                  case "family":
                    patient.patient_last_name = xchild.InnerText;
                    break;
                  case "suffix":
                    patient.patient_suffix = xchild.InnerText;
                    break;
                  case "prefix":
                    patient.patient_title = xchild.InnerText;
                    break;
                }
              }
              break;
            case "administrativeGenderCode":
              // Only the first character of the gender code is kept, so code "F" gives 'F'. An
              // empty or null-flavoured code leaves patient_sex unchanged.
              string genderCode = readCodeString(child, nsmgr);
              if (!string.IsNullOrEmpty(genderCode))
                patient.patient_sex = genderCode[0];
              break;
            case "birthTime":
              XmlAttribute birthTimeAttr = child.Attributes["value"];
              if (birthTimeAttr != null)
              {
                // A birth time that fits none of parseDate's patterns comes back as
                // DateTime.MinValue and is not stored.
                DateTime dob = parseDate(child.Attributes["value"].InnerText);
                if (dob != DateTime.MinValue)
                  patient.birthday = dob;
              }
              break;
            case "maritalStatusCode":
              // The marital status code is stored as read, through setPatValue, and only when it
              // is non-empty.
              string maritalCode = readCodeString(child, nsmgr);
              if (!string.IsNullOrEmpty(maritalCode))
                patient.setPatValue(Patient.pfields.marital_status, maritalCode);
              break;
            case "languageCommunication":
              break;
            case "raceCode":
              break;
            case "ethnicGroupCode":
              break;
          }
        }
      }

      return patient;
    }

    /// <summary>
    /// Builds one external orderWrapper per substanceAdministration, each holding a BasicOrder
    /// whose item is used as a MedicationOrder with a single MedOrderSIG. The administration's
    /// children then fill that order: start date, duration and frequency from effectiveTime, plus
    /// route, dose, drug code and text, refills and fill quantity. Children are matched by
    /// unprefixed element name.
    /// </summary>
    private static List<orderWrapper> readMedicationsSection(XmlNode section, XmlNamespaceManager nsmgr)
    {
      var wrapperList = new List<orderWrapper>();

      /*
			<entry lang="eng-US">
				<substanceAdministration classCode="SBADM" moodCode="INT">
					<effectiveTime xsi:type="IVL_TS">
						<low value=""/>
						<high value=""/>
					</effectiveTime>
					<routeCode value=""/>
					<doseQuantity value=""/>
					<consumable>
						<manufacturedProduct>
							<manufacturedMaterial>
								<code value="" displayed="">
									<translation value="" displayed=""/>
								</code>
							</manufacturedMaterial>
						</manufacturedProduct>
					</consumable>
					<entryRelationship>
						<supply>
							<repeatNumber value="4"/>
							<quantity value="30"/>
						</supply>
					</entryRelationship>
				</substanceAdministration>
			</entry>
      */
      XmlNodeList substanceAdministrationNodes = section.SelectNodes("cda:entry/cda:substanceAdministration[cda:consumable/cda:manufacturedProduct/cda:manufacturedMaterial/cda:code[not(@nullFlavor)]]", nsmgr);
      // The query has already excluded entries whose product code is missing or carries
      // nullFlavor, so every wrapper built here comes from an entry with a product code element.
      for (var n = 0; n < substanceAdministrationNodes.Count; n++)
      {
        orderWrapper ow = new orderWrapper();
        ow.sourceType = orderWrapper.SourceType.External;

        //create the new Order (item) and associated MedicationOrder
        BasicOrder bo = BasicOrder.create();
        ow.Order = bo;
        // The cast relies on BasicOrder.create producing a MedicationOrder as its item. Drug and
        // Directions are then used as that creation left them.
        MedicationOrder medOrder = (MedicationOrder)bo.Item;

        //create the new associated Medication (item)
        Medication drug = medOrder.Drug;

        //create and update directions
        MedOrderSIG dir = new MedOrderSIG();
        // The single direction gets a fresh Amount up front so doseQuantity can set Value and
        // Units directly. It is added to Directions before parsing and filled in place.
        dir.PeriodicAmount = new Amount();
        medOrder.Directions.Add(dir);

        XmlNode substanceAdmin = substanceAdministrationNodes[n];
        for (var i = 0; i < substanceAdmin.ChildNodes.Count; i++)
        {
          XmlNode child = substanceAdmin.ChildNodes[i];
          switch (child.Name)
          {
            case "effectiveTime":
              // The type attribute is looked up by the literal name xsi:type, so it is found only
              // when the document uses the prefix xsi. IVL_TS supplies the start date and
              // duration; PIVL_TS supplies the frequency.
              if (child.Attributes["xsi:type"] != null)
              {
                if (child.Attributes["xsi:type"].InnerText == "IVL_TS")
                {
                  DateTime? startDate = null;
                  DateTime? endDate = null;
                  XmlNode startDateNode = child.SelectSingleNode("cda:low/@value", nsmgr);
                  if (startDateNode != null)
                    startDate = parseDate(startDateNode.InnerText);

                  XmlNode endDateNode = child.SelectSingleNode("cda:high/@value", nsmgr);
                  if (endDateNode != null)
                    endDate = parseDate(endDateNode.InnerText);

                  // parseDate returns DateTime.MinValue rather than null, so startDate has a value
                  // whenever a low value attribute exists. A duration is derived only when both
                  // low and high exist, and a high without a low is ignored.
                  if (startDate.HasValue)
                  {
                    bo.Date = startDate.Value;

                    if (endDate.HasValue)
                    {
                      dir.Duration = ccdWrapper.extractDuration(startDate.Value, endDate.Value);
                    }
                  }
                }
                else if (child.Attributes["xsi:type"].InnerText == "PIVL_TS")
                {
                  // An integer period value becomes Rate.Occurances and the unit becomes
                  // Rate.Period. For example, value "12" with unit "h" gives 12 and "h", while a
                  // value such as "0.5" is not stored.
                  XmlNode periodNode = child.SelectSingleNode("cda:period", nsmgr);
                  if (periodNode != null)
                  {
                    dir.Rate = new TimePeriod();

                    if (periodNode.Attributes["value"] != null)
                    {
                      int occurances = 0;
                      if (int.TryParse(periodNode.Attributes["value"].InnerText, out occurances))
                        dir.Rate.Occurances = occurances;
                    }

                    if (periodNode.Attributes["unit"] != null)
                    {
                      dir.Rate.Period = periodNode.Attributes["unit"].InnerText;
                    }
                  }
                }
              }
              break;
            case "routeCode":
              // The route goes through readCodeString, which may swap the document's code for one
              // found by display text in the route table.
              dir.Route = readCodeString(child, nsmgr);
              break;
            case "doseQuantity":
              if (child.Attributes["value"] != null)
              {
                decimal val;
                // A dose value that does not parse as a decimal is skipped, but its unit is still
                // stored.
                if (decimal.TryParse(child.Attributes["value"].InnerText, out val))
                  dir.PeriodicAmount.Value = val;
              }
              if (child.Attributes["unit"] != null)
              {
                dir.PeriodicAmount.Units = child.Attributes["unit"].InnerText;
              }
              break;
            case "consumable":
              // The drug code and text come from readCode, so a translation's code is used when
              // the main code has none.
              XmlNode codeNode = child.SelectSingleNode("cda:manufacturedProduct/cda:manufacturedMaterial/cda:code", nsmgr);
              if (codeNode != null)
              {
                SelectableItem drugItem = readCode(codeNode, nsmgr);
                drug.RxCode = drugItem.Code;
                drug.FreeText = drugItem.Text;
              }
              break;
            case "entryRelationship":
              // Refills and fill quantity are read from a supply inside entryRelationship, and
              // numbers that do not parse are skipped. An entryRelationship without a supply sets
              // neither.
              XmlNode repeatNumberNode = child.SelectSingleNode("cda:supply/cda:repeatNumber/@value", nsmgr);
              if (repeatNumberNode != null)
              {
                int val = 0;
                if (int.TryParse(repeatNumberNode.InnerText, out val))
                  medOrder.Refills = val;
              }

              XmlNode quantityNode = child.SelectSingleNode("cda:supply/cda:quantity/@value", nsmgr);
              if (quantityNode != null)
              {
                decimal val;
                if (decimal.TryParse(quantityNode.InnerText, out val))
                  medOrder.FillAmount.Value = val;
              }
              break;
          }
        }

        wrapperList.Add(ow);
      }

      return wrapperList;
    }

    /// <summary>
    /// Reads each observation directly under entry/act/entryRelationship as a MedRecProblem with a
    /// code, start and end dates, and a status. The status comes from a nested observation coded
    /// 33999-4 when one exists; otherwise it is inferred from effectiveTime. Problems left without
    /// a code are dropped.
    /// </summary>
    private static List<MedRecProblem> readProblemsSection(XmlNode section, XmlNamespaceManager nsmgr)
    {
      var problems = new List<MedRecProblem>();
      /*
			<entry typeCode="DRIV">
				<act classCode="ACT" moodCode="EVN">
					<id extension="71B608C7-FED4-4EF2-81C7-36DD735C067F" root="CE6E6A32-75E3-4132-A201-F01726E28F80"/>
					<code code="CONC" codeSystem="2.16.840.1.113883.5.6" displayName="Concern"/>
					<statusCode code="active"/>
					<effectiveTime value="201102030000"/>
					<entryRelationship typeCode="SUBJ" inversionInd="false">
						<observation classCode="OBS" moodCode="EVN">
							<id extension="07177B25-0E45-431C-ABDA-7AF12D480F6D" root="066ECB31-CE6C-43E6-967F-9E7B497D1430"/>
							<code code="282291009" codeSystem="1.3.6.1.4.1.115.76" displayName="Diagnosis"/>
							<text xsi:type="ST">Diagnosis</text>
							<statusCode code="completed"/>
							<effectiveTime>
								<low nullFlavor="UNK"/>
							</effectiveTime>
							<value xsi:type="CD" code="195662009" codingSystem="SNOMEDCT" displayName="Acute phayngitis"/>
							<entryRelationship typeCode="REFR" inversionInd="false">
								<observation classCode="OBS" moodCode="EVN">
									<id extension="07177B25-0E45-431C-ABDA-7AF12D480F6D" root="066ECB31-CE6C-43E6-967F-9E7B497D1430"/>
									<code code="33999-4" displayName="Status" codeSystemName="http://loinc.org" codeSystem="2.16.840.1.113883.6.1"/>
									<value xsi:type="CE" codeSystem="2.16.840.1.113883.5.1068" codeSystemName="http://hl7.org/fhir/condition-ver-status" code="unconfirmed" displayName="Unconfirmed"/>
								</observation>
							</entryRelationship>
						</observation>
					</entryRelationship>
				</act>
			</entry>*/
      XmlNodeList observationNodes = section.SelectNodes("cda:entry/cda:act/cda:entryRelationship/cda:observation", nsmgr);
      for (var n = 0; n < observationNodes.Count;n++)
      {
        MedRecProblem newMrp = new MedRecProblem();
        var obs = observationNodes[n];
        // Both fields start as empty items so the status check below can read status.Code before
        // any status has been found.
        newMrp.code = new SelectableItem();
        newMrp.status = new SelectableItem();

        for (var i = 0; i < obs.ChildNodes.Count; i++)
        {
          XmlNode child = obs.ChildNodes[i];
          switch(child.Name)
          {
            case "effectiveTime":
              // Only an existing value attribute counts as a low or high. In the sample above, low
              // carries nullFlavor UNK and no value, so lowNode is null.
              XmlNode lowNode = child.SelectSingleNode("cda:low/@value", nsmgr);
              if(lowNode != null)
              {
                DateTime startDate = parseDate(lowNode.InnerText);
                if (startDate != DateTime.MinValue)
                  newMrp.startDate = startDate;
              }

              XmlNode highNode = child.SelectSingleNode("cda:high/@value", nsmgr);
              if (highNode != null)
              {
                DateTime endDate = parseDate(highNode.InnerText);
                if (endDate != DateTime.MinValue)
                  newMrp.endDate = endDate;
              }
              // Inference runs only while no status is known. A status observation placed before
              // effectiveTime therefore wins, and one placed after it replaces the inferred value.
              // Low plus high gives Resolved, low alone gives Active, and no low gives Inactive,
              // each looked up by text in the problem status list. In the sample above, Inactive
              // is inferred first and then replaced by the code unconfirmed from the status
              // observation.
              if (string.IsNullOrEmpty(newMrp.status.Code))
              {
                if (lowNode != null)
                {
                  if (highNode != null)
                    newMrp.status = ValneVo.SearchList_GetFirstMatching(new SelectableItem((string)null, "Resolved"), SelectableItem.getProblemStatusTextSortedList(), SelectableItem.CompareText());
                  else
                    newMrp.status = ValneVo.SearchList_GetFirstMatching(new SelectableItem((string)null, "Active"), SelectableItem.getProblemStatusTextSortedList(), SelectableItem.CompareText());
                }
                else
                  newMrp.status = ValneVo.SearchList_GetFirstMatching(new SelectableItem((string)null, "Inactive"), SelectableItem.getProblemStatusTextSortedList(), SelectableItem.CompareText());
              }
              break;
            case "value":
              // The observation value becomes the problem code, falling back to a coded
              // translation through readCode.
              newMrp.code = readCode(child, nsmgr);
              break;
            case "entryRelationship":
              // Only the nested observation coded 33999-4 is read; other nested observations are
              // ignored.
              XmlNode statusObs = child.SelectSingleNode("cda:observation[cda:code/@code=\"33999-4\"]", nsmgr);
              if (statusObs != null)
              {
                newMrp.status = readCode(statusObs.SelectSingleNode("cda:value", nsmgr), nsmgr);
              }
              break;
          }
        }

        // A problem whose code is still empty is not returned, for example when the value is
        // missing or null-flavoured with no coded translation.
        if (newMrp.code == null || string.IsNullOrEmpty(newMrp.code.Code))
          continue;

        problems.Add(newMrp);
      }

      return problems;
    }

    /// <summary>
    /// Builds one drugallergyWrapper per observation under entry/act/entryRelationship that has a
    /// participant, each holding a DrugAllergy with a fresh Medication. The participant's code
    /// becomes a SNOMED code or a drug code, and a chain of nested entryRelationship observations
    /// supplies status, severity and reaction. Start and end dates come from effectiveTime, and a
    /// missing status is defaulted from the end date.
    /// </summary>
    private static List<drugallergyWrapper> readAllergiesSection(XmlNode section, XmlNamespaceManager nsmgr)
    {
      List<drugallergyWrapper> allergies = new List<drugallergyWrapper>();
      XmlNodeList nodeList = section.SelectNodes("cda:entry/cda:act/cda:entryRelationship/cda:observation[cda:participant]", nsmgr);
      for (var i = 0; i < nodeList.Count; i++)
      {
        drugallergyWrapper dw = new drugallergyWrapper();

        //create the new Order (item) and associated MedicationOrder
        DrugAllergy da = new DrugAllergy();
        da.Drug = new Medication();
        dw.allergy = da;

        XmlNode observation = nodeList[i];
        for (var n = 0; n < observation.ChildNodes.Count; n++)
        {
          XmlNode child = observation.ChildNodes[n];
          switch(child.Name)
          {
            case "effectiveTime":
              XmlNode startTimeNode = child.SelectSingleNode("cda:low/@value", nsmgr);
              // Dates that do not parse are stored as DateTime.MinValue, which the status default
              // below treats as no end date.
              if (startTimeNode != null)
                da.StartDate = parseDate(startTimeNode.InnerText);

              XmlNode endTimeNode = child.SelectSingleNode("cda:high/@value", nsmgr);
              if (endTimeNode != null)
                da.EndDate = parseDate(endTimeNode.InnerText);
              break;
            case "value":
              break;
            case "participant":
              XmlNode codeNode = child.SelectSingleNode("cda:participantRole/cda:playingEntity/cda:code", nsmgr);
              if (codeNode != null)
              {
                SelectableItem item = readCode(codeNode, nsmgr);
                // The coding system, as converted by readCode, picks the target. The listed SNOMED
                // spellings and identifier go to SnomedCode and leave Drug.RxCode unset; any other
                // system, or none, goes to Drug.RxCode. The display text becomes the drug's free
                // text either way.
                if (!string.IsNullOrEmpty(item.CodingSystem))
                {
                  switch (item.CodingSystem)
                  {
                    case "SNOMEDCT":
                    case "SNOMED-CT":
                    case "2.16.840.1.113883.6.96":
                    case "SNOMED CT":
                      da.SnomedCode = new Code(item.Code, item.Text, string.Empty, item.CodingSystem);
                      break;
                    case "2.16.840.1.113883.6.88":
                    default:
                      da.Drug.RxCode = item.Code;
                      break;
                  }
                }
                else
                  da.Drug.RxCode = item.Code;
                da.Drug.FreeText = item.Text;
              }
              break;
            case "entryRelationship":
              XmlNode obNode = child;
              // Walks nested entryRelationship/observation pairs, following only the first nested
              // entryRelationship at each level. At each level the observation code picks the
              // field: 33999-4 sets Status, SEV sets Severity, and any other code with a non-empty
              // value sets Reaction. Deeper levels overwrite shallower ones. For example, a
              // reaction observation that contains a severity observation yields Reaction from the
              // outer value and Severity from the inner one.
              while (true)
              {
                string code = readCodeString(obNode.SelectSingleNode("cda:observation/cda:code", nsmgr), nsmgr);
                string val = readCodeString(obNode.SelectSingleNode("cda:observation/cda:value", nsmgr), nsmgr);
                if (code == "33999-4")
                {
                  da.Status = val;
                }
                else if (code == "SEV")
                {
                  da.Severity = val;
                }
                else if (!string.IsNullOrEmpty(val))
                {
                  da.Reaction = val;
                }

                if (obNode.SelectSingleNode("cda:observation/cda:entryRelationship", nsmgr) == null)
                  break;
                else
                  obNode = obNode.SelectSingleNode("cda:observation/cda:entryRelationship", nsmgr);
              }
              break;
          }
        }

        // Without an explicit status, an end date later than DateTime.MinValue selects the first
        // code, otherwise the second. An end date that failed to parse therefore selects the
        // second.
        if (string.IsNullOrEmpty(da.Status))
        {
          if (da.EndDate > DateTime.MinValue)
            da.Status = "73425007"; // inactive
          else
            da.Status = "55561003"; // active
        }

        allergies.Add(dw);
      }

      return allergies;
    }

    private static List<drugallergyWrapper> readFamilyHistorySection(XmlNode section, XmlNamespaceManager nsmgr)
    {
      var dws = new List<drugallergyWrapper>();
      /*
			<entry positionCode="1.1.1.6.12" typeCode="COMP">
				<organizer moodCode="EVN" classCode="CLUSTER">
					<templateId extension="2014-06-09" root="2.16.840.1.113883.10.20.22.4.45"/>
					<statusCode code="completed"/>
					<component>
						<observation classCode="OBS" moodCode="EVN">
							<entryRelationship typeCode="SUBJ">
								<observation classCode="OBS" moodCode="EVN">
									<code/>
									<statusCode code="completed"/>
								</observation>
							</entryRelationship>
						</observation>
					</component>
				</organizer>
			</entry>*/

      XmlNodeList obsNodes = section.SelectNodes("cda:entry/cda:organizer/cda:component/cda:observation", nsmgr);
      for (var n = 0; n < obsNodes.Count; n++)
      {
        var child = obsNodes[n];
        for (var i = 0; i < child.ChildNodes.Count; i++)
        {

          var xchild = child.ChildNodes[i];
          switch(xchild.Name)
          {
            case "effectiveTime":
              break;
            case "value":
              break;
            case "entryRelationship":
              break;
          }
        }
      }
      return dws;
    }

    /// <summary>
    /// Keeps, in order, only the characters Char.IsDigit accepts, which include non-ASCII decimal
    /// digits. For example, "tel:(555)010-0199" gives "5550100199".
    /// </summary>
    private static string getNum(string num)
    {
      var charArr = num.ToCharArray();
      StringBuilder sb = new StringBuilder();
      for (var k = 0; k < charArr.Length; k++)
      {
        if (Char.IsDigit(charArr[k]))
          sb.Append(charArr[k]);
      }
      return sb.ToString();
    }

    /// <summary>
    /// Tries the fixed patterns through DateTimeHelpers.Parse first. If none fits, it inserts a
    /// colon before the last two characters, swaps the offset sign, and tries again. It returns
    /// DateTime.MinValue when the retry also fails or the text is shorter than two characters.
    /// </summary>
    public static DateTime parseDate(string date)
    {
      var testpattern = new String[] { @"yyyyMMdd", @"yyyyMMddHHmmss.ffffzzzz", @"yyyyMMddHHmmsszzzz", @"yyyyMMddHHmmzzzz", @"yyyyMMddHHmmss", "yyyy" };
      DateTime? ret = DateTimeHelpers.Parse(date, testpattern, System.Globalization.DateTimeStyles.None);
      if (ret.HasValue) return ret.Value;

      if (date.Length < 2)
        return DateTime.MinValue;

      // Trace: "20110203120000-0500" becomes "20110203120000-05:00", then every '-' becomes '+',
      // giving "20110203120000+05:00". Replace changes all occurrences, and '-' is checked first,
      // so text holding both signs has only its '-' characters changed.
      string temp = date.Insert(date.Length - 2, ":");
      if (temp.Contains("-"))
      {
        temp = temp.Replace("-", "+");
      }
      else if (temp.Contains("+"))
      {
        temp = temp.Replace("+", "-");
      }

      date = temp;

      ret = DateTimeHelpers.Parse(date, testpattern, System.Globalization.DateTimeStyles.None);
      if (ret.HasValue) return ret.Value;

      return DateTime.MinValue;
    }

    /// <summary>
    /// Returns the code found by readCode, or an empty string when the node is null, null-flavoured
    /// or has no code in itself or its translations. The switch compares the coding system after
    /// convertNameOfCodingSystemForDisplay, so the literal identifiers match only where that
    /// conversion leaves them unchanged.
    /// </summary>
    private static string readCodeString(XmlNode code, XmlNamespaceManager nsmgr)
    {
      SelectableItem c = readCode(code, nsmgr);
      switch (c.CodingSystem)
      {
        case "2.16.840.1.113883.3.26.1.1": //ICD-10-CM
          break;
        case "2.16.840.1.113883.12.162": //route of administration
          // For the route system, the display text is looked up in the route text list, and that
          // entry's code is returned when one is found. Otherwise the document's own code is
          // returned, even if empty.
          if (!string.IsNullOrEmpty(c.Text))
          {
            SelectableItem replacementItem = null;

            replacementItem = ValneVo.SearchList_GetFirstMatching(new SelectableItem((string)null, c.Text), SelectableItem.getMedroutesccdTextSortedList(), SelectableItem.CompareText());
            if (replacementItem != null && !string.IsNullOrEmpty(replacementItem.Code))
              return replacementItem.Code;
          }

          return c.Code;
        case "2.16.840.1.113883.6.1"://LOINC

          break;
      }
      if (!string.IsNullOrEmpty(c.Code))
        return c.Code;

      return string.Empty;
    }

    /// <summary>
    /// Never returns null. It reads code, displayName (into both Data and Text) and codeSystem from
    /// the element unless the element has a non-empty nullFlavor. If that yields no code, each
    /// cda:translation child is tried in document order and the first one with a code is returned.
    /// For example, a code element with nullFlavor OTH holding a translation with code A and
    /// displayName B returns code A with text B.
    /// </summary>
    private static SelectableItem readCode(XmlNode code, XmlNamespaceManager nsmgr)
    {
      SelectableItem tempItem = new SelectableItem();
      if (code != null)
      {
        // An empty nullFlavor attribute counts as no nullFlavor.
        if (code.Attributes.GetNamedItem("nullFlavor") == null ||
            string.IsNullOrEmpty(code.Attributes.GetNamedItem("nullFlavor").Value))
        {
          for (var n = 0; n < code.Attributes.Count; n++)
          {
            switch (code.Attributes[n].Name)
            {
              case "code":
                tempItem.Code = code.Attributes[n].InnerText;
                break;
              case "displayName":
                tempItem.Data = code.Attributes[n].InnerText;
                tempItem.Text = code.Attributes[n].InnerText;
                break;
              case "codeSystem":
                tempItem.CodingSystem = SelectableItem.convertNameOfCodingSystemForDisplay(code.Attributes[n].InnerText);
                break;
            }
          }
        }
        if (!string.IsNullOrEmpty(tempItem.Code))
          return tempItem;

        // Reset so that a displayName or coding system read from a code-less element does not mix
        // with a translation's values; that element text is discarded.
        tempItem = new SelectableItem();

        // Translations are searched only when a namespace manager is given, since cda:translation
        // needs the prefix binding.
        if(nsmgr != null)
        {
          XmlNodeList translationNodeList = code.SelectNodes("cda:translation", nsmgr);
          if (translationNodeList != null && translationNodeList.Count > 0)
          {
            for (var n = 0; n < translationNodeList.Count; n++)
            {
              XmlNode translation = translationNodeList[n];
              for (var i = 0; i < translation.Attributes.Count; i++)
              {
                switch (translation.Attributes[i].Name)
                {
                  case "code":
                    tempItem.Code = translation.Attributes[i].InnerText;
                    break;
                  case "displayName":
                    tempItem.Data = translation.Attributes[i].InnerText;
                    tempItem.Text = translation.Attributes[i].InnerText;
                    break;
                  case "codeSystem":
                    tempItem.CodingSystem = SelectableItem.convertNameOfCodingSystemForDisplay(translation.Attributes[i].InnerText);
                    break;
                }
              }
              // Each translation is judged on its own; one without a code is discarded and the
              // next starts from an empty item.
              if (!string.IsNullOrEmpty(tempItem.Code))
                return tempItem;

              tempItem = new SelectableItem();
            }
          }
        }
      }

      return tempItem;
    }
    #endregion

  }
}
