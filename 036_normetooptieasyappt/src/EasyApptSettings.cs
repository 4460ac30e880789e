/*
 * Reads and writes named online-scheduling settings through NORMETOAdmin, converting between typed
 * values and stored strings. Each Settings member's Description text is the stored key, and its
 * IniRegion attribute picks the ConfigType, passed to the admin as an int. Keys ending in "List"
 * are stored one row per element, under a numbered key with a JSON-encoded value, and read back as
 * List<String>. All others are one row: booleans as 1/0, numbers as text, everything else as JSON.
 * Overloads without an admin use NORMETOAdmin.Admin.
 */
using normeto.libs;
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;

namespace normeto.opti.easyappt {
	public class EasyApptSettings {
		#region ConfigTypes
		/// <summary>
		/// Region numbers passed to the admin with each setting; the int value of each member is
		/// what gets stored or queried.
		/// </summary>
		private enum ConfigType {
			None = 0,
			ApptType = 1,
			Provider = 2,
			Location = 3,
			Office = 4,
			Email = 5,
			Insurance = 6,
			Color = 7
		}
		#endregion
		#region Settings
		/// <summary>
		/// The Description text, not the member name, is the storage key, so a member can be
		/// renamed without changing what it reads and writes. Five members end in "List"
		/// (ApptTypeList, ProviderList, LocationList, InsuranceList, ColorList) and take the
		/// per-element path.
		/// </summary>
		public enum Settings {
			[Description( "EmailMessage" ), IniRegion( ConfigType.Email )]
			EmailMessage = 0,
			[Description( "GmailRefreshToken" ), IniRegion( ConfigType.Email )]
			GmailRefreshToken = 1,
			[Description( "GmailAddress" ), IniRegion( ConfigType.Email )]
			GmailAddress = 2,
			[Description( "CustomEmailOption" ), IniRegion( ConfigType.Email )]
			CustomEmailOption = 3,
			[Description( "EmailUsername" ), IniRegion( ConfigType.Email )]
			EmailUsername = 4,
			[Description( "EmailPassword" ), IniRegion( ConfigType.Email )]
			EmailPassword = 5,
			[Description( "EmailServer" ), IniRegion( ConfigType.Email )]
			EmailServer = 6,
			[Description( "EmailPort" ), IniRegion( ConfigType.Email )]
			EmailPort = 7,
			[Description( "NotifyAddress" ), IniRegion( ConfigType.Email )]
			NotifyAddress = 8,
			[Description( "ApptTypeList" ), IniRegion( ConfigType.ApptType )]
			ApptTypeList = 9,
			[Description( "ProviderList" ), IniRegion( ConfigType.Provider )]
			ProviderList = 10,
			[Description( "ProviderEnableAny" ), IniRegion( ConfigType.Provider )]
			ProviderEnableAny = 11,
			[Description( "LocationList" ), IniRegion( ConfigType.Location )]
			LocationList = 12,
			[Description( "ReminderOption" ), IniRegion( ConfigType.Office )]
			ReminderOption = 13,
			[Description( "BookAdvanceTime" ), IniRegion( ConfigType.Office )]
			BookAdvanceTime = 14,
			[Description( "MaximumDays" ), IniRegion( ConfigType.Office )]
			MaximumDays = 15,
			[Description( "CompanyName" ), IniRegion( ConfigType.Office )]
			CompanyName = 16,
			[Description( "CompanyLink" ), IniRegion( ConfigType.Office )]
			CompanyLink = 17,
			[Description( "CompanyLogo" ), IniRegion( ConfigType.Office )]
			CompanyLogo = 18,
			[Description( "CompanyEmail" ), IniRegion( ConfigType.Office )]
			CompanyEmail = 19,
			[Description( "HelpText" ), IniRegion( ConfigType.Office )]
			HelpText = 20,
			[Description( "GoogleTag" ), IniRegion( ConfigType.Office )]
			GoogleTag = 21,
			[Description( "GoogleAnalytics" ), IniRegion( ConfigType.Office )]
			GoogleAnalytics = 22,
			[Description( "Delay" ), IniRegion( ConfigType.Office )]
			Delay = 23,
			[Description( "InsuranceList" ), IniRegion( ConfigType.Insurance )]
			InsuranceList = 24,
			[Description( "BothMedVisOption" ), IniRegion( ConfigType.Insurance )]
			BothMedVisOption = 25,
			[Description( "VisionReqdOption" ), IniRegion( ConfigType.Insurance )]
			VisionReqdOption = 26,
			[Description( "ColorList" ), IniRegion( ConfigType.Color )]
			ColorList = 27,
			[Description( "PatAddressOption" ), IniRegion( ConfigType.Office )]
			PatAddressOption = 28,
			[Description( "PatAddressReqdOption" ), IniRegion( ConfigType.Office )]
			PatAddressReqdOption = 29,
			[Description( "email_access_token" ), IniRegion( ConfigType.Email )]
			email_access_token = 30
		}
		#endregion
		public static T getValue<T>( Settings setting ) {
			return ( getValue<T>( NORMETOAdmin.Admin, setting ) );
		}

