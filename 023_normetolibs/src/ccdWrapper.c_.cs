/*
 * Builds clinical document sections from application data and writes each section's HTML-table
 * narrative. The sections covered are lab results, functional status, mental status, assessment
 * and plan of treatment. Each section class derives from ccdSection and overrides its section
 * code, its template-id header, an optional blank fallback text, and generateHtml. The add methods
 * build one entry, pass a one-entry list to initSection and increment entryCount. generateHtml
 * later reads back whatever entries section holds and turns each one into a table row, so the
 * entry shapes the add methods build decide what the narrative shows. Observation building, date
 * extraction, performers and the Version string come from the enclosing parentCcdWrap.
 */
using System;
using System.Collections.Generic;
using CCD_SDTC;
using normeto.opti.utilities;
using System.Xml.Serialization;
using normeto.opti.aims;

namespace normeto.libs
{
	public partial class ccdWrapper : Wrapper
	{
		// Simple lab result section
		public partial class resultSection : ccdSection
		{
			/// <summary>
			/// Returns null when codeSI is null, and entryCount is then left unchanged. Otherwise
			/// it returns one result observation: a single typed value, a LOINC code from codeSI, a
			/// time interval whose low and high are the same time, a reference range and one
			/// interpretation code.
			/// </summary>
			private POCD_MT000040Observation createResultObservation( DateTime? time, string value, string units, SelectableItem codeSI, string reference, POCD_MT000040Author author )
			{
				List< ANY > valueList = new List< ANY >();
				float number = float.MinValue;
				// The value becomes a PQ only when it parses as a float and units are given. For
				// example, "5.4" with "mg/dL" becomes a PQ, while "5.4" with no units or
				// "positive" with any units becomes an ST string.
				if( float.TryParse( value, out number ) && !string.IsNullOrEmpty( units ) )
				{
					PQ pq = createPQ( value, units );
					valueList.Add( pq );
				}
				else
				{
					ST st = createString( value );
					valueList.Add( st );
				}

				// This return happens before the increment below, so only observations that are
				// actually built are counted.
				if( codeSI == null ) // added 11/12/13 for insta-boxes that don't have an associated code
					return null;

				CD code = createCode( codeSI.Code, "2.16.840.1.113883.6.1", "LOINC", codeSI.Text );
				// Passing time as both bounds gives an interval with equal low and high, and both
				// are null when time is null.
				IVL_TS date = createTimeIntervalWithDateTime( time, time );
				
				POCD_MT000040ReferenceRange rangeObj = null;
				List< CE > interpertationCodeList = null;
				// Add the Normal code no matter what
				CE interpertationCode = createCodeE( "N" , "2.16.840.1.113883.5.83", null, null );
				// The list starts null and is handed to ValneVo.Add by reference, so the
				// interpretation list passed on always holds this single entry.
				ValneVo.Add( ref interpertationCodeList, interpertationCode );

				// A reference such as "3.5-5.0" splits into "3.5" and "5.0". Both parse, so a
				// structured low/high range with the result's units is built. A reference with no
				// dash skips this block entirely.
				if( !string.IsNullOrEmpty( reference ) && reference.Contains( "-" ) ) // it might actuall be a range of "low", "mid", "high"
				{
					List< string > rangeTokens = NORMETOString.Split( reference, new string[] { "-" }, StringSplitOptions.None );
					List<decimal> rangeNumbers = null;
					for( int i = 0; i < rangeTokens.Count; i++ )
					{
						string token = rangeTokens[ i ];
						decimal rangeNumber;
						// Tokens that are not decimals are skipped rather than counted, so text
						// pieces of the reference never become range bounds.
						if( !decimal.TryParse( token, out rangeNumber ) )
						{
							continue;
						}
						ValneVo.Add( ref rangeNumbers, rangeNumber );
					}
					// Only exactly two numeric tokens give a structured range. A three-part
					// "low-mid-high" reference yields three numbers and falls through to the text
					// range below.
					if( ValneVo.getCount( rangeNumbers ) == 2 )
						rangeObj = createCCDReferenceRange( rangeNumbers[ 0 ].ToString(), rangeNumbers[ 1 ].ToString(), units );
				}

				// Every reference that did not yield exactly two numbers ends up here, including
				// null, empty and dash-free text.
				if( rangeObj == null )
					rangeObj = createCCDReferenceRange( reference );

				// The parent wrapper assembles the observation from the pieces built above.
				POCD_MT000040Observation obs = parentCcdWrap.createCCDResultsObservation( code, date, valueList, rangeObj, author, interpertationCodeList );

				this.entryCount++;

				return obs;
			}

