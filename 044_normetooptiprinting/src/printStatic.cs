/*
 * Holds the defaults and drawing helpers used for printed output: a clinical-summary text
 * template, a table of merge codes with labels and sample values, a tag-structured default layout
 * string, and two routines that draw tables onto either a System.Drawing.Graphics or a pdfHelper.
 * Both drawing routines test the runtime type of their first argument and send the same geometry
 * through each target's own calls, so Graphics output and PDF output line up. printDiagCodes2
 * draws a diagnosis table and returns how far the caller should move down; print_Trans2 draws one
 * page of a transaction grid and returns the row where the next page should start, or -1 when no
 * rows remain. The two money helpers wrap shared utility calls so print_Trans2 can parse, subtract
 * and reformat balance columns.
 */
using System;

using System.Collections.Generic;
using VelteRix;

using System.Drawing;
using System.Windows.Forms;
using normeto.opti.utilities;


namespace normeto.opti.printing
{
    /// <summary>
    /// Every member is static and no field is readonly, so the templates and tables are shared
    /// across the process and any caller can reassign them. The merge-code table vals is indexed
    /// vals[group][entry], each entry holding a display label, the merge code and a sample value,
    /// with groups in the order of its regions: Patient, Insurance, Company, transactions, Selected
    /// Transactions, Med, RX, CLRX. Its Today's Date and MedDate samples come from DateTime.Today
    /// once, when the type is initialized. defaultString nests &lt;cols&gt; (c0 to c13, matching
    /// its &lt;num&gt; of 14) and &lt;fields&gt; (f0 to f48, matching 49); several field &lt;8&gt;
    /// elements hold merge codes from vals.
    /// </summary>
    public class printStatic
    {

        #region variables

        /// <summary>
        /// Lines are separated with \r\n, so each label group prints on its own line wherever the
        /// text is drawn or shown. Codes such as &lt;Name&gt;, &lt;Birthday&gt;, &lt;MedDate&gt;,
        /// &lt;MedDoc&gt;, &lt;MedSum&gt;, &lt;AllSum&gt;, &lt;DrugSum&gt;, &lt;SPRX_OD&gt; and
        /// &lt;CLRX_OS&gt; match entries in vals. Codes written as a minus sign, a number and a
        /// letter a have the same shape as the &lt;-14a&gt; sample in the Med group of vals, which
        /// is also used here after the Height label. The height is printed as two codes separated
        /// by a ' and followed by an escaped ", all inside the literal.
        /// </summary>
        public static string defaultClinicalSummary =
                            "Clinical Summary \r\n" +
                            "Patient:<Name>  DOB:<Birthday>  Preferred Language: <-44a>  Race: <-29a> Ethnicity: <-30a>\r\n"  +
                            "Office Visit Info\r\n" +
                            "Date of Visit: <MedDate> Examination Physician:<MedDoc>\r\n" +
                            "General Health Height: <-14a>'<-15a>\" Weight: <-16a>  BMI: <-18a> BP: <-19a> / <-20a> \r\n" +
                            "Medications: <MedSum>\r\n" +
                            "Allergies: <AllSum>\r\n" +
                            "Prescribed Medications: <DrugSum>\r\n" +
                            "Spec RX OD:<SPRX_OD>  OS:<SPRX_OS>\r\n" +
                            "CL RX OD:<CLRX_OD>  OS:<CLRX_OS>";

                            

        /// <summary>
        /// Public, static and writable, so the value 15 is shared by every user of the class and
        /// can be changed at run time by any code that references it.
        /// </summary>
        public static int numCols = 15;