		/// <summary>
		/// Members without an IniRegion attribute use ConfigType.None (0). The list path is taken
		/// only when T is exactly List&lt;String&gt; and the key ends in "List"; asking for
		/// List&lt;String&gt; from any other setting falls to the single-value branch.
		/// </summary>
		public static T getValue<T>( NORMETOAdmin admin, Settings setting ) {
			var value = String.Empty;
			var con = ConfigType.None;
			var settingName = MeldeVo.GetEnumDescription( setting );
			if ( setting.GetAttribute<IniRegionAttribute>() != null )
				con = (ConfigType)setting.GetAttribute<IniRegionAttribute>().Region;
			if ( typeof( T ).Equals( typeof( List<String> ) ) && settingName.EndsWith( "List" ) ) {
				var names = admin.getScheduleYourExamSettingList( settingName, (Int32)con );
				List<String> finalNames = new List<String>();

				//values from json
				foreach ( var name in names ) {
					// Each stored element was written with obj2json, so it is decoded back to a
					// string.
					finalNames.Add( name.json2obj<String>() );
				}
				return (T)Convert.ChangeType( finalNames, typeof( T ) );
			}
			else {
				value = admin.getScheduleYourExamSetting( settingName, (Int32)con );
				// An empty or missing value reads as 0 for int, long and decimal.
				if ( typeof( T ) == typeof( int ) || typeof( T ) == typeof( long ) || typeof( T ) == typeof( decimal ) ) {
					if ( String.IsNullOrEmpty( value ) )
						value = "0";
					return (T)Convert.ChangeType( value, typeof( T ) );
				}
				else if ( typeof( T ) == typeof( bool ) ) {
					// Empty reads as false. Booleans accept the stored 1/0 form: "1" gives true,
					// and any other integer such as "0" or "2" gives false. Non-integer text such
					// as "True" goes to Convert.ChangeType as is.
					if ( String.IsNullOrEmpty( value ) )
						value = "False";
					else {
						int intValue;
						if ( Int32.TryParse( value, out intValue ) )
							value = intValue == 1 ? "True" : "False";
					}
					return (T)Convert.ChangeType( value, typeof( T ) );
				}
				else if ( String.IsNullOrEmpty( value ) ) {
					// Empty text for any other type converts a null, which gives null for
					// reference types such as string.
					value = null;
					return (T)Convert.ChangeType( value, typeof( T ) );
				}
				else {
					// Other values are JSON-decoded. An ApplicationException from decoding yields
					// default(T). Any other exception returns the raw text cast to T, which only
					// succeeds when T is string or object.
					try {
						return value.json2obj<T>();
					}
					catch ( ApplicationException ) {
						return default( T );
					}
					catch ( Exception ) {
						return (T)(Object)value;
					}
				}
			}
		}

		/// <summary>
		/// Shortcuts that write through NORMETOAdmin.Admin; a List&lt;String&gt; argument binds to
		/// the list overload below.
		/// </summary>
		public static void setValue( Settings setting, Object value, Boolean addUserLog = true ) { setValue( NORMETOAdmin.Admin, setting, value, addUserLog ); }
		public static void setValue( Settings setting, List<String> value, Boolean addUserLog = true ) { setValue( NORMETOAdmin.Admin, setting, value, addUserLog ); }