			/// <summary>
			/// Builds a PRF performer whose assigned entity carries the organization's ID as the
			/// identifier root, plus its name, an optional phone number and its address. Only Phone
			/// is checked for null; org and org.Address are dereferenced directly, so both must be
			/// set.
			/// </summary>
			private POCD_MT000040Performer2 createLabPerfomer( OrganizationType org )
			{
				POCD_MT000040Performer2 perfomer = new POCD_MT000040Performer2();

				perfomer.typeCode = ParticipationPhysicalPerformer.PRF;

				POCD_MT000040AssignedEntity assignedEntity = new POCD_MT000040AssignedEntity();

				// Add ID
				II idObject = new II();
				idObject.root = org.ID;

				assignedEntity.id = new II[] { idObject };

				// Add Org Info
				POCD_MT000040Organization orgObject = new POCD_MT000040Organization();
				ON name = new ON();

				name.Text = new string[] { org.Name };

				orgObject.name = new ON[] { name };

				// Add Telcom Info
				if( org.Phone != null )
				{
					TEL tel = new TEL();
					// An area code "123" and number "4567890" give "tel:(123)4567890".
					tel.value = "tel:(" + org.Phone.AreaCode + ")" + org.Phone.Number;
					orgObject.telecom = new TEL[] { tel };
				}
				// Add Address Info
				AD adObject = new AD();
				// Address parts are added in a fixed order: street, city, state, postal code.
				List< ADXP > adxpItems = new List< ADXP >();

				adxpstreetAddressLine streetAddress = new adxpstreetAddressLine();
				streetAddress.Text = new string[] { org.Address.Street };
				adxpItems.Add( streetAddress );

				adxpcity cityAddress = new adxpcity();
				cityAddress.Text = new string[] { org.Address.City };
				adxpItems.Add( cityAddress );

				adxpstate stateAddress = new adxpstate();
				stateAddress.Text = new string[] { org.Address.State };
				adxpItems.Add( stateAddress );

				adxppostalCode zipAddress = new adxppostalCode();
				zipAddress.Text = new string[] { org.Address.Zip };
				adxpItems.Add( zipAddress );

				// ValneVo.ToArray's result is cast to ADXP[] so it can be assigned to the Items
				// field.
				adObject.Items = (ADXP[])ValneVo.ToArray( adxpItems );

				orgObject.addr = new AD[] { adObject };

				assignedEntity.representedOrganization = orgObject;

				perfomer.assignedEntity = assignedEntity;

				return perfomer;
			}
		}

		// Functional Status - displays functional status of a patient
		public class functionalStatusSection : ccdSection
		{
			protected override string SectionCode
			{
				get { return "47420-5"; }
			}

			public functionalStatusSection()
				: base()
			{
			}

			public functionalStatusSection( ccdWrapper parentCcdWrap )
				: base( parentCcdWrap )
			{
			}

			#region Overrides

			/// <summary>
			/// With no entries to show, the section gets one fixed sentence as its text. It passes
			/// true as the last initSection argument, where the add methods pass false.
			/// </summary>
			protected override void generateBlank()
			{
				StrucDocText sdt = new StrucDocText();
				sdt.Text = new string[] { "Functional Status unknown" };

				initSection(null, null, sdt, true);
			}

