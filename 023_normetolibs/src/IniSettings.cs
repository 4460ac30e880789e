/*
 * Keeps program settings in an INI file and serves them through a cache of per-section
 * dictionaries. Each Settings member names its key through its Description text and its section
 * through IniRegion. GetIniValue and SetIniValue either go through ReadFromRegion and
 * WriteToRegion, which share the static regions cache, or, when a raw key name or another file
 * path is given, scan and rewrite the file line by line. LoadSettings refills the cache only when
 * the path changes or the file's write time is later than lastReadDT, and WriteToRegion rewrites
 * the whole file from the cache and then restamps lastReadDT. Lines matching no sectioned setting
 * are kept in nonSettingLines and written back ahead of the sections, and a missing file is first
 * created by GenerateIniFile.
 */
using normeto.opti.utilities;
using VelteRix;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Security.Principal;
using System.IO;

namespace normeto.libs
{
    /// <summary>
    /// Every member is static, so the cache fields below are shared by all callers in the process;
    /// the per-section maps use ConcurrentDictionary so several threads can read and write them.
    /// </summary>
    public class IniSettings
    {
        #region Setting Enums
        /// <summary>
        /// Each member is one section of the file: WriteToRegion writes its ToString() as the
        /// header, so SignaturePad becomes "[SignaturePad]". LoadSettings ignores headers when
        /// reading and regroups every key by its member's IniRegion, so renaming a member changes
        /// only the header text written next time, and the values under it are still found.
        /// </summary>
        private enum RegionType
        {
            /// <summary>
            /// Members are used by name only; the shown code never stores their numeric value in
            /// the file, and LoadSettings gives each member its own empty cache dictionary the
            /// first time it runs.
            /// </summary>
            DataBase,
            Application,
            Scanner,
            Printer,
            SignaturePad,
            Webcam,
            File,
            SearchPatients,
            BillingPage,
            TaskPage,
            SchedulePage,
            InventoryPage,
            ReportsPage,
            RecordsPage,
            Kiosk,
            MassInsurance,
            FrameOrder,
            ABB,
            DVI,
            VSP,
            EyeCor,
            UpTempo,
            AoaMore,
            Khie,
            OneHealthPort,
            MyHealth,
            WorldPay,
            DEO,
            AlmeRia,
            SYEMessager,
            /// <summary>
            /// A section whose dictionary holds no values gets no header at all when WriteToRegion
            /// saves, so adding a member here adds nothing to the file until a setting filed under
            /// it has a value.
            /// </summary>
            MI7Integration
        }

        /// <summary>
        /// The Description text is the exact key written before '=' and matched case-insensitively
        /// on read; IniRegion picks the section dictionary. The cache is keyed by the member
        /// itself, so renaming a member keeps old files readable, while changing a Description
        /// makes existing lines with the old key fall through to nonSettingLines, where they are
        /// kept unchanged but no longer read through this member.
        /// </summary>
        public enum Settings
        {
            //DataBase Region
            [Description("DBUser")]
            [IniRegion(RegionType.DataBase)]
            DB_User,
            /// <summary>
            /// This key contains "pass", so SetIniValue logs asterisks instead of its value; the
            /// same masking applies to every key with that substring in any case, such as
            /// "Password", "PCpassword", "pearlePass" and "deoPass".
            /// </summary>
            [Description("DBPassword")]
            [IniRegion(RegionType.DataBase)]
            DB_Password,
            [Description("DBDataBase")]
            [IniRegion(RegionType.DataBase)]
            DB_DataBase,
            [Description("DBPort")]
            [IniRegion(RegionType.DataBase)]
            DB_Port,
            /// <summary>
            /// GenerateIniFile leaves this key out when it seeds a new per-user file, so there the
            /// cached read returns string.Empty and GetIniValue&lt;string&gt; gives null until a
            /// value is written.
            /// </summary>
            [Description("DataSource")]
            [IniRegion(RegionType.DataBase)]
            DB_Source,
            [Description("LocalDatabaseConnectionCount")]
            [IniRegion(RegionType.DataBase)]
            DB_ConnectionCount,
            /// <summary>
            /// "User", "Password", "DataBase" and "Port" sit in the same section as the DB-prefixed
            /// keys; since matching compares the whole key, "DBUser" and "User" are separate
            /// entries and never overwrite each other.
            /// </summary>
            [Description("User")]
            [IniRegion(RegionType.DataBase)]
            DBInfo_User,
            [Description("Password")]
            [IniRegion(RegionType.DataBase)]
            DBInfo_Password,
            [Description("DataBase")]
            [IniRegion(RegionType.DataBase)]
            DBInfo_DataBase,
            [Description("Port")]
            [IniRegion(RegionType.DataBase)]
            DBInfo_Port,

            //Application Region
            [Description("Width")]
            [IniRegion(RegionType.Application)]
            Application_Width,
            [Description("Height")]
            [IniRegion(RegionType.Application)]
            Application_Height,
            [Description("LocX")]
            [IniRegion(RegionType.Application)]
            Application_LocX,
            [Description("LocY")]
            [IniRegion(RegionType.Application)]
            Application_LocY,
            /// <summary>
            /// The key is "Last_User" with an underscore. Keys are compared whole and untrimmed,
            /// ignoring only case, so "last_user=x" matches but "LastUser=x" or "Last_User =x" do
            /// not.
            /// </summary>
            [Description("Last_User")]
            [IniRegion(RegionType.Application)]
            Login_Last_User,
            [Description("Last_Loc")]
            [IniRegion(RegionType.Application)]
            Login_Last_Location,
            [Description("ICON")]
            [IniRegion(RegionType.Application)]
            Window_Icon,
            [Description("MySqlConnectorVersion")]
            [IniRegion(RegionType.Application)]
            MySQL_Connector_Version,
            [Description("UpdaterVersion")]
            [IniRegion(RegionType.Application)]
            Updater_Version,
            [Description("CurrentVersion")]
            [IniRegion(RegionType.Application)]
            Current_Version,
            [Description("GarteLix_EXE_Version")]
            [IniRegion(RegionType.Application)]
            GarteLix_EXE_Version,
            /// <summary>
            /// Stored as "1" or "0" when written from a bool. GetIniValue&lt;bool&gt; maps "1" to
            /// True, and since a newly seeded user file has no line for this key, it reads False
            /// there until set.
            /// </summary>
            [Description("FW_Transition_Completed")]
            [IniRegion(RegionType.Application)]
            FrameWork_Transition_Completed,
            [Description("DebugTAB")]
            [IniRegion(RegionType.Application)]
            Debug_TAB,
            [Description("CDebug")]
            [IniRegion(RegionType.Application)]
            Debug_C,
            [Description("TDebug")]
            [IniRegion(RegionType.Application)]
            Debug_T,
            [Description("Debug")]
            [IniRegion(RegionType.Application)]
            Debug,
            [Description("MDebug")]
            [IniRegion(RegionType.Application)]
            Debug_M,
            [Description("TestEnvironment")]
            [IniRegion(RegionType.Application)]
            Debug_Test_Environment,
            [Description("CLXDebug")]
            [IniRegion(RegionType.Application)]
            Debug_CLX,
            [Description("MachineAnalytics")]
            [IniRegion(RegionType.Application)]
            ClientMachine_Analytics,
            [Description("SupportContact")]
            [IniRegion(RegionType.Application)]
            Contact_Support,
            [Description("SupportEmail")]
            [IniRegion(RegionType.Application)]
            Contact_Support_Email,
            [Description("UserLogTableIndex")]
            [IniRegion(RegionType.Application)]
            Log_UserLogTableIndex,
            [Description("DBLOG")]
            [IniRegion(RegionType.Application)]
            Log_Database,
            [Description("DBLOG_MORE")]
            [IniRegion(RegionType.Application)]
            Log_DataBase_More,
            [Description("DBLOG_TIME")]
            [IniRegion(RegionType.Application)]
            Log_Database_QueryTime,
            /// <summary>
            /// "SaveLog" and the next member's "SaveLogs" are distinct keys; whole-key comparison
            /// keeps them apart even though one is a prefix of the other.
            /// </summary>
            [Description("SaveLog")]
            [IniRegion(RegionType.Application)]
            Save_Log,
            [Description("SaveLogs")]
            [IniRegion(RegionType.Application)]
            Save_Logs,
            [Description("AuditLogEnableOverride")]
            [IniRegion(RegionType.Application)]
            AuditLog_Enable_Override,
            [Description("CMS_LOC")]
            [IniRegion(RegionType.Application)]
            Claims_CMS_Location,
            [Description("PCUsername")]
            [IniRegion(RegionType.Application)]
            PatCommunicator_Username,
            [Description("PCpassword")]
            [IniRegion(RegionType.Application)]
            PatCommunicator_UserPassword,
            [Description("ZFApiPath")]
            [IniRegion(RegionType.Application)]
            Zeiss_Api_Path,
            [Description("ZFEmrPath")]
            [IniRegion(RegionType.Application)]
            Zeiss_Emr_Path,
            [Description("DisplayF9")]
            [IniRegion(RegionType.Application)]
            Display_F9,
            /// <summary>
            /// The key is the bare word "Type". Like every key, it matches any line whose text
            /// before the first '=' is "type" in any case, whichever section header that line sits
            /// under in the file.
            /// </summary>
            [Description("Type")]
            [IniRegion(RegionType.Application)]
            Type,
            [Description("TBFC")]
            [IniRegion(RegionType.Application)]
            TBFC,
            [Description("TBBG")]
            [IniRegion(RegionType.Application)]
            TBBG,
            [Description("BGImageMode")]
            [IniRegion(RegionType.Application)]
            BG_Image_Mode,
            [Description("BGImage")]
            [IniRegion(RegionType.Application)]
            BG_Image,
            [Description("TimeOut")]
            [IniRegion(RegionType.Application)]
            TimeOut,
            [Description("HideSS")]
            [IniRegion(RegionType.Application)]
            HideSS,
            [Description("VisiOffice")]
            [IniRegion(RegionType.Application)]
            Visi_Office,
            [Description("VisiOfficeOut")]
            [IniRegion(RegionType.Application)]
            Visi_Office_Out,
            [Description("VisiOfficeOn")]
            [IniRegion(RegionType.Application)]
            Visi_Office_On,
            /// <summary>
            /// A value is everything after the first '=', so a URL carrying query parameters such
            /// as "a=1&amp;b=2" keeps its own '=' characters intact on both read and write.
            /// </summary>
            [Description("DocMeInURL")]
            [IniRegion(RegionType.Application)]
            WebService_DocMe_URL,
            [Description("WebserviceURL")]
            [IniRegion(RegionType.Application)]
            WebService_URL,
            [Description("ExternalConfigURL")]
            [IniRegion(RegionType.Application)]
            WebService_ExternalConfig_URL,
            [Description("MaxDegreeOfParallelism")]
            [IniRegion(RegionType.Application)]
            MaxDegree_Of_Parallelism,
            [Description("language")]
            [IniRegion(RegionType.Application)]
            OnlineFile_Language,
            [Description("timeClockSimpleColors")]
            [IniRegion(RegionType.Application)]
            TimeClock_Simple_Colors,
            [Description("vwResultLimit")]
            [IniRegion(RegionType.Application)]
            vwResultLimit,
            [Description("Tablet")]
            [IniRegion(RegionType.Application)]
            Tablet,
            [Description("TabletDebug")]
            [IniRegion(RegionType.Application)]
            Tablet_Debug,
            [Description("RALNEDORMessaging_IM_ShowTimestamps")]
            [IniRegion(RegionType.Application)]
            Messaging_ShowTimeStamps,
            [Description("NoMessage")]
            [IniRegion(RegionType.Application)]
            Disable_Messaging,
            [Description("Hide_SI")]
            [IniRegion(RegionType.Application)]
            Hide_SignIn_List,
            [Description("Hide_SI_Search")]
            [IniRegion(RegionType.Application)]
            Hide_SignedIn_Search,
            [Description("DisableSIDrop")]
            [IniRegion(RegionType.Application)]
            Disable_SignIn_DropList,
            [Description("DisableSIExpandLeft")]
            [IniRegion(RegionType.Application)]
            Disable_SignIn_ExpandLeft,
            [Description("SignInLastNameFirstName")]
            [IniRegion(RegionType.Application)]
            SignIn_LastName_FirstName,
            [Description("SignInRightClick")]
            [IniRegion(RegionType.Application)]
            SignIn_RightClick,
            [Description("showF9")]
            [IniRegion(RegionType.Application)]
            Show_F9,
            [Description("autoCent")]
            [IniRegion(RegionType.Application)]
            Auto_Cent,
            [Description("XCHARGE")]
            [IniRegion(RegionType.Application)]
            XCharge,
            [Description("ignoreEDR")]
            [IniRegion(RegionType.Application)]
            Ignore_EDR,
            [Description("nosync")]
            [IniRegion(RegionType.Application)]
            No_Syncing_with_DB_Clock,
            [Description("Default_Language")]
            [IniRegion(RegionType.Application)]
            Default_Language,
            [Description("Hl7Sync_syncIncomplete_alwaysSync")]
            [IniRegion(RegionType.Application)]
            HL7_Incomplete_AlwaysSync,
            [Description("Hl7Sync_upload_alwaysSync")]
            [IniRegion(RegionType.Application)]
            HL7_Upload_AlwaysSync,
            [Description("HighContrast")]
            [IniRegion(RegionType.Application)]
            High_Contrast,
            [Description("disableScrollBars")]
            [IniRegion(RegionType.Application)]
            Disable_Scroll_Bars,
            [Description("RenlaTo")]
            [IniRegion(RegionType.Application)]
            GUI_RenlaTo,
            [Description("nonVision")]
            [IniRegion(RegionType.Application)]
            GUI_NonVision,
            [Description("Audio")]
            [IniRegion(RegionType.Application)]
            GUI_Audio,
            [Description("Driving")]
            [IniRegion(RegionType.Application)]
            GUI_Driving,
            [Description("VisionAudio")]
            [IniRegion(RegionType.Application)]
            GUI_VisionAudio,
            [Description("SupportUser")]
            [IniRegion(RegionType.Application)]
            Support_User,
            [Description("Acctid")]
            [IniRegion(RegionType.Application)]
            Poll_Acctid,
            [Description("Page")]
            [IniRegion(RegionType.Application)]
            Poll_Page,
            [Description("font")]
            [IniRegion(RegionType.Application)]
            Font,
            [Description("FontSize")]
            [IniRegion(RegionType.Application)]
            FontSize,

