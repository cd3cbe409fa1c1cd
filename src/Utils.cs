/*
 * Builds localized, user-facing names for display devices from a device ID bit mask. The device
 * type comes from ServiceLibrary.CDevice, a position number comes from the masks stored by the
 * Set*IDs methods, and an optional serial string comes from DevSerialList. All text is looked up
 * through a lazily created ResourceManagerClass singleton, which tries a registry key under HKLM
 * first and then a file-based .resources file in the system directory. That file is chosen from
 * the UI culture, the system default language, a registry fallback language or a parent-culture
 * table, ending at en-US. The name methods only read the static masks and list, so those must be
 * filled before names are requested.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using System.Globalization;
using System.Windows.Interop;
using Microsoft.Win32;
using System.Security.Permissions;
using System.Threading;
using System.Windows;

namespace GfxUIHotKeyMenu
{
    internal class Utils
    {
        #region Display Configuration
        /// <summary>
        /// Apart from AS_NOT_SUPPORTED, each value here is a distinct single bit, so they can be
        /// OR-ed into one mask and tested separately.
        /// </summary>
        public const int AS_NOT_SUPPORTED = 0;
        public const int AS_CENTER = 1;
        public const int AS_FULLSCREEN = 2;
        public const int AS_MAS = 4;
        public const int AS_CUSTOM = 8;
        public const int AS_MDS = 0x40;
        public const int HOTKEY_ENABLED = 1;
        public const int HOTKEY_DISABLED = 0;
        public const int MAX_ACTIVE_DISPLAYS = 3;
        public const int MULTI_DISPLAY_SUPPORT = 1;
        /// <summary>
        /// Caps both GetBitPosition overloads at 12 loop passes.
        /// </summary>
        public const int MAX_DFP_SUPPORTED = 12;
        #endregion

        #region Data For Register/UnRegister With GUI Framework
        public const string SZHKWNDNAME = "HkWndName";
        public const string SZHKWNDCLASS = "HkClass";
        public const int WM_USER = 0x400;
        /// <summary>
        /// With WM_USER at 0x400, these messages are 0x427 and 0x428.
        /// </summary>
        public const int WM_CUIHOTKEY_RESET = WM_USER + 0x27;
        public const int WM_CUI_HOTKEY_DISPLAY = WM_USER + 0x28;
        public const int WM_SMARTFRAME_MSG = 6544;
        #endregion

        #region Multi Monitor Selection
        public const string strNoResourceFound = "Can't load resource";
        /// <summary>
        /// Masks recorded by the Set*IDs methods and read by both name builders. The per-type masks
        /// are ranked with GetBitPosition(uint, uint), and fixed bits of _ALL_DEV_IDs are tested
        /// directly.
        /// </summary>
        private static uint _ALL_DEV_IDs = 0;
        private static uint _HDMIIDs = 0;
        private static uint _USBIDs = 0;
        private static uint _DFPIDs = 0;
        /// <summary>
        /// Serial strings keyed by exact device ID. FindIndex returns the first match, so for a
        /// duplicated ID only the earliest entry is ever shown.
        /// </summary>
        public static List<Utils.CIntStringPair> DevSerialList = new List<Utils.CIntStringPair>();

        /// <summary>
        /// Returns string.Empty only if no singleton instance is available. Otherwise it returns
        /// whatever ResourceManagerClass.GetString resolves, including its placeholders.
        /// </summary>
        public static string LoadResource(string strKey)
        {
            string Data = string.Empty;
            ResourceManagerClass ResReader = ResourceManagerClass.GetResourceManagerInstance;
            if (null != ResReader)
            {
                Data = ResReader.GetString(strKey);
            }
            return Data;
        }

        /// <summary>
        /// True only when the registry resource key holds a string value named strKey, whatever its
        /// content. The resource file is not consulted.
        /// </summary>
        public static bool IsFeatureCustomized(string strKey)
        {
            bool bIsFeatureCustomized = false;
            ResourceManagerClass ResReader = ResourceManagerClass.GetResourceManagerInstance;
            if (null != ResReader)
            {
                bIsFeatureCustomized = ResReader.GetCustomizationStatus(strKey);
            }
            return bIsFeatureCustomized;
        }

        /// <summary>
        /// Each setter replaces the previous mask outright, with no validation, and takes effect on
        /// the next name lookup.
        /// </summary>
        public static void SetALL_DEV_IDs(uint ALL_DEV_IDs)
        {
            _ALL_DEV_IDs = ALL_DEV_IDs;
        }

        public static void SetHDMIIDs(uint HDMIIDs)
        {
            _HDMIIDs = HDMIIDs;
        }

        public static void SetUSBIDs(uint USBIDs)
        {
            _USBIDs = USBIDs;
        }

        public static void SetDFPIDs(uint DFPIDs)
        {
            _DFPIDs = DFPIDs;
        }

        /// <summary>
        /// Type checks are independent ifs, so if CDevice reports more than one type, the later
        /// block's name and position win. Within the DFP block the HDMI, USB and DFP masks likewise
        /// overwrite in that order. Example: DFP device 0x400 with _DFPIDs 0x500 gives the Digital
        /// Display name with position 2.
        /// </summary>
        public static string GetDeviceDisplayStrings(uint DeviceID)
        {

            bool bMultipleDisplayName = false;
            string strDisplayName = "";
            int nTypePosition = 0;
            // CDevice classifies the ID. Every type test below goes through it, not through the
            // masks alone.
            ServiceLibrary.CDevice cDev = new ServiceLibrary.CDevice(DeviceID);
            if (cDev.IsCRT())
            {
                strDisplayName = Utils.LoadResource("DeviceNameMonitor");
                // Single-mask overload: device 0x2 gives 2, while 0x1 and 0x10 give 1, so neither
                // of those gets a number.
                nTypePosition = Utils.GetBitPosition(DeviceID);
                if (0 != (_ALL_DEV_IDs & 0x2))
                {
                    bMultipleDisplayName = true;
                }
            }
            if (cDev.IsTV())
            {
                strDisplayName = Utils.LoadResource("DeviceNameTV");
                nTypePosition = Utils.GetBitPosition(DeviceID);
                if (0 != (_ALL_DEV_IDs & 0x20))
                {
                    bMultipleDisplayName = true;
                }
            }

            if (cDev.IsDFP())
            {
                if (0 != (_HDMIIDs & DeviceID))
                {
                    strDisplayName = Utils.LoadResource("DeviceNameDigitalTV");
                    // Ranks the device among the set bits of the HDMI mask rather than by its raw
                    // bit index.
                    nTypePosition = Utils.GetBitPosition(DeviceID, _HDMIIDs);
                    if (true == Utils.IsMultiBitSet(_HDMIIDs))
                    {
                        bMultipleDisplayName = true;
                    }
                }
                if (0 != (_USBIDs & DeviceID))
                {
                    strDisplayName = Utils.LoadResource("DeviceNameUSBDisplay");
                    nTypePosition = Utils.GetBitPosition(DeviceID, _USBIDs);
                    if (true == Utils.IsMultiBitSet(_USBIDs))
                    {
                        bMultipleDisplayName = true;
                    }
                }
                if (0 != (_DFPIDs & DeviceID))
                {
                    strDisplayName = Utils.LoadResource("DeviceNameDigitalDisplay");
                    nTypePosition = Utils.GetBitPosition(DeviceID, _DFPIDs);
                    if (true == Utils.IsMultiBitSet(_DFPIDs))
                    {
                        bMultipleDisplayName = true;
                    }
                }
            }

            if (cDev.IsLFP())
            {
                strDisplayName = Utils.LoadResource("DeviceNameNotebook");
                nTypePosition = Utils.GetBitPosition(DeviceID);
                if (0 != (_ALL_DEV_IDs & 0x2000))
                {
                    bMultipleDisplayName = true;
                }
            }

            // Position 1 and the not-found value -1 add no suffix, so only the second and later
            // devices of a kind are numbered, as in "Monitor 2".
            if (-1 != nTypePosition && 1 != nTypePosition)
            {
                strDisplayName += " " + (nTypePosition.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
            //Get serial if available and concat if feature is customized
            if (cDev.IsLFP() && !(Utils.IsFeatureCustomized("LFPPNPName")))
            {
                // Whatever was decided above, the serial is appended for every device except an
                // LFP whose LFPPNPName registry value is absent.
                bMultipleDisplayName = false;
            }
            else
            {
                bMultipleDisplayName = true;
            }

            if (bMultipleDisplayName)
            {
                // FindIndex returns -1 when no entry matches, which the range check turns into no
                // suffix.
                int nIndex = DevSerialList.FindIndex(SerialData => (SerialData.u32Value == DeviceID));
                if ((nIndex >= 0) && (nIndex < DevSerialList.Count))
                {
                    strDisplayName += " " + (DevSerialList[nIndex].ToString());
                }
            }
            return strDisplayName;
        }

        /// <summary>
        /// Tests bits 0, 4, 8 and 12 first, then shifts that pattern left one bit per pass and
        /// returns the 1-based pass number. A single bit b below 16 therefore maps to (b mod 4) +
        /// 1, for example 0x4 gives 3 and 0x200 gives 2. A zero device, or bits no pass reaches
        /// within 12 passes, gives -1.
        /// </summary>
        public static int GetBitPosition(uint dwDevice)
        {
            int nBitIndex = 0;
            UInt32 dwTestMask = 0x1111;
            for (nBitIndex = 0; nBitIndex < MAX_DFP_SUPPORTED; nBitIndex++)
            {
                if (0 != (dwDevice & dwTestMask))
                {
                    return ((nBitIndex + 1));
                }
                else
                {
                    dwTestMask = dwTestMask << 1;
                }
            }
            return (-1);
        }
        /// <summary>
        /// Uses the same position and serial rules as GetDeviceDisplayStrings, but positions the
        /// result by picking a resource template per device type instead of concatenating. The
        /// template suffix depends on what is present: none for neither, _n for position only, _e
        /// for serial only, and no suffix for both. Templates receive the position as {0} and the
        /// serial as {1}.
        /// </summary>
        public static string GetDisplayNamesWithEdid(uint DeviceID)
        {
            bool bMultipleDisplayName = false;
            int iPosition = 0;
            string strDisplayNameWithEdid = string.Empty;
            string strPosition = string.Empty;
            string strSerialNo = string.Empty;
            ServiceLibrary.CDevice cDev = new ServiceLibrary.CDevice(DeviceID);
            if (cDev.IsCRT())
            {
                Utils.LoadResource("DeviceNameMonitor");
                iPosition = Utils.GetBitPosition(DeviceID);
                if (0 != (_ALL_DEV_IDs & 0x2))
                {
                    bMultipleDisplayName = true;
                }
            }

            if (cDev.IsTV())
            {
                // TV devices take a position only and leave the multi-display flag as it is.
                iPosition = Utils.GetBitPosition(DeviceID);
            }

            if (cDev.IsDFP())
            {
                if (0 != (_HDMIIDs & DeviceID))
                {
                    Utils.LoadResource("DeviceNameDigitalTV");
                    iPosition = Utils.GetBitPosition(DeviceID, _HDMIIDs);
                    if (true == Utils.IsMultiBitSet(_HDMIIDs))
                    {
                        bMultipleDisplayName = true;
                    }
                }
                if (0 != (_USBIDs & DeviceID))
                {
                    Utils.LoadResource("DeviceNameUSBDisplay");
                    iPosition = Utils.GetBitPosition(DeviceID, _USBIDs);
                    if (true == Utils.IsMultiBitSet(_USBIDs))
                    {
                        bMultipleDisplayName = true;
                    }
                }
                if (0 != (_DFPIDs & DeviceID))
                {
                    Utils.LoadResource("DeviceNameDigitalDisplay");
                    iPosition = Utils.GetBitPosition(DeviceID, _DFPIDs);
                    if (true == Utils.IsMultiBitSet(_DFPIDs))
                    {
                        bMultipleDisplayName = true;
                    }
                }
            }

            if (cDev.IsLFP())
            {
                Utils.LoadResource("DeviceNameNotebook");
                iPosition = Utils.GetBitPosition(DeviceID);
                if (0 != (_ALL_DEV_IDs & 0x2000))
                {
                    bMultipleDisplayName = true;
                }
            }

            //Convert Bit Position

            if (-1 != iPosition && 1 != iPosition)
            {
                // strPosition stays empty for position 1 or -1, which selects the _none or _e
                // template below.
                strPosition = (iPosition.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
            //Get serial if available and concat if feature is customized
            if (cDev.IsLFP() && !(Utils.IsFeatureCustomized("LFPPNPName")))
            {
                bMultipleDisplayName = false;
            }
            else
            {
                bMultipleDisplayName = true;
            }

            if (bMultipleDisplayName)
            {
                int nIndex = DevSerialList.FindIndex(SerialData => (SerialData.u32Value == DeviceID));
                if ((nIndex >= 0) && (nIndex < DevSerialList.Count))
                {
                    strSerialNo = (DevSerialList[nIndex].ToString());
                }
            }

            if (cDev.IsCRT())
            {
                // The four branches cover every empty/non-empty combination, so a CRT device
                // always returns from this block.
                if (!strSerialNo.Equals(string.Empty) && !(strPosition.Equals(string.Empty)))
                {
                    strDisplayNameWithEdid = Utils.LoadResource("TT_Options_UIHotkeyMgr_CRT");
                    strDisplayNameWithEdid = string.Format(strDisplayNameWithEdid, strPosition, strSerialNo);
                    return strDisplayNameWithEdid;
                }
                else if (strPosition.Equals(string.Empty) && strSerialNo.Equals(string.Empty))
                {
                    strDisplayNameWithEdid = Utils.LoadResource("TT_Options_UIHotkeyMgr_CRT_none");
                    return strDisplayNameWithEdid;
                }
                else if (strPosition.Equals(string.Empty) && !(strSerialNo.Equals(string.Empty)))
                {
                    strDisplayNameWithEdid = Utils.LoadResource("TT_Options_UIHotkeyMgr_CRT_e");
                    // Here strPosition is empty, so {0} formats as an empty string and only {1}
                    // carries content.
                    strDisplayNameWithEdid = string.Format(strDisplayNameWithEdid, strPosition, strSerialNo);
                    return strDisplayNameWithEdid;
                }
                else if (strSerialNo.Equals(string.Empty) && !(strPosition.Equals(string.Empty)))
                {
                    strDisplayNameWithEdid = Utils.LoadResource("TT_Options_UIHotkeyMgr_CRT_n");
                    // Only one argument is passed, so any _n template must use {0} alone, or
                    // string.Format throws a FormatException.
                    strDisplayNameWithEdid = string.Format(strDisplayNameWithEdid, strPosition);
                    return strDisplayNameWithEdid;
                }
            }

            if (cDev.IsTV())
            {
                if (!strSerialNo.Equals(string.Empty) && !(strPosition.Equals(string.Empty)))
                {
                    strDisplayNameWithEdid = Utils.LoadResource("TT_Options_UIHotkeyMgr_TV");
                    strDisplayNameWithEdid = string.Format(strDisplayNameWithEdid, strPosition, strSerialNo);
                    return strDisplayNameWithEdid;
                }
                else if (strPosition.Equals(string.Empty) && strSerialNo.Equals(string.Empty))
                {
                    strDisplayNameWithEdid = Utils.LoadResource("TT_Options_UIHotkeyMgr_TV_none");
                    return strDisplayNameWithEdid;
                }
                else if (strPosition.Equals(string.Empty) && !(strSerialNo.Equals(string.Empty)))
                {
                    strDisplayNameWithEdid = Utils.LoadResource("TT_Options_UIHotkeyMgr_TV_e");
                    strDisplayNameWithEdid = string.Format(strDisplayNameWithEdid, strPosition, strSerialNo);
                    return strDisplayNameWithEdid;
                }
                else if (strSerialNo.Equals(string.Empty) && !(strPosition.Equals(string.Empty)))
                {
                    strDisplayNameWithEdid = Utils.LoadResource("TT_Options_UIHotkeyMgr_TV_n");
                    strDisplayNameWithEdid = string.Format(strDisplayNameWithEdid, strPosition);
                    return strDisplayNameWithEdid;
                }
            }

            if (cDev.IsDFP())
            {
                // HDMI text is used only when the device is in neither the USB nor the DFP mask,
                // and USB below only when it is not in the DFP mask. This mirrors the overwrite
                // order above, so the template matches the mask whose rank filled iPosition.
                if (0 != (_HDMIIDs & DeviceID) && 0 == ((_USBIDs | _DFPIDs) & DeviceID))
                {
                    if (!strSerialNo.Equals(string.Empty) && !(strPosition.Equals(string.Empty)))
                    {
                        strDisplayNameWithEdid = Utils.LoadResource("TT_Options_UIHotkeyMgr_HDMI");
                        strDisplayNameWithEdid = string.Format(strDisplayNameWithEdid, strPosition, strSerialNo);
                        return strDisplayNameWithEdid;
                    }
                    else if (strPosition.Equals(string.Empty) && strSerialNo.Equals(string.Empty))
                    {
                        strDisplayNameWithEdid = Utils.LoadResource("TT_Options_UIHotkeyMgr_HDMI_none");
                        return strDisplayNameWithEdid;
                    }
                    else if (strPosition.Equals(string.Empty) && !(strSerialNo.Equals(string.Empty)))
                    {
                        strDisplayNameWithEdid = Utils.LoadResource("TT_Options_UIHotkeyMgr_HDMI_e");
                        strDisplayNameWithEdid = string.Format(strDisplayNameWithEdid, strPosition, strSerialNo);
                        return strDisplayNameWithEdid;
                    }
                    else if (strSerialNo.Equals(string.Empty) && !(strPosition.Equals(string.Empty)))
                    {
                        strDisplayNameWithEdid = Utils.LoadResource("TT_Options_UIHotkeyMgr_HDMI_n");
                        strDisplayNameWithEdid = string.Format(strDisplayNameWithEdid, strPosition);
                        return strDisplayNameWithEdid;
                    }
                }
                if (0 != (_USBIDs & DeviceID) && 0 == (_DFPIDs & DeviceID))
                {
                    if (!strSerialNo.Equals(string.Empty) && !(strPosition.Equals(string.Empty)))
                    {
                        strDisplayNameWithEdid = Utils.LoadResource("TT_Options_UIHotkeyMgr_USB");
                        strDisplayNameWithEdid = string.Format(strDisplayNameWithEdid, strPosition, strSerialNo);
                        return strDisplayNameWithEdid;
                    }
                    else if (strPosition.Equals(string.Empty) && strSerialNo.Equals(string.Empty))
                    {
                        strDisplayNameWithEdid = Utils.LoadResource("TT_Options_UIHotkeyMgr_USB_none");
                        return strDisplayNameWithEdid;
                    }
                    else if (strPosition.Equals(string.Empty) && !(strSerialNo.Equals(string.Empty)))
                    {
                        strDisplayNameWithEdid = Utils.LoadResource("TT_Options_UIHotkeyMgr_USB_e");
                        strDisplayNameWithEdid = string.Format(strDisplayNameWithEdid, strPosition, strSerialNo);
                        return strDisplayNameWithEdid;
                    }
                    else if (strSerialNo.Equals(string.Empty) && !(strPosition.Equals(string.Empty)))
                    {
                        strDisplayNameWithEdid = Utils.LoadResource("TT_Options_UIHotkeyMgr_USB_n");
                        strDisplayNameWithEdid = string.Format(strDisplayNameWithEdid, strPosition);
                        return strDisplayNameWithEdid;
                    }
                }
                if (0 != (_DFPIDs & DeviceID))
                {
                    if (!strSerialNo.Equals(string.Empty) && !(strPosition.Equals(string.Empty)))
                    {
                        strDisplayNameWithEdid = Utils.LoadResource("TT_Options_UIHotkeyMgr_DFP");
                        strDisplayNameWithEdid = string.Format(strDisplayNameWithEdid, strPosition, strSerialNo);
                        return strDisplayNameWithEdid;
                    }
                    else if (strPosition.Equals(string.Empty) && strSerialNo.Equals(string.Empty))
                    {
                        strDisplayNameWithEdid = Utils.LoadResource("TT_Options_UIHotkeyMgr_DFP_none");
                        return strDisplayNameWithEdid;
                    }
                    else if (strPosition.Equals(string.Empty) && !(strSerialNo.Equals(string.Empty)))
                    {
                        strDisplayNameWithEdid = Utils.LoadResource("TT_Options_UIHotkeyMgr_DFP_e");
                        strDisplayNameWithEdid = string.Format(strDisplayNameWithEdid, strPosition, strSerialNo);
                        return strDisplayNameWithEdid;
                    }
                    else if (strSerialNo.Equals(string.Empty) && !(strPosition.Equals(string.Empty)))
                    {
                        strDisplayNameWithEdid = Utils.LoadResource("TT_Options_UIHotkeyMgr_DFP_n");
                        strDisplayNameWithEdid = string.Format(strDisplayNameWithEdid, strPosition);
                        return strDisplayNameWithEdid;
                    }
                }
            }

            if (cDev.IsLFP())
            {
                if (!strSerialNo.Equals(string.Empty) && !(strPosition.Equals(string.Empty)))
                {
                    strDisplayNameWithEdid = Utils.LoadResource("TT_Options_UIHotkeyMgr_LFP");
                    strDisplayNameWithEdid = string.Format(strDisplayNameWithEdid, strPosition, strSerialNo);
                    return strDisplayNameWithEdid;
                }
                else if (strPosition.Equals(string.Empty) && strSerialNo.Equals(string.Empty))
                {
                    strDisplayNameWithEdid = Utils.LoadResource("TT_Options_UIHotkeyMgr_LFP_none");
                    return strDisplayNameWithEdid;
                }
                else if (strPosition.Equals(string.Empty) && !(strSerialNo.Equals(string.Empty)))
                {
                    strDisplayNameWithEdid = Utils.LoadResource("TT_Options_UIHotkeyMgr_LFP_e");
                    strDisplayNameWithEdid = string.Format(strDisplayNameWithEdid, strPosition, strSerialNo);
                    return strDisplayNameWithEdid;
                }
                else if (strSerialNo.Equals(string.Empty) && !(strPosition.Equals(string.Empty)))
                {
                    strDisplayNameWithEdid = Utils.LoadResource("TT_Options_UIHotkeyMgr_LFP_n");
                    strDisplayNameWithEdid = string.Format(strDisplayNameWithEdid, strPosition);
                    return strDisplayNameWithEdid;
                }
            }
            // Reached when no type block matched, for example a DFP device in none of the three
            // masks, and then returns string.Empty.
            return strDisplayNameWithEdid;
        }

        /// <summary>
        /// Clears the lowest set bit of the list on each pass and returns the 1-based pass at which
        /// the device's bit is gone. Example: device 0x400 with list 0x500 leaves 0x400 after pass
        /// 1, still holding the device, then 0 after pass 2, so it returns 2. Device 0x100 returns
        /// 1. An empty list returns -1, and so does a 13th or later set bit.
        /// </summary>
        public static int GetBitPosition(uint dwDevice, uint dwDeviceList)
        {

            int nBitIndex = 0;
            for (nBitIndex = 0;
                nBitIndex < MAX_DFP_SUPPORTED && 0 != dwDeviceList;
                nBitIndex++)
            {
                dwDeviceList = dwDeviceList & (dwDeviceList - 1);
                if (0 == (dwDevice & dwDeviceList))
                {
                    return ((nBitIndex + 1));
                }
            }
            return (-1);
        }
        /// <summary>
        /// Mask &amp; (Mask - 1) drops the lowest set bit, so the result is nonzero only with two
        /// or more bits. 0x500 gives true, 0x400 gives false, and 0 wraps to 0xFFFFFFFF in the
        /// subtraction and gives false.
        /// </summary>
        public static bool IsMultiBitSet(uint Mask)
        {
            bool bIsMultiBitSet = false;
            if (0 != (Mask & (Mask - 1)))
            {
                bIsMultiBitSet = true;
            }
            return (bIsMultiBitSet);
        }
        #endregion

        #region CResourceManager Class
        #region Resource Manager

        /// <summary>
        /// Singleton created on first access of GetResourceManagerInstance. Its constructor fixes
        /// the culture, the resource file and the registry key for the rest of the process.
        /// </summary>
        internal class ResourceManagerClass
        {
            private static ResourceManagerClass ResourceManagerInstance;
            /// <summary>
            /// File-based resource reader, consulted only when the registry key lacks the requested
            /// value.
            /// </summary>
            private System.Resources.ResourceManager rm;
            /// <summary>
            /// Registry key read first by GetString and alone by GetCustomizationStatus. It stays
            /// null if no key could be opened.
            /// </summary>
            private Microsoft.Win32.RegistryKey resourceskey;
            private string strCurrentCulture = "en-US";
            private string resourcePath = @"Software\Intel\Display\igfxcui\igfxcfg\resources\";
            private string strFallBackLanguage = "FallBackLangID"; 
            //Twoletter language names array. Easy to add additional languages here
            private string[] twoCharLangArray = new string[] {"ar-SA","zh-CN","sk-SK","sl-SI","zh-TW","cs-CZ","da-DK","nl-NL","fi-FI","fr-FR","de-DE","el-GR","he-IL","hu-HU","it-IT","ja-JP","ko-KR","nb-NO","pl-PL","ru-RU","es-ES","sv-SE","th-TH","en-US","pt-BR","pt-PT","tr-TR","hr-HR","ro-RO" };
            private string[] threeCharLangArray = new string[] { "ARA", "CHS", "SKY", "SLV", "CHT", "CSY", "DAN", "NLD", "FIN", "FRA", "DEU", "ELL", "HEB", "HUN", "ITA", "JPN", "KOR", "NOR", "PLK", "RUS", "ESN", "SVE", "THA", "ENU", "PTB", "PTG", "TRK", "HRV", "ROM" };

            /// <summary>
            /// Maps a neutral culture name to candidate full cultures. Only parentCulturesList[0]
            /// is ever read.
            /// </summary>
            private struct ParentCultures
            {
                public string LIPCultureName;
                public string[] parentCulturesList;

                public ParentCultures(string _LIPCultureName, string[] _parentCulturesList)
                {
                    LIPCultureName = _LIPCultureName;
                    parentCulturesList = _parentCulturesList;
                }
            }

            ParentCultures[] parentCultures = new ParentCultures[]{
                new ParentCultures("az",new string[]{"ru-RU"}),
                new ParentCultures("eu",new string[]{"es-ES", "fr-FR"}),
                new ParentCultures("bs",new string[]{"hr-HR"}),
                new ParentCultures("ca",new string[]{"es-ES", "fr-FR"}),
                new ParentCultures("gl",new string[]{"es-ES"}),
                new ParentCultures("kk",new string[]{"ru-RU"}),
                new ParentCultures("ky",new string[]{"ru-RU"}),
                new ParentCultures("lb",new string[]{"fr-FR"}),
                new ParentCultures("nn",new string[]{"nb-NO"}),
                new ParentCultures("quz",new string[]{"es-ES"}),
                new ParentCultures("tt",new string[]{"ru-RU"}),
                new ParentCultures("uz",new string[]{"ru-RU"}),
               };
            // this constructor is private to implement singleton functionality on class
            private ResourceManagerClass()
            {
                string strFilenamewithoutCulture = "Gfxres";
                // Culture resolution order: UI culture, then system default language, then the
                // registry FallBackLangID value or the parent-culture lookup, then en-US. Each
                // later step runs only if Gfxres.<culture>.resources is missing from the system
                // directory.
                strCurrentCulture = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
                //For Chinese Hong Kong return string for Chinese Taiwan.
                if (strCurrentCulture == "zh-HK") { strCurrentCulture = "zh-TW"; }
                System.Text.StringBuilder szSysdir = new System.Text.StringBuilder(260);
                // Fills szSysdir with the system directory, up to 260 characters, which prefixes
                // every resource file path.
                Win32API.GetSystemDirectory(szSysdir, 260);

                string strFilenamewithoutExt = szSysdir + "/" + strFilenamewithoutCulture + "." + strCurrentCulture;
                try
                {
                    bool fExists = (System.IO.File.Exists(strFilenamewithoutExt + ".resources"));

                    if (!fExists)
                    {
                        strCurrentCulture = new System.Globalization.CultureInfo(Win32API.GetSystemDefaultLangID()).Name;
                        strFilenamewithoutExt = szSysdir + "/" + strFilenamewithoutCulture + "." + strCurrentCulture;
                    }
                    fExists = (System.IO.File.Exists(strFilenamewithoutExt + ".resources"));
                    if (!fExists)
                    {
                        Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine;
                        rk = rk.OpenSubKey(resourcePath); 
                        if (rk != null)
                        {
                            Object data;                            
                            data = rk.GetValue(strFallBackLanguage);
                            if (data != null)
                            {
                                string strLanguage = (string)data;
                                // A FallBackLangID code not found in the array leaves
                                // strCurrentCulture unchanged, and the parent-culture lookup is
                                // not tried in that case.
                                for (int index = 0; index < threeCharLangArray.Length; index++)
                                {
                                    if (strLanguage == threeCharLangArray[index])
                                    {
                                        strCurrentCulture = twoCharLangArray[index];
                                        break;
                                    }
                                }
                            }
                            //Check for parent cultures. Microsoft has classified certain cultures as parent cultures
                            //and the code above will not be able to pick the appropriate language.
                            else if(!(GetParentCulture(ref strCurrentCulture)))
                            {
                                strCurrentCulture = "en-US";
                            }
                                rk.Close();
                        }
                         //Check for parent cultures. Microsoft has classified certain cultures as parent cultures
                            //and the code above will not be able to pick the appropriate language.
                        else if(!(GetParentCulture(ref strCurrentCulture)))
                        {
                                strCurrentCulture = "en-US";
                        }
                        // The rebuilt path is not checked for existence again. The probe below
                        // catches a missing file.
                        strFilenamewithoutExt = szSysdir + "/" + strFilenamewithoutCulture + "." + strCurrentCulture;
                    }
                    // Creating the manager does not open the file. The GetString("OK") probe
                    // forces a read, so a missing or unreadable file throws here and switches to
                    // the en-US file.
                    rm = System.Resources.ResourceManager.CreateFileBasedResourceManager(strFilenamewithoutExt, ".", null);
                    
                    try
                    {
                        rm.GetString("OK");
                    }
                    catch (Exception e)
                    {
                        //Defaulting to english
                        rm = System.Resources.ResourceManager.CreateFileBasedResourceManager(szSysdir + "/" + strFilenamewithoutCulture + ".en-US", ".", null);
                        strCurrentCulture = "en-US";
                    }
                }
                catch (System.Exception e)
                {//Defaulting to english
                    // Any earlier failure, such as an unsupported language ID in the CultureInfo
                    // constructor or a registry error, also lands on en-US.
                    rm = System.Resources.ResourceManager.CreateFileBasedResourceManager(szSysdir + "/" + strFilenamewithoutCulture + ".en-US", ".", null);
                    strCurrentCulture = "en-US";
                }

                try
                {
                    string resourcekeypath = resourcePath + strCurrentCulture;
                    // Tries the culture-specific subkey first, e.g. the resource path plus
                    // "de-DE", then the base resource key. A failure to open either leaves
                    // resourceskey null.
                    resourceskey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(resourcekeypath);
                    if (resourceskey == null)//Registry not found for specified culture. Use default culture.
                    {
                        resourcekeypath = resourcePath;
                        resourceskey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(resourcekeypath);
                    }
                }

                catch (Exception e)
                {
                    //unable to open registry, do nothing and return empty strings.
                }


            }

            #region Determine Parent Language/Culture
            /// <summary>
            /// Reads the parent of the thread's UI culture and ignores the incoming value. It
            /// overwrites strCurrentCulture only on a match and returns whether one was found.
            /// </summary>
            public bool GetParentCulture(ref string strCurrentCulture)
            {
                string parentCulture = Thread.CurrentThread.CurrentUICulture.Parent.Name;
                bool returnVal = false;
                //Check two letter language array to determine correct language
                int index = 0;
                for (index = 0; index < twoCharLangArray.Length; index++)
                {
                    // Substring match that takes the first hit in array order, so parent "pt"
                    // picks "pt-BR" before "pt-PT". The length check keeps the invariant culture's
                    // empty name from matching everything.
                    if (parentCulture.Length > 0 && twoCharLangArray[index].Contains(parentCulture))
                    {
                        strCurrentCulture = twoCharLangArray[index];
                        returnVal = true;
                        break;
                    }
                }

                if (!returnVal)//Search in parent cultures
                {
                    for (int parentCulturesIndex = 0; parentCulturesIndex < parentCultures.Length; parentCulturesIndex++)
                    {
                        // Second pass through the neutral-culture table, e.g. parent "eu" becomes
                        // "es-ES". LIPCultureName values are distinct, so at most one entry
                        // matches even though the loop does not break.
                        if (parentCulture.Equals(parentCultures[parentCulturesIndex].LIPCultureName))
                        {
                            //The first entry is used as default for the parent culture.
                            strCurrentCulture = parentCultures[parentCulturesIndex].parentCulturesList[0];
                            returnVal = true;
                        }
                    }
                }
                return returnVal;
            }
            #endregion
            /// <summary>
            /// Closes the registry key when the instance is finalized. The static reference keeps
            /// it alive until the process ends.
            /// </summary>
            ~ResourceManagerClass()
            {
                if (resourceskey != null)
                {
                    resourceskey.Close();
                }
            }
            public static ResourceManagerClass GetResourceManagerInstance
            {
                get
                {
                    if (ResourceManagerInstance == null)
                    {
                        ResourceManagerInstance = new ResourceManagerClass();
                    }

                    return (ResourceManagerInstance);
                }
            }
            /// <summary>
            /// The registry value wins if it is a non-null string. Otherwise the resource file is
            /// read, with "Can't load resource" for a missing key. "Not Available" remains only
            /// when no registry key is open and the file lookup throws or rm is null. If the key is
            /// open but lacks the value, strOut is already null, and a failed file lookup returns
            /// null.
            /// </summary>
            public string GetString(string strKey)
            {
                bool fResolved = false;
                string strOut = "Not Available";
                try
                {
                    try
                    {
                        if (resourceskey != null)
                        {
                            // A value that is not a string makes this cast throw, which the empty
                            // catch absorbs while leaving strOut as "Not Available".
                            strOut = (string)resourceskey.GetValue(strKey);
                            if (strOut != null)
                            {
                                fResolved = true;
                            }
                        }
                    }
                    catch (System.Exception)
                    {
                    }

                    if (!fResolved)
                    {
                        try
                        {
                            if (rm != null)
                            {
                                strOut = rm.GetString(strKey);
                                if (strOut == null)
                                {
                                    strOut = strNoResourceFound;
                                }
                            }
                        }
                        catch (System.Exception)
                        {
                        }
                    }
                }//end try
                catch (System.Exception)
                {
                }

                return (strOut);
            }

            /// <summary>
            /// True only for a non-null string value, so an empty string still counts as
            /// customized. A missing key or value, or a non-string value that makes the cast throw,
            /// gives false.
            /// </summary>
            public bool GetCustomizationStatus(string strKey)
            {
                bool fResolved = false;
                string strOut = "Not Available";
                try
                {
                    if (resourceskey != null)
                    {
                        strOut = (string)resourceskey.GetValue(strKey);
                        if (strOut != null)
                        {
                            fResolved = true;
                        }
                    }
                }
                catch (System.Exception)
                {
                }
                return (fResolved);
            }
        }
        #endregion
        #endregion
        /// <summary>
        /// Pairs a device ID or mask with display text. DevSerialList looks entries up by exact
        /// u32Value, and ToString supplies the text appended to names.
        /// </summary>
        public class CIntStringPair
        {
            public uint u32Value;
            private string StdString;

            public CIntStringPair(uint u32Std, string StdString)
            {
                this.u32Value = u32Std;
                this.StdString = StdString;
            }

            public override string ToString()
            {
                return StdString;
            }

            /// <summary>
            /// True if any bit of u32Value is in the given mask. For example, u32Value 0x4 with
            /// mask 0x6 gives true, and with mask 0x3 gives false.
            /// </summary>
            public bool IsSupported(uint u32SupportedStd)
            {
                return (0 != (u32SupportedStd & u32Value));
            }
        }
    }
}