			/// <summary>
			/// Builds a five-column table, one row per observation entry. Type comes from the
			/// observation's own code. Status comes from a nested relationship observation whose
			/// code display name is "Status", using the displayName of its first coded value, or
			/// the code when displayName is empty. Value and Units come from a PQ value; for a CD
			/// value only Value is filled.
			/// </summary>
			protected override void generateHtml()
			{
				if( section == null )
					return;

				StrucDocThead header = createHTMLTableHeader( new string[]{ "Date", "Type", "Value", "Units", "Status" } );

				List< StrucDocTr > rows = new List< StrucDocTr >();
				if ( NORMETOArray.NotNullOrEmpty( section.entry ) )
				{
					foreach( POCD_MT000040Entry tempEntry in section.entry )
					{
						// The direct cast relies on every entry holding an observation, which is
						// the shape addFunctionalStatus produces; only a null Item is skipped.
						POCD_MT000040Observation tempObs = (POCD_MT000040Observation)tempEntry.Item;
						if ( tempObs == null )
							continue;

						string statusText = string.Empty;
						if ( tempObs.code != null )
						{
							CD statusCode = tempObs.code;
							statusText = displayText(statusCode);
						}

						// Date
						DateTime? endTime = parentCcdWrap.extractDateTime(tempObs.effectiveTime);

						string endTimeString = string.Empty;
						if (endTime.HasValue)
							endTimeString = endTime.Value.ToShortDateString();

						string priorityText = string.Empty;
						if (NORMETOArray.NotNullOrEmpty(tempObs.entryRelationship))
						{
							// When several relationships match, each later match overwrites
							// priorityText, so the last one wins.
							foreach (POCD_MT000040EntryRelationship rel in tempObs.entryRelationship)
							{
								POCD_MT000040Observation obs = (POCD_MT000040Observation)rel.Item;
								if (obs.code.displayName.Equals("Status"))
								{
									if (obs.value.Length > 0)
									{
										CE valueEvent = (CE)obs.value[0];
										if (valueEvent != null && !string.IsNullOrEmpty(valueEvent.code))
										{
											priorityText = valueEvent.displayName;
											if (string.IsNullOrEmpty(priorityText))
												priorityText = valueEvent.code;
										}
									}
								}
							}
						}

						// Value && Unity
						string value = string.Empty, unit = string.Empty;
						// For a PQ, the number and its unit fill the Value and Units columns.
						if (tempObs.value != null && tempObs.value.Length > 0 && tempObs.value[0] != null && tempObs.value[0] is PQ)
						{
							PQ valuePQ = (PQ)tempObs.value[0];
							value = valuePQ.value;
							unit = valuePQ.unit;
						}
						// For a CD, Value takes the coded display text and Units stays empty; any
						// other value type leaves both columns empty.
						if ( tempObs.value != null && tempObs.value.Length > 0 && tempObs.value[0] != null && tempObs.value[0] is CD )
							value = displayText((CD)tempObs.value[0]);

						// The column order must match the header: date, type, value, units,
						// status.
						rows.Add(createHTMLTableRow(new string[] { endTimeString, statusText, value, unit, priorityText }, null));
					}
				}

				section.text = createHtmlWithTable( header, rows );
			}

			/// <summary>
			/// Replaces any existing template ids with the single functional-status template
			/// identifier.
			/// </summary>
			protected override void generateSectionHeader()
			{
				List<II> identifierList = new List<II>();

				identifierList.Add( createIdentifier("2.16.840.1.113883.10.20.22.2.14", "Functional Status Section") );

				section.templateId = identifierList.ToArray();
			}

			#endregion Overrides

			/// <summary>
			/// Forwards with null start and end dates, so the observation's time interval is built
			/// from two nulls.
			/// </summary>
			public void addFunctionalStatus(SelectableItem type, SelectableItem status, DateTime date, SelectableItem code, POCD_MT000040Informant12 author)
			{
				addFunctionalStatus(type, status, date, code, author, null, null);
			}

			/// <summary>
			/// The type item becomes the observation's code and the code item becomes its only
			/// value. The observation carries no reference range, author or interpretation, and is
			/// tagged with the functional-status entry template before going into a fresh one-entry
			/// list handed to initSection.
			/// </summary>
			public void addFunctionalStatus(SelectableItem type, SelectableItem status, DateTime date, SelectableItem code, POCD_MT000040Informant12 author, DateTime? startDateTime, DateTime? endDateTime)
			{
				POCD_MT000040Entry entry = new POCD_MT000040Entry();
				List<POCD_MT000040Entry> entryList = new List<POCD_MT000040Entry>();
				entryList.Add(entry);

				CE typeCode = createCodeE(type);
				CD codeCode = createCode( code );

				List< ANY > valueList = new List< ANY >();
				valueList.Add( codeCode );

				IVL_TS time = createTimeIntervalWithDateTime( startDateTime, endDateTime );
				POCD_MT000040Observation obs = parentCcdWrap.createCCDResultsObservation( typeCode, time, valueList, null, null, null );

				List<II> templateIdList = new List<II>();
				templateIdList.Add( createIdentifier("2.16.840.1.113883.10.20.22.4.67") );

				obs.templateId = templateIdList.ToArray();

				entry.Item = obs;

				initSection(entryList, null, null, false);
				entryCount++;
			}
		}