        //vals is an array of all the merge codes
        public static string[][][] vals = new string[][][]    {
                                                                      #region Patient
                                                                      new string[][]{
                                                                                            new string[]{"Patient Address Block", "<AddressBlock>", "Mr. John R. Doe\r\n1123 Main St.\r\nAustin, TX 78726"},
                                                                                            new string[]{"Patient Full Name", "<Name>", "Mr. John R. Doe"},
                                                                                            new string[]{"Patient Last Name", "<Last>", "Doe"},
                                                                                            new string[]{"Patient First Name", "<First>", "John"},
                                                                                            new string[]{"Patient Middle Name", "<Middle>", "R."},
                                                                                            new string[]{"Patient Address1", "<Address1>", "1123 Main St."},
                                                                                            new string[]{"Patient Address2", "<Address2>", ""},
                                                                                            new string[]{"Patient City", "<City>", "Austin"},
                                                                                            new string[]{"Patient State", "<State>", "TX"},
                                                                                            new string[]{"Patient ZipCode", "<ZipCode>", "78726"},
                                                                                            new string[]{"Patient Sex", "<Sex>", "M"},
                                                                                            new string[]{"Patient Suffix", "<Suffix>", ""},
                                                                                            new string[]{"Patient Title", "<Title>", "Mr."},
                                                                                            new string[]{"Patient Home PH", "<HomePH>", "(512) 555-0100"},
                                                                                            new string[]{"Patient Work PH", "<WorkPH>", "(866) 555-0102"},
                                                                                            new string[]{"Patient Other PH", "<OtherPH>", "(512) 555-1976"},
                                                                                            new string[]{"Patient Nickname", "<Nickname>", ""},
                                                                                            new string[]{"Patient SSN", "<SSN>", "555-55-5555"},
                                                                                            new string[]{"Patient Birthday", "<Birthday>", "01/01/1965"},
                                                                                            new string[]{"Marital Status", "<MStatus>", "Married"},
                                                                                            new string[]{"Employer/School", "<ESchool>", "Sample Vision Group"},
                                                                                            new string[]{"Occupation", "<Occupation>", "Teacher"},
                                                                                            new string[]{"Email Address", "<Email>", "test@test.com"},
                                                                                            new string[]{"Patient Referral", "<PatReferral>", ""},
                                                                                            new string[]{"Referral", "<Referral>", ""},
                                                                                            new string[]{"Professional Referral", "<ProReferral>", "Dr. Sara Smith"},
                                                                                            new string[]{"Primary Doctor", "<Doctor>", "Dr. John Williams"},
                                                                                            new string[]{"Send Statements", "<SendSat>", "Y"},
                                                                                            new string[]{"Newsletter", "<NewsLetter>", "Y"},
                                                                                            new string[]{"Courtesy Discount", "<CourtDisc>", "0.00"},
                                                                                            new string[]{"Alert" ,"<Alert>",""},
                                                                                            new string[]{"Signature on File", "<sigOnFile>", "01/01/2009"},
                                                                                            new string[]{"Insurance Notes", "<insNotes>", ""},
                                                                                            new string[]{"Employed", "<Employed>", "Y"},
                                                                                            new string[]{"Full-Time", "<FullTime>", "Y"},
                                                                                            new string[]{"Part-Time", "<PartTime>", "N"},
                                                                                            new string[]{"Misc", "<Misc>", ""},
                                                                                            new string[]{"Misc2", "<Misc2>", ""},
                                                                                            new string[]{"HIPPA Signature", "<HIPPA>", "01/01/2009"},
                                                                                            new string[]{"Billing Diff", "<BDiff>", "Y"},
                                                                                            new string[]{"Billing Address Block", "<BAddressBlock>", "Mrs. Julie R. Doe\r\n1123 Main St.\r\nAustin, TX 78726"},
                                                                                            new string[]{"Billing Full Name", "<BName>", "Mrs. Julie R. Doe"},
                                                                                            new string[]{"Billing Title", "<BTitle>", "Mrs."},
                                                                                            new string[]{"Billing Last", "<BLast>", "Doe"},
                                                                                            new string[]{"Billing First", "<BFirst>", "Julie"},
                                                                                            new string[]{"Billing Middle", "<BMiddle>", "R."},
                                                                                            new string[]{"Billing Suffix", "<BSuffix>", ""},
                                                                                            new string[]{"Billing Address1", "<BAddress1>", "1123 Main St."},
                                                                                            new string[]{"Billing Address2", "<BAddress2>", ""},
                                                                                            new string[]{"Billing City", "<BCity>", "Austin"},
                                                                                            new string[]{"Billing State", "<BState>", "TX"},
                                                                                            new string[]{"Billing ZipCode", "<BZipCode>", "78726"},
                                                                                            new string[]{"Billing Home PH", "<BHomePH>", ""},
                                                                                            new string[]{"Billing Work PH", "<BWorkPH>", ""},
                                                                                            new string[]{"Account ID", "<Acctid>", "10001"},
                                                                                            new string[]{"Patient Balance", "<PBalance>", "100.00"},
                                                                                            new string[]{"Insurance Balance", "<IBalance>", "50.00"},
                                                                                            new string[]{"Username", "<username>", "no username"},
                                                                                            new string[]{"Password", "<password>", "XXXXXXXXXXX"},
                                                                                            new string[]{"Cell Phone", "<CellPH>", "(512) 555-1223"},
                                                                                            new string[]{"Billing Sex", "<BSex>", " "},
                                                                                            new string[]{"Billing Birthday", "<BDoB>", "01/01/1965"},
                                                                                            new string[]{"Billing SSN", "<BSSN>", "555-55-5555"},
                                                                                      }, 
                                                                      #endregion
                                                                      #region Insurance
                                                                      new string[][]{
                                                                                            new string[]{"Insurance 1 Name", "<Ins1Name>", "VSP"},            //pi
                                                                                            new string[]{"Insurance 1 ID", "<Ins1ID>", "112233"},            //pi
                                                                                            new string[]{"Insurance 1 Policy Group", "<Ins1PG>", "123-456"},      //pi
                                                                                            new string[]{"Insurance 1 Copay", "<Ins1Copay>", "0.00"},          //pi
                                                                                            new string[]{"Insurance 1 Not Primary", "<Ins1NP>", "Y"},         //pi
                                                                                            new string[]{"Insurance 1 Primary Name", "<Ins1PName>", "Julie Doe"},   //pi
                                                                                            new string[]{"Insurance 1 Address" ,"<Ins1Address>","1123 Main St."},
                                                                                            new string[]{"Insurance 1 City","<Ins1City>", "Austin"},
                                                                                            new string[]{"Insurance 1 State","<Ins1State>", "TX"},
                                                                                            new string[]{"Insurance 1 ZipCode","<Ins1ZipCode>", "78726"},
                                                                                            new string[]{"Insurance 1 Phone", "<Ins1Phone>", ""},
                                                                                            new string[]{"Insurance 1 Birthday", "<Ins1BDay>", "01/02/1967"},
                                                                                            new string[]{"Insurance 1 Sex", "<Ins1Sex>", "F"},
                                                                                            new string[]{"Insurance 1 Employer", "<Ins1Employer>", "TEST CO."},
                                                                                            new string[]{"Insurance 1 Relationship", "<Ins1Relat>", "SPOUSE"},
                                                                                            new string[]{"Insurance 1 Signature Date", "<Ins1Sig>", "01/01/2009"},
                                                                                            new string[]{"Insurance 1 SSN","<Ins1SSN>",""},

                                                                                            new string[]{"Insurance 2 Name", "<Ins2Name>", ""},             //si
                                                                                            new string[]{"Insurance 2 ID", "<Ins2ID>", ""},                 //si
                                                                                            new string[]{"Insurance 2 Policy Group", "<Ins2PG>", ""},       //si
                                                                                            new string[]{"Insurance 2 Copay", "<Ins2Copay>", ""},           //si
                                                                                            new string[]{"Insurance 2 Not Primary", "<Ins2NP>", ""},        //si
                                                                                            new string[]{"Insurance 2 Primary Name", "<Ins2PName>", ""},    //si
                                                                                            new string[]{"Insurance 2 Address","<Ins2Address>",""},
                                                                                            new string[]{"Insurance 2 City","<Ins2City>",""},
                                                                                            new string[]{"Insurance 2 State","<Ins2State>",""},
                                                                                            new string[]{"Insurance 2 ZipCode","<Ins2ZipCode>",""},
                                                                                            new string[]{"Insurance 2 Phone","<Ins2Phone>",""},
                                                                                            new string[]{"Insurance 2 Birthday","<Ins2BDay>", ""},
                                                                                            new string[]{"Insurance 2 Sex", "<Ins2Sex>",""},
                                                                                            new string[]{"Insurance 2 Employer", "<Ins2Employer>",""},
                                                                                            new string[]{"Insurance 2 Relationship", "<Ins2Relat>",""},
                                                                                            new string[]{"Insurance 2 Signature Date","<Ins2Sig>",""},
                                                                                            new string[]{"Insurance 2 SSN", "<Ins2SSN>",""},

                                                                                            new string[]{"Insurance 3 Name", "<Ins3Name>", ""},             //ti
                                                                                            new string[]{"Insurance 3 ID", "<Ins3ID>", ""},                 //ti
                                                                                            new string[]{"Insurance 3 Policy Group", "<Ins3PG>", ""},       //ti
                                                                                            new string[]{"Insurance 3 Copay", "<Ins3Copay>", ""},           //ti
                                                                                            new string[]{"Insurance 3 Not Primary", "<Ins3NP>", ""},        //ti
                                                                                            new string[]{"Insurance 3 Primary Name", "<Ins3PName>", ""},    //ti
                                                                                            new string[]{"Insurance 3 Address","<Ins3Address>",""},
                                                                                            new string[]{"Insurance 3 City","<Ins3City>",""},
                                                                                            new string[]{"Insurance 3 State","<Ins3State>",""},
                                                                                            new string[]{"Insurance 3 ZipCode","<Ins3ZipCode>",""},
                                                                                            new string[]{"Insurance 3 Phone","<Ins3Phone>",""},
                                                                                            new string[]{"Insurance 3 Birthday","<Ins3BDay>", ""},
                                                                                            new string[]{"Insurance 3 Sex", "<Ins3Sex>",""},
                                                                                            new string[]{"Insurance 3 Employer", "<Ins3Employer>",""},
                                                                                            new string[]{"Insurance 3 Relationship", "<Ins3Relat>",""},
                                                                                            new string[]{"Insurance 3 Signature Date","<Ins3Sig>",""},
                                                                                            new string[]{"Insurance 3 SSN", "<Ins3SSN>",""},
                                                                                      }, 
                                                                      #endregion
                                                                      #region Company
                                                                      new string[][]{
                                                                                            new string[]{"Left Box", "<LBox>", "Sample Vision Group\r\n100 Example Ave.\r\nAustin, TX 78726"},
                                                                                            new string[]{"Right Box", "<RBox>", "Phone: (512) 555-0100\r\nFax:   (512) 555-0101"},                               
                                                                                            new string[]{"Footer", "<Footer>", "Footer goes here."},
                                                                                            new string[]{"Header", "<Header>", "Header goes here."},
                                                                                            new string[]{"Company Name", "<Comp_Name>", "Sample Vision Group"},
                                                                                            new string[]{"Tax ID", "<TaxID>", "1234567"},
                                                                                            new string[]{"Company Phone Numbers", "<Comp_PHs>", "(512) 555-0100\r\n(512) 555-0101\r\n(866)555-0102"},
                                                                                            new string[]{"Company Address", "<Comp_Address>", "100 Example Ave.\r\nAustin, TX 78726"},
                                                                                      }, 
                                                                      #endregion
                                                                      #region transactions
                                                                      new string[][]{
                                                                                            new string[]{"Invoice ID", "<InvoiceID>", "1001"},
                                                                                            new string[]{"Date of Service", "<IDate_Service>", "01/01/2009"},
                                                                                            new string[]{"Invoice Total Fee", "<ITot_Fee>", "115.00"},
                                                                                            new string[]{"Invoice Total Balance", "<ITot_Bal>", "0.00"},
                                                                                            new string[]{"Invoice Total Patient Balance", "<ITot_Pat_Bal>", "0.00"},
                                                                                            new string[]{"Invoice Total Insurance Balance", "<ITot_Ins_Bal>", "0.00"},
                                                                                            new string[]{"Invoice Total Adjustment Balance", "<ITot_Adj_Bal>", "0.00"},
                                                                                            new string[]{"Invoice Provider", "<IProvider>", "Dr. Williams, Lucy"},
                                                                                            new string[]{"Invoice Provider Initials", "<IProviderInit>", "LW"},
                                                                                            new string[]{"Invoice Notes", "<INotes>", ""},
                                                                                            new string[]{"Print Selected Trans - Last Ins Balance", "<PSTLIB>", "75.00"},
                                                                                            new string[]{"Print Selected Trans - Last Pat Balance", "<PSTLPB>", "25.00"},
                                                                                            new string[]{"Print Selected Trans - Last Tot Balance", "<PSTLTB>", "100.00"},
                                                                                            new string[]{"Total Fees Pat", "<ITot_Fee_Pat>", "15.00"},
                                                                                            new string[]{"Total Fees Ins", "<ITot_Fee_Ins>", "100.00"},
                                                                                            new string[]{"Total Paid", "<ITot_Paid>", "115.00"},
                                                                                            new string[]{"Total Paid Pat", "<ITot_Paid_Pat>", "15.00"},
                                                                                            new string[]{"Total Paid Ins", "<ITot_Paid_Ins>", "100.00"},
                                                                                            new string[]{"Invoice Provider (First Last, suffix)", "<IProviderFL>", "Lucy Williams, OD"},
                                                                                            new string[]{"Invoice Provider Lisc", "<IProviderLisc>", "TX12345"},
                                                                                            new string[]{"Invoice Provider NPI", "<IProviderNPI>", "NPI12345"},
                                                                                            new string[]{"Invoice Discounts Total(non Adj)", "<ITot_Disc>", "0.00"},
                                                                                            new string[]{"Invoice Discounts Patient (non Adj)", "<ITot_Pat_Disc>", "0.00"},
                                                                                            new string[]{"Invoice Discounts Insurance (non Adj)", "<ITot_Ins_Disc>", "0.00"},
                                                                                            new string[]{"Total Fees minus Discounts", "<ITot_Minus_Disc>", "0.00"},
                                                                                            new string[]{"Total Fees minus Discounts Pat", "<ITot_Pat_Minus_Disc>", "0.00"},
                                                                                            new string[]{"Total Fees minus Discounts Ins", "<ITot_Ins_Minus_Disc>", "0.00"},
                                                                                      },
                                                                      #endregion
                                                                      #region Selected Transactions
                                                                      new string[][]{
                                                                                            new string[]{"Total Fees", "<Tot_Fee>", "100.00"},
                                                                                            new string[]{"Total Balance", "<Tot_Bal>", "0.00"},
                                                                                            new string[]{"Total Insruance Balance", "<Tot_Ins_Bal>", "0.00"},
                                                                                            new string[]{"Total Patient Balance", "<Tot_Pat_Bal>", "0.00"},
                                                                                            new string[]{"Total Adjustment Balance", "<Tot_Adj_Bal>", "0.00"},
                                                                                            new string[]{"Total Prev Insruance Balance", "<Tot_Prev_Ins_Bal>", "0.00"},
                                                                                            new string[]{"Total Prev Patient Balance", "<Tot_Prev_Pat_Bal>", "0.00"},
                                                                                            new string[]{"Total Prev Adjustment Balance", "<Tot_Prev_Adj_Bal>", "0.00"},
                                                                                            new string[]{"Past Due Pat 0-30", "<Past0>", "0.00"},
                                                                                            new string[]{"Past Due Pat 31-60", "<Past30>", "0.00"},
                                                                                            new string[]{"Past Due Pat 61-90", "<Past60>", "0.00"},
                                                                                            new string[]{"Past Due Pat 91-120", "<Past90>", "0.00"},
                                                                                            new string[]{"Past Due Pat 120+", "<Past120>", "0.00"},
                                                                                            new string[]{"Past Due Ins 0-30", "<IPast0>", "0.00"},
                                                                                            new string[]{"Past Due Ins 31-60", "<IPast30>", "0.00"},
                                                                                            new string[]{"Past Due Ins 61-90", "<IPast60>", "0.00"},
                                                                                            new string[]{"Past Due Ins 91-120", "<IPast90>", "0.00"},
                                                                                            new string[]{"Past Due Ins 120+", "<IPast120>", "0.00"},
                                                                                            new string[]{"Today's Date", "<Today>", DateTime.Today.ToString("MM/dd/yyyy")},
                                                                                            new string[]{"Total Paid Patient For Account", "<Tot_Paid>", "0.00"},
                                                                                      }, 
                                                                      #endregion
                                                                      #region Med
                                                                      new string[][]{
                                                                                            new string[]{" Uses Last Med Comp Insert Field ID", "<1>", "Text From Field 1"},
                                                                                            new string[]{"For ARRA tab use FID + a", "<-14a>", "6"},
                                                                                            new string[]{"Medication List", "<Medications>", "01/01/2012 Tylenol (multi-line)"},
                                                                                            new string[]{"Allergy List", "<Allergies>", "Status,Allergy,Reaction,Severity (multi-line)"},

                                                                                            new string[]{"Medication Summary", "<MedSum>", "Iodine, Tylenol"},
                                                                                            new string[]{"Allergy Summary", "<AllSum>", "Tylenol, Patnol"},

                                                                                            new string[]{"Medical Record Doc", "<MedDoc>", "Dr. Lucy Williams"},
                                                                                            new string[]{"Medical Record Date", "<MedDate>", DateTime.Today.ToString("MM/dd/yyyy")},

                                                                                            new string[]{"Drug Summary", "<DrugSum>", "olopatadine 1 MG/ML Ophthalmic Solution \n 1 GTT OU TID x 1W"},
                                                                                      },
                                                                      #endregion
                                                                      #region RX
                                                                      new string[][]{
                                                                                            new string[]{"SPRX OD (uses Last RX)", "<SPRX_OD>", "+2.50-3.50x101"},        
                                                                                            new string[]{"SPRX OS", "<SPRX_OS>", "+3.50-2.50x110 Add:+2.00 HP:+2.00 I VP:-3.50 U"},
                                                                                            new string[]{"SPRX2 OD", "<SPRX2_OD>", ""},
                                                                                            new string[]{"SPRX2 OS", "<SPRX2_OD>", ""},
                                                                                            new string[]{"SPRX3 OD", "<SPRX3_OD>", ""},
                                                                                            new string[]{"SPRX3 OS", "<SPRX3_OD>", ""},
                                                                                      },
                                                                      #endregion
                                                                      #region CLRX
                                                                      new string[][]{
                                                                                            new string[]{"CLRX OD (uses Last RX)", "<CLRX_OD>", "BAUSCH & LOMB/OPTIMA/SP OPTIMA SP 8.40 14.00-2.50 "},
                                                                                            new string[]{"CLRX OS", "<CLRX_OS>", "VISTAKON/ACUVUE 2 COLOUR ENHANCER/ACUVUE 2 ENH AQ 8.70 14.00 -2.50"},
                                                                                            new string[]{"CLRX2 OD", "<CLRX2_OD>", ""},
                                                                                            new string[]{"CLRX2 OS", "<CLRX2_OD>", ""},
                                                                                            new string[]{"CLRX3 OD", "<CLRX3_OD>", ""},
                                                                                            new string[]{"CLRX3 OS", "<CLRX3_OD>", ""},
                                                                                      } 
                                                                      #endregion
                                                                };

