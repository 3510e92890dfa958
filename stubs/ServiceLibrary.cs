// Stand-in for the display service layer (namespace ServiceLibrary) and the graphics driver
// behind it, with only the members that CustomModeApp calls. The data types do their real work;
// the driver is a device and is not rebuilt: CDisplayConfig's driver calls and Settings answer
// from the in-memory Adapter.Current, which the host (the example) or a test sets up.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ServiceLibrary
{
    /// <summary>
    /// One display connected to the in-memory adapter.
    /// </summary>
    public class AdapterDisplay
    {
        public uint DeviceID;
        public bool IsHDMI;
        public bool IsDisplayLink;
        /// <summary>The 128-byte EDID block, or null when the display gives none.</summary>
        public byte[] Edid;
        public List<CDisplayConfig.CMode> Modes = new List<CDisplayConfig.CMode>();
        /// <summary>The mode the display shows, or null when it is not active.</summary>
        public CDisplayConfig.CMode CurrentMode;
        public List<CDisplayConfig.CBasicCustomMode> BasicCustomModes = new List<CDisplayConfig.CBasicCustomMode>();
        public List<CDisplayConfig.CBasicCustomMode> AdvancedCustomModes = new List<CDisplayConfig.CBasicCustomMode>();

        internal List<CDisplayConfig.CBasicCustomMode> CustomModes(uint flag)
        {
            return flag == CDisplayConfig.ADVANCED_CUSTOM_MODE ? AdvancedCustomModes : BasicCustomModes;
        }
    }

    /// <summary>
    /// The graphics adapter that the driver calls read.
    /// </summary>
    public class Adapter
    {
        public static Adapter Current = new Adapter();

        public List<AdapterDisplay> Displays = new List<AdapterDisplay>();
        public eViewType ViewType;
        /// <summary>Null when the driver information cannot be read.</summary>
        public GRAPHICS_FAMILY? Family;
        public bool IsIrisGraphics;

        internal AdapterDisplay Find(uint deviceID)
        {
            return Displays.FirstOrDefault(d => d.DeviceID == deviceID);
        }

        internal List<AdapterDisplay> Active()
        {
            return Displays.Where(d => d.CurrentMode != null).Take(CDisplayConfig.U16NMAXPATHS).ToList();
        }
    }

    public enum eViewType
    {
        SINGLE,
        CLONE,
        EXTENDED,
    }

    public class CDevice
    {
        public uint U32DeviceID;

        public bool IsLFP()
        {
            return IsIn(CDisplayConfig.eDevices.LFP1, CDisplayConfig.eDevices.LFP2);
        }

        public bool IsDFP()
        {
            return IsIn(CDisplayConfig.eDevices.DFP1, CDisplayConfig.eDevices.DFP4);
        }

        // Keeps the runtime type, so a subclass's copy can be cast back.
        public object Clone()
        {
            return MemberwiseClone();
        }

        bool IsIn(CDisplayConfig.eDevices first, CDisplayConfig.eDevices last)
        {
            uint mask = (2u << (int)last) - (1u << (int)first);
            return (U32DeviceID & mask) != 0;
        }
    }

    /// <summary>
    /// A control's value: its range, default and current setting.
    /// </summary>
    public class Values
    {
        public int Min;
        public int Max;
        public int Default;
        public int Current;

        public object Clone()
        {
            return MemberwiseClone();
        }
    }

    public class MCCS
    {
    }

    public class MCCSConstants
    {
    }

    public class TVParam
    {
    }

    public class DPTopology
    {
    }

    public class CheckBoxFeature
    {
    }

    public class SDVO_ENCODER_DATA
    {
    }

    public enum GRAPHICS_FAMILY
    {
        FAMILY_A,
        FAMILY_B,
        FAMILY_C,
    }

    public class GRAPHICS_FAMILY_NAME
    {
        public GRAPHICS_FAMILY eFamilyName;
    }

    public class Settings
    {
        public static bool GetDisplayDriverInformation(ref GRAPHICS_FAMILY_NAME info)
        {
            if (Adapter.Current.Family == null)
            {
                return false;
            }
            info.eFamilyName = Adapter.Current.Family.Value;
            return true;
        }

        public static bool IsIrisGraphics()
        {
            return Adapter.Current.IsIrisGraphics;
        }
    }

    public class PowerInfo
    {
        public object Clone()
        {
            return MemberwiseClone();
        }
    }

    public class ColorFeature : Values
    {
    }

    public class GamutExpansion : Values
    {
    }

    public class GammaRamp
    {
        public ushort[] Red = new ushort[256];
        public ushort[] Green = new ushort[256];
        public ushort[] Blue = new ushort[256];

        public object Clone()
        {
            return new GammaRamp { Red = (ushort[])Red.Clone(), Green = (ushort[])Green.Clone(), Blue = (ushort[])Blue.Clone() };
        }
    }

    public class ColorInfo
    {
        public GammaRamp gammaRamp = new GammaRamp();
        public bool bGammaSupport;
        public bool bHLSSupport;
        public int selectedColor;
        public CDevice device = new CDevice();
        public ColorFeature Gamma = new ColorFeature();
        public ColorFeature Brightness = new ColorFeature();
        public ColorFeature Contrast = new ColorFeature();
        public ColorFeature Hue = new ColorFeature();
        public ColorFeature Saturation = new ColorFeature();
        /// <summary>Null when the display has no gamut expansion.</summary>
        public GamutExpansion gamutExpansion;
    }

    public class SrvMediaData
    {
        public class videoColor { public object Clone() { return MemberwiseClone(); } }
        public class videoQuality { public object Clone() { return MemberwiseClone(); } }
        public class videoScaling { public object Clone() { return MemberwiseClone(); } }
        public class videoGamut { public object Clone() { return MemberwiseClone(); } }

        public videoColor cColor = new videoColor();
        public videoQuality cQuality = new videoQuality();
        public videoScaling cScaling = new videoScaling();
        public videoGamut cGamut = new videoGamut();
        public uint uMediaCaps;
    }

    public class CEDID
    {
        public bool GetEDIDBlock(ref CEDID_V1_Block block)
        {
            AdapterDisplay display = Adapter.Current.Find(block.DsiplayDev.U32DeviceID);
            if (display == null || display.Edid == null)
            {
                return false;
            }
            block.Data = (byte[])display.Edid.Clone();
            return true;
        }

        public class CEDID_V1_Block
        {
            public CDevice DsiplayDev = new CDevice();
            public byte[] Data = new byte[128];

            /// <summary>
            /// The text of the monitor-name descriptor (tag 0xFC) among the four 18-byte
            /// descriptors from byte 54, up to its line feed; empty when there is none.
            /// </summary>
            public string MonitorName()
            {
                for (int offset = 54; offset < 126; offset += 18)
                {
                    if (Data[offset] == 0 && Data[offset + 1] == 0 && Data[offset + 3] == 0xFC)
                    {
                        return Encoding.ASCII.GetString(Data, offset + 5, 13).Split('\n')[0].TrimEnd();
                    }
                }
                return string.Empty;
            }
        }
    }

    public class CDisplayConfig
    {
        public const ushort U16NMAXPATHS = 3;

        // U32Flag values of the custom-mode calls, and AddCustomMode's result codes.
        public const uint BASIC_CUSTOM_MODE = 0x2;
        public const uint ADVANCED_CUSTOM_MODE = 0x4;
        public const uint CUSTOM_MODE_ADDED = 0;
        public const uint CUSTOM_MODE_EXISTS = 1;
        public const uint CUSTOM_MODE_INVALID = 2;

        /// <summary>
        /// Entry i is the device whose ID is bit i.
        /// </summary>
        public enum eDevices
        {
            CRT1,
            LFP1,
            LFP2,
            DFP1,
            DFP2,
            DFP3,
            DFP4,
            TV1,
            MAX,
        }

        public enum ModeInfoType
        {
            CURRENTMODE,
            ALLSUPPORTEDMODES,
            NOMODES,
        }

        public class CRectangle
        {
            public int ILeft;
            public int ITop;
            public int IRight;
            public int IBottom;
        }

        public class CScanRate
        {
            public ushort u16RefreshRate;
            public bool IsInterlaced;
        }

        public class CMode
        {
            public uint U32XResolution;
            public uint U32YResolution;
            public ushort U16RefreshRate;
            public bool BInterlaceFlag;

            public void Assign(CMode mode)
            {
                U32XResolution = mode.U32XResolution;
                U32YResolution = mode.U32YResolution;
                U16RefreshRate = mode.U16RefreshRate;
                BInterlaceFlag = mode.BInterlaceFlag;
            }

            public bool compareMode(CMode mode)
            {
                return U32XResolution == mode.U32XResolution && U32YResolution == mode.U32YResolution &&
                       U16RefreshRate == mode.U16RefreshRate && BInterlaceFlag == mode.BInterlaceFlag;
            }
        }

        public class CBasicCustomMode : CMode
        {
        }

        /// <summary>
        /// A mode's full timing; the pixel clock is in kHz.
        /// </summary>
        public class CAdvancedCustomMode
        {
            public uint U32PixelClock;
            public uint U32HActive;
            public uint U32HTotal;
            public uint U32HSyncStart;
            public uint U32HSyncWidth;
            public uint U32VActive;
            public uint U32VTotal;
            public uint U32VSyncStart;
            public uint U32VSyncWidth;
            public bool BInterlaced;

            public void Assign(CAdvancedCustomMode mode)
            {
                U32PixelClock = mode.U32PixelClock;
                U32HActive = mode.U32HActive;
                U32HTotal = mode.U32HTotal;
                U32HSyncStart = mode.U32HSyncStart;
                U32HSyncWidth = mode.U32HSyncWidth;
                U32VActive = mode.U32VActive;
                U32VTotal = mode.U32VTotal;
                U32VSyncStart = mode.U32VSyncStart;
                U32VSyncWidth = mode.U32VSyncWidth;
                BInterlaced = mode.BInterlaced;
            }
        }

        public class COpMode
        {
            public eViewType ViewType;
            public ushort U16NActiveDevices;

            public bool IsClone
            {
                get { return ViewType == eViewType.CLONE; }
            }
        }

        public class CDisplayCfg
        {
            public CDevice DisplayDev = new CDevice();
            public CMode Resolution = new CMode();
            public CRectangle Position = new CRectangle();
        }

        public class CSystemConfig
        {
            public COpMode OpMode = new COpMode();
            public CDisplayCfg[] DispCfg = Enumerable.Range(0, U16NMAXPATHS).Select(i => new CDisplayCfg()).ToArray();
        }

        public class CConfigElements
        {
            public CDevice[] Devices = Enumerable.Range(0, U16NMAXPATHS).Select(i => new CDevice()).ToArray();
        }

        public class CConfig
        {
            public COpMode OpMode = new COpMode();
            public CConfigElements ConfigElements = new CConfigElements();
        }

        public class CAvailableConfigs
        {
            public List<CConfig> Configs = new List<CConfig>();
        }

        public class CDeviceInfo
        {
            public CDevice DisplayDev = new CDevice();
            public bool bIsDisplayLinkDevice;
            public bool bIsHDMIDevice;
        }

        public class CCustomModeList
        {
            public CDevice DisplayDev = new CDevice();
            public uint U32Flag;
            public List<CBasicCustomMode> Modelist = new List<CBasicCustomMode>();
        }

        public class CCustomModeTiming
        {
            public CDevice DisplayDev = new CDevice();
            public CBasicCustomMode BasicMode = new CBasicCustomMode();
            public CAdvancedCustomMode AdvMode = new CAdvancedCustomMode();
        }

        public class CCustomModeInfo
        {
            public CDevice DisplayDev = new CDevice();
            public uint U32Flag;
            public CBasicCustomMode BasicMode = new CBasicCustomMode();
            public CAdvancedCustomMode AdvMode = new CAdvancedCustomMode();
            public bool BForceModeAddition;
        }

        /// <summary>
        /// Modes by width, height, refresh rate and interlacing.
        /// </summary>
        public class CSortedModeList : List<CMode>
        {
        }

        public class CThreePipe_CSortedModeList
        {
            public CSortedModeList[] Pipes = Enumerable.Range(0, U16NMAXPATHS).Select(i => new CSortedModeList()).ToArray();
        }

        public class CPathInfo
        {
            public CDevice TargetDevice = new CDevice();
            public ModeInfoType EModeInfoType;
            public CMode currentMode = new CMode();
        }

        public class CTopology
        {
            public COpMode OpMode = new COpMode();
            public uint U32NumOfPaths;
            public List<CPathInfo> PathInfo = new List<CPathInfo>();

            public static CTopology DeepCopy(CTopology source)
            {
                CTopology copy = new CTopology { U32NumOfPaths = source.U32NumOfPaths };
                copy.OpMode.ViewType = source.OpMode.ViewType;
                copy.OpMode.U16NActiveDevices = source.OpMode.U16NActiveDevices;
                foreach (CPathInfo path in source.PathInfo)
                {
                    CPathInfo pathCopy = new CPathInfo { EModeInfoType = path.EModeInfoType };
                    pathCopy.TargetDevice = (CDevice)path.TargetDevice.Clone();
                    pathCopy.currentMode.Assign(path.currentMode);
                    copy.PathInfo.Add(pathCopy);
                }
                return copy;
            }
        }

        public uint GetAvailableDevices()
        {
            return Adapter.Current.Displays.Aggregate(0u, (ids, d) => ids | d.DeviceID);
        }

        public bool GetConfiguration(ref CSystemConfig config)
        {
            List<AdapterDisplay> active = Adapter.Current.Active();
            config.OpMode.ViewType = Adapter.Current.ViewType;
            config.OpMode.U16NActiveDevices = (ushort)active.Count;
            int left = 0;
            for (int i = 0; i < active.Count; i++)
            {
                CMode mode = active[i].CurrentMode;
                CDisplayCfg cfg = config.DispCfg[i];
                cfg.DisplayDev.U32DeviceID = active[i].DeviceID;
                cfg.Resolution.Assign(mode);
                // Extended view puts the displays side by side; the other views show each at the
                // origin.
                cfg.Position.ILeft = left;
                cfg.Position.ITop = 0;
                cfg.Position.IRight = left + (int)mode.U32XResolution;
                cfg.Position.IBottom = (int)mode.U32YResolution;
                if (Adapter.Current.ViewType == eViewType.EXTENDED)
                {
                    left += (int)mode.U32XResolution;
                }
            }
            return active.Count > 0;
        }

        public bool GetConfiguration(ref CTopology topology)
        {
            List<AdapterDisplay> active = Adapter.Current.Active();
            topology.OpMode.ViewType = Adapter.Current.ViewType;
            topology.OpMode.U16NActiveDevices = (ushort)active.Count;
            topology.U32NumOfPaths = (uint)active.Count;
            topology.PathInfo.Clear();
            foreach (AdapterDisplay display in active)
            {
                CPathInfo path = new CPathInfo { EModeInfoType = ModeInfoType.CURRENTMODE };
                path.TargetDevice.U32DeviceID = display.DeviceID;
                path.currentMode.Assign(display.CurrentMode);
                topology.PathInfo.Add(path);
            }
            return active.Count > 0;
        }

        /// <summary>
        /// Each connected device alone, then all of them (up to U16NMAXPATHS) in clone and in
        /// extended view.
        /// </summary>
        public bool GetTotalConfig(ref CAvailableConfigs configs)
        {
            uint[] ids = Adapter.Current.Displays.Select(d => d.DeviceID).Take(U16NMAXPATHS).ToArray();
            configs.Configs.Clear();
            foreach (uint id in ids)
            {
                configs.Configs.Add(NewConfig(eViewType.SINGLE, id));
            }
            if (ids.Length > 1)
            {
                configs.Configs.Add(NewConfig(eViewType.CLONE, ids));
                configs.Configs.Add(NewConfig(eViewType.EXTENDED, ids));
            }
            return ids.Length > 0;
        }

        static CConfig NewConfig(eViewType view, params uint[] ids)
        {
            CConfig config = new CConfig();
            config.OpMode.ViewType = view;
            config.OpMode.U16NActiveDevices = (ushort)ids.Length;
            for (int i = 0; i < ids.Length; i++)
            {
                config.ConfigElements.Devices[i].U32DeviceID = ids[i];
            }
            return config;
        }

        public bool GetDisplayDeviceInfo(ref CDeviceInfo info)
        {
            AdapterDisplay display = Adapter.Current.Find(info.DisplayDev.U32DeviceID);
            if (display == null)
            {
                return false;
            }
            info.bIsHDMIDevice = display.IsHDMI;
            info.bIsDisplayLinkDevice = display.IsDisplayLink;
            return true;
        }

        public bool GetCustomModes(ref CCustomModeList list)
        {
            AdapterDisplay display = Adapter.Current.Find(list.DisplayDev.U32DeviceID);
            if (display == null)
            {
                return false;
            }
            list.Modelist.AddRange(display.CustomModes(list.U32Flag).Select(m => Copy(m)));
            return true;
        }

        /// <summary>
        /// A simple blanking rule: a quarter of the width, in whole 8-pixel cells, and a
        /// twentieth of the height plus 3 lines; the sync pulses start a little past the active
        /// area.
        /// </summary>
        public bool GetCustomModeTiming(ref CCustomModeTiming timing)
        {
            CBasicCustomMode mode = timing.BasicMode;
            if (Adapter.Current.Find(timing.DisplayDev.U32DeviceID) == null || !IsValid(mode))
            {
                return false;
            }
            uint hBlank = (mode.U32XResolution / 4 + 7) / 8 * 8;
            uint vBlank = mode.U32YResolution / 20 + 3;
            CAdvancedCustomMode adv = timing.AdvMode;
            adv.U32HActive = mode.U32XResolution;
            adv.U32HTotal = mode.U32XResolution + hBlank;
            adv.U32HSyncStart = mode.U32XResolution + hBlank / 4;
            adv.U32HSyncWidth = hBlank / 4;
            adv.U32VActive = mode.U32YResolution;
            adv.U32VTotal = mode.U32YResolution + vBlank;
            adv.U32VSyncStart = mode.U32YResolution + 1;
            adv.U32VSyncWidth = 3;
            adv.U32PixelClock = (uint)((ulong)adv.U32HTotal * adv.U32VTotal * mode.U16RefreshRate / 1000);
            adv.BInterlaced = mode.BInterlaceFlag;
            return true;
        }

        /// <summary>
        /// Stores the basic mode, or the mode that the advanced timing gives, in the device's list
        /// that U32Flag names, and writes the result code back into U32Flag.
        /// </summary>
        public bool AddCustomMode(ref CCustomModeInfo info)
        {
            AdapterDisplay display = Adapter.Current.Find(info.DisplayDev.U32DeviceID);
            CBasicCustomMode mode = info.U32Flag == ADVANCED_CUSTOM_MODE ? FromTiming(info.AdvMode) : Copy(info.BasicMode);
            if (display == null || !IsValid(mode))
            {
                info.U32Flag = CUSTOM_MODE_INVALID;
                return false;
            }
            List<CBasicCustomMode> modes = display.CustomModes(info.U32Flag);
            if (modes.Any(m => m.compareMode(mode)))
            {
                info.U32Flag = info.BForceModeAddition ? CUSTOM_MODE_ADDED : CUSTOM_MODE_EXISTS;
                return info.BForceModeAddition;
            }
            modes.Add(mode);
            info.U32Flag = CUSTOM_MODE_ADDED;
            return true;
        }

        public bool RemoveCustomModes(ref CCustomModeList list)
        {
            AdapterDisplay display = Adapter.Current.Find(list.DisplayDev.U32DeviceID);
            if (display == null)
            {
                return false;
            }
            foreach (CBasicCustomMode mode in list.Modelist)
            {
                display.BasicCustomModes.RemoveAll(m => m.compareMode(mode));
                display.AdvancedCustomModes.RemoveAll(m => m.compareMode(mode));
            }
            return true;
        }

        /// <summary>
        /// Fills each path's pipe as its EModeInfoType says: every mode its device supports
        /// (custom modes included), its current mode alone, or none.
        /// </summary>
        public bool getGraphicsModes(ref CTopology topology, ref CThreePipe_CSortedModeList modes)
        {
            if (modes == null)
            {
                modes = new CThreePipe_CSortedModeList();
            }
            for (int i = 0; i < topology.U32NumOfPaths && i < U16NMAXPATHS; i++)
            {
                CPathInfo path = topology.PathInfo[i];
                IEnumerable<CMode> pathModes = Enumerable.Empty<CMode>();
                AdapterDisplay display = Adapter.Current.Find(path.TargetDevice.U32DeviceID);
                if (path.EModeInfoType == ModeInfoType.ALLSUPPORTEDMODES && display != null)
                {
                    pathModes = display.Modes.Concat(display.BasicCustomModes).Concat(display.AdvancedCustomModes);
                }
                else if (path.EModeInfoType == ModeInfoType.CURRENTMODE)
                {
                    pathModes = new[] { path.currentMode };
                }
                modes.Pipes[i].Clear();
                modes.Pipes[i].AddRange(pathModes.Select(m => (CMode)Copy(m))
                    .OrderBy(m => m.U32XResolution).ThenBy(m => m.U32YResolution)
                    .ThenBy(m => m.U16RefreshRate).ThenBy(m => m.BInterlaceFlag));
            }
            return true;
        }

        static CBasicCustomMode Copy(CMode mode)
        {
            CBasicCustomMode copy = new CBasicCustomMode();
            copy.Assign(mode);
            return copy;
        }

        static CBasicCustomMode FromTiming(CAdvancedCustomMode timing)
        {
            ulong frame = (ulong)timing.U32HTotal * timing.U32VTotal;
            return new CBasicCustomMode
            {
                U32XResolution = timing.U32HActive,
                U32YResolution = timing.U32VActive,
                U16RefreshRate = frame == 0 ? (ushort)0 : (ushort)Math.Round(timing.U32PixelClock * 1000.0 / frame),
                BInterlaceFlag = timing.BInterlaced,
            };
        }

        static bool IsValid(CMode mode)
        {
            return mode.U32XResolution != 0 && mode.U32YResolution != 0 && mode.U16RefreshRate != 0;
        }
    }
}
