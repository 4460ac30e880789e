/*
 * Builds a three-section PDF printer profile file in the application root and either runs the
 * bundled PDF printer installer with it or shows the user the install command to run by hand. It
 * also lets the user pick an office document template, either one stored in the database (copied
 * into the root's temp folder first) or one found with a file dialog. Most other members pass
 * their arguments straight to Data, or to a bean returned by getCbean. A few read and decode
 * INI-backed values: passcodes, third-party info and the frame billing category number. Patient
 * defaults are cached in a static field that is read and refreshed under a lock.
 */
using NORMETO.VSP.Interface;
using normeto.opti.utilities;
using static normeto.libs.MedComp;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Linq;
using static normeto.libs.NORMETO_SSH_DB;

namespace normeto.libs
{
	public partial class NORMETOAdmin:IAdmin
	{
		///<summary> Writes the PDF printer profiles and installs the PDF printer, or shows the install command when there is no sender</summary>
		public static void createPDFPrinter_Click( object sender, EventArgs e )
		{
			// Both executables must already sit in rootDir: novapk.exe is the installer run below,
			// and pdfHelper.exe is written into every profile as the action application. If either
			// is missing, the method stops before writing anything.
			if ( !System.IO.File.Exists( rootDir + "\\novapk.exe" ) || !System.IO.File.Exists( rootDir + "\\pdfHelper.exe" ) )
			{
				CustomMessageBox.ShowBox( "Missing Files", "Missing required libraries, check with GarteLix support", true );
				return;
			}

			// The profile file is written into rootDir below, so the directory must be both
			// readable and writable; otherwise the user is asked to restart with administrator
			// rights and nothing is written.
			if( !NORMETOAdmin.IsAbleToReadFromDirectory( rootDir )
			         || !NORMETOAdmin.IsAbleToWriteToDirectory( rootDir ) )
			{
				CustomMessageBox.ShowBox( "Access Denied", "Application access has been denied. Please run GarteLix.exe as an Administrator" );
				return;
			}

			// Holds the whole INI-style profile text; all three sections are appended to it and it
			// is written to disk once, after the loop.
			StringBuilder nveBuilder = new StringBuilder();

			// Each pass appends one profile section. Pass 0 is the main profile named by
			// pdfPrinterProfile, pass 1 is pdfPrinterProfilePrivate, and pass 2 is
			// pdfPrinterProfilePrivate2. The sections share every setting except the section
			// header, Prompt Save Dialog, Post Save Open, Use Default Viewer and PublicProfile.
			for ( int i = 0; i < 3; i++ )
			{
				// The section header is the profile name in square brackets, and the keys that
				// follow belong to it until the next header. The installer's /ActiveProfile
				// argument later selects the pass-0 name, so that name must stay equal to
				// Utilities.pdfPrinterProfile.
				if( i == 0 )
					nveBuilder.Append( "[" + Utilities.pdfPrinterProfile + "]" ).AppendLine();
				else if( i == 1 )
					nveBuilder.Append( "[" + Utilities.pdfPrinterProfilePrivate + "]" ).AppendLine();
				else if( i == 2 )
					nveBuilder.Append( "[" + Utilities.pdfPrinterProfilePrivate2 + "]" ).AppendLine();

				// From here the key/value lines are fixed and identical in every section unless a
				// branch on i picks a value.
				nveBuilder.Append( "Page Form = Letter" ).AppendLine();
				nveBuilder.Append( "Page Orientation = 1" ).AppendLine();
				nveBuilder.Append( "Page Scale = 100" ).AppendLine();
				nveBuilder.Append( "Page Copies = 1" ).AppendLine();
				nveBuilder.Append( "Page Collate = 0" ).AppendLine();
				nveBuilder.Append( "Page Resolution = 300" ).AppendLine();
				nveBuilder.Append( "Page Width = 215900" ).AppendLine();
				nveBuilder.Append( "Page Height = 279400" ).AppendLine();
				nveBuilder.Append( "Page Units = 1" ).AppendLine();
				nveBuilder.Append( "Page Size = 1" ).AppendLine();
				nveBuilder.Append( "Margin Left = 0" ).AppendLine();
				nveBuilder.Append( "Margin Right = 0" ).AppendLine();
				nveBuilder.Append( "Margin Top = 0" ).AppendLine();
				nveBuilder.Append( "Margin Bottom = 0" ).AppendLine();
				nveBuilder.Append( "Origin Left = 0" ).AppendLine();
				nveBuilder.Append( "Origin Top = 0" ).AppendLine();
				nveBuilder.Append( "Align Right Margin = 0" ).AppendLine();
				nveBuilder.Append( "Align Bottom Margin = 0" ).AppendLine();
				nveBuilder.Append( "Center Horizontally = 0" ).AppendLine();
				nveBuilder.Append( "Center Vertically = 0" ).AppendLine();
				nveBuilder.Append( "Fit Zoom to Margins = 1" ).AppendLine();
				nveBuilder.Append( "Page Zoom = 100000" ).AppendLine();
				nveBuilder.Append( "Calculate CropBox = 0" ).AppendLine();
				nveBuilder.Append( "Custom Forms = " ).AppendLine();
				nveBuilder.Append( "Standard Forms Visibility Flags = 1111111111100000000000000000000000000000000000000000000000000" ).AppendLine();
				// Only the third profile (i == 2) turns on the save dialog. The first two profiles
				// save without asking.
				if( i == 2 )
					nveBuilder.Append( "Prompt Save Dialog = 1" ).AppendLine();
				else
					nveBuilder.Append( "Prompt Save Dialog = 0" ).AppendLine();
				nveBuilder.Append( "Save Use Advanced Dialog = 0" ).AppendLine();
				nveBuilder.Append( "Save Advanced Strategy = 3" ).AppendLine();//Overwrite existing file without warning - 3
				nveBuilder.Append( "File Conflict Strategy = 3" ).AppendLine();//Overwrite existing file without warning - 3
				nveBuilder.Append( "Save Use Folder Ask = 4" ).AppendLine();//RALNEDOR pdftemp direcotory - 4
				// All three profiles save into rootDir\temp\, the same folder that
				// getOfficeFilePrompt uses for templates pulled from the database.
				nveBuilder.Append( "Save Folder = " + rootDir + "\\temp\\" ).AppendLine();
				// With a Cloud office license type, the saved file name pattern gets "-[C]"
				// appended after the [N] token. Any other license type uses [N] alone. The same
				// choice is made again for Save File Ask.
				if( Admin.AppDataCont.getRALNEDORUpdates().officeLicenseType == RALNEDORUpdates.OfficeLicenseType.Cloud )
					nveBuilder.Append( "Save File = [N]-[C]" ).AppendLine();
				else
					nveBuilder.Append( "Save File = [N]" ).AppendLine();//[N] - Complete filename
				nveBuilder.Append( "Save Folder Ask = " ).AppendLine();
				// Repeats the Cloud license check so the ask-variant file pattern matches the Save
				// File pattern chosen above.
				if( Admin.AppDataCont.getRALNEDORUpdates().officeLicenseType == RALNEDORUpdates.OfficeLicenseType.Cloud )
					nveBuilder.Append( "Save File Ask = [N]-[C]" ).AppendLine();
				else
					nveBuilder.Append( "Save File Ask = [N]" ).AppendLine();
				nveBuilder.Append( "Save Local = 1" ).AppendLine();
				nveBuilder.Append( "Save File Password = " ).AppendLine();
				nveBuilder.Append( "Save Advanced Password = " ).AppendLine();
				nveBuilder.Append( "Save Allow Change Folder = 1" ).AppendLine();
				nveBuilder.Append( "Save Net User Name = " ).AppendLine();
				nveBuilder.Append( "Save Net Password = " ).AppendLine();
				nveBuilder.Append( "Document Author = <Default>" ).AppendLine();
				nveBuilder.Append( "Document Creator = <Default>" ).AppendLine();
				nveBuilder.Append( "Document Keywords = " ).AppendLine();
				nveBuilder.Append( "Document Subject = " ).AppendLine();
				nveBuilder.Append( "Document Title = GarteLix Document" ).AppendLine();
				nveBuilder.Append( "Document Page Layout = 1" ).AppendLine();
				nveBuilder.Append( "Document Page Scaling = 0" ).AppendLine();
				nveBuilder.Append( "Document Page Mode = 0" ).AppendLine();
				nveBuilder.Append( "Document Page Number = 1" ).AppendLine();
				nveBuilder.Append( "Document Use Page Number = 0" ).AppendLine();
				nveBuilder.Append( "Document Page Magnification = 0" ).AppendLine();
				nveBuilder.Append( "Document Magnification Percent = 100" ).AppendLine();
				nveBuilder.Append( "Document Creation Day = 0" ).AppendLine();
				nveBuilder.Append( "Document Creation Hour = 0" ).AppendLine();
				nveBuilder.Append( "Document Creation Minute = 0" ).AppendLine();
				nveBuilder.Append( "Document Creation Month = 0" ).AppendLine();
				nveBuilder.Append( "Document Creation Second = 0" ).AppendLine();
				nveBuilder.Append( "Document Creation Year = 0" ).AppendLine();
				nveBuilder.Append( "Document Modify Day = 0" ).AppendLine();
				nveBuilder.Append( "Document Modify Hour = 0" ).AppendLine();
				nveBuilder.Append( "Document Modify Minute = 0" ).AppendLine();
				nveBuilder.Append( "Document Modify Month = 0" ).AppendLine();
				nveBuilder.Append( "Document Modify Second = 0" ).AppendLine();
				nveBuilder.Append( "Document Modify Year = 0" ).AppendLine();
				// Only the main profile (i == 0) opens the PDF after saving. The two private
				// profiles leave it closed.
				if( i == 0 )
					nveBuilder.Append( "Post Save Open = 1" ).AppendLine();
				else
					nveBuilder.Append( "Post Save Open = 0" ).AppendLine();
				// Only the third profile (i == 2) uses the default viewer. Combined with the
				// branches above, pass 2 prompts for a location, does not post-open, and does use
				// the default viewer.
				if( i == 2 )
					nveBuilder.Append( "Use Default Viewer = 1" ).AppendLine();
				else
					nveBuilder.Append( "Use Default Viewer = 0" ).AppendLine();
				// Points the profile's action at the pdfHelper.exe whose presence was checked at
				// the top of the method, with "%1" as its only argument.
				nveBuilder.Append( "Action Application = " + rootDir + "\\pdfHelper.exe" ).AppendLine();
				nveBuilder.Append( "Action Arguments = %1" ).AppendLine();
				nveBuilder.Append( "Action Net User Name = " ).AppendLine();
				nveBuilder.Append( "Action Net Password = " ).AppendLine();
				nveBuilder.Append( "Use Text Compression = 1" ).AppendLine();
				nveBuilder.Append( "Text Compression Method = 0" ).AppendLine();
				nveBuilder.Append( "Text Compression Level = 5" ).AppendLine();
				nveBuilder.Append( "Use Image Compression = 1" ).AppendLine();
				nveBuilder.Append( "Image Compression Method = 1" ).AppendLine();
				nveBuilder.Append( "Image Compression Level = 77" ).AppendLine();
				nveBuilder.Append( "Use Indexed Image Compression = 1" ).AppendLine();
				nveBuilder.Append( "Indexed Compression Method = 0" ).AppendLine();
				nveBuilder.Append( "Indexed Compression Level = 5" ).AppendLine();
				nveBuilder.Append( "Use Monochrome Image Compression = 1" ).AppendLine();
				nveBuilder.Append( "Monochrome Compression Method = 0" ).AppendLine();
				nveBuilder.Append( "Monochrome Compression Level = 5" ).AppendLine();
				nveBuilder.Append( "Image Optimization = 0" ).AppendLine();
				nveBuilder.Append( "Correct Line Widths = 0" ).AppendLine();
				nveBuilder.Append( "Correct Fill Colors = 0" ).AppendLine();
				nveBuilder.Append( "Ignore Empty Pages = 0" ).AppendLine();
				nveBuilder.Append( "Optimize Text = 1" ).AppendLine();
				nveBuilder.Append( "Restrict Test File Name = 0" ).AppendLine();
				nveBuilder.Append( "Embed All Fonts = 0" ).AppendLine();
				nveBuilder.Append( "Embed Font Subset = 1" ).AppendLine();
				nveBuilder.Append( "Force Embed Protected = 0" ).AppendLine();
				nveBuilder.Append( "Always Embed Fonts List = " ).AppendLine();
				nveBuilder.Append( "Never Embed Fonts List = Arial;Courier;Times New Roman" ).AppendLine();
				nveBuilder.Append( "Use Embed Fonts List = 0" ).AppendLine();
				nveBuilder.Append( "Use Never Embed Fonts List = 1" ).AppendLine();
				nveBuilder.Append( "Downsample High Color Img = 0" ).AppendLine();
				nveBuilder.Append( "Downsample High Color Img DPI = 96" ).AppendLine();
				nveBuilder.Append( "Downsample High Color Img Type = 3" ).AppendLine();
				nveBuilder.Append( "Downsample Indexed Img = 0" ).AppendLine();
				nveBuilder.Append( "Downsample Indexed Img DPI = 96" ).AppendLine();
				nveBuilder.Append( "Downsample Indexed Img Type = 3" ).AppendLine();
				nveBuilder.Append( "Downsample Monochrome Img = 0" ).AppendLine();
				nveBuilder.Append( "Downsample Monochrome Img DPI = 96" ).AppendLine();
				nveBuilder.Append( "Downsample Monochrome Img Type = 3" ).AppendLine();
				nveBuilder.Append( "Convert High Color Img = 0" ).AppendLine();
				nveBuilder.Append( "Convert Indexed Img = 0" ).AppendLine();
				nveBuilder.Append( "Convert High Color Img Type = 0" ).AppendLine();
				nveBuilder.Append( "Dither High Color Img = 1" ).AppendLine();
				nveBuilder.Append( "Dither High Color Img Method = 0" ).AppendLine();
				nveBuilder.Append( "Convert Indexed Img Type = 0" ).AppendLine();
				nveBuilder.Append( "Dither Indexed Img = 1" ).AppendLine();
				nveBuilder.Append( "Dither Indexed Img Method = 0" ).AppendLine();
				nveBuilder.Append( "Convert Text and Graphics = 0" ).AppendLine();
				nveBuilder.Append( "Convert Text and Graphics Type = 0" ).AppendLine();
				nveBuilder.Append( "Convert Monochrome Text Trashold = 128" ).AppendLine();
				nveBuilder.Append( "Convert High Color Img Trashold = 128" ).AppendLine();
				nveBuilder.Append( "Convert Indexed Img Trashold = 128" ).AppendLine();
				nveBuilder.Append( "Graphics Configuration = 0" ).AppendLine();
				nveBuilder.Append( "Enable Watermarks = 0" ).AppendLine();
				nveBuilder.Append( "Number of Text Watermarks = 0" ).AppendLine();
				nveBuilder.Append( "Number of Image Watermarks = 0" ).AppendLine();
				nveBuilder.Append( "AnalyzeUrl = 1" ).AppendLine();
				nveBuilder.Append( "DetectFiles = 0" ).AppendLine();
				nveBuilder.Append( "CheckFileExists = 0" ).AppendLine();
				nveBuilder.Append( "BorderType = 1" ).AppendLine();
				nveBuilder.Append( "BorderStyle = 0" ).AppendLine();
				nveBuilder.Append( "BorderWidth = 1000" ).AppendLine();
				nveBuilder.Append( "BorderColor = 13369344" ).AppendLine();
				nveBuilder.Append( "UseLinkColor = 0" ).AppendLine();
				nveBuilder.Append( "Bookmarks Detection Enabled = 0" ).AppendLine();
				nveBuilder.Append( "Bookmarks Allow Multi-Line = 0" ).AppendLine();
				nveBuilder.Append( "Bookmarks Match Nodes Regardless of Level = 0" ).AppendLine();
				nveBuilder.Append( "Bookmarks Number of Levels to Consider = 0" ).AppendLine();
				nveBuilder.Append( "Bookmarks Open up to Level = 0" ).AppendLine();
				nveBuilder.Append( "Bookmarks Add Root = 0" ).AppendLine();
				nveBuilder.Append( "Bookmarks Root Name = [T]" ).AppendLine();
				nveBuilder.Append( "Bookmarks Display Root Bold = 0" ).AppendLine();
				nveBuilder.Append( "Bookmarks Display Root Italic = 0" ).AppendLine();
				nveBuilder.Append( "Bookmarks Display Root Color = 0" ).AppendLine();
				nveBuilder.Append( "Bookmark Items Number = 0" ).AppendLine();
				// The user and owner passwords are written empty, the same as the other password
				// and net-user keys in the section.
				nveBuilder.Append( "User Password = " ).AppendLine();
				nveBuilder.Append( "Owner Password = " ).AppendLine();
				nveBuilder.Append( "AllowAnnotForms = 0" ).AppendLine();
				nveBuilder.Append( "AllowCopyExtract = 0" ).AppendLine();
				nveBuilder.Append( "AllowExtractRev3 = 0" ).AppendLine();
				nveBuilder.Append( "AllowFillFormsRev3 = 0" ).AppendLine();
				nveBuilder.Append( "AllowModify = 0" ).AppendLine();
				nveBuilder.Append( "AllowModPagesRev3 = 0" ).AppendLine();
				nveBuilder.Append( "AllowPrint = 0" ).AppendLine();
				nveBuilder.Append( "AllowPrintRev3 = 0" ).AppendLine();
				nveBuilder.Append( "Level = 0" ).AppendLine();
				nveBuilder.Append( "Send Email = 0" ).AppendLine();
				nveBuilder.Append( "Email Type = 0" ).AppendLine();
				nveBuilder.Append( "Email Compress PDF = 0" ).AppendLine();
				nveBuilder.Append( "Email To Address = " ).AppendLine();
				nveBuilder.Append( "Email CC Address = " ).AppendLine();
				nveBuilder.Append( "Email BCC Address = " ).AppendLine();
				nveBuilder.Append( "Email Subject = " ).AppendLine();
				nveBuilder.Append( "Email Body = " ).AppendLine();
				nveBuilder.Append( "Email From Address = " ).AppendLine();
				nveBuilder.Append( "Email SMTP Server = " ).AppendLine();
				nveBuilder.Append( "Email SMTP Port = 25" ).AppendLine();
				nveBuilder.Append( "Email SMTP User = " ).AppendLine();
				nveBuilder.Append( "Email SMTP Authentification = 0" ).AppendLine();
				nveBuilder.Append( "Email SMTP SSL = 0" ).AppendLine();
				nveBuilder.Append( "Email Lookup Address = 1" ).AppendLine();
				nveBuilder.Append( "Email SMTP Password = " ).AppendLine();
				nveBuilder.Append( "Email Delete PDF = 0" ).AppendLine();
				nveBuilder.Append( "Email Attach PDF = 1" ).AppendLine();
				nveBuilder.Append( "Email Attach Other = 0" ).AppendLine();
				nveBuilder.Append( "Email Change Zip Extension = 0" ).AppendLine();
				nveBuilder.Append( "Email Other Attachment = " ).AppendLine();
				nveBuilder.Append( "Email Change Extensions = txt" ).AppendLine();
				nveBuilder.Append( "Email Change To Extension = " ).AppendLine();
				nveBuilder.Append( "Enable Overlay = 0" ).AppendLine();
				nveBuilder.Append( "Overlay File Name = " ).AppendLine();
				nveBuilder.Append( "Overlay Password = " ).AppendLine();
				nveBuilder.Append( "Overlay Net User Name = " ).AppendLine();
				nveBuilder.Append( "Overlay Net Password = " ).AppendLine();
				nveBuilder.Append( "Overlay Repeat Type = 0" ).AppendLine();
				nveBuilder.Append( "Overlay File As Background = 1" ).AppendLine();
				nveBuilder.Append( "Overlay Fit To Margins = 1" ).AppendLine();
				nveBuilder.Append( "Overlay Margin Left = 0" ).AppendLine();
				nveBuilder.Append( "Overlay Margin Right = 0" ).AppendLine();
				nveBuilder.Append( "Overlay Margin Top = 0" ).AppendLine();
				nveBuilder.Append( "Overlay Margin Bottom = 0" ).AppendLine();
				nveBuilder.Append( "Overlay Center Horizontally = 0" ).AppendLine();
				nveBuilder.Append( "Overlay Center Vertically = 0" ).AppendLine();
				nveBuilder.Append( "Overlay Align Right = 0" ).AppendLine();
				nveBuilder.Append( "Overlay Align Bottom = 0" ).AppendLine();
				nveBuilder.Append( "Overlay Origin Left = 0" ).AppendLine();
				nveBuilder.Append( "Overlay Origin Top = 0" ).AppendLine();
				nveBuilder.Append( "Overlay Zoom = 100000" ).AppendLine();
				nveBuilder.Append( "Enable Signatures = 0" ).AppendLine();
				nveBuilder.Append( "Signature Certificate Type = 1" ).AppendLine();
				nveBuilder.Append( "Signature Cert IssuedBy = " ).AppendLine();
				nveBuilder.Append( "Signature Cert IssuedTo = " ).AppendLine();
				nveBuilder.Append( "Signature Cert Subject = " ).AppendLine();
				nveBuilder.Append( "Signature Cert Expire Year = 0" ).AppendLine();
				nveBuilder.Append( "Signature Cert Expire Month = 0" ).AppendLine();
				nveBuilder.Append( "Signature Cert Expire Day = 0" ).AppendLine();
				nveBuilder.Append( "Signature Cert Expire Hour = 0" ).AppendLine();
				nveBuilder.Append( "Signature Cert Expire Minute = 0" ).AppendLine();
				nveBuilder.Append( "Signature File Name = " ).AppendLine();
				nveBuilder.Append( "Signature Cert Password = " ).AppendLine();
				nveBuilder.Append( "Signature Cert Net User = " ).AppendLine();
				nveBuilder.Append( "Signature Cert Net Password = " ).AppendLine();
				nveBuilder.Append( "Signature Sign On = 0" ).AppendLine();
				nveBuilder.Append( "Signature Sign Page = 1" ).AppendLine();
				nveBuilder.Append( "Signature Width = 177000" ).AppendLine();
				nveBuilder.Append( "Signature Height = 50000" ).AppendLine();
				nveBuilder.Append( "Signature Rotation = 0" ).AppendLine();
				nveBuilder.Append( "Signature Show Graphic Name = 1" ).AppendLine();
				nveBuilder.Append( "Signature Show Graphic Image = 0" ).AppendLine();
				nveBuilder.Append( "Signature Image File Name = " ).AppendLine();
				nveBuilder.Append( "Signature Image Net User = " ).AppendLine();
				nveBuilder.Append( "Signature Image Net Password = " ).AppendLine();
				nveBuilder.Append( "Signature Image Keep Ratio = 1" ).AppendLine();
				nveBuilder.Append( "Signature Image Opacity = 100" ).AppendLine();
				nveBuilder.Append( "Signature Name Opacity = 100" ).AppendLine();
				nveBuilder.Append( "Signature Font Color = 0" ).AppendLine();
				nveBuilder.Append( "Signature Show Name = 0" ).AppendLine();
				nveBuilder.Append( "Signature Show Date = 0" ).AppendLine();
				nveBuilder.Append( "Signature Show Location = 0" ).AppendLine();
				nveBuilder.Append( "Signature Show Reason = 0" ).AppendLine();
				nveBuilder.Append( "Signature Show Labels = 0" ).AppendLine();
				nveBuilder.Append( "Signature Show Dist Name = 1" ).AppendLine();
				nveBuilder.Append( "Signature Show Contact Info = 0" ).AppendLine();
				nveBuilder.Append( "Signature Use Font Size = 0" ).AppendLine();
				nveBuilder.Append( "Signature Font Size = 8" ).AppendLine();
				nveBuilder.Append( "Signature Reason = " ).AppendLine();
				nveBuilder.Append( "Signature Location = " ).AppendLine();
				nveBuilder.Append( "Signature Contact Info = " ).AppendLine();
				nveBuilder.Append( "Signature Center Horizontally = 0" ).AppendLine();
				nveBuilder.Append( "Signature Center Vertically = 0" ).AppendLine();
				nveBuilder.Append( "Signature Align Right = 1" ).AppendLine();
				nveBuilder.Append( "Signature Align Bottom = 1" ).AppendLine();
				nveBuilder.Append( "Signature Origin Left = 0" ).AppendLine();
				nveBuilder.Append( "Signature Origin Top = 0" ).AppendLine();
				nveBuilder.Append( "Signature Visible View = 1" ).AppendLine();
				nveBuilder.Append( "Signature Visible Print = 1" ).AppendLine();
				nveBuilder.Append( "Signature Visible Export = 1" ).AppendLine();
				nveBuilder.Append( "OverridePaper = 0" ).AppendLine();
				nveBuilder.Append( "CancelBeforeSpool = 0" ).AppendLine();
				nveBuilder.Append( "TemporaryProfile = 0" ).AppendLine();
				nveBuilder.Append( "PDFVersion = 5" ).AppendLine();
				nveBuilder.Append( "PDFA1BCompliant = 0" ).AppendLine();
				nveBuilder.Append( "AllowChangeProfile = 0" ).AppendLine();
				// PublicProfile is 1 only for the main profile (i == 0). The two private profiles
				// are written with 0.
				nveBuilder.Append( "SilentPrint = 1" ).AppendLine();
				if( i == 0 )
					nveBuilder.Append( "PublicProfile = 1" ).AppendLine();
				else
					nveBuilder.Append( "PublicProfile = 0" ).AppendLine();
				nveBuilder.AppendLine();//End an INI profile with a newline
			}

			// Any earlier ralnedor_nova.nve is overwritten. This file must exist before the installer
			// runs, because /ImportProfiles points at it.
			System.IO.File.WriteAllText( rootDir + "\\ralnedor_nova.nve", nveBuilder.ToString() );

			// The installer path is the same novapk.exe checked at the start.
			string zFilePath = rootDir + "\\novapk.exe";
			// Builds the installer arguments. /DIR installs into rootDir\files\, /PrinterName uses
			// Utilities.pdfPrinter, /ImportProfiles points at the .nve file just written, and
			// /ActiveProfile picks the pass-0 profile name. Values are wrapped in quotes, so paths
			// containing spaces stay intact.
			string zArguments = "/ApplicationName=\"Crystal Practice Management\" /CompanyName=\"Solvator Solution, Inc\" /VERYSILENT /SUPPRESSMSGBOXES /NOCANCEL /NORESTART /DIR=\"" + rootDir + @"\files\" + "\" " +
			                    "/NOICONS /PrinterName=\"" + Utilities.pdfPrinter + "\" /ImportProfiles=\"" + rootDir + "\\ralnedor_nova.nve\" /ActiveProfile=\"" + Utilities.pdfPrinterProfile + "\"";

			// A non-null sender takes the direct install path. A null sender takes the manual
			// path, which only copies and displays the command and does not set the PDF_Printer
			// INI value.
			if( sender != null )
			{
				// Hands the installer path and arguments to runThread. The PDF_Printer INI value
				// is set only after that call returns.
				runThread( zFilePath, zArguments, true );
				IniSettings.SetIniValue( IniSettings.Settings.PDF_Printer, true );//Used for determining if the right pdf printer is installed on the RALNEDOR start-up / install ( so that it doesn't need to be asked after the program starts )
			}
			else
			{
				// Starts with the success wording. It is replaced only if the clipboard copy
				// throws.
				string message = "(The following command is copied to your clipboard)";
				try
				{
					// The copied command drops the exact substring "/VERYSILENT /SUPPRESSMSGBOXES
					// " (trailing space included), while the message box below still shows the
					// full argument string. Passing true as the second argument keeps the data on
					// the clipboard after the application exits.
					Clipboard.SetDataObject( "\"" + zFilePath + "\" " + zArguments.Replace( "/VERYSILENT /SUPPRESSMSGBOXES ", "" ), true );
				}
				catch( System.Runtime.InteropServices.ExternalException )
				{
					// Clipboard access can fail with ExternalException, for example when another
					// process holds the clipboard. The user is then told to copy the command
					// manually, and the method carries on to show it.
					message = "(The following command could not be copied to your clipboard; you must do it manually)";
				}
				// Shows the full command with the executable path quoted, followed by zArguments
				// unchanged, so the displayed text still contains the silent flags.
				CustomMessageBox.ShowBox( "Instructions", "You must run this command in a command prompt with administrator privileges." + "\r\n" + message + "\r\n\r\n\"" + zFilePath + "\" " + zArguments, true );
			}
		}