        //this is the string which initializes the printing string
        //it uses XML format
        //defaultString[colInfo] <num> to find out how many rows the table has
        //defaultString[fieldInfo] <num> to find out how many rows it has for that cell
        public static string defaultString = "<header><cols><num>14</num><c0><1>0</1><2>BILL CODE</2><3>0</3></c0><c1><1>1</1><2>CPT CODE</2><3>63</3></c1><c2><1>2</1><2>TRANSACTION DESCRIPTION</2><3>191</3></c2><c3><1>3</1><2>EMP</2><3>0</3></c3><c4><1>4</1><2>EMPLOYEE</2><3>0</3></c4><c5><1>5</1><2>INSUR</2><3>40</3></c5><c6><1>6</1><2>INSURANCE</2><3>0</3></c6><c7><1>7</1><2>AMOUNT</2><3>47</3></c7><c8><1>8</1><2>PENDING \r\nINSURANCE</2><3>50</3></c8><c9><1>9</1><2>ADJ</2><3>49</3></c9><c10><1>10</1><2>PATIENT \r\nBALANCE</2><3>61</3></c10><c11><1>11</1><2>DIAGS</2><3>0</3></c11><c12><1>12</1><2>INS TOT</2><3>0</3></c12><c13><1>13</1><2>PAT TOT</2><3>0</3></c13></cols><misc><1>7</1><2>180</2><3>6</3><4>137</4><5>40</5><6>Microsoft Sans Serif</6></misc></header><fields><num>49</num><f0><t>2</t><1>8</1><2>555</2><3>303</3><4>14</4><5>-4144960</5><6>0.5</6><7>1</7></f0><f1><t>2</t><1>8</1><2>555</2><3>303</3><4>14</4><5>-16777216</5><6>0.5</6><7>0</7></f1><f2><t>2</t><1>8</1><2>569</2><3>303</3><4>13</4><5>-16777216</5><6>0.5</6><7>0</7></f2><f3><t>1</t><1>139</1><2>555</2><3>0</3><4>26</4><5>-16777216</5><6>0.5</6></f3><f4><t>1</t><1>191</1><2>555</2><3>0</3><4>27</4><5>-16777216</5><6>0.5</6></f4><f5><t>1</t><1>250</1><2>583</2><3>0</3><4>-28</4><5>-16777216</5><6>0.5</6></f5><f6><t>1</t><1>94</1><2>556</2><3>0</3><4>25</4><5>-16777216</5><6>0.5</6></f6><f7><t>2</t><1>394</1><2>555</2><3>103</3><4>56</4><5>-16777216</5><6>0.5</6><7>0</7></f7><f8><t>2</t><1>394</1><2>575</2><3>103</3><4>17</4><5>-16777216</5><6>0.5</6><7>0</7></f8><f9><t>1</t><1>446</1><2>555</2><3>0</3><4>57</4><5>-16777216</5><6>0.5</6></f9><f10><t>2</t><1>394</1><2>555</2><3>52</3><4>20</4><5>-4144960</5><6>0.5</6><7>1</7></f10><f11><t>1</t><1>2</1><2>548</2><3>147</3><4>0</4><5>-16777216</5><6>0.5</6></f11><f12><t>1</t><1>346</1><2>547</2><3>150</3><4>0</4><5>-16777216</5><6>0.5</6></f12><f13><t>3</t><1>377</1><2>614</2><3>93</3><4>9</4><5>-16777216</5><6>4</6><7>[FontFamily: Name=Microsoft Sans Serif]</7><8>FOR INSURANCE PUPOSES :TAXID IS <TaxID></8><9>2</9></f13><f14><t>3</t><1>207</1><2>588</2><3>29</3><4>10</4><5>-16777216</5><6>5</6><7>[FontFamily: Name=Microsoft Sans Serif]</7><8><IProvider></8><9>0</9></f14><f15><t>3</t><1>77</1><2>606</2><3>30</3><4>10</4><5>-16777216</5><6>5</6><7>[FontFamily: Name=Microsoft Sans Serif]</7><8><InvoiceID></8><9>0</9></f15><f16><t>3</t><1>77</1><2>597</2><3>41</3><4>10</4><5>-16777216</5><6>5</6><7>[FontFamily: Name=Microsoft Sans Serif]</7><8><IDate_Service></8><9>0</9></f16><f17><t>3</t><1>77</1><2>587</2><3>22</3><4>10</4><5>-16777216</5><6>5</6><7>[FontFamily: Name=Microsoft Sans Serif]</7><8><Name></8><9>0</9></f17><f18><t>3</t><1>9</1><2>606</2><3>25</3><4>10</4><5>-16777216</5><6>5</6><7>[FontFamily: Name=Microsoft Sans Serif]</7><8>INVOICE:</8><9>0</9></f18><f19><t>3</t><1>9</1><2>597</2><3>50</3><4>10</4><5>-16777216</5><6>5</6><7>[FontFamily: Name=Microsoft Sans Serif]</7><8>DATE OF SERVICE:</8><9>0</9></f19><f20><t>3</t><1>0</1><2>0</2><3>0</3><4>9</4><5>-16777216</5><6>5</6><7>[FontFamily: Name=Microsoft Sans Serif]</7><9>0</9></f20><f21><t>3</t><1>162</1><2>587</2><3>30</3><4>10</4><5>-16777216</5><6>5</6><7>[FontFamily: Name=Microsoft Sans Serif]</7><8>PROVIDER:</8><9>0</9></f21><f22><t>3</t><1>9</1><2>587</2><3>25</3><4>10</4><5>-16777216</5><6>5</6><7>[FontFamily: Name=Microsoft Sans Serif]</7><8>PATIENT:</8><9>0</9></f22><f23><t>3</t><1>67</1><2>64</2><3>60</3><4>12</4><5>-16777216</5><6>7</6><7>[FontFamily: Name=Microsoft Sans Serif]</7><8><BAddressBlock></8><9>0</9></f23><f24><t>3</t><1>8</1><2>11</2><3>20</3><4>10</4><5>-16777216</5><6>5</6><7>[FontFamily: Name=Microsoft Sans Serif]</7><8><LBox></8><9>0</9></f24><f25><t>3</t><1>153</1><2>543</2><3>144</3><4>10</4><5>-16777216</5><6>5</6><7>[FontFamily: Name=Microsoft Sans Serif]</7><8>DETACH AND RETURN LOWER PORTION WITH PAYMENT</8><9>0</9></f25><f26><t>3</t><1>5</1><2>620</2><3>32</3><4>12</4><5>-16777216</5><6>7</6><7>[FontFamily: Name=Microsoft Sans Serif]</7><8><Footer></8><9>0</9></f26><f27><t>3</t><1>268</1><2>572</2><3>27</3><4>10</4><5>-16777216</5><6>5</6><7>[FontFamily: Name=Microsoft Sans Serif]</7><8><Past120></8><9>2</9></f27><f28><t>3</t><1>12</1><2>557</2><3>28</3><4>10</4><5>-16777216</5><6>5</6><7>[FontFamily: Name=Microsoft Sans Serif]</7><8>PAST DUE</8><9>0</9></f28><f29><t>3</t><1>4</1><2>103</2><3>35</3><4>12</4><5>-16777216</5><6>7</6><7>[FontFamily: Name=Microsoft Sans Serif]</7><8><Header></8><9>0</9></f29><f30><t>3</t><1>0</1><2>0</2><3>0</3><4>9</4><5>-16777216</5><6>5</6><7>[FontFamily: Name=Microsoft Sans Serif]</7><9>0</9></f30><f31><t>3</t><1>64</1><2>557</2><3>15</3><4>10</4><5>-16777216</5><6>5</6><7>[FontFamily: Name=Microsoft Sans Serif]</7><8>0 - 30</8><9>0</9></f31><f32><t>3</t><1>104</1><2>557</2><3>18</3><4>10</4><5>-16777216</5><6>5</6><7>[FontFamily: Name=Microsoft Sans Serif]</7><8>31 - 60</8><9>0</9></f32><f33><t>3</t><1>154</1><2>557</2><3>18</3><4>10</4><5>-16777216</5><6>5</6><7>[FontFamily: Name=Microsoft Sans Serif]</7><8>61 - 90</8><9>0</9></f33><f34><t>3</t><1>273</1><2>558</2><3>14</3><4>10</4><5>-16777216</5><6>5</6><7>[FontFamily: Name=Microsoft Sans Serif]</7><8>120+</8><9>0</9></f34><f35><t>3</t><1>208</1><2>557</2><3>21</3><4>10</4><5>-16777216</5><6>5</6><7>[FontFamily: Name=Microsoft Sans Serif]</7><8>90 - 119</8><9>0</9></f35><f36><t>3</t><1>208</1><2>572</2><3>24</3><4>10</4><5>-16777216</5><6>5</6><7>[FontFamily: Name=Microsoft Sans Serif]</7><8><Past90></8><9>2</9></f36><f37><t>3</t><1>154</1><2>572</2><3>24</3><4>10</4><5>-16777216</5><6>5</6><7>[FontFamily: Name=Microsoft Sans Serif]</7><8><Past60></8><9>2</9></f37><f38><t>3</t><1>103</1><2>572</2><3>24</3><4>10</4><5>-16777216</5><6>5</6><7>[FontFamily: Name=Microsoft Sans Serif]</7><8><Past30></8><9>2</9></f38><f39><t>3</t><1>64</1><2>572</2><3>21</3><4>10</4><5>-16777216</5><6>5</6><7>[FontFamily: Name=Microsoft Sans Serif]</7><8><Past0></8><9>2</9></f39><f40><t>3</t><1>395</1><2>557</2><3>38</3><4>15</4><5>-16777216</5><6>5</6><7>[FontFamily: Name=Microsoft Sans Serif]</7><8>PLEASE PAY \r\nTHIS AMOUNT</8><9>0</9></f40><f41><t>3</t><1>397</1><2>575</2><3>32</3><4>15</4><5>-16777216</5><6>5</6><7>[FontFamily: Name=Microsoft Sans Serif]</7><8>PENDING \r\nINSURANCE</8><9>0</9></f41><f42><t>3</t><1>397</1><2>593</2><3>30</3><4>15</4><5>-16777216</5><6>5</6><7>[FontFamily: Name=Microsoft Sans Serif]</7><8>ACCOUNT \r\nBALANCE</8><9>0</9></f42><f43><t>3</t><1>327</1><2>63</2><3>61</3><4>15</4><5>-16777216</5><6>9</6><7>[FontFamily: Name=Microsoft Sans Serif]</7><8>STATEMENT</8><9>2</9><10>1</10></f43><f44><t>3</t><1>452</1><2>561</2><3>38</3><4>10</4><5>-16777216</5><6>5</6><7>[FontFamily: Name=Microsoft Sans Serif]</7><8><Tot_Pat_Bal></8><9>2</9><10>1</10></f44><f45><t>3</t><1>453</1><2>579</2><3>37</3><4>10</4><5>-16777216</5><6>5</6><7>[FontFamily: Name=Microsoft Sans Serif]</7><8><Tot_Ins_Bal></8><9>2</9></f45><f46><t>3</t><1>0</1><2>0</2><3>0</3><4>9</4><5>-16777216</5><6>5</6><7>[FontFamily: Name=Microsoft Sans Serif]</7><9>0</9></f46><f47><t>3</t><1>451</1><2>16</2><3>21</3><4>10</4><5>-16777216</5><6>5</6><7>[FontFamily: Name=Microsoft Sans Serif]</7><8><RBox></8><9>2</9></f47><f48><t>3</t><1>463</1><2>599</2><3>26</3><4>10</4><5>-16777216</5><6>5</6><7>[FontFamily: Name=Microsoft Sans Serif]</7><8><Tot_Bal></8><9>2</9></f48></fields>";