            //Scanner Region
            [Description("ScannerSolbeNex")]
            [IniRegion(RegionType.Scanner)]
            Scanner_Use_SolbeNex,
            /// <summary>
            /// Scanner keys are saved under "[Scanner]". The section comes from IniRegion and not
            /// from where the line stood in the file, so a Scanner key found under another header
            /// is moved to this section on the next WriteToRegion.
            /// </summary>
            [Description("ScannerSolbeNexFolder")]
            [IniRegion(RegionType.Scanner)]
            Scanner_SolbeNex_Folder,
            [Description("ScannerNetworkFolder")]
            [IniRegion(RegionType.Scanner)]
            Scanner_Networtk_Folder,
            [Description("ScannerTwain")]
            [IniRegion(RegionType.Scanner)]
            Scanner_Twain,
            [Description("ScannerTwain2")]
            [IniRegion(RegionType.Scanner)]
            Scanner_Twain2,
            [Description("ScanTwainAltDriver")]
            [IniRegion(RegionType.Scanner)]
            Scanner_Twain_AltDriver,
            [Description("ScannerNetwork")]
            [IniRegion(RegionType.Scanner)]
            Scanner_Network,
            [Description("Scanner")]
            [IniRegion(RegionType.Scanner)]
            Scanner_Use_Default,
            [Description("TwainTimer")]
            [IniRegion(RegionType.Scanner)]
            Scanner_Twain_Timer,
            [Description("SelectScanner")]
            [IniRegion(RegionType.Scanner)]
            Scanner_Select,

            //Printer Region
            [Description("Printer")]
            [IniRegion(RegionType.Printer)]
            Printer_DefaultTo,
            [Description("printingPagesPerSheet")]
            [IniRegion(RegionType.Printer)]
            Printer_Pages_Per_Sheet,
            [Description("printingCopiesPerSheet")]
            [IniRegion(RegionType.Printer)]
            Printer_Copies_Per_Sheet,
            [Description("printingDuplexSettings")]
            [IniRegion(RegionType.Printer)]
            Printer_Duplex_Settings,
            [Description("PrintSelect")]
            [IniRegion(RegionType.Printer)]
            Printer_Always_Select,
            [Description("PrintPrev")]
            [IniRegion(RegionType.Printer)]
            Printer_Preview,
            [Description("printLandscape")]
            [IniRegion(RegionType.Printer)]
            Printer_Landscape_View,
            [Description("wrapLV")]
            [IniRegion(RegionType.Printer)]
            Wrap_ListView,
            [Description("Lbl_Printer")]
            [IniRegion(RegionType.Printer)]
            Label_Printer,
            [Description("Label_Printing_Font")]
            [IniRegion(RegionType.Printer)]
            Label_Printer_Font,
            [Description("CustomPotrait")]
            [IniRegion(RegionType.Printer)]
            Custom_Potrait,
            [Description("LetterMarginTop")]
            [IniRegion(RegionType.Printer)]
            Letter_Margin_Top,
            [Description("FolderLandscape")]
            [IniRegion(RegionType.Printer)]
            Folder_Landscape,
            [Description("DymoTray")]
            [IniRegion(RegionType.Printer)]
            Dymo_Tray,
            [Description("pdfPrinter")]
            [IniRegion(RegionType.Printer)]
            PDF_Printer,
            [Description("pdfPrinterName")]
            [IniRegion(RegionType.Printer)]
            PDF_Printer_Name,
            [Description("printPDF8511")]
            [IniRegion(RegionType.Printer)]
            Print_PDF_8511,
            [Description("printSchedFontSize")]
            [IniRegion(RegionType.Printer)]
            Schedule_Print_FontSize,
            [Description("NJPrint")]
            [IniRegion(RegionType.Printer)]
            NJ_Print,
            [Description("TwainQuality")]
            [IniRegion(RegionType.Printer)]
            Twain_Quality,

            //Signature Pad Region
            [Description("SigLine")]
            [IniRegion(RegionType.SignaturePad)]
            Signature_Line,
            [Description("useSigPad")]
            [IniRegion(RegionType.SignaturePad)]
            Use_Signature_Pad,
            [Description("useiPad")]
            [IniRegion(RegionType.SignaturePad)]
            Use_iPad,
            [Description("iPadPath")]
            [IniRegion(RegionType.SignaturePad)]
            iPad_Folder_Path,

            //Kiosk Region
            [Description("KioskSharedFolderPath")]
            [IniRegion(RegionType.Kiosk)]
            Kiosk_Shared_Directory,
            [Description("DisplayKiosk")]
            [IniRegion(RegionType.Kiosk)]
            Display_Kiosk,
            [Description("kioskDisplayRefresh")]
            [IniRegion(RegionType.Kiosk)]
            Kiosk_DisplayRefresh,
            [Description("KioskSharedFolderIsUsed")]
            [IniRegion(RegionType.Kiosk)]
            Kiosk_SharedFolder,
            [Description("KioskAlerts")]
            [IniRegion(RegionType.Kiosk)]
            Kiosk_Alerts,
            [Description("kioskSet")]
            [IniRegion(RegionType.Kiosk)]
            Kiosk_Set,
            [Description("viewPatRemoveFromList")]
            [IniRegion(RegionType.Kiosk)]
            Kiosk_RemovePat_From_List,

