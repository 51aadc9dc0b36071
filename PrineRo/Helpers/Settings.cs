/*
 * Keeps app-wide values that persist between launches, exposing each one as a static property
 * backed by a fixed key and a default in the Plugin.Settings store. Every getter reads through
 * CrossSettings.Current with GetValueOrDefault, and every setter writes at once with
 * AddOrUpdateValue. Nothing is cached here, so a value written by one caller is what the next read
 * returns. No call order is needed: before a key is first assigned, its getter returns the
 * matching default field declared at the end of the class.
 */
using Plugin.Settings;
using Plugin.Settings.Abstractions;
using PrineRo.DataService;

namespace PrineRo.Helpers
{
	/// <summary>
	/// This is the Settings static class that can be used in your Core solution or in any
	/// of your client applications. All settings are laid out the same exact way with getters
	/// and setters. 
	/// </summary>
	public static class Settings
	{
		/// <summary>
		/// Fetches the library's current platform store on each access instead of holding it in a
		/// field, so every property read or write goes straight to whatever instance
		/// CrossSettings.Current returns.
		/// </summary>
		private static ISettings AppSettings
		{
			get
			{
				return CrossSettings.Current;
			}
		}

		#region Setting Constants

		/// <summary>
		/// These literal strings are the identifiers under which values are stored on the device.
		/// Changing one leaves values saved under the old string unreachable, and two properties
		/// sharing a key would overwrite each other's value.
		/// </summary>
		private const string SettingsKey = "settings_key";
        private const string Key_IsRegisteredCustomer = "Key_IsRegisteredCustomer";
        private const string LoginNameKey = "loginname_key";
        private const string SerialNoKey = "SerialNo_key";
        private const string AllredyRegisterDataKey = "AllredyRegisterData_key";
        private const string Mobile_Key = "Mobile_Key";
        private const string Virtual_Key = "Virtual_Key";
        private const string ProfilePicKey = "picturepath";
        private const string imeiKey = "imeiKey";
        private const string IsAppRegisterKey = "IsAppRegisterKey";
        private const string GCMKey = "GCMKey";
        private const string SendSMSNumberKey = "SendSMSNumberKey";
        private const string UserNameKey = "UserNameKey";
        private const string BankFormatKey = "BankFormatKey";
        private const string NPCIUPITokenKey = "NPCIUPITokenKey";
        private const string NPCIUPIChallengeKey = "NPCIUPIChallengeKey";
        private const string UPIChallengeKey = "UPIChallengeKey";
		#endregion