        #endregion

        #region printing utilities
        


        /// <summary>
        /// Print Diag_CodesDiagnosis codes
        /// </summary>
        /// <param name="o">Graphics or PdfDoc object.</param>
        /// <param name="dc">The array.  Send it to this string[Diagnosis/Description][26ish row array].</param>
        public static int printDiagCodes2(object o, string[][] dc, int x, int initial_height, System.Drawing.Font f)
        {
            // Draws a table of diagnosis code and description pairs with its top-left corner based
            // on (x, initial_height) and returns the vertical space the caller should advance.
            // Each dc entry must have at least two elements: [0] is the code and [1] the
            // description, otherwise indexing throws. A null array returns 0 before anything is
            // allocated; an empty array or a target that is neither Graphics nor pdfHelper also
            // returns 0 and draws nothing.
            if (dc == null) return 0;
            // Bold 8 point generic sans-serif is used only for the header labels; every data cell
            // uses the caller's font f, so row text can be larger or smaller than the headings.
            System.Drawing.Font BoldFont = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 8, System.Drawing.FontStyle.Bold);
            // The entry count picks the layout below: more than four entries go into two
            // side-by-side code/description pairs per row, four or fewer into one pair per row.
            int length = dc.Length;
            System.Drawing.StringFormat sformat = new System.Drawing.StringFormat();
            // diagwidth and descwidth are cell widths in the target's drawing units; combo is one
            // code cell plus one description cell, 70 + 200 = 270, so the two-pair layout is 540
            // wide.
            int diagwidth = 70;
            int descwidth = 200;
            int combo = diagwidth + descwidth;