            //Webcam Region
            [Description("WebCam")]
            [IniRegion(RegionType.Webcam)]
            WebCam,
            [Description("WebCam2")]
            [IniRegion(RegionType.Webcam)]
            WebCam2,

            //File Region
            [Description("ignoreFile")]
            [IniRegion(RegionType.File)]
            File_Ignore,
            [Description("FileTopMost")]
            [IniRegion(RegionType.File)]
            File_TopMost,

            //Search Patients Region
            [Description("FindLoc")]
            [IniRegion(RegionType.SearchPatients)]
            Search_Find_Location,
            [Description("SearchForAllPatByDefault")]
            [IniRegion(RegionType.SearchPatients)]
            Search_Default_All_Patients,
            [Description("DefaultSearch")]
            [IniRegion(RegionType.SearchPatients)]
            Search_Default,

            //Billing Page Region
            [Description("CreditTest")]
            [IniRegion(RegionType.BillingPage)]
            Credit_Test,

            //Task Page Region
            [Description("remAllLoc")]
            [IniRegion(RegionType.TaskPage)]
            rem_All_Locations,
            /// <summary>
            /// Widths are stored as text. GetIniValue&lt;int&gt; turns an absent or empty key into
            /// 0, so a missing column width reads as 0 rather than raising an error.
            /// </summary>
            [Description("remPageColWidth0")]
            [IniRegion(RegionType.TaskPage)]
            rem_Column0_Width,
            [Description("remPageColWidth1")]
            [IniRegion(RegionType.TaskPage)]
            rem_Column1_Width,
            [Description("remPageColWidth2")]
            [IniRegion(RegionType.TaskPage)]
            rem_Column2_Width,
            [Description("remPageColWidth3")]
            [IniRegion(RegionType.TaskPage)]
            rem_Column3_Width,
            [Description("remPageColWidth4")]
            [IniRegion(RegionType.TaskPage)]
            rem_Column4_Width,
            [Description("remPageColWidth5")]
            [IniRegion(RegionType.TaskPage)]
            rem_Column5_Width,
            [Description("remHideSO")]
            [IniRegion(RegionType.TaskPage)]
            rem_Hide_Column_SignedOut,
            [Description("remAssignedby")]
            [IniRegion(RegionType.TaskPage)]
            rem_Display_Column_AssignedBy,
            [Description("remModify")]
            [IniRegion(RegionType.TaskPage)]
            rem_Display_Column_Modify,
            [Description("remCreate")]
            [IniRegion(RegionType.TaskPage)]
            rem_Create,
            [Description("remAcctid")]
            [IniRegion(RegionType.TaskPage)]
            rem_Acctid,
            [Description("remSort")]
            [IniRegion(RegionType.TaskPage)]
            rem_IgnoreSorting_Column_SignOff,
            [Description("remDoNotDisplayName")]
            [IniRegion(RegionType.TaskPage)]
            rem_Disable_DisplayName,
            /// <summary>
            /// "faster" here and "fasterDB" in the schedule section are separate keys; the first
            /// does not match the second because the whole key text is compared.
            /// </summary>
            [Description("faster")]
            [IniRegion(RegionType.TaskPage)]
            Faster,

            //Schedule Page Region
            [Description("SchedHideWeekend")]
            [IniRegion(RegionType.SchedulePage)]
            Schedule_Hide_Weekend,
            [Description("Schedule_FontSize")]
            [IniRegion(RegionType.SchedulePage)]
            Schedule_Font_Size,
            [Description("Schedule_DisplayShowHide")]
            [IniRegion(RegionType.SchedulePage)]
            Schedule_Display_Show_Hide,
            [Description("Schedule_DefaultFullView")]
            [IniRegion(RegionType.SchedulePage)]
            Schedule_DefaultTo_Full_View,
            [Description("Schedule_DefaultApptTypeView")]
            [IniRegion(RegionType.SchedulePage)]
            Schedule_Default_ApptType_View,
            [Description("allLocs")]
            [IniRegion(RegionType.SchedulePage)]
            Schedule_All_Locations,
            [Description("fasterDB")]
            [IniRegion(RegionType.SchedulePage)]
            Schedule_Faster_DB,
            [Description("tabdoallatonce")]
            [IniRegion(RegionType.SchedulePage)]
            E_Appointment_Tabdoallatonce,
            [Description("tabAllApptFirst")]
            [IniRegion(RegionType.SchedulePage)]
            E_Appointment_TabAllApptFirst,
            [Description("tabAllApptSecond")]
            [IniRegion(RegionType.SchedulePage)]
            E_Appointment_TabAllApptSecond,
            [Description("tabRetrieveFirst")]
            [IniRegion(RegionType.SchedulePage)]
            E_Appointment_TabRetrieveFirst,
            [Description("tabRetrieveSecond")]
            [IniRegion(RegionType.SchedulePage)]
            E_Appointment_TabRetrieveSecond,
            [Description("tabMatchfirst")]
            [IniRegion(RegionType.SchedulePage)]
            E_Appointment_TabMatchfirst,
            [Description("tabMatchSecond")]
            [IniRegion(RegionType.SchedulePage)]
            E_Appointment_TabMatchSecond,
            [Description("tabFutureFirst")]
            [IniRegion(RegionType.SchedulePage)]
            E_Appointment_TabFutureFirst,
            [Description("tabFutureSecond")]
            [IniRegion(RegionType.SchedulePage)]
            E_Appointment_TabFutureSecond,
            [Description("TAB_No_Upload")]
            [IniRegion(RegionType.SchedulePage)]
            E_Appointment_TAB_NoUpload,
            [Description("TAB_No_Download")]
            [IniRegion(RegionType.SchedulePage)]
            E_Appointment_TAB_NoDownload,
            [Description("SYE-No-Messages")]
            [IniRegion(RegionType.SchedulePage)]
            SYE_No_Messages,
            [Description("SYE-Disabled")]
            [IniRegion(RegionType.SchedulePage)]
            SYE_Disabled,
            [Description("SYEAppointment")]
            [IniRegion(RegionType.SchedulePage)]
            SYE_Appointment,
            /// <summary>
            /// Read as int, an empty value gives 0; a value that int conversion cannot parse, such
            /// as "ten", makes GetIniValue&lt;int&gt; throw from its catch block instead of
            /// returning a number.
            /// </summary>
            [Description("SYE-Min-Batch")]
            [IniRegion(RegionType.SchedulePage)]
            SYE_Min_Batch,
            [Description("SYELocal")]
            [IniRegion(RegionType.SchedulePage)]
            SYE_Local,
            [Description("AdjustTimeZone")]
            [IniRegion(RegionType.SchedulePage)]
            SYE_AdjustTimeZone,
            [Description("OASDBSSH")]
            [IniRegion(RegionType.SchedulePage)]
            SYE_SSH,

            //SYEMessager Region
            [Description("SYEM_folder")]
            [IniRegion(RegionType.SYEMessager)]
            SYEM_SYE_folder,
            [Description("SYEM_TestONLY")]
            [IniRegion(RegionType.SYEMessager)]
            SYEM_TestONLY,
            [Description("SYEM_sendTEXT")]
            [IniRegion(RegionType.SYEMessager)]
            SYEM_sendTEXT,
            [Description("SYEM_sendEMAIL")]
            [IniRegion(RegionType.SYEMessager)]
            SYEM_sendEMAIL,
            [Description("SYEM_AdjustTimeZone")]
            [IniRegion(RegionType.SYEMessager)]
            SYEM_AdjustTimeZone,
            [Description("DebugStores")]
            [IniRegion(RegionType.SYEMessager)]
            Debug_Stores,
            [Description("DebugMessages")]
            [IniRegion(RegionType.SYEMessager)]
            Debug_Messages,

            //Inventory Page Region
            [Description("displaySnapshots")]
            [IniRegion(RegionType.InventoryPage)]
            Display_Snapshots,

            //Reports Page Region
            [Description("Reports_Display_ExpandAll")]
            [IniRegion(RegionType.ReportsPage)]
            Report_Expand_Reports_List,
            [Description("PROFITKEEPER")]
            [IniRegion(RegionType.ReportsPage)]
            Enable_ProfitKeeper,
            [Description("PearlVI")]
            [IniRegion(RegionType.ReportsPage)]
            Report_OrdersUpload_PearleVI,
            [Description("pearleIP")]
            [IniRegion(RegionType.ReportsPage)]
            Report_OrdersUpload_PearleIP,
            [Description("pearleUser")]
            [IniRegion(RegionType.ReportsPage)]
            Report_OrdersUpload_PearleUser,
            [Description("pearlePass")]
            [IniRegion(RegionType.ReportsPage)]
            Report_OrdersUpload_PearlePass,
            [Description("pearleFolder")]
            [IniRegion(RegionType.ReportsPage)]
            Report_OrdersUpload_PearleFolder,

