/*
 * Answers requests from the app controller by reading and writing the DisplaySettings object owned
 * by a Builder. callServiceLayer passes DisplaySettings requests to ServiceDisplaySettings, which
 * checks request flags on DeviceData and CustomModes to choose its work. It can refresh the
 * current display configuration and classify the attached devices into USB, HDMI and other DFP ID
 * masks. It can also list devices with their custom-mode standards, read custom modes and their
 * timing, and add or remove custom modes. Results go back into the builder's settings and into
 * static lists and masks on GfxUIMetro.Utils, and static helpers report the graphics family and
 * the application name.
 */
using System;
using ServiceLibrary;
using System.Windows;


namespace CustomModeApp
{
    /// <summary>
    /// Holds one Builder, created in the constructor, whose DisplaySettings instance every service
    /// call reads and writes.
    /// </summary>
    public class gfxFunc
    {
        public Builder m_builder;

        public gfxFunc()
        {
            m_builder = new Builder();
        }
        // Connection with app controller
        public object callServiceLayer(ref object aService)
        {
            // Only DisplaySettings requests are serviced; any other object, including null, fails
            // the type test and comes back untouched.
            if (aService is DisplaySettings)
            {
                // Call service layer function and return values
                ServiceDisplaySettings(ref aService);
            }
            // The same reference goes back to the caller, because ServiceDisplaySettings never
            // reassigns its argument and writes its results into m_builder.DisplaySettings
            // instead.
            return aService;
        }