            // Ellipsis trimming keeps long codes and descriptions inside their 13-high text
            // rectangles, ending them with an ellipsis instead of spilling into the next cell.
            sformat.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
            // This check comes after the font and format are created, so an empty array still
            // allocates them but returns before any drawing.
            if (length == 0) return 0;

            // Only Graphics and pdfHelper are recognised; the pdfHelper branch repeats the same
            // coordinates but passes Color values for fills and text where the Graphics branch
            // passes Brushes.
            if (o is System.Drawing.Graphics)
            {

                System.Drawing.Graphics g = (System.Drawing.Graphics)o;

                #region diagnosis string for graphics double if 5 or more diags passed
                // Five or more entries: entry k goes in the left half of a row and entry k + 1 in
                // the right half, so entries read across each row and then down.
                if (length > 4)
                {
                    // The gray header band is 20 high and spans both halves, combo * 2 = 540 wide.
                    g.FillRectangle(Brushes.Gainsboro, x, initial_height, combo * 2, 20);
                    // Header labels sit 1 below the band's top; the first Diagnosis label starts 3
                    // in from x, matching the code text inset used in the rows.
                    g.DrawString("Diagnosis", BoldFont, Brushes.Black, x + 3, initial_height + 1);
                    // The Description label starts at x + 78, five further right than the
                    // description text in the rows, which starts at x + 73.
                    g.DrawString("Description", BoldFont, Brushes.Black, x + diagwidth + 8, initial_height + 1);

                    // The second pair of labels is the first pair shifted right by combo, 270, to
                    // head the right half.
                    g.DrawString("Diagnosis", BoldFont, Brushes.Black, x + combo + 3, initial_height + 1);
                    g.DrawString("Description", BoldFont, Brushes.Black, x + combo + diagwidth + 8, initial_height + 1);

                    // k advances by two because each pass fills one row with two entries.
                    for (int k = 0; k < length; k += 2)
                    {
                        // Rows start 18 below the top, 2 inside the 20-high header band, and are
                        // 15 high each; k / 2 is the row index. Example: initial_height 100 and k
                        // = 4 give 100 + 18 + 2 * 15 = 148.
                        int rel_pos = initial_height + 18 + (k / 2) * 15;

                        // Text rectangles are 13 high and sit 2 below the row top, inside the
                        // 15-high cell; the code text is inset 3 from the cell's left edge.
                        g.DrawString(dc[k][0], f, Brushes.Black, new RectangleF(x + 3, rel_pos + 2, diagwidth, 13), sformat);
                        // The description text starts 3 inside the description cell, at x + 73,
                        // and is limited to descwidth before trimming.
                        g.DrawString(dc[k][1], f, Brushes.Black, new RectangleF(x + diagwidth + 3, rel_pos + 2, descwidth, 13), sformat);

                        // Grid cells for the left pair are drawn on every row, whether or not the
                        // cell text is empty.
                        g.DrawRectangle(Pens.Gainsboro, new Rectangle(x, rel_pos, diagwidth, 15));
                        g.DrawRectangle(Pens.Gainsboro, new Rectangle(x + diagwidth, rel_pos, descwidth, 15));

                        // The right pair's cells are drawn even when no k + 1 entry exists, so an
                        // odd count leaves empty bordered cells on the last row's right side.
                        g.DrawRectangle(Pens.Gainsboro, new Rectangle(x + combo, rel_pos, diagwidth, 15));
                        g.DrawRectangle(Pens.Gainsboro, new Rectangle(x + combo + diagwidth, rel_pos, descwidth, 15));

                        // Guards the right half on the last row when the entry count is odd;
                        // without it dc[k + 1] would be read past the end.
                        if (k + 1 < length)
                        {
                            // Right-hand entries use the same insets as the left ones, shifted by
                            // combo.
                            g.DrawString(dc[k + 1][0], f, Brushes.Black, new RectangleF(x + combo + 3, rel_pos + 2, diagwidth, 13), sformat);
                            g.DrawString(dc[k + 1][1], f, Brushes.Black, new RectangleF(x + combo + diagwidth + 3, rel_pos + 2, descwidth, 13), sformat);
                        }
                    }

                    // Black border around the header band, drawn after the cells so it lies over
                    // their gray lines.
                    g.DrawRectangle(Pens.Black, new Rectangle(x, initial_height, combo * 2, 20));
                    // The outer box is 18 plus 15 per row, where the row count is length / 2 +
                    // length % 2, the entry count halved and rounded up. Example: 5 entries give
                    // 18 + 2 * 15 + 1 * 15 = 63.
                    g.DrawRectangle(Pens.Black, new Rectangle(x, initial_height, combo * 2, 18 + (length / 2) * 15 + (length % 2) * 15));
                    // The returned height uses length / 2 without the remainder term and adds 55.
                    // Example: 5 entries return 2 * 15 + 55 = 85 and 6 entries return 3 * 15 + 55
                    // = 100, while both boxes are 63 high.
                    return (length / 2) * 15 + 55;
                }
                #endregion


                #region diagnosis string for graphics Single if under 5 diags passed
                else
                {
                    descwidth = 350;  //changed these around so they changed right here and not on the screen
                    combo = diagwidth + descwidth;
                    // With combo now 70 + 350 = 420, x moves right by 210, so this single-pair
                    // table spans x + 210 to x + 630 of the passed x, while the two-pair table
                    // spans x to x + 540.
                    x += combo / 2;
                    // The header band here is one pair wide, 420.
                    g.FillRectangle(Brushes.Gainsboro, x, initial_height, combo, 20);
                    g.DrawString("Diagnosis", BoldFont, Brushes.Black, x + 3, initial_height + 1);
                    // The Description label is placed at x + diagwidth with no extra inset, unlike
                    // the two-pair layout.
                    g.DrawString("Description", BoldFont, Brushes.Black, x + diagwidth, initial_height + 1);

                    // One entry per row, so k is also the row index.
                    for (int k = 0; k < length; k++)
                    {
                        // Example: initial_height 100 with three entries gives rows at 118, 133
                        // and 148.
                        int rel_pos = initial_height + 18 + k * 15;

                        // The code text rectangle is 400 - 323 = 77 wide, from x + 3 to x + 80,
                        // while the code cell drawn next is 70 wide.
                        g.DrawString(dc[k][0], f, Brushes.Black, new RectangleF(x + 3, rel_pos + 2, 400 - 323, 13), sformat);
                        // The 70-wide code cell and the full-width row rectangle drawn below
                        // together form the divider between code and description.
                        g.DrawRectangle(Pens.Gainsboro, new Rectangle(x, rel_pos, diagwidth, 15));

                        // Description text starts 3 inside its cell at x + 73 and is trimmed to
                        // the widened 350.
                        g.DrawString(dc[k][1], f, Brushes.Black, new RectangleF(x + diagwidth + 3, rel_pos + 2, descwidth, 13), sformat);
                        // The row outline spans the whole pair, combo = 420.
                        g.DrawRectangle(Pens.Gainsboro, new Rectangle(x, rel_pos, combo, 15));
                    }

                    // Black border around the header band, drawn last so it lies over the gray row
                    // lines.
                    g.DrawRectangle(Pens.Black, new Rectangle(x, initial_height, combo, 20));
                    // The outer box is 18 plus 15 per entry. Example: 3 entries give 18 + 45 = 63.
                    g.DrawRectangle(Pens.Black, new Rectangle(x, initial_height, combo, 18 + 15 * length));
                    // The return adds 55 to 15 per entry. Example: 3 entries return 100.
                    return length * 15 + 55;
                }
                #endregion
            }