            //Records Page Region
            [Description("Records_PageOption_LoadAllTabs")]
            [IniRegion(RegionType.RecordsPage)]
            Records_Load_AllTabs,
            [Description("Records_PageOption_OldRecs_LoadFilledFields")]
            [IniRegion(RegionType.RecordsPage)]
            Records_OldRecs_LoadFilledFields,
            [Description("recPage_editField")]
            [IniRegion(RegionType.RecordsPage)]
            Records_Display_EditField,
            [Description("hideAH")]
            [IniRegion(RegionType.RecordsPage)]
            Hide_AutoHistory,
            [Description("autoSave_Recs")]
            [IniRegion(RegionType.RecordsPage)]
            Records_Save_Automatically,
            [Description("SelectAllFocus")]
            [IniRegion(RegionType.RecordsPage)]
            Select_All_on_Focus,
            [Description("ScrollF9")]
            [IniRegion(RegionType.RecordsPage)]
            Scroll_F9_with_Mouse,
            [Description("hidesScrollF9")]
            [IniRegion(RegionType.RecordsPage)]
            Hide_Scroll_F9,
            [Description("f9inside")]
            [IniRegion(RegionType.RecordsPage)]
            F9_Inside,
            [Description("RoundRX")]
            [IniRegion(RegionType.RecordsPage)]
            Records_RoundRX,
            [Description("QuickRX")]
            [IniRegion(RegionType.RecordsPage)]
            Records_QuickRX,
            [Description("Template")]
            [IniRegion(RegionType.RecordsPage)]
            Template_ID,
            [Description("ImportFolder")]
            [IniRegion(RegionType.RecordsPage)]
            Import_Folder,
            [Description("recPic")]
            [IniRegion(RegionType.RecordsPage)]
            Records_Picture_Directory,
            [Description("Import_RecPic_XML")]
            [IniRegion(RegionType.RecordsPage)]
            Import_RecPic_XML,
            [Description("Delete_RecPic")]
            [IniRegion(RegionType.RecordsPage)]
            Delete_RecPic,
            [Description("testPic")]
            [IniRegion(RegionType.RecordsPage)]
            Test_Picture,
            [Description("DisplayTT")]
            [IniRegion(RegionType.RecordsPage)]
            Display_ToolTip,
            [Description("FixRXFormat")]
            [IniRegion(RegionType.RecordsPage)]
            Rx_Fix_Format,
            [Description("editDrug")]
            [IniRegion(RegionType.RecordsPage)]
            Edit_Drug_Fields,
            [Description("EDIT_ARRA")]
            [IniRegion(RegionType.RecordsPage)]
            Edit_ARRA,
            [Description("HighliteMedRec")]
            [IniRegion(RegionType.RecordsPage)]
            Highlite_Med_Rec,
            [Description("eyePhotoURL")]
            [IniRegion(RegionType.RecordsPage)]
            EyePhoto_URL,
            [Description("eyePhotoURL2")]
            [IniRegion(RegionType.RecordsPage)]
            EyePhoto_URL2,
            [Description("eyePhotoURL2b")]
            [IniRegion(RegionType.RecordsPage)]
            EyePhoto_URL2b,
            /// <summary>
            /// Paths are kept as raw text after '='; neither read nor write adds quotes or escapes,
            /// so backslashes and spaces pass through unchanged.
            /// </summary>
            [Description("eyePhotoDir")]
            [IniRegion(RegionType.RecordsPage)]
            EyePhoto_Directory,
            [Description("HarmonyURL")]
            [IniRegion(RegionType.RecordsPage)]
            Harmony_URL,
            [Description("HarmonyEMP")]
            [IniRegion(RegionType.RecordsPage)]
            Harmony_EMP,
            [Description("EyeQuipDir")]
            [IniRegion(RegionType.RecordsPage)]
            EyeQuip_Directory,
            [Description("Navis")]
            [IniRegion(RegionType.RecordsPage)]
            Navis,
            [Description("NavisDate")]
            [IniRegion(RegionType.RecordsPage)]
            Navis_Date,
            [Description("NavisDebug")]
            [IniRegion(RegionType.RecordsPage)]
            Debug_Navis,
            [Description("NoahDir")]
            [IniRegion(RegionType.RecordsPage)]
            Noah_Directory,
            [Description("NoahDebug")]
            [IniRegion(RegionType.RecordsPage)]
            Debug_Noah,
            [Description("ImageLit")]
            [IniRegion(RegionType.RecordsPage)]
            ImageLit,
            [Description("Imagenet")]
            [IniRegion(RegionType.RecordsPage)]
            ImageNet,
            [Description("ImageNetCapFile")]
            [IniRegion(RegionType.RecordsPage)]
            ImageNetCapFile,
            [Description("ImageNetFolder")]
            [IniRegion(RegionType.RecordsPage)]
            ImageNetFolder,
            [Description("ImageNetMach")]
            ImageNetMach,
            [Description("dicomPic")]
            [IniRegion(RegionType.RecordsPage)]
            Dicom_Picture_Directory,
            [Description("ImportDicomFolder")]
            [IniRegion(RegionType.RecordsPage)]
            Dicom_Import_Folder,
            /// <summary>
            /// This key contains a space. Matching takes everything before the first '=', spaces
            /// included, so "Mach 0=x" is found while "Mach0=x" is kept only as an unmatched plain
            /// line.
            /// </summary>
            [Description("Mach 0")]
            [IniRegion(RegionType.RecordsPage)]
            Machine0,
            [Description("Mach 1")]
            [IniRegion(RegionType.RecordsPage)]
            Machine1,
            [Description("Mach 2")]
            [IniRegion(RegionType.RecordsPage)]
            Machine2,
            [Description("Mach 3")]
            [IniRegion(RegionType.RecordsPage)]
            Machine3,
            [Description("Mach 4")]
            [IniRegion(RegionType.RecordsPage)]
            Machine4,
            [Description("Mach 5")]
            [IniRegion(RegionType.RecordsPage)]
            Machine5,
            [Description("Mach 6")]
            [IniRegion(RegionType.RecordsPage)]
            Machine6,
            [Description("Mach 7")]
            [IniRegion(RegionType.RecordsPage)]
            Machine7,
            [Description("Imacam")]
            [IniRegion(RegionType.RecordsPage)]
            Imacam,
            [Description("luxFolder")]
            [IniRegion(RegionType.RecordsPage)]
            luxFolder,

            //Frame Order Region
            [Description("DBL")]
            [IniRegion(RegionType.FrameOrder)]
            frameOrder_DBL,
            [Description("IPD")]
            [IniRegion(RegionType.FrameOrder)]
            frameOrder_IPD,
            [Description("OCHT")]
            [IniRegion(RegionType.FrameOrder)]
            frameOrder_OCHT,
            [Description("BVT")]
            [IniRegion(RegionType.FrameOrder)]
            frameOrder_BVT,
            [Description("PANTO")]
            [IniRegion(RegionType.FrameOrder)]
            frameOrder_PANTO,
            [Description("VBOX")]
            [IniRegion(RegionType.FrameOrder)]
            frameOrder_VBOX,
            [Description("HBOX")]
            [IniRegion(RegionType.FrameOrder)]
            frameOrder_HBOX,
            [Description("ZTILT")]
            [IniRegion(RegionType.FrameOrder)]
            frameOrder_ZTILT,
            [Description("ED")]
            [IniRegion(RegionType.FrameOrder)]
            frameOrder_ED,
            [Description("SEGHT")]
            [IniRegion(RegionType.FrameOrder)]
            frameOrder_SegHeight,
            [Description("NPD")]
            [IniRegion(RegionType.FrameOrder)]
            frameOrder_NPD,
            /// <summary>
            /// A key may start with an underscore; only a '=' at the very first position stops a
            /// line from being read as a key, so "_ERC_Z=5" is parsed normally.
            /// </summary>
            [Description("_ERC_Z")]
            [IniRegion(RegionType.FrameOrder)]
            frameOrder_ERC_Z,
            [Description("_HEADCAPE")]
            [IniRegion(RegionType.FrameOrder)]
            frameOrder_HeadCape,
            [Description("_HE")]
            [IniRegion(RegionType.FrameOrder)]
            frameOrder_HE,
            [Description("_ST")]
            [IniRegion(RegionType.FrameOrder)]
            frameOrder_ST,

            //Mass Insurance Region
            [Description("PaymentDenialReasonCodeCO59")]
            [IniRegion(RegionType.MassInsurance)]
            MassInsurance_Payment_Denial_Reason_Code,
            [Description("MassInsNotes")]
            [IniRegion(RegionType.MassInsurance)]
            MassInsurance_Include_Notes,
            [Description("MassInsHide")]
            [IniRegion(RegionType.MassInsurance)]
            MassInsurance_Hide,

            //ABB Region
            [Description("ABBTEST")]
            [IniRegion(RegionType.ABB)]
            Testing_ABB,

            //DVI Region
            [Description("DVI")]
            [IniRegion(RegionType.DVI)]
            DVI,
            /// <summary>
            /// Lower-case key; matching compares both sides after ToUpper, so "DVIDEBUG=1" in the
            /// file is read into this member and saved back as "dvidebug=1".
            /// </summary>
            [Description("dvidebug")]
            [IniRegion(RegionType.DVI)]
            Debug_DVI,

            //VSP Region
            [Description("VSPLog")]
            [IniRegion(RegionType.VSP)]
            VSP_Log,
            /// <summary>
            /// The hyphen is part of the key text and is compared like any other character;
            /// "VSP_Test" in the file would not match this member.
            /// </summary>
            [Description("VSP-Test")]
            [IniRegion(RegionType.VSP)]
            VSP_Test,

            //EyeCor Region
            [Description("EyeCorDisableStart")]
            [IniRegion(RegionType.EyeCor)]
            EyeCor_Disable_Start,
            [Description("EyeCor")]
            [IniRegion(RegionType.EyeCor)]
            EyeCor,
            [Description("EyeCorLocal")]
            [IniRegion(RegionType.EyeCor)]
            EyeCor_Local,
            [Description("EyeCorExec")]
            [IniRegion(RegionType.EyeCor)]
            EyeCor_Exec,

            //UpTempo Region
            [Description("uptempo_dev")]
            [IniRegion(RegionType.UpTempo)]
            Uptempo_Dev,

            //AOA MORE
            [Description("Include_GarteLixIds_AOA_MORE")]
            [IniRegion(RegionType.AoaMore)]
            AOA_More_Include_GarteLix_IDs,
            [Description("AOA_MORE_delete_sent_messages_zip")]
            [IniRegion(RegionType.AoaMore)]
            AOA_More_Delete_Sent_Messages_Zip,
            [Description("Ignore_Submission_AOA_MORE")]
            [IniRegion(RegionType.AoaMore)]
            AOA_More_Ignore_Submission,

            //KHIE
            [Description("Ignore_Submission_KHIE")]
            [IniRegion(RegionType.Khie)]
            Ignore_Submission_KHIE,
            [Description("KhieAdmin")]
            [IniRegion(RegionType.Khie)]
            KhieAdmin,

