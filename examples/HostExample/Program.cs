// The host's part: sets up the service-layer stand-in's adapter, then drives gfxFunc through a
// device query and the custom-mode jobs, printing what each request leaves behind.
using System;
using System.Linq;
using System.Text;
using CustomModeApp;
using GfxUIMetro;
using ServiceLibrary;

namespace HostExample
{
    class Program
    {
        static void Main()
        {
            // Adapter.Current is set before any display is added and before any request runs,
            // because the driver calls behind each request read this in-memory adapter.
            Adapter.Current = new Adapter { ViewType = eViewType.EXTENDED };
            AddDisplay(CDisplayConfig.eDevices.LFP1, "Internal Panel", false, false);
            AddDisplay(CDisplayConfig.eDevices.DFP1, "HDMI Monitor", true, false);
            AddDisplay(CDisplayConfig.eDevices.DFP2, "USB Monitor", false, true);
            Run();
        }

        /// <summary>
        /// Builds one connected display whose ID bit comes from its eDevices entry. It gets two
        /// modes, 720p and 1080p, and shows 1080p. It is then appended to Adapter.Current.
        /// </summary>
        static void AddDisplay(CDisplayConfig.eDevices device, string name, bool hdmi, bool displayLink)
        {
            // An EDID block whose first descriptor, at byte 54, is the monitor name (tag 0xFC).
            byte[] edid = new byte[128];
            // The descriptor starts at byte 54, so its tag sits at 54 + 3. Bytes 54 and 55 stay
            // zero, which the monitor-name reader requires.
            edid[57] = 0xFC;
            // The text starts at 54 + 5 and ends at the line feed. For example, "HDMI Monitor" is
            // 12 characters, and with its line feed it fills the 13-byte field exactly.
            Encoding.ASCII.GetBytes((name + "\n").PadRight(13)).CopyTo(edid, 59);
            // Entry i of eDevices is bit i, so LFP1 gives 0x2, DFP1 gives 0x8 and DFP2 gives 0x10.
            AdapterDisplay display = new AdapterDisplay { DeviceID = 1u << (int)device, IsHDMI = hdmi, IsDisplayLink = displayLink, Edid = edid };
            display.Modes.Add(new CDisplayConfig.CMode { U32XResolution = 1280, U32YResolution = 720, U16RefreshRate = 60 });
            display.Modes.Add(new CDisplayConfig.CMode { U32XResolution = 1920, U32YResolution = 1080, U16RefreshRate = 60 });
            // A non-null current mode is what makes the display count as active for the
            // configuration and topology queries.
            display.CurrentMode = display.Modes[1];
            Adapter.Current.Displays.Add(display);
        }

        /// <summary>
        /// Sends the requests in a fixed order: device query, custom-mode devices, add, list,
        /// timing, remove, list. Each request sets the shared settings objects before Call and
        /// reads results from them afterwards.
        /// </summary>
        static void Run()
        {
            ApplyAnimationBase.AnimateApply += visibility => Console.WriteLine("apply animation: " + visibility);
            gfxFunc gfx = new gfxFunc();
            DisplaySettings settings = gfx.m_builder.DisplaySettings;
            CCustomModes customModes = settings.CustomModes;
            // This is 0x8, the DFP1 display that AddDisplay marked as HDMI.
            uint hdmiMonitor = 1u << (int)CDisplayConfig.eDevices.DFP1;

            settings.DeviceData.IsServiceReq = Utils.CUI_FLAG_SETTING;
            Call(gfx);
            // With these three displays, the adapter's device IDs OR together into 0x1A.
            Console.WriteLine("AvailableDevices 0x{0:X}, HDMI 0x{1:X}, USB 0x{2:X}, DFP 0x{3:X}", settings.DeviceData.AvailableDevices, Utils.HDMIIDs, Utils.USBIDs, Utils.DFPIDs);
            foreach (Utils.CIntStringPair pair in Utils.DevSerialList)
            {
                Console.WriteLine("  0x{0:X}: {1}", pair.ID, pair.Name);
            }

            customModes.IsServiceReq = Utils.CUI_FLAG_CUSTOMMODE;
            customModes.Flags = Utils.CUI_FLAG_GET_DEVICES;
            Call(gfx);
            foreach (CCustomModeDevice dev in customModes.DeviceList)
            {
                Console.WriteLine("custom modes on {0}: {1}", dev, string.Join(", ", dev.SupportedStandards));
            }

            customModes.IsServiceReq = Utils.CUI_FLAG_SET_CUSTOM;
            customModes.Flags = Utils.CUI_FLAG_BASIC_MODE;
            customModes.DisplayDev.U32DeviceID = hdmiMonitor;
            customModes.BasicCustomMode.Mode = new CDisplayConfig.CBasicCustomMode { U32XResolution = 1600, U32YResolution = 900, U16RefreshRate = 60 };
            Call(gfx);
            Console.WriteLine("add 1600x900@60: error code {0}", customModes.BasicCustomMode.ErrorCode);

            ListBasicModes(gfx, customModes);

            customModes.IsServiceReq = Utils.CUI_FLAG_CUSTOMMODE;
            customModes.Flags = Utils.CUI_FLAG_GET_TIMING;
            // The timing query takes the mode just added. Under the stub's blanking rule,
            // 1600x900@60 gives H 1600/2000, V 900/948 and 113760 kHz.
            customModes.AdvCustomMode.BasicMode = customModes.BasicCustomMode.Mode;
            Call(gfx);
            CDisplayConfig.CAdvancedCustomMode timing = customModes.AdvCustomMode.AdvMode;
            Console.WriteLine("timing: {0} kHz, H {1}/{2}, V {3}/{4}", timing.U32PixelClock, timing.U32HActive, timing.U32HTotal, timing.U32VActive, timing.U32VTotal);

            customModes.IsServiceReq = Utils.CUI_FLAG_SET_CUSTOM;
            customModes.Flags = Utils.CUI_FLAG_REMOVE_MODE | Utils.CUI_FLAG_BASIC_MODE;
            // Clearing first keeps entries from any earlier removal out of this request.
            customModes.BasicCustomMode.RemoveModes.Clear();
            customModes.BasicCustomMode.RemoveModes.Add(0);
            Call(gfx);
            ListBasicModes(gfx, customModes);
        }

        /// <summary>
        /// Resets both IsServiceReq and Flags to a plain basic-mode query, so the previous
        /// SET_CUSTOM request is not sent again. It then prints the added modes as WxH@rate.
        /// </summary>
        static void ListBasicModes(gfxFunc gfx, CCustomModes customModes)
        {
            customModes.IsServiceReq = Utils.CUI_FLAG_CUSTOMMODE;
            customModes.Flags = Utils.CUI_FLAG_BASIC_MODE;
            Call(gfx);
            Console.WriteLine("basic modes: [{0}]", string.Join(", ", customModes.BasicCustomMode.AddedModes.Select(m => m.U32XResolution + "x" + m.U32YResolution + "@" + m.U16RefreshRate)));
        }

        static void Call(gfxFunc gfx)
        {
            // Every request sends the same DisplaySettings object. A reference written back
            // through ref changes only this local, so the host goes on reading the fields of
            // gfx.m_builder.DisplaySettings.
            object request = gfx.m_builder.DisplaySettings;
            gfx.callServiceLayer(ref request);
        }
    }
}