		public class mentalStatusSection : ccdSection
		{

			protected override string SectionCode
			{
				get { return "10190-7"; }
			}

			public mentalStatusSection()
				: base()
			{
			}

			#region Overrides
			protected override void generateBlank()
			{
				StrucDocText sdt = new StrucDocText();
				sdt.Text = new string[] { "Cognitive Status unknown" };

				initSection(null, null, sdt, true);
			}

			#endregion
			public mentalStatusSection( ccdWrapper parentCcdWrap )
				: base( parentCcdWrap )
			{
			}

			#region ccdSection Overrides

			/// <summary>
			/// Same row logic as the functional status table, but with four columns and no Units.
			/// Only a CD value is shown as the description, so a PQ value leaves that column empty.
			/// </summary>
			protected override void generateHtml()
			{
				if (section == null)
					return;

				StrucDocThead header = createHTMLTableHeader( new string[]{ "Date", "Type", "Description", "Status" } );

				List<StrucDocTr> rows = new List<StrucDocTr>();
				if ( NORMETOArray.NotNullOrEmpty( section.entry ) )
				{
					foreach( POCD_MT000040Entry tempEntry in section.entry )
					{
						POCD_MT000040Observation tempObs = (POCD_MT000040Observation)tempEntry.Item;
						if ( tempObs == null )
							continue;

						string statusText = string.Empty;
						if ( tempObs.code != null )
						{
							CD statusCode = tempObs.code;
							statusText = displayText(statusCode);
						}

						// Date
						DateTime? endTime = parentCcdWrap.extractDateTime(tempObs.effectiveTime);

						string endTimeString = string.Empty;
						if (endTime.HasValue)
							endTimeString = endTime.Value.ToShortDateString();

						string priorityText = string.Empty;
						if (NORMETOArray.NotNullOrEmpty(tempObs.entryRelationship))
						{
							foreach (POCD_MT000040EntryRelationship rel in tempObs.entryRelationship)
							{
								POCD_MT000040Observation obs = (POCD_MT000040Observation)rel.Item;
								if (obs.code.displayName.Equals("Status"))
								{
									if (obs.value.Length > 0)
									{
										CE valueEvent = (CE)obs.value[0];
										if (valueEvent != null && !string.IsNullOrEmpty(valueEvent.code))
										{
											priorityText = valueEvent.displayName;
											if(string.IsNullOrEmpty(priorityText))
												priorityText = valueEvent.code;
										}
									}
								}
							}
						}

						//Value
						string value = string.Empty;
						if (tempObs.value != null && tempObs.value.Length > 0 && tempObs.value[0] != null && tempObs.value[0] is CD)
							value = displayText( (CD)tempObs.value[0] );
						rows.Add( createHTMLTableRow( new string[] { endTimeString, statusText, value,priorityText }, null ) );

					}
				}

				section.text = createHtmlWithTable( header, rows );
			}

			/// <summary>
			/// Unlike the functional status header, this one passes a third argument to
			/// createIdentifier.
			/// </summary>
			protected override void generateSectionHeader()
			{
				List<II> identifierList = new List<II>();

				identifierList.Add(createIdentifier("2.16.840.1.113883.10.20.22.2.56", "Mental Status Section", "2015-08-01"));

				section.templateId = identifierList.ToArray();
			}

			#endregion ccdSection Overrides