            //OneHealthPort
            [Description("Include_GarteLixIds_OneHealthPort")]
            [IniRegion(RegionType.OneHealthPort)]
            Include_GarteLix_IDs,
            [Description("OneHealthPort_InPath_CCD_Failure")]
            [IniRegion(RegionType.OneHealthPort)]
            Directory_InPath_CCD_Failure,
            [Description("OneHealthPort_OutPath")]
            [IniRegion(RegionType.OneHealthPort)]
            Directory_OutPath,
            [Description("Ignore_Submission_OneHealthPort")]
            [IniRegion(RegionType.OneHealthPort)]
            Ignore_Submission_OneHealthPort,

            //MyHealth
            [Description("MyHealthExportDirectory")]
            [IniRegion(RegionType.MyHealth)]
            MyHealth_Directory_Export,

            //DEO
            [Description("deoUser")]
            [IniRegion(RegionType.DEO)]
            Deo_User,
            [Description("deoPass")]
            [IniRegion(RegionType.DEO)]
            Deo_Pass,
            [Description("deoIP")]
            [IniRegion(RegionType.DEO)]
            Deo_IP,
            [Description("deoFolder")]
            [IniRegion(RegionType.DEO)]
            Deo_Folder,

            //AlmeRia
            [Description("TestEW")]
            [IniRegion(RegionType.AlmeRia)]
            EW_Test,

            //MI7Integration
            [Description("MI7Integration_Debug")]
            [IniRegion(RegionType.MI7Integration)]
            MI7Integration_Debug,

            // Settings the screens read that have no entry above; each is kept under its own name.
            [Description("AllowInvalidTabRearange")]
            [IniRegion(RegionType.RecordsPage)]
            AllowInvalidTabRearange,
            [Description("AlwaysShowPrintPreview")]
            [IniRegion(RegionType.Printer)]
            AlwaysShowPrintPreview,
            [Description("AlwaysUseA4RPrinter")]
            [IniRegion(RegionType.Printer)]
            AlwaysUseA4RPrinter,
            [Description("AutoSaveEveryMinToggle")]
            [IniRegion(RegionType.RecordsPage)]
            AutoSaveEveryMinToggle,
            [Description("COMP_FONT")]
            [IniRegion(RegionType.Printer)]
            COMP_FONT,
            [Description("CREDIT_CARD_PROCESSING")]
            [IniRegion(RegionType.BillingPage)]
            CREDIT_CARD_PROCESSING,
            [Description("ConfiguredForARemoteOffice")]
            [IniRegion(RegionType.Application)]
            ConfiguredForARemoteOffice,
            [Description("DatabaseLogging")]
            [IniRegion(RegionType.Application)]
            DatabaseLogging,
            [Description("DebugLogging")]
            [IniRegion(RegionType.Application)]
            DebugLogging,
            [Description("DefaultBatchLoc")]
            [IniRegion(RegionType.BillingPage)]
            DefaultBatchLoc,
            [Description("Display_ApplicationScan")]
            [IniRegion(RegionType.Scanner)]
            Display_ApplicationScan,
            [Description("Display_Import_Scan_File")]
            [IniRegion(RegionType.Scanner)]
            Display_Import_Scan_File,
            [Description("Display_Scan_by_MDILib")]
            [IniRegion(RegionType.Scanner)]
            Display_Scan_by_MDILib,
            [Description("Display_SolbeNexScanner")]
            [IniRegion(RegionType.Scanner)]
            Display_SolbeNexScanner,
            [Description("EasyApptUpdateMethod")]
            [IniRegion(RegionType.SchedulePage)]
            EasyApptUpdateMethod,
            [Description("EasyApptUpdateMethodMinBatch")]
            [IniRegion(RegionType.SchedulePage)]
            EasyApptUpdateMethodMinBatch,
            [Description("EasyApptUseBackup")]
            [IniRegion(RegionType.SchedulePage)]
            EasyApptUseBackup,
            [Description("EnableVSPLogging")]
            [IniRegion(RegionType.VSP)]
            EnableVSPLogging,
            [Description("Enable_Twain_Scan_Key")]
            [IniRegion(RegionType.Scanner)]
            Enable_Twain_Scan_Key,
            [Description("EyeCorAuditLogPath")]
            [IniRegion(RegionType.EyeCor)]
            EyeCorAuditLogPath,
            [Description("EyeCorDir")]
            [IniRegion(RegionType.EyeCor)]
            EyeCorDir,
            [Description("File_NotOnTop")]
            [IniRegion(RegionType.File)]
            File_NotOnTop,
            [Description("FortyEightInchMonitor")]
            [IniRegion(RegionType.Application)]
            FortyEightInchMonitor,
            [Description("IGNORE_SYE_ON_THIS_CLIENT")]
            [IniRegion(RegionType.SchedulePage)]
            IGNORE_SYE_ON_THIS_CLIENT,
            [Description("KHIE_Integration_UseChiefComplaintTothTissues")]
            [IniRegion(RegionType.Khie)]
            KHIE_Integration_UseChiefComplaintTothTissues,
            [Description("LABEL_PRINT_PREVIEW")]
            [IniRegion(RegionType.Printer)]
            LABEL_PRINT_PREVIEW,
            [Description("LandscapeMode")]
            [IniRegion(RegionType.Printer)]
            LandscapeMode,
            [Description("MAILEXPORT_USE_DEFAULT_PRINTER")]
            [IniRegion(RegionType.Printer)]
            MAILEXPORT_USE_DEFAULT_PRINTER,
            [Description("MedLineIVlanguage")]
            [IniRegion(RegionType.RecordsPage)]
            MedLineIVlanguage,
            [Description("OnlineSchedulerForTestinOnly")]
            [IniRegion(RegionType.SchedulePage)]
            OnlineSchedulerForTestinOnly,
            [Description("PATIENT_LASERPRINT")]
            [IniRegion(RegionType.Printer)]
            PATIENT_LASERPRINT,
            [Description("PATIENT_PRINT_TOP_MARGIN")]
            [IniRegion(RegionType.Printer)]
            PATIENT_PRINT_TOP_MARGIN,
            [Description("PDFPageOrientation")]
            [IniRegion(RegionType.Printer)]
            PDFPageOrientation,
            [Description("PRINT_PREVIEW")]
            [IniRegion(RegionType.Printer)]
            PRINT_PREVIEW,
            [Description("PrintBorderLines")]
            [IniRegion(RegionType.Printer)]
            PrintBorderLines,
            [Description("Printing")]
            [IniRegion(RegionType.Printer)]
            Printing,
            [Description("RP_PVEdit")]
            [IniRegion(RegionType.RecordsPage)]
            RP_PVEdit,
            [Description("RecPage_Remove_Drug_DisplayErrorMessage")]
            [IniRegion(RegionType.RecordsPage)]
            RecPage_Remove_Drug_DisplayErrorMessage,
            [Description("Report_Print_Invoice_Custom_Portrait")]
            [IniRegion(RegionType.Printer)]
            Report_Print_Invoice_Custom_Portrait,
            [Description("RevenueLabsDviRepLocation")]
            [IniRegion(RegionType.DVI)]
            RevenueLabsDviRepLocation,
            [Description("SCHEDULER_ALL_LOCATIONS_ENABLED_BY_DEFAULT")]
            [IniRegion(RegionType.SchedulePage)]
            SCHEDULER_ALL_LOCATIONS_ENABLED_BY_DEFAULT,
            [Description("SCHEDULER_APPT_TYPE_VIEW_ENABLE_BY_DEFAULT")]
            [IniRegion(RegionType.SchedulePage)]
            SCHEDULER_APPT_TYPE_VIEW_ENABLE_BY_DEFAULT,
            [Description("SCHEDULER_DEFAULT_TEXT_USED")]
            [IniRegion(RegionType.SchedulePage)]
            SCHEDULER_DEFAULT_TEXT_USED,
            [Description("SCHEDULER_DISPLAY_BUTTONS_STATUS_TYPE")]
            [IniRegion(RegionType.SchedulePage)]
            SCHEDULER_DISPLAY_BUTTONS_STATUS_TYPE,
            [Description("SCHEDULER_DISPLAY_FONT_SIZE")]
            [IniRegion(RegionType.SchedulePage)]
            SCHEDULER_DISPLAY_FONT_SIZE,
            [Description("SCHEDULER_HIDE_WEEKENDS")]
            [IniRegion(RegionType.SchedulePage)]
            SCHEDULER_HIDE_WEEKENDS,
            [Description("SCHEDULER_OCS_MSGS_HIDDEN")]
            [IniRegion(RegionType.SchedulePage)]
            SCHEDULER_OCS_MSGS_HIDDEN,
            [Description("SCHEDULER_SHEET_STYLE_ENABLED_BY_DEFAULT")]
            [IniRegion(RegionType.SchedulePage)]
            SCHEDULER_SHEET_STYLE_ENABLED_BY_DEFAULT,
            [Description("SELECT_PRINTER")]
            [IniRegion(RegionType.Printer)]
            SELECT_PRINTER,
            [Description("SearchResults")]
            [IniRegion(RegionType.ReportsPage)]
            SearchResults,
            [Description("ShowPrintPreview")]
            [IniRegion(RegionType.Printer)]
            ShowPrintPreview,
            [Description("SolbeNexPath")]
            [IniRegion(RegionType.Scanner)]
            SolbeNexPath,
            [Description("TEMP_FILE_FOLDER")]
            [IniRegion(RegionType.File)]
            TEMP_FILE_FOLDER,
            [Description("TOPCOM_FILE_LOCATION")]
            [IniRegion(RegionType.File)]
            TOPCOM_FILE_LOCATION,
            [Description("TaskTab_DisableAutoCheckOnlineMessages")]
            [IniRegion(RegionType.TaskPage)]
            TaskTab_DisableAutoCheckOnlineMessages,
            [Description("UATMode")]
            [IniRegion(RegionType.Application)]
            UATMode,
            [Description("UsePrintLogoSettings")]
            [IniRegion(RegionType.Printer)]
            UsePrintLogoSettings,
            [Description("WRAP_TEXT")]
            [IniRegion(RegionType.RecordsPage)]
            WRAP_TEXT,
            [Description("allowLocalLargeFileUpload")]
            [IniRegion(RegionType.File)]
            allowLocalLargeFileUpload,
            [Description("cloudIsField")]
            [IniRegion(RegionType.Application)]
            cloudIsField,
            [Description("databaseNameAbeoPlusDataLayer")]
            [IniRegion(RegionType.Application)]
            databaseNameAbeoPlusDataLayer,
            [Description("dviremofile")]
            [IniRegion(RegionType.DVI)]
            dviremofile,
            [Description("edit_f")]
            [IniRegion(RegionType.RecordsPage)]
            edit_f,
            [Description("eh_disabled_helptext")]
            [IniRegion(RegionType.RecordsPage)]
            eh_disabled_helptext,
            [Description("eh_hide_old_data")]
            [IniRegion(RegionType.RecordsPage)]
            eh_hide_old_data,
            [Description("findPat_AllPatients")]
            [IniRegion(RegionType.SearchPatients)]
            findPat_AllPatients,
            [Description("findPat_CriteriaMemory")]
            [IniRegion(RegionType.SearchPatients)]
            findPat_CriteriaMemory,
            [Description("findPat_LocationMemory")]
            [IniRegion(RegionType.SearchPatients)]
            findPat_LocationMemory,
            [Description("findPat_hideRecent")]
            [IniRegion(RegionType.SearchPatients)]
            findPat_hideRecent,
            [Description("forumExportDir")]
            [IniRegion(RegionType.File)]
            forumExportDir,
            [Description("highlitepast")]
            [IniRegion(RegionType.RecordsPage)]
            highlitepast,
            [Description("imacamEMRFILEfile")]
            [IniRegion(RegionType.Scanner)]
            imacamEMRFILEfile,
            [Description("imgGetLoc")]
            [IniRegion(RegionType.Scanner)]
            imgGetLoc,
            [Description("imgImportLoc")]
            [IniRegion(RegionType.Scanner)]
            imgImportLoc,
            [Description("imgLitView")]
            [IniRegion(RegionType.Scanner)]
            imgLitView,
            [Description("imgProfile")]
            [IniRegion(RegionType.Scanner)]
            imgProfile,
            [Description("imgView")]
            [IniRegion(RegionType.Scanner)]
            imgView,
            [Description("inv_reports")]
            [IniRegion(RegionType.ReportsPage)]
            inv_reports,
            [Description("invoice_showPrintPreview_boo")]
            [IniRegion(RegionType.Printer)]
            invoice_showPrintPreview_boo,
            [Description("invoice_usePrintPrefForInv_boo")]
            [IniRegion(RegionType.Printer)]
            invoice_usePrintPrefForInv_boo,
            [Description("kioskListRefresh")]
            [IniRegion(RegionType.Kiosk)]
            kioskListRefresh,
            [Description("kioskListRemVR")]
            [IniRegion(RegionType.Kiosk)]
            kioskListRemVR,
            [Description("machine8")]
            [IniRegion(RegionType.Application)]
            machine8,
            [Description("merogen")]
            [IniRegion(RegionType.Application)]
            merogen,
            [Description("nextGenCamera")]
            [IniRegion(RegionType.Scanner)]
            nextGenCamera,
            [Description("nextGenImport")]
            [IniRegion(RegionType.Application)]
            nextGenImport,
            [Description("nextGenWeb")]
            [IniRegion(RegionType.Application)]
            nextGenWeb,
            [Description("nextGenWebLoad")]
            [IniRegion(RegionType.Application)]
            nextGenWebLoad,
            [Description("nidekDateTime")]
            [IniRegion(RegionType.Application)]
            nidekDateTime,
            [Description("nidekPro")]
            [IniRegion(RegionType.Application)]
            nidekPro,
            [Description("noAutoSave")]
            [IniRegion(RegionType.RecordsPage)]
            noAutoSave,
            [Description("noEyeCorLocal")]
            [IniRegion(RegionType.EyeCor)]
            noEyeCorLocal,
            [Description("noHideF9")]
            [IniRegion(RegionType.RecordsPage)]
            noHideF9,
            [Description("noRXform")]
            [IniRegion(RegionType.RecordsPage)]
            noRXform,
            [Description("reportsUseReportPrinter")]
            [IniRegion(RegionType.Printer)]
            reportsUseReportPrinter,
            [Description("showReportPrintPreview")]
            [IniRegion(RegionType.Printer)]
            showReportPrintPreview,
            [Description("topconharmonykey")]
            [IniRegion(RegionType.Application)]
            topconharmonykey,
            [Description("useDefTwain")]
            [IniRegion(RegionType.Scanner)]
            useDefTwain,
            [Description("twainSelected")]
            [IniRegion(RegionType.Scanner)]
            twainSelected,
            [Description("turnOffTablet")]
            [IniRegion(RegionType.Application)]
            turnOffTablet,
            [Description("turnOffDirectory")]
            [IniRegion(RegionType.Application)]
            turnOffDirectory,
            /// <summary>
            /// LoadSettings scans members in this declaration order and stops at the first whose
            /// Description matches and that carries IniRegion, so if two members ever shared a key,
            /// the earlier one would receive the value.
            /// </summary>
            [Description("ezoptiServerName")]
            [IniRegion(RegionType.Application)]
            ezoptiServerName
        }
        #endregion