            else if (o is pdfHelper)
            {
                // The PDF branch keeps the same constants, thresholds and return formulas as the
                // Graphics branch, so a caller gets the same spacing from either target.
                pdfHelper pdf = (pdfHelper)o;

                #region diagnosis string for pdf  double if 5 or more diags passed
                // Same threshold: five or more entries use two pairs per row.
                if (length > 4)
                {
                    // pdfHelper.FillRectangle takes a Color and a Rectangle, so the band is built
                    // as a Rectangle here rather than from separate coordinates.
                    pdf.FillRectangle(Color.Gainsboro, new Rectangle(x, initial_height, combo * 2, 20));
                    pdf.DrawString("Diagnosis", BoldFont, Color.Black, x + 3, initial_height + 1);
                    pdf.DrawString("Description", BoldFont, Color.Black, x + diagwidth + 8, initial_height + 1);

                    pdf.DrawString("Diagnosis", BoldFont, Color.Black, x + combo + 3, initial_height + 1);
                    pdf.DrawString("Description", BoldFont, Color.Black, x + combo + diagwidth + 8, initial_height + 1);

                    // Pairs entries k and k + 1 per row, as in the Graphics branch.
                    for (int k = 0; k < length; k += 2)
                    {
                        // Same row origin as the Graphics branch: 18 below the top, 15 per row.
                        int rel_pos = initial_height + 18 + (k / 2) * 15;

                        pdf.DrawString(dc[k][0], f, Color.Black, new RectangleF(x + 3, rel_pos + 2, diagwidth, 13), sformat);
                        pdf.DrawString(dc[k][1], f, Color.Black, new RectangleF(x + diagwidth + 3, rel_pos + 2, descwidth, 13), sformat);

                        // Rectangle outlines use Pens, like the Graphics branch, while text and
                        // fills use Color.
                        pdf.DrawRectangle(Pens.Gainsboro, new Rectangle(x, rel_pos, diagwidth, 15));
                        pdf.DrawRectangle(Pens.Gainsboro, new Rectangle(x + diagwidth, rel_pos, descwidth, 15));

                        pdf.DrawRectangle(Pens.Gainsboro, new Rectangle(x + combo, rel_pos, diagwidth, 15));
                        pdf.DrawRectangle(Pens.Gainsboro, new Rectangle(x + combo + diagwidth, rel_pos, descwidth, 15));

                        // Skips the right-hand text on an odd count's last row; its empty cells
                        // were already drawn.
                        if (k + 1 < length)
                        {
                            pdf.DrawString(dc[k + 1][0], f, Color.Black, new RectangleF(x + combo + 3, rel_pos + 2, diagwidth, 13), sformat);
                            pdf.DrawString(dc[k + 1][1], f, Color.Black, new RectangleF(x + combo + diagwidth + 3, rel_pos + 2, descwidth, 13), sformat);
                        }
                    }

                    // Header border drawn after the cells so it lies over them.
                    pdf.DrawRectangle(Pens.Black, new Rectangle(x, initial_height, combo * 2, 20));
                    // Same rounded-up row count as the Graphics branch: 18 + 15 * (length / 2 +
                    // length % 2).
                    pdf.DrawRectangle(Pens.Black, new Rectangle(x, initial_height, combo * 2, 18 + (length / 2) * 15 + (length % 2) * 15));
                    // Same formula as the Graphics branch. Example: 7 entries return 3 * 15 + 55 =
                    // 100.
                    return (length / 2) * 15 + 55;
                }
                #endregion


                #region diagnosis string for pdf Single if under 5 diags passed
                else
                {
                    descwidth = 350;  //changed these around so they changed right here and not on the screen
                    combo = diagwidth + descwidth;
                    // Shifts the single-pair table right by combo / 2 = 210, matching the Graphics
                    // branch.
                    x += combo / 2;

                    pdf.FillRectangle(Color.Gainsboro, new Rectangle(x, initial_height, combo, 20));
                    pdf.DrawString("Diagnosis", BoldFont, Color.Black, x + 3, initial_height + 1);
                    // Description label at x + diagwidth with no extra inset, as in the Graphics
                    // branch.
                    pdf.DrawString("Description", BoldFont, Color.Black, x + diagwidth, initial_height + 1);

                    for (int k = 0; k < length; k++)
                    {
                        // One row per entry, 15 high, starting 18 below the top.
                        int rel_pos = initial_height + 18 + k * 15;

                        // Code text rectangle is 400 - 323 = 77 wide, the same as the Graphics
                        // branch.
                        pdf.DrawString(dc[k][0], f, Color.Black, new RectangleF(x + 3, rel_pos + 2, 400 - 323, 13), sformat);
                        pdf.DrawRectangle(Pens.Gainsboro, new Rectangle(x, rel_pos, diagwidth, 15));

                        pdf.DrawString(dc[k][1], f, Color.Black, new RectangleF(x + diagwidth + 3, rel_pos + 2, descwidth, 13), sformat);
                        // Full-width row outline, combo = 420, drawn over the 70-wide code cell to
                        // give the divider.
                        pdf.DrawRectangle(Pens.Gainsboro, new Rectangle(x, rel_pos, combo, 15));
                    }

                    pdf.DrawRectangle(Pens.Black, new Rectangle(x, initial_height, combo, 20));
                    // Outer box 18 + 15 * length, as in the Graphics branch.
                    pdf.DrawRectangle(Pens.Black, new Rectangle(x, initial_height, combo, 18 + 15 * length));
                    // Same return as the Graphics branch, 15 per entry plus 55.
                    return length * 15 + 55;
                }
                #endregion
            
            }
            