		/// <summary>
		/// wrapper methods for office templates
		/// </summary>
		public string[] getAllOfficeTemplates()
		{
			// Returns the template names straight from Data. getOfficeFilePrompt lists these names
			// and later fetches one by the same name, trimmed.
			return Data.getAllOfficeTemplates();
		}

		public bool deleteOfficeTemplate( string name )
		{
			// Forwards to Data, which decides the result for an unknown name.
			return Data.deleteOfficeTemplate( name );
		}

		public bool updateOfficeTemplate( string filename, byte[] blob )
		{
			// Stores blob under filename through Data.
			return Data.updateOfficeTemplate( filename, blob );
		}

		public byte[] getOfficeTemplate( string name )
		{
			// Returns the stored bytes for name. getOfficeFilePrompt writes whatever comes back
			// into the temp folder.
			return Data.getOfficeTemplate( name );
		}

		/// <summary>
		/// gives user options for file to use.
		/// if approved 
		/// <para>[true] will return full path to a file user is wanting to use</para>
		/// <para>[false] will return null</para>
		/// </summary>
		/// <param name="browse">
		/// this should only be used during initialization of app.
		/// 
		/// When [TRUE] will ignore database version and show
		/// browse dialog box for options.
		/// 
		/// When [FALSE] will pull from database and show combo box
		/// for user to pic a template already in db.
		/// </param>
		/// <returns></returns>
		public string getOfficeFilePrompt( bool browse )
		{
		    // Stays null unless a database template is selected and saved, or a file is chosen in
		    // the browse dialog.
		    string file = null;
		    if (!browse)
		    {
		        // Combo box entries: every stored template name with a leading space, then the
		        // browse sentinel as the last entry.
		        List<string> options = new List<string>();

		        /* get all templates */
		        string[] templates = NORMETOAdmin.Admin.getAllOfficeTemplates();
		        // An empty template list switches to the browse dialog without showing the combo
		        // box.
		        if ( templates.Length == 0 )
		        {
		            browse = true;
		        }
		        else
		        {
		            // Each name gets a leading space so it sorts above the sentinel. Trim removes
		            // that space again before the database lookup.
		            for ( int i = 0 ; i < templates.Length ; i++ )
		                options.Add( " " + templates[i] ); //leaving space so it displays at top

		            // A fixed sentinel entry. Choosing it is detected by exact string equality and
		            // switches to the file dialog.
		            string last = "< Browse For Additional File >";
		            options.Add( last );

		            // Shows the selection box with the options. Any result other than OK returns
		            // null at once, and the browse dialog is skipped.
		            admin_pu_cb box = admin_pu_cb.find_admin_pu_cb( "Select Loaded Office Document.", "Office Documents", null, options.ToArray(), true );
		            if ( box.DialogResult != DialogResult.OK )
		                return null;

		            // Takes the combo box text, which still has the added leading space when a
		            // stored template was picked.
		            file = box.comboBox1.Text;

		            // Empty text skips both the sentinel check and the fetch, so file is returned
		            // as that text and no dialog opens.
		            bool fCheck = !string.IsNullOrEmpty( file );

		            if ( fCheck )
		            {
		                // Compares with the untrimmed text. The sentinel was added without a
		                // leading space, so it matches as is.
		                if ( string.Equals( last, file ) )
		                {
		                    browse = true;
		                }
		                else
		                {
		                    // Removes the display space so the name matches the stored template
		                    // name, for example " *Letter.docx" becomes "*Letter.docx".
		                    file = file.Trim();

		                    /* get the file as it is stored */
		                    byte[] got = NORMETOAdmin.Admin.getOfficeTemplate( file );

		                    /* check for asterisk at beginning of file to keep rename in file path */
		                    bool plus = file.StartsWith( "*" );
		                    // A leading "*" is part of the stored name used in the fetch above,
		                    // but it is stripped before building the disk path. For example,
		                    // "*Letter.docx" is fetched under that exact name and saved as
		                    // rootDir\temp\Letter.docx.
		                    if ( plus )
		                        file = file.Substring( 1 );

		                    // Templates are written into rootDir\temp\, the same folder the PDF
		                    // profiles save into, and replace any file there with the same name
		                    // only as far as File.saveFile does.
		                    string fil = rootDir + "\\temp\\" + file;

		                    /* save it to the temp directory. */
		                    if ( File.saveFile( fil, got ) == null )
		                    {
		                        // On a failed save the user is told the path, and file becomes
		                        // null so the caller gets no usable path.
		                        Logger.MessageBoxShow( "Unable to write file " + fil );
		                        file = null;
		                    }
		                    else
		                    {
		                        // On success the returned value is the full temp path, not the
		                        // template name.
		                        file = fil;
		                    }

		                    // Puts the "*" back in front of the returned path, so "*Letter.docx"
		                    // comes back as "*" + rootDir\temp\Letter.docx. This is how the
		                    // asterisk marker reaches the caller.
		                    if(plus)
		                        file = "*" + file;
		                }
		            }
		        }
		    }
		    
			// Reached with the caller's browse set to true, with no stored templates, or after the
			// sentinel was chosen.
			if ( browse )
			{
				OpenFileDialog fileDialog = new OpenFileDialog();
				// The "*.doc*" pattern matches .doc and .docx, and also any other extension that
				// starts with .doc. The second filter shows all files.
				fileDialog.Filter = "Office Documents (*.doc,*.docx, *.odt, *.ott)|*.doc*;*.odt;*.ott|All Files (*.*)|*.*";

				DialogResult result = fileDialog.ShowDialog();
				// Only an OK result gives a path. The file dialog's path is returned as is, with
				// no "*" handling.
				if( DialogResult.OK.Equals( result ) )
				{
					file = fileDialog.FileName;
				}
				else//they didn't chose anyhting, just set it empty anyway
				{
					// A cancelled dialog returns null, even if a value was set earlier.
					file = null;
				}
			}

			// Returns one of three things: null, a temp path with or without a leading "*", or a
			// path chosen in the dialog.
			return file;
		}