        #region IniFile Interface
        /// <summary>
        /// Gets the current value in the insight ini for a given setting. This is just going to check the .ini file.
        /// </summary>
        /// <typeparam name="T">The type of the value</typeparam>
        /// <param name="setting">An IniSettings enum</param>
        /// <param name="name">Name of the setting. If IniSettings is null, this is required</param>
        /// <param name="iniFile">The path to the iniFile. Use if the IniSettings or name is from a different ini file.</param>
        /// <returns></returns>
        public static T GetIniValue<T>(Enum setting, string name = null, string iniFile = null)
        {
            // Stays string.Empty when nothing is found. For T=string an absent key therefore comes
            // back as null, because empty text is turned into null before conversion, and the
            // catch block returns whatever this holds when a failure happens.
            string value = string.Empty;
            try
            {
                // Cached path, taken when setting is non-null and no file path is given: setting
                // is treated as a Settings member, its IniRegion picks the section with
                // Application as fallback, and ReadFromRegion reloads the cache first if the file
                // changed.
                if ((setting != null) && string.IsNullOrEmpty(iniFile))
                {
                    RegionType regionType = RegionType.Application;
                    string setting_Name = setting.GetEnumDescription();
                    if (setting.GetAttribute<IniRegionAttribute>() != null)
                        regionType = (RegionType)setting.GetAttribute<IniRegionAttribute>().Region;

                    // ReadFromRegion returns string.Empty for a member absent from its section,
                    // which the conversions below handle the same way as a key missing from the
                    // file.
                    value = ReadFromRegion(regionType, (Settings)setting);
                }
                else if (!string.IsNullOrEmpty(name) || !string.IsNullOrEmpty(iniFile))
                {
                    // Direct path, which scans the file on every call and bypasses the cache. With
                    // iniFile given, a member's Description replaces name; without it, name is
                    // looked up in NORMETOAdmin.inifile. A value held only in the cache because
                    // the file was locked is not seen here.
                    if (!string.IsNullOrEmpty(iniFile))
                    {
                        if (setting != null)
                            if (setting.GetAttribute<DescriptionAttribute>() != null)
                                name = setting.GetAttribute<DescriptionAttribute>().Description;
                    }
                    else
                        iniFile = NORMETOAdmin.inifile;

                    string[] lines = null;
                    // Opened read-only while other readers are allowed, with 10 and 100 as the
                    // helper's trailing arguments; WriteToRegion passes its maxRetries in the
                    // first of those positions.
                    using (FileStream stream = iniFile.GetFileStreamForPath(FileMode.Open, FileAccess.Read, FileShare.Read, 10, 100))
                    {
                        lines = stream.ReadAllLinesFromFileStream();
                    }

                    if (lines.NotNullOrEmpty())
                    {
                        foreach (string line in lines)
                        {
                            // The key is the text before the first '=' and the value everything
                            // after it, untrimmed. Section headers are ignored, so the first
                            // matching line anywhere wins: for "dbuser=sa" and name "DBUser", both
                            // upper-case to "DBUSER" and value becomes "sa".
                            int splitIndex = line.IndexOf('=');
                            if (splitIndex > 0 && line.Substring(0, splitIndex).ToUpper().Equals(name.ToUpper()))
                            {
                                value = line.Substring(splitIndex + 1);
                                break;
                            }
                        }
                    }
                }

                //we need to set values for not found bools and ints that are returns as string.Empty
                //we don't want these to return a null, but their default values instead
                if (typeof(T) == typeof(int))
                {
                    // An absent int reads as 0, so Convert.ChangeType never receives empty text
                    // for int.
                    if (string.IsNullOrEmpty(value))
                        value = "0";
                }
                else if (typeof(T) == typeof(bool))
                {
                    // An absent bool reads as False; present text is either mapped from a number
                    // below or left for Convert.ChangeType, which accepts "True" and "False" in
                    // any case.
                    if (string.IsNullOrEmpty(value))
                        value = "False";
                    else
                    {
                        // Numeric text maps only 1 to True: "1" gives True, while "0", "2" or "-1"
                        // all give False. This matches SetIniValue, which writes a bool as "1" or
                        // "0".
                        int valInt;
                        if (int.TryParse(value, out valInt))
                            value = valInt == 1 ? "True" : "False";
                    }
                }

                //if we still have a empty string, we need to set it to null before conversion
                if (string.IsNullOrEmpty(value))
                    value = null;

                //return our value
                return (T)Convert.ChangeType(value, typeof(T));

            }
            catch (Exception ex)
            {
                // Any failure above ends here with the raw string, for example an unparsable
                // number or a read error. The (T)(object) cast works only for T of string or
                // object; for GetIniValue<int> on "abc" the unboxing itself throws
                // InvalidCastException out of the method.
                return (T)(object)value;
            }
        }