		public static void setValue( NORMETOAdmin admin, Settings setting, List<String> value, Boolean addUserLog = true ) {
			// A null list is written as one empty element, so the key ending "-00000" is stored as
			// an empty string.
			if ( value == null ) {
				value = new List<String> { String.Empty };
			}
			var settingName = MeldeVo.GetEnumDescription( setting );
			var con = ConfigType.None;
			if ( setting.GetAttribute<IniRegionAttribute>() != null )
				con = (ConfigType)setting.GetAttribute<IniRegionAttribute>().Region;

			// Element i goes under the key plus a five-digit index, e.g. ColorList element 3
			// becomes "ColorList-00003". Non-list keys go to the Object overload, which stores the
			// whole list as one JSON value; the (Object) cast picks that overload instead of
			// recursing into this one.
			if ( settingName.EndsWith( "List" ) ) {
				for ( int i = 0; i < value.Count; i++ ) {
					var valueStr = String.Empty;
					//write value and compile description
					try {
						// If encoding fails, the error is logged and the element is still written,
						// as an empty string.
						valueStr = value[i].obj2json();
					}
					catch ( Exception ex ) {
						Logger.WriteError( ex );
						admin.addScheduleYourExamLog( NORMETOAdmin.ScheduleYourExamLogType.BeanError, Logger.ExceptionString( ex, false ) );
					}
					var key = settingName + "-" + i.ToString( "D5" );
					admin.addScheduleYourExamSetting( key, valueStr, (Int32)con );
					admin.addScheduleYourExamLog( NORMETOAdmin.ScheduleYourExamLogType.DatabaseWrite, key + ":" + valueStr );
				}

				// One user-log entry covers the whole list, written after all elements.
				if ( addUserLog ) {
					// The key serves as the description; only if it is empty does the Description
					// attribute fill in.
					var desc = settingName;
					if ( String.IsNullOrEmpty( desc ) )
						if ( setting.GetAttribute<DescriptionAttribute>() != null )
							desc = setting.GetAttribute<DescriptionAttribute>().Description;
					if ( !String.IsNullOrEmpty( desc ) )
						admin.addUserLog( 52, 1, new StringBuilder( "Changed " ).Append( desc ).ToString(), 2, 0 );
				}
			}
			else setValue( admin, setting, (Object)value, addUserLog );
		}

		public static void setValue( NORMETOAdmin admin, Settings setting, Object value, Boolean addUserLog = true ) {
			var settingName = MeldeVo.GetEnumDescription( setting );
			var valueStr = String.Empty;
			// Encoding mirrors getValue: true/false become "1"/"0", Int32, Int64 and Decimal their
			// ToString text, and anything else JSON. A null value is stored as an empty string,
			// which getValue reads as 0, false or null.
			if ( value != null ) {
				if ( value.GetType() == typeof( Boolean ) )
					valueStr = (Boolean)value ? "1" : "0";
				else if ( value.GetType() == typeof( Int32 ) || value.GetType() == typeof( Int64 ) || value.GetType() == typeof( Decimal ) )
					valueStr = value.ToString();
				else valueStr = value.obj2json();
			}
			var con = ConfigType.None;
			if ( setting.GetAttribute<IniRegionAttribute>() != null )
				con = (ConfigType)setting.GetAttribute<IniRegionAttribute>().Region;
			admin.addScheduleYourExamSetting( settingName, valueStr, (Int32)con );
			// The password and refresh token are masked only in the write log; the stored value is
			// the real text.
			var logValue = ( setting == Settings.EmailPassword || setting == Settings.GmailRefreshToken ) ? "********" : valueStr;
			admin.addScheduleYourExamLog( NORMETOAdmin.ScheduleYourExamLogType.DatabaseWrite, settingName + ":" + logValue );
			// Logged with the same "Changed <key>" text as the list overload.
			if ( addUserLog ) {
				var desc = settingName;
				if ( desc == null )
					if ( setting.GetAttribute<DescriptionAttribute>() != null )
						desc = setting.GetAttribute<DescriptionAttribute>().Description;
				if ( !String.IsNullOrEmpty( desc ) )
					admin.addUserLog( 52, 1, new StringBuilder( "Changed " ).Append( desc ).ToString(), 2, 0 );
			}
		}
	}
}