			/// <summary>
			/// Builds the same observation shape as addFunctionalStatus but with the mental-status
			/// entry template id; the time interval comes from startDateTime and endDateTime.
			/// </summary>
			public void addMentalStatus( SelectableItem type, SelectableItem status, DateTime date, SelectableItem code, POCD_MT000040Informant12 author, DateTime? startDateTime, DateTime? endDateTime )
			{
				POCD_MT000040Entry entry = new POCD_MT000040Entry();
				List< POCD_MT000040Entry > entryList = new List< POCD_MT000040Entry >();
				entryList.Add( entry );

				CE typeCode = createCodeE( type );
				CD codeCode = createCode( code );

				List< ANY > valueList = new List< ANY >();
				valueList.Add( codeCode );

				IVL_TS time = createTimeIntervalWithDateTime( startDateTime, endDateTime );
				POCD_MT000040Observation obs = parentCcdWrap.createCCDResultsObservation( typeCode, time, valueList, null, null, null );
				
				List<II> templateIdList = new List<II>();
				templateIdList.Add( createIdentifier("2.16.840.1.113883.10.20.22.4.74") );

				obs.templateId = templateIdList.ToArray();

				entry.Item = obs;

				initSection(entryList, null, null, false);
				entryCount++;
			}
		}

		// Add the Assessment Section to test of CCD
		public class assessmentSection : ccdSection
		{
			protected override string SectionCode
			{
				get
				{
					return "51848-0";
				}
			}

			public assessmentSection()
				: base()
			{
			}

			public assessmentSection( ccdWrapper parentCcdWrap )
				: base( parentCcdWrap )
			{
			}

			/// <summary>
			/// Replaces any existing template ids with the single assessment-section identifier.
			/// </summary>
			protected override void generateSectionHeader()
			{
				List<II> identifierList = new List<II>();

				identifierList.Add( createIdentifier( "2.16.840.1.113883.10.20.22.2.8", "Assessment Section" ) );
				section.templateId = identifierList.ToArray();
			}

			/// <summary>
			/// The section is only a narrative, taken from the first element of itemList.
			/// </summary>
			protected override void generateHtml()
			{
				// The method returns, leaving the section untouched, unless itemList is non-empty
				// and its first item is a non-empty string. For example, a first item that is a
				// number or "" produces nothing.
				if( !( ValneVo.NotNullOrEmpty( itemList ) && itemList[ 0 ] != null && itemList[ 0 ] is string ) || string.IsNullOrEmpty( (string) itemList[ 0 ]  ) )
				// We need to at least have a narrative
					return;
				initSection( null, null, null, true );
				// The narrative is a one-element Text array.
				section.text = new StrucDocText();
				section.text.Text = new string[ 1 ];
                string test = (string)itemList[0];
                test = test.Replace("\r", string.Empty);
                test = test.Replace("\n", string.Empty);
				section.text.Text[ 0 ] = (string) itemList[ 0 ];
			}
		}

		public partial class planOfTreatmentSection : ccdSection
		{
			protected override string SectionCode
			{
				get { return "18776-5"; }
			}

			public planOfTreatmentSection()
				: base()
			{
			}

			public planOfTreatmentSection( ccdWrapper parentCcdWrap )
				: base( parentCcdWrap )
			{
			}

			protected override void generateBlank()
			{
				StrucDocText sdt = new StrucDocText();
				sdt.Text = new string[] { "Care plan has no information" };
				initSection( null, null, sdt, true );
			}