        /// <summary>
        /// Sets the current value in the insight ini for a given setting.
        /// </summary>
        /// <param name="setting">The IniSetting to set the value for in the ini</param>
        /// <param name="value">The value to write in the ini file. Will always write to the .ini file.</param>
        /// <param name="name">Name of the setting. If IniSettings is null, this is required</param>
        /// <param name="iniFile">The path to the iniFile. Use if the IniSettings or name is from a different ini file.</param>
        /// <param name="addUserLog">Should this log in the UserLog table when the value is set</param>
        public static void SetIniValue(Enum setting, object value, string name = null, string iniFile = null, bool addUserLog = true)
        {
            // Values become text here: a bool is written as "1" or "0", the form GetIniValue<bool>
            // turns back into True or False; null becomes an empty value, and anything else uses
            // its own ToString().
            string strValue = string.Empty;
            if (value != null)
            {
                if (value.GetType() == typeof(bool))
                    strValue = (bool)value ? "1" : "0";
                else
                    strValue = value.ToString();
            }
            // Cached path: the value is stored in the member's section dictionary and
            // WriteToRegion rewrites the whole file from the cache, writing the key as the
            // member's Description under its section header rather than wherever an older line
            // stood.
            if ((setting != null) && string.IsNullOrEmpty(iniFile))
            {
                string setting_Name = setting.GetEnumDescription();
                RegionType regionType = RegionType.Application;
                if (setting.GetAttribute<IniRegionAttribute>() != null)
                    regionType = (RegionType)setting.GetAttribute<IniRegionAttribute>().Region;

                WriteToRegion(regionType, (Settings)setting, strValue);
            }
            else if (!string.IsNullOrEmpty(name) || !string.IsNullOrEmpty(iniFile))
            {
                // Direct path, chosen as in GetIniValue: with iniFile given, a member's
                // Description replaces name; otherwise name is written into NORMETOAdmin.inifile.
                // The cache is not updated, and LoadSettings only picks the change up through the
                // file's newer write time.
                if (!string.IsNullOrEmpty(iniFile))
                {
                    if (setting != null)
                        if (setting.GetAttribute<DescriptionAttribute>() != null)
                            name = setting.GetAttribute<DescriptionAttribute>().Description;
                }
                else
                    iniFile = NORMETOAdmin.inifile;

                // Opened for reading and writing while others may still read; the whole file is
                // read into a list, changed in memory and written back as one string.
                using (FileStream stream = iniFile.GetFileStreamForPath(FileMode.Open, FileAccess.ReadWrite, FileShare.Read, 10, 100))
                {
                    List<string> lines = NORMETOArray.ToList(stream.ReadAllLinesFromFileStream(), true);
                    if (lines.NotNullOrEmpty())
                    {
                        for (int i = 0; i < lines.Count; i++)
                        {
                            int splitIndex = lines[i].IndexOf('=');
                            // The first key matching case-insensitively is replaced with name in
                            // the casing given: writing "dbuser" over "DBUser=sa" leaves
                            // "dbuser=..." in the file. Any later line with the same key is left
                            // as it is.
                            if (splitIndex > 0 && lines[i].Substring(0, splitIndex).ToUpper().Equals(name.ToUpper()))
                            {
                                lines[i] = name + "=" + strValue;
                                stream.WriteStringToFileStream(NORMETOString.combineArray(lines.ToArray(), "\r\n", false));
                                // Returning here also skips the user-log step at the end, so
                                // replacing an existing key this way adds no log entry; only
                                // appended keys and cached writes reach it.
                                return;
                            }
                        }

                        //didn't find a match, add a new line with this setting in it.
                        lines.Add(name + "=" + strValue);
                        // Only reached when the file already has lines: an empty file is left
                        // empty and nothing is appended, though the log step below still runs.
                        stream.WriteStringToFileStream(NORMETOString.combineArray(lines.ToArray(), "\r\n", false));
                    }
                }
            }

            //user log the setting
            if (addUserLog)
            {
                // The log names the key: name when one was given, otherwise the member's
                // Description. With neither, nothing is logged.
                string userLogName = name;
                if (userLogName == null)
                    if (setting != null)
                        if (setting.GetAttribute<DescriptionAttribute>() != null)
                            userLogName = setting.GetAttribute<DescriptionAttribute>().Description;

                if (!string.IsNullOrEmpty(userLogName))
                {
                    object logValue = value;
                    // Any key containing "pass" in any case, such as "DBPassword" or "deoPass", is
                    // logged with asterisks. Otherwise the object passed in is logged rather than
                    // strValue, so a bool appears as True or False, not 1 or 0, and null appears
                    // as nothing after the "=".
                    if (userLogName.IndexOf("pass", StringComparison.OrdinalIgnoreCase) >= 0)
                        logValue = "********";
                    NORMETOAdmin.Admin.addUserLog(AdminTask.UpdateConfigFiles, 3, userLogName + " = " + logValue, 2);
                }
            }
        }

        #region New Ini Setter/Getter

        /// <summary>
        /// Section cache: one inner dictionary per RegionType member, keyed by Settings member and
        /// holding the raw text after '='. It is null until the first LoadSettings builds it; after
        /// that the same dictionaries are cleared and refilled, never replaced.
        /// </summary>
        private static ConcurrentDictionary<RegionType, ConcurrentDictionary<Settings, string>> regionsDic;
        /// <summary>
        /// Thin wrapper over regionsDic with no logic of its own; every method in this class
        /// reaches the cache through it.
        /// </summary>
        private static ConcurrentDictionary<RegionType, ConcurrentDictionary<Settings, string>> regions
        {
            get { return regionsDic; }
            set { regionsDic = value; }
        }
        /// <summary>
        /// Every non-empty line that is neither a header nor a known sectioned key, comments and
        /// unknown keys included, kept so WriteToRegion can write it back. A ConcurrentBag has no
        /// defined order, so these lines are not promised to return in file order.
        /// </summary>
        private static ConcurrentBag<string> nonSettingLines;
        /// <summary>
        /// Time of the last load, or the file's write time just after WriteToRegion saved it.
        /// LoadSettings reloads only when the file's LastWriteTime is later than this, and null
        /// forces a reload.
        /// </summary>
        private static DateTime? lastReadDT = null;
        /// <summary>
        /// Path the cache was filled from, compared with NORMETOAdmin.inifile at the start of each
        /// load.
        /// </summary>
        private static string CurrentIniFile;

        /// <summary>
        /// Writes a value to the ini dictionaries
        /// </summary>
        /// <param name="_regionType_">The RegionType</param>
        /// <param name="_settingType_">The setting type</param>
        /// <param name="value">The value to set</param>
        private static void WriteToRegion(Enum _regionType_, Enum _settingType_, string value)
        {
            // Two is the value handed to the stream helper for an ordinary setting write; a save
            // with neither region nor setting, as from WriteOnExit, hands 30 in the same position.
            int maxRetries = 2;
            if (_regionType_ == null && _settingType_ == null)
                maxRetries = 30;
            // Set only after the file has really been rewritten, so the timestamp below is
            // recorded in that case alone.
            bool forceWrite = false;
            // Both casts keep null, which is how WriteOnExit asks for a save without changing any
            // value.
            RegionType? _regionType = (RegionType?)_regionType_;
            Settings? _settingType = (Settings?)_settingType_;
            using (FileStream fs = NORMETOAdmin.inifile.GetFileStreamForPath(FileMode.Open, FileAccess.ReadWrite, FileShare.Read, maxRetries, 100))
            {
                // A null stream means the file could not be opened.
                if (fs == null)
                {
                    // Missing file: GenerateIniFile creates the per-user file and the whole write
                    // starts over, with the retry value chosen again from the same arguments.
                    if (!System.IO.File.Exists(NORMETOAdmin.inifile))
                    {
                        GenerateIniFile();
                        WriteToRegion(_regionType, _settingType, value);
                        return;
                    }

                    // The file exists but could not be opened: the value goes into the cache only.
                    // It reaches disk on a later successful WriteToRegion, such as WriteOnExit,
                    // unless LoadSettings refills the cache first because the file's write time
                    // moved on, which discards it.
                    if (_regionType != null && _settingType != null)
                    {
                        SetSettingValue(_regionType.Value, _settingType.Value, value);
                    }
                }
                else
                {
                    // The cache is refreshed from this same open stream before being changed, so
                    // edits others made to the file since the last load are kept instead of being
                    // overwritten by stale values.
                    LoadSettings(fs);
                    if (_regionType != null && _settingType != null)
                    {
                        SetSettingValue(_regionType.Value, _settingType.Value, value);
                    }

                    // Output order is the kept plain lines first, then a header and its keys for
                    // each section holding at least one value. With a comment line kept and
                    // DBUser=sa cached, the file becomes the comment, "[DataBase]", "DBUser=sa";
                    // sections and keys follow dictionary enumeration order, not enum order.
                    List<string> lines = new List<string>(nonSettingLines);
                    foreach (KeyValuePair<RegionType, ConcurrentDictionary<Settings, string>> region in regions.Where(r => r.Value.Count > 0))
                    {
                        lines.Add("[" + region.Key.ToString() + "]");
                        foreach (KeyValuePair<Settings, string> setting in region.Value)
                        {
                            // Keys are written from the member's Description, so a line read as
                            // "dbuser=sa" is saved back as "DBUser=sa".
                            string enumDesc = ((Settings)setting.Key).GetEnumDescription();
                            lines.Add(enumDesc + "=" + setting.Value);
                        }
                    }

                    // Lines are joined with CRLF; blank lines from the original file are not
                    // written back, because LoadSettings never keeps them.
                    fs.WriteStringToFileStream(NORMETOString.combineArray(lines.ToArray(), "\r\n", false));
                    forceWrite = true;
                }
            }

            // The time is read after the using block has closed the stream, so it is the file's
            // final write time, and the next LoadSettings treats the cache as current instead of
            // reading back its own output.
            if (forceWrite)
            {
                FileInfo fi = new FileInfo(NORMETOAdmin.inifile);
                lastReadDT = fi.LastWriteTime;
            }
        }