            else return 0;
        }


        /// <summary>
        /// Draws one page of a transaction grid: a header band of column names, column borders down
        /// to lowestpoint, and as many rows of vals as fit, starting at row start. names, widths
        /// and order are parallel arrays indexed by display column; order[i] picks which element of
        /// each vals row fills display column i. The vals parameter hides the static merge-code
        /// table of the same name. Rows whose element 2 is null or begins with VOID are skipped.
        /// Returns the start row for the next page, or -1 when every remaining row was consumed.
        /// With hideprev it can rewrite the caller's vals array.
        /// </summary>
        public static int print_Trans2(
            object o, 
            string[] names, 
            int[] widths, 
            int[] order, 
            string[][] vals, 
            int x, 
            int y, 
            System.Drawing.Font font,
            int lowestpoint, 
            int start, 
            bool hideprev)
        {
           
            // Every header, border and row text in this method uses this one color, which is
            // always black.
            Color grayed = Color.Black;
            // total is the header band's width; columns with width 0 add nothing here and are also
            // skipped in the column loop.
            int total = 0;

            for (int i = 0; i < widths.Length; i++)
                total += widths[i];

            // The header band is 26 high; row text begins at y + 28, just below it.
            if (o is Graphics)
            {
                Graphics gr = (Graphics)o;
                // On Graphics the band is filled light gray first, then outlined in black.
                gr.FillRectangle(Brushes.LightGray, new Rectangle(x, y, total, 26));
                gr.DrawRectangle(Pens.Black, new Rectangle(x, y, total, 26));
            }
            else if (o is pdfHelper)
            {
                pdfHelper pdf = (pdfHelper)o;
                // On pdfHelper the outline is drawn first and the Gainsboro fill second.
                pdf.DrawRectangle(Pens.Black, new Rectangle(x, y, total, 26));
                pdf.FillRectangle(Color.Gainsboro, new Rectangle(x, y, total, 26));
            }

            // Header names are centered horizontally and vertically on a point, so each name is
            // centered on its column's middle at y + 14.
            StringFormat headerFormat = new StringFormat();
            headerFormat.Alignment = StringAlignment.Center;
            headerFormat.LineAlignment = StringAlignment.Center;
            // Character trimming applies to the header names.
            headerFormat.Trimming = StringTrimming.Character;

            // Row text format: ellipsis trimming; alignment and no-wrap are set per column inside
            // the loop.
            StringFormat format = new StringFormat();
            format.Trimming = StringTrimming.EllipsisCharacter;

            // Rows are 20 high and start 28 below y. Example: y = 100 and lowestpoint = 500 give
            // (500 - 100 - 28) / 20 = 18 rows, the integer division dropping the remainder of 12.
            int numrows = (lowestpoint - y - 28) / 20;
            // If lowestpoint is above y + 28 no rows are drawn, and the method returns start
            // itself when rows remain, so a caller moving to a new page gets the same start back.
            if (numrows < 0) numrows = 0;

            // cumwidth is the left offset from x of the column being drawn, summed over the
            // visible columns already drawn; it stays 0 until the first visible column finishes.
            int cumwidth = 0;
            
            // Runs only when drawing from the first row; & evaluates both sides, which has no
            // effect here since neither has side effects. The null and empty checks guard only
            // this block.
            if (start == 0 & hideprev)
                if (vals != null && vals.Length != 0 && vals[0][0].StartsWith("PREV BAL"))
                {
                    // Row 0 is the previous-balance row and is never printed when hideprev is set.
                    start = 1; //vals[0][0] = really shows up as "PREV BALX"
                    // Elements 12 and 13 of that row are the base subtracted from every later row.
                    long prevInsBal = getMoneyValue(vals[0][12]);
                    long prevPatBal = getMoneyValue(vals[0][13]);
                    // Only the exact text PREV BAL triggers the subtraction; after it the row is
                    // renamed below, so a second call on the same array still skips row 0 through
                    // StartsWith but does not subtract again.
                    if (vals[0][0].Equals("PREV BAL"))
                    {
                        for (int i = 1; i < vals.Length; i++)
                        {
                            // Rewrites the caller's rows in place. Example: if prevInsBal parses
                            // to 5000 and a row's element 12 parses to 8000, that element becomes
                            // displayMoney(3000).
                            vals[i][12] = displayMoney(getMoneyValue(vals[i][12]) - prevInsBal);
                            vals[i][13] = displayMoney(getMoneyValue(vals[i][13]) - prevPatBal);
                        }
                    }
                    // The renamed marker still begins with PREV BAL, so later calls skip the row
                    // but leave the balances alone.
                    vals[0][0] = "PREV BALx";
                }

            // names drives the loop, so widths and order must be at least as long as names.
            for (int x1 = 0; x1 < names.Length; x1++)
            {
                int w = widths[x1];
                // A width of 0 or less hides a column entirely: no header, no border, no row text,
                // and cumwidth does not advance.
                if (w > 0)
                {
                    // rel_height counts lines actually drawn in this column; it falls behind y2
                    // whenever a row is skipped.
                    int rel_height = 0;
                    Graphics g;


                    if (o is System.Drawing.Graphics)
                    {
                        g = (System.Drawing.Graphics)o;
                        // On Graphics the header name and border are drawn before the rows; the
                        // pdfHelper branch below draws them after the rows at the same positions.
                        g.DrawString(names[x1], font, new SolidBrush(grayed), x + cumwidth + w / 2, y + 14, headerFormat);
                        // Each column border runs from y to lowestpoint whatever the number of
                        // rows drawn, so the grid fills the page's allowed height.
                        g.DrawRectangle(new System.Drawing.Pen(grayed), new Rectangle(x + cumwidth, y, w, lowestpoint - y));
                    }

                    // NoWrap keeps each value on one 20-high line, trimmed with an ellipsis when
                    // it does not fit.
                    format.FormatFlags = StringFormatFlags.NoWrap;
                    // Alignment depends on which source element the column shows: order values 0
                    // to 2 and 14 are left-aligned, 3 to 6 centered, and 7 to 13 and anything
                    // above 14 right-aligned.
                    if (order[x1] < 3 || order[x1] == 14)
                        format.Alignment = StringAlignment.Near;
                    else if (order[x1] < 7)
                        format.Alignment = StringAlignment.Center;
                    else format.Alignment = StringAlignment.Far;

                    // y2 counts source rows consumed from start, drawn or skipped.
                    int y2 = 0;
                    // Stops at the end of vals or after numrows source rows; numrows can grow
                    // inside the loop, so the bound is checked again on each pass.
                    while (y2 + start < vals.Length && y2 < numrows)
                    {
                        // Skipping tests element 2 of the row, not the element this column shows,
                        // so a skipped row is skipped in every column.
                        if (vals[y2 + start][2] == null || vals[y2 + start][2].StartsWith("VOID"))
                        {
                            // Only the first visible column raises numrows for each skipped row,
                            // so the page still draws up to its full number of lines; later
                            // columns loop with the raised value and walk the same rows. Example:
                            // numrows 18 with 2 skipped rows among the first 20 becomes 20, draws
                            // 18 lines and returns start + 20.
                            if (cumwidth == 0)
                                numrows++;
                        }
                        else
                        {
                            // Text sits 5 in from each side of the column, w - 10 wide, in a
                            // 20-high band at y + 28 + rel_height * 20.
                            if (o is System.Drawing.Graphics)
                                ((Graphics)o).DrawString(vals[y2 + start][order[x1]], font, new SolidBrush(grayed), new RectangleF(x + cumwidth + 5, y + 28 + rel_height * 20, w - 10, 20), format);
                            else if (o is pdfHelper)
                                ((pdfHelper)o).DrawString(vals[y2 + start][order[x1]], font, grayed, new RectangleF(x + cumwidth + 5, y + 28 + rel_height * 20, w - 10, 20), format);

                            // rel_height advances only for drawn rows, so skipped rows leave no
                            // blank line.
                            rel_height++;
                        }
                        // y2 advances for every source row, drawn or skipped.
                        y2++;

                    }

                    // cumwidth advances after the rows, so the row text above used this column's
                    // left edge.
                    cumwidth += w;
                    if (o is pdfHelper)
                    {
                        pdfHelper pdf = (pdfHelper)o;
                        // cumwidth has already moved past this column, so x + cumwidth - w
                        // recovers its left edge for the border and header.
                        pdf.DrawRectangle(new Pen(grayed), new Rectangle(x + cumwidth - w, y, w, lowestpoint - y));
                        // The header name is centered on the column's middle at y + 14, the same
                        // point used in the Graphics branch.
                        pdf.DrawString(names[x1], font, grayed, x + cumwidth - w + w / 2, y + 14, headerFormat);
                    }

                }
            }
            // A larger vals means rows remain, and numrows + start is the first row not consumed,
            // including any skipped VOID rows. Example: 30 rows, start 0, numrows 18 and no
            // skipped rows return 18; the next call with start 18 finds 12 rows left, no more than
            // 18, and returns -1.
            if (vals.Length > numrows + start)
                return numrows + start;
            else return -1;
        }

        #endregion

        #region static functions

        /// <summary>
        /// Parses a money string into a long by delegating to BasicUtilities.getMoneyValue, so
        /// print_Trans2 can subtract balances as integers before formatting them again.
        /// </summary>
        public static long getMoneyValue(string temp)
        {
            return BasicUtilities.getMoneyValue(temp);
        }

        /// <summary>
        /// Formats a long produced by getMoneyValue back into display text through
        /// Utilities.displayMoney, passing false as its second argument on every call; print_Trans2
        /// uses the pair as a parse, subtract and format round trip.
        /// </summary>
        public static string displayMoney(long temp)
        {
            return Utilities.displayMoney(temp, false);
        }

        #endregion
    }
}