        //used to fill the IP address with the client's ID, for logging who did what in the AuditLog
        public static void setIPv6data( string address, string val )
        {
            // Stores val under address in the shared dic, assigning through the indexer.
            dic[address] = val;
        }

        public bool uploadLogo(string filename, int locid = 1)
        {
            // Stays null when filename is null or names no existing file, and that null is still
            // passed to Data.uploadLogo.
            byte[] bytes = null;
            if (null != filename && System.IO.File.Exists(filename))
            {
                // Reads the file into bytes with both flags false before the upload.
                bytes = File.getBytesFromFile(filename, false, false);
            }

            // Location id defaults to 1 when the caller gives none.
            return Data.uploadLogo(bytes, locid);
        }

		/// <summary>
		/// Creates a new instance of CrystalBean and updates URLs, then calls CrystalBean's supportRequest function
		/// </summary>
		/// <param name="text"></param>
		/// <returns></returns>
		public NORMETOWebResponse writeSupportRequest(string text)
		{
			// Passes the request text with the class's version value, so each request carries the
			// running version.
			CrystalBean cbean = getCbean(false);
			return cbean.supportRequest(text, version);
		}

		/// <summary>
		/// Creates a new instance of CrystalBean and updates URLs, then calls CrystalBean's getActiveSupportMessage function
		/// </summary>
		/// <returns></returns>
		public string getSupportMessage()
		{
			// Uses a bean obtained with false, just like writeSupportRequest.
			CrystalBean cbean = getCbean(false);
			return cbean.getActiveSupportMessage();
		}