			/// <summary>
			/// Builds a Date/Plan table with one row per entry and picks the text source by the
			/// entry's item type. Items of any type not handled below still add a row, with both
			/// cells empty.
			/// </summary>
			protected override void generateHtml()
			{
				if (section == null)
					return;

				StrucDocThead header = createHTMLTableHeader( new string[]{ "Date", "Plan" } );

				List<StrucDocTr> rows = new List<StrucDocTr>();
				if ( NORMETOArray.NotNullOrEmpty( section.entry ) )
				{
					foreach( POCD_MT000040Entry tempEntry in section.entry )
					{
						string dateText = string.Empty;
						string planText = string.Empty;

						// For an act, the plan is the code's display text and the date comes from
						// its effective time.
						if( tempEntry.Item is POCD_MT000040Act )
						{
							POCD_MT000040Act tempAct = (POCD_MT000040Act)tempEntry.Item;
							if ( tempAct.code != null )
								planText = displayText( tempAct.code );

							DateTime? time = parentCcdWrap.extractDateTime( tempAct.effectiveTime );
							if ( time.HasValue )
								dateText = time.Value.ToShortDateString();

						}
						else if ( tempEntry.Item is POCD_MT000040Encounter )
						{
							POCD_MT000040Encounter tempEncounter = (POCD_MT000040Encounter)tempEntry.Item;
							DateTime? time = parentCcdWrap.extractDateTime( tempEncounter.effectiveTime );
							if ( time.HasValue )
								dateText = time.Value.ToShortDateString();

							bool textFound = false;
							if ( NORMETOArray.NotNullOrEmpty( tempEncounter.entryRelationship ) )
							{
								foreach ( POCD_MT000040EntryRelationship tempEntryRel in tempEncounter.entryRelationship )
								{
									if ( tempEntryRel.Item == null || !( tempEntryRel.Item is POCD_MT000040Observation ) )
										continue;
									POCD_MT000040Observation tempObs = (POCD_MT000040Observation)tempEntryRel.Item;
									if ( tempObs.text == null || !NORMETOArray.NotNullOrEmpty( tempObs.text.Text ) )
										continue;

									foreach ( string tempChoice in tempObs.text.Text )
									{
										if ( string.IsNullOrEmpty( tempChoice ) )
											continue;
										planText = tempChoice;
										textFound = true;
										break;
									}

									// textFound stops the outer loop once the inner loop has taken
									// a string.
									if ( textFound )
										break;
								}
							}
							else if (tempEncounter.text != null)
							{
								ED tempEncounterText = tempEncounter.text;
								foreach (string tempChoice in tempEncounterText.Text)
								{
									if (string.IsNullOrEmpty(tempChoice))
										continue;
									planText = tempChoice;
									break;
								}
							}
						}
						else if ( tempEntry.Item is POCD_MT000040Observation )
						{
							POCD_MT000040Observation tempObs = (POCD_MT000040Observation)tempEntry.Item;

							// The code's display text is used only when both code and displayName
							// are set.
							if ( tempObs.code != null && !string.IsNullOrEmpty( tempObs.code.code ) && !string.IsNullOrEmpty( tempObs.code.displayName ) )
							{
								string text = displayText(tempObs.code);
								if (!string.IsNullOrEmpty(text))
									planText = text;
							}

							// A non-empty text string, when present, replaces the code text, so
							// addPlanObservation's narrative wins over its procedure code.
							if ( tempObs.text != null && NORMETOArray.NotNullOrEmpty( tempObs.text.Text ) )
							{
								foreach ( string tempChoice in tempObs.text.Text )
								{
									if ( string.IsNullOrEmpty( tempChoice ) )
										continue;
									planText = tempChoice;
									break;
								}
							}

							DateTime? time = parentCcdWrap.extractDateTime( tempObs.effectiveTime );
							if ( time.HasValue )
								dateText = time.Value.ToShortDateString();
						}
						else if ( tempEntry.Item is POCD_MT000040Procedure )
						{
							// As with observations, the procedure's text overrides its code
							// display text.
							POCD_MT000040Procedure tempProcedure = (POCD_MT000040Procedure)tempEntry.Item;
							if ( tempProcedure.code != null )
								planText = displayText( tempProcedure.code );

							if ( tempProcedure.text != null && NORMETOArray.NotNullOrEmpty( tempProcedure.text.Text ) )
							{
								foreach ( string tempChoice in tempProcedure.text.Text )
								{
									if ( string.IsNullOrEmpty( tempChoice ) )
										continue;
									planText = tempChoice;
									break;
								}
							}

							DateTime? time = parentCcdWrap.extractDateTime( tempProcedure.effectiveTime );
							if ( time.HasValue )
								dateText = time.Value.ToShortDateString();
						}
						else if ( tempEntry.Item is POCD_MT000040SubstanceAdministration )
						{
							POCD_MT000040SubstanceAdministration tempSubAdmin = (POCD_MT000040SubstanceAdministration)tempEntry.Item;
							// planText is still empty on entry to this branch, so this check
							// always passes.
							if ( string.IsNullOrEmpty( planText ) && tempSubAdmin.consumable != null && tempSubAdmin.consumable.manufacturedProduct != null && tempSubAdmin.consumable.manufacturedProduct.Item != null && tempSubAdmin.consumable.manufacturedProduct.Item is POCD_MT000040Material )
							{
								POCD_MT000040Material tempMaterial = (POCD_MT000040Material)tempSubAdmin.consumable.manufacturedProduct.Item;
								if ( tempMaterial.code != null && !string.IsNullOrEmpty( tempMaterial.code.code ) && !string.IsNullOrEmpty( tempMaterial.code.displayName ) )
								{
									string productText = displayText( tempSubAdmin.code );
									if (!string.IsNullOrEmpty(productText))
										planText = displayText( tempSubAdmin.code );
								}
							}
							if ( tempSubAdmin.text != null && NORMETOArray.NotNullOrEmpty( tempSubAdmin.text.Text ) )
							{
								// There is no break here, so the last non-empty string is the one
								// kept.
								foreach ( string tempChoice in tempSubAdmin.text.Text )
								{
									if ( string.IsNullOrEmpty( tempChoice ) )
										continue;
									planText = tempChoice;
								}
							}

							DateTime? time = null;
							// effectiveTime is an array; only IVL_TS elements are examined, and
							// the first one that yields a date is used.
							if ( NORMETOArray.NotNullOrEmpty( tempSubAdmin.effectiveTime ) )
							{
								foreach ( SXCM_TS tempChoice in tempSubAdmin.effectiveTime )
								{
									if ( !( tempChoice is IVL_TS ) )
										continue;
									time = parentCcdWrap.extractDateTime( (IVL_TS)tempChoice );
									if ( time.HasValue )
										break;
								}
							}
							if ( time.HasValue )
								dateText = time.Value.ToShortDateString();
						}
						// Every entry adds a row, even when both cells are empty.
						rows.Add( createHTMLTableRow( new string[] { dateText, planText }, null ) );
					}
				}

				section.text = createHtmlWithTable( header, rows );
			}

