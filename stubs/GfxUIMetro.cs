// Stand-in for the host application (namespace GfxUIMetro) that loads CustomModeApp: the host's
// utilities and its adapter information, with only the members that the library calls. It is
// not the host; the example (examples/HostExample) plays the host's part around it.
using System.Collections.Generic;
using ServiceLibrary;

namespace GfxUIMetro
{
    public static class Utils
    {
        // IsServiceReq values. FuncBaseClass shows the apply animation for bit 0x2, so only the
        // request that changes the display (SET_CUSTOM) has it; the queries do not.
        public const uint CUI_FLAG_NONE = 0x0;
        public const uint CUI_FLAG_SETTING = 0x1;
        public const uint CUI_FLAG_SET_CUSTOM = 0x2;
        public const uint CUI_FLAG_CUSTOMMODE = 0x4;

        // CustomModes.Flags values. The basic and advanced bits go on to the service layer as
        // U32Flag, so they are the service layer's own.
        public const uint CUI_FLAG_GET_DEVICES = 0x1;
        public const uint CUI_FLAG_BASIC_MODE = CDisplayConfig.BASIC_CUSTOM_MODE;
        public const uint CUI_FLAG_ADV_MODE = CDisplayConfig.ADVANCED_CUSTOM_MODE;
        public const uint CUI_FLAG_REMOVE_MODE = 0x8;
        public const uint CUI_FLAG_GET_TIMING = 0x10;

        // Every device before the TV takes custom modes: monitors, built-in and digital displays.
        public const uint CUSTOMMODE_ALL_DEV = (1u << (int)CDisplayConfig.eDevices.TV1) - 1;

        public static bool bShowExceptoin;

        public enum DFP_TYPES
        {
            DVI,
            HDMI,
            DISPLAYPORT,
        }

        public class CIntStringPair
        {
            public uint ID;
            public string Name;

            public CIntStringPair(uint id, string name)
            {
                ID = id;
                Name = name;
            }
        }

        // The connected devices' names, as the library last found them.
        public static List<CIntStringPair> DevSerialList = new List<CIntStringPair>();

        // The device-ID masks that the library last published.
        public static uint AllDevIDs { get; private set; }
        public static uint HDMIIDs { get; private set; }
        public static uint USBIDs { get; private set; }
        public static uint DFPIDs { get; private set; }

        public static void SetALL_DEV_IDs(uint ids) { AllDevIDs = ids; }
        public static void SetHDMIIDs(uint ids) { HDMIIDs = ids; }
        public static void SetUSBIDs(uint ids) { USBIDs = ids; }
        public static void SetDFPIDs(uint ids) { DFPIDs = ids; }

        static readonly Dictionary<string, string> Resources = new Dictionary<string, string>
        {
            { "CustomModeStandardGTF", "GTF" },
            { "CustomModeStandardCVT", "CVT" },
            { "CustomModeStandardCVTRB", "CVT-RB" },
            { "CustomModeStandardCEA861B", "CEA-861-B" },
            { "ApplicationName", "Display Settings" },
            { "ApplicationNameForIris", "Display Settings Plus" },
        };

        public static string LoadResource(string key)
        {
            return Resources[key];
        }

        static readonly Dictionary<string, string> DeviceKinds = new Dictionary<string, string>
        {
            { "CRT", "Monitor" },
            { "LFP", "Built-in Display" },
            { "DFP", "Digital Display" },
            { "TV", "Television" },
        };

        /// <summary>
        /// The kind of display and its number, from the device ID's bit: 0x10 (DFP2) gives
        /// "Digital Display 2".
        /// </summary>
        public static string GetDeviceDisplayStrings(uint deviceID)
        {
            int bit = 0;
            while ((deviceID >> bit) > 1)
            {
                bit++;
            }
            string name = ((CDisplayConfig.eDevices)bit).ToString();
            string kind = name.TrimEnd("0123456789".ToCharArray());
            return DeviceKinds[kind] + " " + name.Substring(kind.Length);
        }
    }

    public class AdapterInformation
    {
    }
}