		public long getTableRowCount(string tableName)
		{
			// Forwards the table name to Data unchanged.
			return Data.getTableRowCount(tableName);
		}

		public long getTableRowCount(string tableName, string post)
		{
			// This overload also forwards post to Data unchanged.
			return Data.getTableRowCount(tableName, post);
		}

		public long getTableSize(string dataTableName, bool useCbean, ExternalDB? externalDb)
		{
			// useCbean and externalDb pass through as given. A null externalDb is handed on as
			// null.
			return Data.getTableSize(dataTableName, useCbean, externalDb);
		}

		public bool getTableTypeAndSize(string dataTableName, bool useCbean, ExternalDB? externalDb, out string type, out long? size)
		{
			// Both out values are filled by Data, and the bool result comes straight from it.
			return Data.getTableTypeAndSize(dataTableName, useCbean, externalDb, out type, out size);
		}

		public bool updateINIFile( int fid, int version, string data )
		{
			// This overload does not pass useCbean or externalDb, so Data's own shorter overload
			// handles the update.
			return Data.updateINIFile( fid, version, data );
		}

		public bool updateINIFile( int fid, int version, string data, bool useCbean, ExternalDB? externalDb = null )
		{
			// externalDb defaults to null when left out.
			return Data.updateINIFile( fid, version, data, useCbean, externalDb );
		}