			/// <summary>
			/// Always adds the plan-of-treatment template id. When the parent's Version equals
			/// "R2.1", a second id with the same root and an extra argument is added.
			/// </summary>
			protected override void generateSectionHeader()
			{
				List< II > identifierList = new List< II >();

				identifierList.Add( createIdentifier( "2.16.840.1.113883.10.20.22.2.10" ) );
				if( parentCcdWrap.Version.Equals( "R2.1" ) )
					identifierList.Add( createIdentifier( "2.16.840.1.113883.10.20.22.2.10", null, "2014-06-09" ) );
                section.templateId = identifierList.ToArray();
			}

			/// <summary>
			/// Builds an intended (INT) encounter entry with a fixed SNOMED CT consultation code,
			/// active status, the reason's effective interval, and a performer built by the parent
			/// from provider, company and location. One RSON relationship holds an EVN observation
			/// carrying the reason code, narrative, the same interval and completed status.
			/// </summary>
			public void addPlanEncounter( MedRecPlanReason mrpReason, Company comp, NORMETOLocation loc, Employee provider )
			{
				List< POCD_MT000040Entry > entryList = null;
				POCD_MT000040Entry entry = new POCD_MT000040Entry();
				// The entry list starts null and is filled through ValneVo.Add by reference.
				ValneVo.Add(ref entryList, entry);

				POCD_MT000040Encounter entryObj = new POCD_MT000040Encounter();
				entry.Item = entryObj;

				entryObj.classCode = "ENC";
				entryObj.moodCode = x_DocumentEncounterMood.INT;

				List<II> templateIdList = null;
				ValneVo.Add( ref templateIdList, createIdentifier( "2.16.840.1.113883.10.20.22.4.40" ) );
				// The same version rule as the section header: R2.1 documents carry a second
				// template id with the same root.
				if( parentCcdWrap.Version.Equals( "R2.1" ) )
					ValneVo.Add( ref templateIdList, createIdentifier( "2.16.840.1.113883.10.20.22.4.40", null, "2014-06-09" ) );
				entryObj.templateId = (II[])ValneVo.ToArray( templateIdList );

				// Both the encounter and its nested observation get their own createUniqueId
				// identifier.
				entryObj.id = new II[] { createUniqueId() };

				entryObj.code = createCode( "11429006", "2.16.840.1.113883.6.96", "SNOMED CT", "consultation" );

				entryObj.statusCode = createCodeS( "active" );

				entryObj.effectiveTime = createTimeIntervalWithDateTime( mrpReason.effectiveStartDT, mrpReason.effectiveEndDT );

				POCD_MT000040Performer2 performer = parentCcdWrap.createPerformer2( provider, comp, loc );

				entryObj.performer = new POCD_MT000040Performer2[] { performer };

				POCD_MT000040EntryRelationship entryRel = new POCD_MT000040EntryRelationship();
				entryObj.entryRelationship = new POCD_MT000040EntryRelationship[] { entryRel };

				entryRel.typeCode = x_ActRelationshipEntryRelationship.RSON;
				
				POCD_MT000040Observation obs = new POCD_MT000040Observation();
				entryRel.Item = obs;

				obs.classCode = "OBS";
				obs.moodCode = x_ActMoodDocumentObservation.EVN;

				templateIdList = null;
				ValneVo.Add( ref templateIdList, createIdentifier( "2.16.840.1.113883.10.20.22.4.19" ) );
				obs.templateId = (II[])ValneVo.ToArray( templateIdList );

				obs.id = new II[] { createUniqueId() };

				bool hasOid = false;
				// A code is added only when CodeStr is non-empty. Its code-system name is looked
				// up from the code system value.
				if( mrpReason.code != null && !string.IsNullOrEmpty( mrpReason.code.CodeStr ) )
					obs.code = createCode( mrpReason.code.CodeStr, mrpReason.code.CodeSystem, Code.getCodeSystemNameForCodeSystem( mrpReason.code.CodeSystem, out hasOid ), mrpReason.code.Description );
				if( !string.IsNullOrEmpty( mrpReason.narrative ) )
				{
					ED narrative = new ED();
					narrative.Text = new string[] { mrpReason.narrative };
					obs.text = narrative;
				}

				obs.effectiveTime = createTimeIntervalWithDateTime( mrpReason.effectiveStartDT, mrpReason.effectiveEndDT );

				obs.statusCode = createStatusCode( entryStatus.Completed );
				
				initSection( entryList, null, null, false );
				entryCount++;
			}