        /// <summary>
        /// Yields an empty string until a name has been assigned; assigning replaces any earlier
        /// value under UserNameKey.
        /// </summary>
        public static string UserName
        {
            get
            {
                return AppSettings.GetValueOrDefault(UserNameKey, UserNameKeyDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(UserNameKey, value);
            }
        }

        /// <summary>
        /// Stored as an int, so a fresh install reads 0 until something is written.
        /// </summary>
        public static int SendSMSSettings
        {
            get
            {
                return AppSettings.GetValueOrDefault(SendSMSNumberKey, SendSMSNumberDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(SendSMSNumberKey, value);
            }
        }
        /// <summary>
        /// Returns an empty string when no token has been stored yet.
        /// </summary>
        public static string GCMtoken
        {
            get
            {
                return AppSettings.GetValueOrDefault(GCMKey, GCMDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(GCMKey, value);
            }
        }
        /// <summary>
        /// Reads false on a fresh install and stays false until a caller sets it to true.
        /// </summary>
        public static bool IsAppRegisterSetting
        {
            get
            {
                return AppSettings.GetValueOrDefault(IsAppRegisterKey, IsAppRegisterDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(IsAppRegisterKey, value);
            }
        }
        /// <summary>
        /// Token and challenge values are kept as plain strings in the same store as every other
        /// setting, with an empty string as the default.
        /// </summary>
        public static string NPCIUPIToken
        {
            get
            {
                return AppSettings.GetValueOrDefault(NPCIUPITokenKey, NPCIUPITokenDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(NPCIUPITokenKey, value);
            }
        }

        public static string NPCIUPIChallenge
        {
            get
            {
                return AppSettings.GetValueOrDefault(NPCIUPIChallengeKey, NPCIUPIChallengeDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(NPCIUPIChallengeKey, value);
            }
        }

        public static string BankFormat
        {
            get
            {
                return AppSettings.GetValueOrDefault(BankFormatKey, BankFormatKeyDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(BankFormatKey, value);
            }
        }


        /// <summary>
        /// Backed by Virtual_Key, and reads as an empty string until assigned.
        /// </summary>
        public static string VirtaulSetting
        {
            get
            {
                return AppSettings.GetValueOrDefault(Virtual_Key, VirtualDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(Virtual_Key, value);
            }
        }
        public static string MobileNoSetting
        {
            get
            {
                return AppSettings.GetValueOrDefault(Mobile_Key, MobileDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(Mobile_Key, value);
            }
        }

        /// <summary>
        /// Uses the general SettingsKey entry, with an empty string returned when that entry has
        /// never been written.
        /// </summary>
        public static string GeneralSettings
        {
            get
            {
                return AppSettings.GetValueOrDefault(SettingsKey, SettingsDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(SettingsKey, value);
            }
        }

        public static string IMEIsetting
        {
            get
            {
                return AppSettings.GetValueOrDefault(imeiKey, imeiKeyDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(imeiKey, value);
            }
        }

        /// <summary>
        /// A bool flag that defaults to false, so callers checking it before any write get false
        /// rather than an error.
        /// </summary>
        public static bool IsRegisteredCustomer
        {
            get
            {
                return AppSettings.GetValueOrDefault(Key_IsRegisteredCustomer, Default_IsRegisteredCustomer);
            }
            set
            {
                AppSettings.AddOrUpdateValue(Key_IsRegisteredCustomer, value);
            }
        }

        /// <summary>
        /// Backed by LoginNameKey and returns an empty string when unset.
        /// </summary>
        public static string loginNameSettings
        {
            get
            {
                return AppSettings.GetValueOrDefault(LoginNameKey, LoginNameDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(LoginNameKey, value);
            }
        }

        public static string SerialNoSettings
        {
            get
            {
                return AppSettings.GetValueOrDefault(SerialNoKey, SerialDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(SerialNoKey, value);
            }
        }

        /// <summary>
        /// The stored value sits under the key "picturepath", and the default is an empty string.
        /// </summary>
        public static string Pic
        {
            get
            {
                return AppSettings.GetValueOrDefault(ProfilePicKey, ProfilePicDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(ProfilePicKey, value);
            }
        }

        /// <summary>
        /// When nothing is stored under UPIChallengeKey, the getter falls back to
        /// BankFormatKeyDefault, which is an empty string. It therefore reads the same as a
        /// never-set value.
        /// </summary>
        public static string UPIChallenge
        {
            get
            {
                return AppSettings.GetValueOrDefault(UPIChallengeKey, BankFormatKeyDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(UPIChallengeKey, value);
            }
        }

		#region Setting Defaults

		/// <summary>
		/// Defaults are static readonly fields, set when the class is first touched and before any
		/// property body runs. A getter passes its field to GetValueOrDefault only as the value to
		/// return when the key is absent, and the field itself is never written to the store.
		/// </summary>
		private static readonly string SettingsDefault = string.Empty;
        private static readonly bool Default_IsRegisteredCustomer = false;
        private static readonly string LoginNameDefault = string.Empty;
        private static readonly string SerialDefault = string.Empty;
        private static readonly UpiResponse AllreadyRegisterdataDefault = null;
        private static readonly string MobileDefault = string.Empty;
        private static readonly string VirtualDefault = string.Empty;
        private static readonly string ProfilePicDefault = "";
        private static readonly string imeiKeyDefault = "";
        private static readonly bool IsAppRegisterDefault = false;
        private static readonly string GCMDefault = "";
        /// <summary>
        /// Zero is what SendSMSSettings reports when no number has been saved.
        /// </summary>
        private static readonly int SendSMSNumberDefault = 0;
        private static readonly string UserNameKeyDefault = string.Empty;
        private static readonly string BankFormatKeyDefault = string.Empty;
        private static readonly string NPCIUPITokenDefault = string.Empty;
        private static readonly string NPCIUPIChallengeDefault = string.Empty;
        private static readonly string UPIChallengeDefault = string.Empty;



		#endregion

	}
}