		public DataTable showFullProcessList(ExternalDB? externalDb)
		{
			// Returns Data's table for the given external database.
			return Data.showFullProcessList(externalDb);
		}

		public DataTable showTables(ExternalDB? externalDb)
		{
			// Returns Data's table for the given external database.
			return Data.showTables(externalDb);
		}

		public string showCreateTable(string tableName, ExternalDB? externalDb = null)
		{
			// externalDb defaults to null when left out.
			return Data.showCreateTable(tableName, externalDb);
		}

		public DataTable showColumnsInTable(string tableName, ExternalDB? externalDb)
		{
			// Returns Data's column table for the named table.
			return Data.showColumnsInTable(tableName, externalDb);
		}

		public DataTable showIndexFromTable(string tableName, ExternalDB? externalDb)
		{
			// Returns Data's index table for the named table.
			return Data.showIndexFromTable(tableName, externalDb);
		}

		public int createTableFromFullTable(string dataTable, string newDataTableName, bool useCbean, ExternalDB? externalDb)
		{
			// These locals only satisfy the out parameters of the longer overload. Their values
			// are thrown away, so this overload's caller sees just the int result.
			bool exceptionCaught = false;
			string mySqlErr = null;
			// Delegates to the overload below, so both overloads end in the same Data call.
			return createTableFromFullTable(dataTable, newDataTableName, useCbean, externalDb, out exceptionCaught, out mySqlErr);
		}