			/// <summary>
			/// Builds a requested (RQO) observation from a planned procedure, with optional
			/// narrative and code, active status, and a single effective time taken from the
			/// procedure's dateTime.
			/// </summary>
			public void addPlanObservation( MedRecPlanProcedure mrpProcedure )
			{
				List< POCD_MT000040Entry > entryList = null;
				POCD_MT000040Entry entry = new POCD_MT000040Entry();
				ValneVo.Add(ref entryList, entry);

				POCD_MT000040Observation entryObj = new POCD_MT000040Observation();
				entry.Item = entryObj;
				entryObj.classCode = "OBS";
				entryObj.moodCode = x_ActMoodDocumentObservation.RQO;

				List<II> templateIdList = null;
				ValneVo.Add( ref templateIdList, createIdentifier( "2.16.840.1.113883.10.20.22.4.44" ) );
				entryObj.templateId = (II[])ValneVo.ToArray( templateIdList );

				entryObj.id = new II[] { createUniqueId() };

				if( !string.IsNullOrEmpty( mrpProcedure.narrative ) )
				{
					entryObj.text = new ED();
					entryObj.text.Text = new string[] { mrpProcedure.narrative };
				}

				bool hasOid = false;
				// The code is skipped when Procedure is null or has an empty Code, so the table
				// then relies on the narrative text alone.
				if( mrpProcedure.Procedure != null && !string.IsNullOrEmpty( mrpProcedure.Procedure.Code ) )
					entryObj.code = createCode( mrpProcedure.Procedure.Code, mrpProcedure.Procedure.CodingSystem, Code.getCodeSystemNameForCodeSystem( mrpProcedure.Procedure.CodingSystem, out hasOid ), mrpProcedure.Procedure.Text );

				entryObj.statusCode = createCodeS( "active" );

				entryObj.effectiveTime = convertDateTime( mrpProcedure.dateTime );

				initSection( entryList, null, null, false );
				entryCount++;
			}
		}
	}
}