        /// <summary>
        /// Stores the value for a member in the given section and does nothing when the section has
        /// no dictionary, which cannot occur once LoadSettings has built one for every RegionType.
        /// </summary>
        private static void SetSettingValue(RegionType regionType, Settings settingType, string value)
        {
            ConcurrentDictionary<Settings, string> regionDic;
            if (regions.TryGetValue(regionType, out regionDic))
            {
                string curValue;
                // TryUpdate replaces the entry only while it still equals curValue; if another
                // thread changed it between the two calls, this value is dropped and the other one
                // kept. TryAdd likewise keeps an entry another thread added first.
                if (regionDic.TryGetValue(settingType, out curValue))
                    regionDic.TryUpdate(settingType, value, curValue);
                else
                    regionDic.TryAdd(settingType, value);
            }
        }

        /// <summary>
        /// Forces a write of the dictionaries to the ini file.
        /// </summary>
        public static void WriteOnExit()
        {
            // Null region and setting make WriteToRegion load and rewrite the file without
            // changing any value, flushing values kept only in the cache while the file was
            // locked, and pass 30 in place of 2 to the stream helper.
            WriteToRegion(null, null, null);
        }

        private static string ReadFromRegion(RegionType regionType, Settings setting)
        {
            // Each read first compares the file's write time with the cache, so a change made
            // outside the program is seen on the next read.
            LoadSettings();

            ConcurrentDictionary<Settings, string> regionDic;
            if (regions.TryGetValue(regionType, out regionDic))
            {
                string value;
                if (regionDic.TryGetValue(setting, out value))
                    return value;
            }

            // A missing section or key gives string.Empty, which GetIniValue turns into 0, False
            // or null depending on T.
            return string.Empty;
        }

        /// <summary>
        /// Fills the section cache either from a stream the caller already holds open, as
        /// WriteToRegion does, or by opening the file read-only itself. It returns early when the
        /// cache is current; otherwise every section dictionary is cleared and refilled and
        /// nonSettingLines is replaced, so values held only in the cache are lost whenever a reload
        /// happens.
        /// </summary>
        private static void LoadSettings(FileStream fs = null)
        {
            // Switching NORMETOAdmin.inifile to another path forces a full reload, so values from
            // one file are never served for another.
            if (CurrentIniFile != NORMETOAdmin.inifile)
                lastReadDT = null;

            // The cache counts as current when the last load or save is at least as late as the
            // file's LastWriteTime: a cache stamped at t skips a file written at t, but reloads
            // one written five seconds later.
            if (lastReadDT != null && regions != null)
            {
                //check for any modifications
                FileInfo fi = new FileInfo(NORMETOAdmin.inifile);

                //already up to date
                if (lastReadDT >= fi.LastWriteTime)
                    return;
                // The stamp is taken before the file is read, so the next call compares the file's
                // write time against this moment.
                lastReadDT = DateTime.Now;
            }
            else
            {
                // First load, or the path changed: the new path is recorded so later calls can
                // compare against it.
                lastReadDT = DateTime.Now;
                CurrentIniFile = NORMETOAdmin.inifile;
            }

            //get the lines in the ini
            string[] lines = null;
            // With no stream given, the file is opened read-only here and closed before parsing; a
            // stream passed in is read but left for the caller to close.
            if (fs == null)
            {
                using (fs = CurrentIniFile.GetFileStreamForPath(FileMode.Open, FileAccess.Read, FileShare.Read, 10, 100))
                {
                    // If the file exists but cannot be opened, lines stays null: parsing below
                    // then empties every section, and since the stamp is already now, the cache
                    // stays empty until the file's write time moves past it.
                    if (fs == null)
                    {
                        // Missing file: it is generated and loading restarts with a cleared stamp,
                        // so the freshness check above cannot skip the new file.
                        if (!System.IO.File.Exists(CurrentIniFile))
                        {
                            GenerateIniFile();
                            lastReadDT = null;
                            LoadSettings();
                            return;
                        }
                    }
                    else
                        lines = fs.ReadAllLinesFromFileStream();
                }
            }
            else
                lines = fs.ReadAllLinesFromFileStream();

            //get a list of the settings
            List<Settings> settings = Enum.GetValues(typeof(Settings)).Cast<Settings>().ToList();

            //setup our reion dictionaries
            if (regions == null)
            {
                // Built once with an empty dictionary for every RegionType, so SetSettingValue and
                // ReadFromRegion always find a section to use.
                regions = new ConcurrentDictionary<RegionType, ConcurrentDictionary<Settings, string>>();
                var regionTypes = Enum.GetValues(typeof(RegionType));
                foreach (RegionType region in regionTypes)
                {
                    ConcurrentDictionary<Settings, string> regionDic = new ConcurrentDictionary<Settings, string>();
                    regions.TryAdd(region, regionDic);
                }
            }
            else
            {
                // On reload the existing dictionaries are cleared in place rather than replaced,
                // so every caller keeps working with the same dictionary objects.
                foreach (ConcurrentDictionary<Settings, string> regionDic in regions.Values)
                {
                    regionDic.Clear();
                }
            }

            // A new bag on each load, so lines from the previous read do not pile up across
            // reloads.
            nonSettingLines = new ConcurrentBag<string>();
            if (lines.NotNullOrEmpty())
            {
                foreach (string line in lines)
                {
                    // Any line containing both '[' and ']' is dropped as a header, wherever the
                    // brackets stand, so "Note=[x]" is dropped too. Sections are rebuilt from
                    // IniRegion on save, so headers need not be kept.
                    if (line.Contains("[") && line.Contains("]"))
                    {
                        continue;
                    }

                    int splitIndex = line.IndexOf('=');

                    // A '=' at the first position, or none at all, means there is no key: such a
                    // line, like "=x" or a bare comment, is kept as plain text when it is not
                    // empty.
                    if (splitIndex > 0)
                    {
                        string name = line.Substring(0, splitIndex);
                        string value = line.Substring(splitIndex + 1);
                        bool nonSettingMatch = false;

                        // Linear search over every member for each line, comparing descriptions
                        // case-insensitively with no trimming: "DBUser = sa" has the key "DBUser "
                        // and matches nothing, so it is kept as a plain line.
                        foreach (Settings setting in settings)
                        {
                            string str = setting.GetEnumDescription();
                            if (name.ToUpper() == str.ToUpper())
                            {
                                // A matching member without IniRegion is not filed; the search
                                // goes on to later members, and if none of them matches with
                                // IniRegion, the line is kept as plain text.
                                if (setting.GetAttribute<IniRegionAttribute>() != null)
                                {
                                    RegionType region = (RegionType)setting.GetAttribute<IniRegionAttribute>().Region;
                                    ConcurrentDictionary<Settings, string> regionDic;
                                    if (regions.TryGetValue(region, out regionDic))
                                    {
                                        // TryAdd keeps the first occurrence of a key, while a
                                        // later duplicate still counts as matched and is dropped.
                                        // With "DBUser=a" followed by "DBUser=b" the cache holds
                                        // "a", and the next save writes only "DBUser=a".
                                        regionDic.TryAdd(setting, value);
                                    }
                                    nonSettingMatch = true;
                                    break;
                                }
                            }
                        }
                        // Unmatched keys are rebuilt from name and value, which gives back the
                        // same text as the original line.
                        if (!nonSettingMatch)
                            nonSettingLines.Add(name + "=" + value);
                    }
                    else
                    {
                        // Blank lines are dropped and so do not survive a save.
                        if (!string.IsNullOrEmpty(line))
                            nonSettingLines.Add(line);
                    }
                }
            }
        }

        /// <summary>
        /// Generates the insight user ini file
        /// </summary>
        public static void GenerateIniFile()
        {
            string userIniFile = NORMETOAdmin.rootDir + "\\insight-" + WindowsIdentity.GetCurrent().Name.Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries)[1] + ".ini";
            // An existing per-user file is never touched or overwritten.
            if (!System.IO.File.Exists(userIniFile))
            {
                if (NORMETOAdmin.IsAbleToWriteToDirectory(NORMETOAdmin.rootDir))
                {
                    // The empty file is created first, so the user file exists even when there is
                    // no insight.ini to copy from.
                    System.IO.File.Create(userIniFile).Close();
                    // The shared insight.ini in the same root directory seeds the new user file.
                    string globalIniFile = NORMETOAdmin.rootDir + "\\insight.ini";
                    if (System.IO.File.Exists(globalIniFile))
                    {
                        // The shared file is read in full, and its lines are copied in their
                        // original order apart from those removed by the filter below.
                        List<string> gLines = System.IO.File.ReadAllLines(globalIniFile).ToList();
                        // Any line containing DataSource, UpdaterVersion, CurrentVersion,
                        // GarteLix_EXE_Version or FW_Transition_Completed is dropped. This is a
                        // substring test, so longer keys containing these names are dropped as
                        // well. Every other line, section headers included, is copied.
                        gLines.RemoveAll(delegate (string c) { return !(!c.Contains("DataSource") && !c.Contains("UpdaterVersion") && !c.Contains("CurrentVersion") && !c.Contains("GarteLix_EXE_Version")) || (c.Contains("FW_Transition_Completed")); });
                        // WriteAllLines replaces the empty file created above with the filtered
                        // lines.
                        System.IO.File.WriteAllLines(userIniFile, gLines.ToArray());
                    }
                }
                else
                {
                    // Only a message is shown and no file is created, so a caller that retries
                    // after GenerateIniFile still finds the file missing.
                    CustomMessageBox.ShowBox("Directory Accessed Denied", "Access to '" + NORMETOAdmin.rootDir + "' has been denied. Please check the security permissions for the directory path. Call our tech support at 1-800-555-0100 ext. 1 if assistance is needed.");
                }
            }
        }

        #endregion

        #endregion
    }
}