		public int createTableFromFullTable( string dataTable, string newDataTableName, bool useCbean, ExternalDB? externalDb,
			out bool exceptionCaught, out string mySqlErr )
		{
			// Unlike the short overload, this one hands Data's exception flag and error text back
			// to the caller.
			return Data.createTableFromFullTable( dataTable, newDataTableName, useCbean, externalDb, out exceptionCaught, out mySqlErr );
		}

		public bool createCLOrderLog(CatalogTypes catalogTypes, string orderxml)
		{
			// Forwards the catalog types and order XML to Data.
			return Data.createCLOrderLog(catalogTypes, orderxml);
		}

		public bool updatePatientHl7Xml(int acctid, string hl7Xml)
		{
			// Stores the XML for the given account through Data.
			return Data.updatePatientHl7Xml(acctid, hl7Xml);
		}

		public bool getPatientHl7Xml(int acctid, out string hl7Xml)
		{
			// The bool comes from Data, and hl7Xml is whatever Data writes to the out parameter.
			return Data.getPatientHl7Xml(acctid, out hl7Xml);
		}

		public SnapshotInv[] getSnapShotInvsWithoutSerialized()
		{
			// snapShotExists uses this list to check names.
			return Data.getSnapShotInvsWithoutSerialized();
		}

		public SnapshotInv getSnapShot(DateTime date)
		{
			// The date must match the DateTime the snapshot was stored with, which captureSnapShot
			// takes from DateTime.Now.
			return Data.getSnapShot(date);
		}