        /// <summary>
        /// Reads and writes m_builder.DisplaySettings and never reads dispSettings. A device
        /// section and a custom-mode section each run only when their own IsServiceReq flag
        /// matches, and both can run in one call.
        /// </summary>
        public void ServiceDisplaySettings(ref Object dispSettings)
		{
            DisplaySettings settingsObj = m_builder.DisplaySettings;
            CDeviceData DeviceData = settingsObj.DeviceData;
            CResolutionData ResolutionData = settingsObj.ResolutionData;
            CCustomModes CustomModes = settingsObj.CustomModes;
			CDisplayConfig displayConfig = new CDisplayConfig();
			// Reused for each device-name entry added to DevSerialList below.
			GfxUIMetro.Utils.CIntStringPair nComboValue;

		    CDisplayConfig.CSystemConfig SystemConfig = new CDisplayConfig.CSystemConfig();
            bool bRetVal;
			// Serves as the path index in the first loop and as the device bit index in the later
			// loops.
			ushort i = 0;

			if (GfxUIMetro.Utils.CUI_FLAG_SETTING == DeviceData.IsServiceReq)
			{
				try
				{
					DeviceData.AvailableDevices = displayConfig.GetAvailableDevices();
					// AvailableDevices and AvailableConfigs are filled whatever GetConfiguration
					// returns; only the copying below depends on its result.
					bRetVal = displayConfig.GetConfiguration(ref SystemConfig);
					displayConfig.GetTotalConfig(ref DeviceData.AvailableConfigs);

					if (bRetVal)
					{
                        DeviceData.CurConfig.OpMode.ViewType = SystemConfig.OpMode.ViewType;
                        DeviceData.CurConfig.OpMode.U16NActiveDevices = SystemConfig.OpMode.U16NActiveDevices;
                        i = 0;
						// Copies each of the U16NMAXPATHS paths, so Devices, Resolutions and
						// PositionData must hold at least that many entries; a shorter array
						// throws and ends up in the catch below.
						while (i < CDisplayConfig.U16NMAXPATHS)
						{
                            DeviceData.CurConfig.ConfigElements.Devices[i].U32DeviceID = SystemConfig.DispCfg[i].DisplayDev.U32DeviceID;
                            ResolutionData.Resolutions[i].DisplayDev.U32DeviceID = SystemConfig.DispCfg[i].DisplayDev.U32DeviceID;

                            ResolutionData.Resolutions[i].Mode.Assign(SystemConfig.DispCfg[i].Resolution);

                            // Positions are copied only in extended view; in any other view
                            // PositionData keeps its earlier values.
                            if (eViewType.EXTENDED == SystemConfig.OpMode.ViewType)
							{
                                CFuncRectangle.CopyToRect(SystemConfig.DispCfg[i].Position, ref DeviceData.PositionData[i]);
							}

                            i++;
						}

                        CDisplayConfig.CDeviceInfo devInfo = new CDisplayConfig.CDeviceInfo();
                        uint nUsbDevs = 0;
                        uint nHdmiDevs = 0;
                        uint nDfpDevs = 0;

                        // Get all the available devices and reset the devicesNames and devicesIDs
                        GfxUIMetro.Utils.DevSerialList.Clear();
                        CEdidInfo edidInfo = new CEdidInfo();
                        // Walks the device mask bit by bit: with AvailableDevices = 5 (binary
                        // 101), only i = 0 and i = 2 pass, giving device IDs 1 and 4.
                        for (i = 0; i < (ushort)CDisplayConfig.eDevices.MAX; ++i)
                        {
                            if (0 != (DeviceData.AvailableDevices & (1 << i)))
                            {
                                // Get device type
                                devInfo.DisplayDev.U32DeviceID = 1u << i;
                                // Only DFP devices are classified, each into exactly one mask;
                                // DisplayLink is checked before HDMI, so a device reporting both
                                // counts as USB.
                                if (devInfo.DisplayDev.IsDFP())
                                {
                                    // Get device type
                                    if (displayConfig.GetDisplayDeviceInfo(ref devInfo))
                                    {
                                        if (devInfo.bIsDisplayLinkDevice)
                                        {
                                            nUsbDevs |= 1u << i;
                                        }
                                        else if (devInfo.bIsHDMIDevice)
                                        {                                               
                                            nHdmiDevs |= 1u << i;
                                        }
                                        else
                                        {
                                            nDfpDevs |= 1u << i;
                                        }
                                    }

                                    // devInfo is shared by every bit, so its flags are cleared to
                                    // keep one device's result from carrying into the next query.
                                    devInfo.bIsDisplayLinkDevice = false;
                                    devInfo.bIsHDMIDevice = false;
                                }

                                // The EDID is read for every available device, not only DFP ones.
                                CEDID.CEDID_V1_Block EDIDBlock = new CEDID.CEDID_V1_Block();
                                EDIDBlock.DsiplayDev.U32DeviceID = 1u << i;
                                if (edidInfo.GetEDIDBlock(ref EDIDBlock))
                                {
                                    // Get monitor name
                                    string name = EDIDBlock.MonitorName();
                                    // Add the device name and its respective ID to the list
                                    if (string.Empty != name)
                                    {
                                        // The pair stores the single-bit device ID with the
                                        // monitor name; a device on bit 3 is stored as 8, and a
                                        // device with an empty name gets no entry.
                                        nComboValue = new GfxUIMetro.Utils.CIntStringPair(1u << i, name);
                                        GfxUIMetro.Utils.DevSerialList.Add(nComboValue);
                                    }
                                }
                            }
                        }

                        // The masks are published only after the whole loop and only when
                        // GetConfiguration succeeded; on failure they keep their earlier values,
                        // while DevSerialList was not cleared.
                        GfxUIMetro.Utils.SetALL_DEV_IDs(DeviceData.AvailableDevices);
                        GfxUIMetro.Utils.SetHDMIIDs(nHdmiDevs);
                        GfxUIMetro.Utils.SetUSBIDs(nUsbDevs);
                        GfxUIMetro.Utils.SetDFPIDs(nDfpDevs);
					}
				}
				catch (Exception e)
				{
					// Exceptions are swallowed, and a message box appears only when the flag is
					// on; the request flags are still reset at the end of the method.
					if (GfxUIMetro.Utils.bShowExceptoin)
					{
						MessageBox.Show(e.ToString(),"Exception was thrown");
					}
				}
			}

            // This branch and the SET_CUSTOM branch below are alternatives, so a call either reads
            // custom-mode data or changes it, never both.
            if (GfxUIMetro.Utils.CUI_FLAG_CUSTOMMODE == CustomModes.IsServiceReq)
            {
                try
                {
                    // Flags is matched by equality here, so GET_DEVICES combined with other bits
                    // does not take this branch.
                    if (GfxUIMetro.Utils.CUI_FLAG_GET_DEVICES == CustomModes.Flags)
                    {
                        CDisplayConfig.CDeviceInfo DevInfo = new CDisplayConfig.CDeviceInfo();
                        uint nAvailableDevices;
                        nAvailableDevices = displayConfig.GetAvailableDevices();
                        CustomModes.DeviceList.Clear();
                        // Only devices inside CUSTOMMODE_ALL_DEV are offered; the list is cleared
                        // first, so it holds just the current devices.
                        nAvailableDevices = nAvailableDevices & GfxUIMetro.Utils.CUSTOMMODE_ALL_DEV;
                        for (i = 0; i < (ushort)CDisplayConfig.eDevices.MAX; ++i)
                        {
                            if (0 != (nAvailableDevices & (1 << i)))
                            {
                                // Standards build up in order: GTF for all; CVT and advanced
                                // support for non-LFP; CVT-RB for DFP; CEA-861-B and interlaced
                                // for HDMI. A non-LFP HDMI DFP ends with GTF, CVT, CVT-RB and
                                // CEA-861-B.
                                CCustomModeDevice dev = new CCustomModeDevice(1u << i);
                                dev.SupportedStandards.Clear();
                                dev.SupportedStandards.Add(GfxUIMetro.Utils.LoadResource("CustomModeStandardGTF"));
                                if (dev.IsLFP())
                                {
                                    dev.IsBasicSupported = true;
                                }
                                else
                                {
                                    dev.IsBasicSupported = true;
                                    dev.IsAdvancedSupported = true;
                                    dev.SupportedStandards.Add(GfxUIMetro.Utils.LoadResource("CustomModeStandardCVT"));
                                }

                                if (dev.IsDFP())
                                {
                                    dev.SupportedStandards.Add(GfxUIMetro.Utils.LoadResource("CustomModeStandardCVTRB"));
                                    DevInfo.DisplayDev.U32DeviceID = dev.U32DeviceID;
                                    if (displayConfig.GetDisplayDeviceInfo(ref DevInfo) && DevInfo.bIsHDMIDevice)
                                    {
                                        dev.IsInterlacedSupported = true;
                                        dev.SupportedStandards.Add(GfxUIMetro.Utils.LoadResource("CustomModeStandardCEA861B"));
                                    }
                                }
                                CustomModes.DeviceList.Add(dev);
                            }
                        }
                    }
                    else if ((CustomModes.Flags & (GfxUIMetro.Utils.CUI_FLAG_BASIC_MODE | GfxUIMetro.Utils.CUI_FLAG_ADV_MODE)) != 0)
                    {
                        // One request object serves both queries, so its flag and Modelist are
                        // reset before each call to keep the advanced query from mixing with the
                        // basic results.
                        CDisplayConfig.CCustomModeList CustomModeList = new CDisplayConfig.CCustomModeList();
                        CustomModeList.DisplayDev.U32DeviceID = CustomModes.DisplayDev.U32DeviceID;

                        // Basic Modes
                        if (0 != (CustomModes.Flags & GfxUIMetro.Utils.CUI_FLAG_BASIC_MODE))
                        {
                            CustomModeList.U32Flag = GfxUIMetro.Utils.CUI_FLAG_BASIC_MODE;
                            CustomModeList.Modelist.Clear();

                            // AddedModes is cleared before the query, so it matches exactly what
                            // GetCustomModes returns; the remove path below indexes into this
                            // list.
                            CustomModes.BasicCustomMode.AddedModes.Clear();
							displayConfig.GetCustomModes(ref CustomModeList);

                            foreach (CDisplayConfig.CBasicCustomMode basicMode in CustomModeList.Modelist)
                            {
                                CustomModes.BasicCustomMode.AddedModes.Add(basicMode);
                            }
                        }

                        // Advanced Modes
                        if (0 != (CustomModes.Flags & GfxUIMetro.Utils.CUI_FLAG_ADV_MODE))
						{
                            CustomModeList.U32Flag = GfxUIMetro.Utils.CUI_FLAG_ADV_MODE;
                            CustomModeList.Modelist.Clear();
                            CustomModes.AdvCustomMode.AddedModes.Clear();

                            displayConfig.GetCustomModes(ref CustomModeList);

                            foreach (CDisplayConfig.CBasicCustomMode advMode in CustomModeList.Modelist)
                            {
                                CustomModes.AdvCustomMode.AddedModes.Add(advMode);
                            }
                        }
                    }
                    else if (GfxUIMetro.Utils.CUI_FLAG_GET_TIMING == CustomModes.Flags)
                    {
                        // Asks for the timing of the basic mode held in AdvCustomMode; AdvMode is
                        // overwritten only when the query succeeds and keeps its old value
                        // otherwise.
                        CDisplayConfig.CCustomModeTiming Timing = new CDisplayConfig.CCustomModeTiming();
                        Timing.DisplayDev.U32DeviceID = CustomModes.DisplayDev.U32DeviceID;
                        Timing.BasicMode.Assign(CustomModes.AdvCustomMode.BasicMode);
                        if (displayConfig.GetCustomModeTiming(ref Timing))
                        {
                            CustomModes.AdvCustomMode.AdvMode.Assign(Timing.AdvMode);
                        }
                    }
                }
                catch (Exception e)
                {
                    if (GfxUIMetro.Utils.bShowExceptoin)
                    {
                        MessageBox.Show(e.ToString(), "Exception was thrown");
                    }
                }
            }
            else if (GfxUIMetro.Utils.CUI_FLAG_SET_CUSTOM == CustomModes.IsServiceReq)
            {
                try
                {
                    // Nothing is changed unless at least one of the basic, advanced or remove bits
                    // is set.
                    if (0 != (CustomModes.Flags & (GfxUIMetro.Utils.CUI_FLAG_BASIC_MODE | GfxUIMetro.Utils.CUI_FLAG_ADV_MODE | GfxUIMetro.Utils.CUI_FLAG_REMOVE_MODE)))
                    {
                        // Remove takes priority, so a request carrying both remove and add bits
                        // only removes.
                        if (0 != (CustomModes.Flags & GfxUIMetro.Utils.CUI_FLAG_REMOVE_MODE))
                        {
                            CDisplayConfig.CCustomModeList RemoveCustomRequest = new CDisplayConfig.CCustomModeList();
                            RemoveCustomRequest.DisplayDev.U32DeviceID = CustomModes.DisplayDev.U32DeviceID;
                            RemoveCustomRequest.U32Flag = GfxUIMetro.Utils.CUI_FLAG_REMOVE_MODE;
                            RemoveCustomRequest.Modelist.Clear();

                            // Basic wins when both basic and advanced bits are set. RemoveModes
                            // holds indices into AddedModes, and out-of-range ones are skipped:
                            // with 3 added modes and RemoveModes {0, 5}, only entry 0 is sent.
                            if (0 != (CustomModes.Flags & GfxUIMetro.Utils.CUI_FLAG_BASIC_MODE))
                            {
                                foreach (int idx in CustomModes.BasicCustomMode.RemoveModes)
                                {
                                    if (idx >= 0 && idx < CustomModes.BasicCustomMode.AddedModes.Count)
                                    {
                                        RemoveCustomRequest.Modelist.Add(CustomModes.BasicCustomMode.AddedModes[idx]);
                                    }
                                }
                                // Called even when every index was skipped and the list is empty.
                                displayConfig.RemoveCustomModes(ref RemoveCustomRequest);
                            }
                            else if (0 != (CustomModes.Flags & GfxUIMetro.Utils.CUI_FLAG_ADV_MODE))
                            {
                                foreach (int idx in CustomModes.AdvCustomMode.RemoveModes)
                                {
                                    if (idx >= 0 && idx < CustomModes.AdvCustomMode.AddedModes.Count)
                                    {
                                        RemoveCustomRequest.Modelist.Add(CustomModes.AdvCustomMode.AddedModes[idx]);
                                    }
                                }
                                displayConfig.RemoveCustomModes(ref RemoveCustomRequest);
                            }
                        }
                        else // Add new custom mode
                        {
                            // Basic is again preferred over advanced when both bits are set.
                            CDisplayConfig.CCustomModeInfo info = new CDisplayConfig.CCustomModeInfo();
                            info.DisplayDev.U32DeviceID = CustomModes.DisplayDev.U32DeviceID;

                            // Basic Modes
                            if (0 != (CustomModes.Flags & GfxUIMetro.Utils.CUI_FLAG_BASIC_MODE))
                            {
                                info.U32Flag = GfxUIMetro.Utils.CUI_FLAG_BASIC_MODE;
                                info.BasicMode.Assign(CustomModes.BasicCustomMode.Mode);
                                info.BForceModeAddition = CustomModes.BasicCustomMode.IsForceModeAddition;
                                displayConfig.AddCustomMode(ref info);
                                // U32Flag is passed by ref, so whatever AddCustomMode leaves in it
                                // becomes the error code; if the call leaves it untouched, the
                                // code equals the request flag.
                                CustomModes.BasicCustomMode.ErrorCode = info.U32Flag;
                            }
                            else if (0 != (CustomModes.Flags & GfxUIMetro.Utils.CUI_FLAG_ADV_MODE))
                            {
                                info.U32Flag = GfxUIMetro.Utils.CUI_FLAG_ADV_MODE;
                                info.AdvMode.Assign(CustomModes.AdvCustomMode.AdvMode);
                                info.BForceModeAddition = CustomModes.AdvCustomMode.IsForceModeAddition;
                                displayConfig.AddCustomMode(ref info);
                                CustomModes.AdvCustomMode.ErrorCode = info.U32Flag;
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    if (GfxUIMetro.Utils.bShowExceptoin)
                    {
                        MessageBox.Show(e.ToString(), "Exception was thrown");
                    }
                }
            }

            // Both data flags are cleared after each call so the next call does not repeat the
            // device refresh; CustomModes.IsServiceReq is not reset here.
            DeviceData.IsServiceReq = GfxUIMetro.Utils.CUI_FLAG_NONE;
            ResolutionData.IsServiceReq = GfxUIMetro.Utils.CUI_FLAG_NONE;
        }

        public static bool IsIrisGraphics()
        {
            return Settings.IsIrisGraphics();
        }

        public static string appName
        {
            get
            {
                // The resource key depends on the graphics check, so each call picks the Iris or
                // the default application name.
                return GfxUIMetro.Utils.LoadResource(IsIrisGraphics() ? "ApplicationNameForIris" : "ApplicationName");
            }
        }

        /// <summary>
        /// Returns 0 when driver information cannot be read, otherwise the numeric value of the
        /// reported graphics family.
        /// </summary>
        public UInt64 GetChipsetID()
        {
            UInt64 nRet;
            GRAPHICS_FAMILY_NAME gfxFamily = new GRAPHICS_FAMILY_NAME();
            bool bRet = Settings.GetDisplayDriverInformation(ref gfxFamily);
            if (!bRet)
            {
                nRet = 0;
            }
            else
            {
                nRet = (UInt64)gfxFamily.eFamilyName;
            }
            return nRet;
        }
    }
}