		public bool captureSnapShot(string name)
		{
			// The snapshot is stamped with local DateTime.Now, and getSnapShot looks snapshots up
			// by that DateTime. Duplicate names are not rejected here; snapShotExists is the
			// separate check. Quantity is location 1's own count; the other locations' counts
			// travel in each item's xml.
			SnapshotInv ssp = new SnapshotInv(DateTime.Now, name, 
				SnapshotInv.framesString(getAllFrames(true),1), 
				SnapshotInv.contactsString(getAllContacts(),1), 
				SnapshotInv.miscsString(getAllInventoryItems(InventoryItemType.Misc),1));

			// Saves through the same Data.createSnapShotInv call that createSnapShotInv exposes.
			return Data.createSnapShotInv(ssp);
		}

		public bool deleteSnapShot(SnapshotInv ssi)
		{
			// Forwards the snapshot object to Data for deletion.
			return Data.deleteSnapShot(ssi);
		}

		public bool createSnapShotInv(SnapshotInv ssi)
		{
			// Stores a snapshot the caller built itself, unlike captureSnapShot, which builds one
			// from current inventory.
			return Data.createSnapShotInv(ssi);
		}

		public bool runDBUpdate(DatabaseException e, string query)
		{
			// The short form fills in useCbean false and externalDb null.
			return runDBUpdate(e, query, false, null);
		}

		public bool runDBUpdate(DatabaseException e, string query, bool useCbean, ExternalDB? externalDb)
		{
			// A fresh null connection is passed by ref, and false is always passed as the last
			// argument.
			DatabaseConnection con = null;
			return Data.runDBUpdate(e, query, useCbean, externalDb, ref con, false);
		}

		public void alterTables()
		{
			// Forwards with no arguments.
			Data.alterTables();
		}

		public void alterTables_locations( bool mi7_integration_enabled )
		{
			// Like the other alterTables_ wrappers below, this forwards the integration flag and
			// then the fixed trailing arguments true, null, false.
			Data.alterTables_locations( mi7_integration_enabled, true, null, false );
		}

		public void alterTables_employees( bool mi7_integration_enabled )
		{
			// Same fixed trailing arguments true, null, false as alterTables_locations.
			Data.alterTables_employees( mi7_integration_enabled, true, null, false );
		}

		public void alterTables_patients( bool eyecareLeaders_integration_enabled, bool mi7_integration_enabled )
		{
			// Passes both integration flags in order, then true, null, false.
			Data.alterTables_patients( eyecareLeaders_integration_enabled, mi7_integration_enabled, true, null, false );
		}

		public void alterTables_appts( string tableName, bool eyecareLeaders_integration_enabled, bool mi7_integration_enabled )
		{
			// The table name goes first, so the caller chooses which appointment table is altered.
			Data.alterTables_appts( tableName, eyecareLeaders_integration_enabled, mi7_integration_enabled, true, null, false );
		}

		public void alterTables_hl7_record( bool rx_integration_enabled )
		{
			// Same fixed trailing arguments true, null, false.
			Data.alterTables_hl7_record( rx_integration_enabled, true, null, false );
		}

		public void alterTables_insurance( bool eyecareLeaders_integration_enabled, bool mi7_integration_enabled )
		{
			// Same argument order as alterTables_patients.
			Data.alterTables_insurance( eyecareLeaders_integration_enabled, mi7_integration_enabled, true, null, false );
		}

		public void alterTables_audit_log(ProgressTracker progTrack = null, ThreadWrapper threadWrap = null)
		{
			// The progress tracker and thread wrapper default to null and are passed on before the
			// fixed true, null, false.
			Data.alterTables_audit_log(progTrack, threadWrap, true, null, false);
		}

		public bool getActiveGarteLixID(bool should_updateWebCompany = true)
		{
			// When the stored id in getRALNEDORUpdates is 0, false is returned without building a
			// bean. Otherwise should_updateWebCompany is passed to getCbean and the bean's answer
			// is returned.
			if( AppDataCont.getRALNEDORUpdates().gartelixid == 0 )
				return false;
			else
				return getCbean(should_updateWebCompany).geActiveGarteLixID();
		}

		public Company_Web selectCompany(int ralnedorId)
		{
			// Uses getCbean(false) for the lookup.
			CrystalBean cbean = getCbean(false);
			return cbean.selectCompany(ralnedorId);
		}

		public bool updateCompany(Company_Web compWeb)
		{
			// Unlike selectCompany, this passes true to getCbean before updating.
			CrystalBean cbean = getCbean(true);
			return cbean.updateCompany(compWeb);
		}

		public string[] getValidPasscodes()
		{
			// First reads the ValidPassCodes INI entry.
			string data = getINIData( INI_FID_Types.ValidPassCodes );

			// When that entry is empty, the third-party integration data is refreshed through the
			// bean and the ThirdPartyIntegrate entry is read instead.
			if ( string.IsNullOrEmpty( data ) )
			{
				update3rdPartyIntegration();
				data = Admin.getINIData( INI_FID_Types.ThirdPartyIntegrate );
			}

			// If both are empty, an empty array is returned, so validate3rdPartyPasscode then
			// matches nothing.
			if ( string.IsNullOrEmpty( data ) )
			{
				return new string[ 0 ];
			}

			// The INI text is deserialized as a string array, and each element is then decrypted
			// in place.
			string[] got = Deserialize<string[]>( data, true );
			for ( int i = 0; i < got.Length; i++ )
			{
				try
				{
					// An element that fails to decrypt keeps its stored form, because the empty
					// catch swallows the exception. Later comparisons see that raw value.
					got[ i ] = decrypt( got[ i ] );
				}
				catch ( Exception )
				{
				}
			}

			// Returns the same array that was deserialized, now holding the decrypted values.
			return got;
		}

		public bool validate3rdPartyPasscode( string code )
		{
			// Reloads and decrypts the passcodes on every call. Nothing is cached.
			string[] got = getValidPasscodes();

			for ( int i = 0; i < got.Length; i++ )
			{
				// string.Equals is ordinal and case-sensitive, so "abc" does not match "ABC".
				// Surrounding spaces are not trimmed.
				if ( string.Equals( got[ i ], code ) )
					return true;
			}

			return false;
		}

		/// <summary>
		/// returns the UID characters from 3rd party program
		/// PGP,TViss,CreateRx
		/// </summary>
		/// <returns></returns>
		public string[] getThirdPartyInfo()
		{
			// Reads ThirdPartyIntegrate first, and on empty data refreshes it through the bean and
			// reads it again.
			string data = getINIData( INI_FID_Types.ThirdPartyIntegrate );
			if ( string.IsNullOrEmpty( data ) )
			{
				update3rdPartyIntegration();
				data = getINIData( INI_FID_Types.ThirdPartyIntegrate );
			}

			// If Deserialize returns null, that null is returned unchanged. The null check only
			// guards the decrypt loop.
			string[] got = Deserialize<string[]>( data, true );
			if ( got != null )
			{
				for ( int i = 0; i < got.Length; i++ )
				{
					try
					{
						// As in getValidPasscodes, an element that fails to decrypt keeps its
						// stored value.
						got[ i ] = decrypt( got[ i ] );
					}
					catch ( Exception )
					{
					}
				}
			}
			// Returns the decrypted array or null.
			return got;
		}

		public bool update3rdPartyIntegration()
		{
			// Both getValidPasscodes and getThirdPartyInfo call this before rereading the INI
			// data.
			CrystalBean cbean = getCbean(false);
			return cbean.update3rdPartyIntegration();
		}

		public Invoice[] getInvoices( int[] invoiceids, bool include_trans, out AuditLog_RecordAction.AddWrapper alAddWrapInv, out AuditLog_RecordAction.AddWrapper alAddWrapTrans, out AuditLog_RecordAction.AddWrapper alAddWrapTransP )
		{
		    // All three audit wrappers come back through the out parameters from Data.
		    return Data.getInvoices(invoiceids, include_trans, out alAddWrapInv, out alAddWrapTrans, out alAddWrapTransP);
		}

		public bool renOfficeTemplate( string name, string newer )
		{
			// Forwards the old and new names to Data.
			return Data.renOfficeTemplate( name, newer );
		}

		public bool snapShotExists(string name)
		{
			// Loads the list without the serialized inventory and scans it in full on each call.
			SnapshotInv[] slist = getSnapShotInvsWithoutSerialized();

			// Uses == on strings, so the match is ordinal and case-sensitive. The first equal name
			// returns true.
			for (int i = 0; i < slist.Length; i++)
				if (slist[i].name == name)
					return true;

			return false;
		}
		
		public static string[][] getPatientDefaults(bool refreshFromDb)
		{
			// The lock keeps concurrent callers from reading the defaults at the same time or
			// seeing the field half-updated.
			lock ( patientDefaults_lockObj )
			{
				// The first call, or any call with refreshFromDb true, reloads through
				// readPatientDefaults. Other calls return the cached array object itself.
				if ( patientDefaults == null || refreshFromDb )
					patientDefaults = Admin.readPatientDefaults();

				return patientDefaults;
			}
		}

		public List<int> getPatientAcctidsWithInsurance(int insid)
		{
			// Returns Data's list for the insurance id.
			return Data.getPatientAcctidsWithInsurance(insid);
		}

		/// <summary>
		/// Gets total income amount for a given patient, including insurance Payments Receivable, Adjustments, Credits, and Invoice Receipts.
		/// </summary>
		/// <returns></returns>
		public long getTransPIncome(int acctid)
		{
			// The long total comes straight from Data for the given account.
			return Data.getTransPIncome(acctid);
		}

		///<summary> Returns the current Frame Billing Category number descript in the INI directive section of the INI for BillFrameCat</summary>
		public int getFrameBillCatVersion()
		{
			// The number is stored as text under BillFrameCat. writeFrameBillCatVersion writes it
			// back with num.ToString().
			string frameCat = getINIData( INI_FID_Types.BillFrameCat );

			// A missing or empty entry counts as version 0.
			if ( string.IsNullOrEmpty( frameCat ) )
				return 0;

			// A failed TryParse leaves bsv at 0, so "12" gives 12 and "abc" gives 0.
			int bsv = 0;
			int.TryParse( frameCat, out bsv );
			return bsv;
		}

		///<summary> Writes the current Frame Billing Category number in the INI directive section of the INI for BillFrameCat</summary>
		public bool writeFrameBillCatVersion(int num)
		{
			// Writes 12 as "12", which getFrameBillCatVersion parses back to 12.
			return writeINIData( INI_FID_Types.BillFrameCat, num.ToString() );
		}

		///<summary>
		///Creates a new instance of CrystalBean for calling API's.
		///<para> Returns the online version of the Frame Billing Category correlating to the current Frame Categories</para>
		///</summary>
		public int getOnlineFrameBillCatVersion()
		{
			// Uses getCbean(false), and the value comes from the bean, not from the local INI
			// data.
			CrystalBean cbean = getCbean(false);
			return cbean.getOnlineFrameBillCatVersion();
		}
	}
}
