/*
 * Defines data holders for display, resolution, colour, custom-mode, media, power, 3D, hot-key and
 * information settings, mostly wrapping ServiceLibrary types. Many classes derive from
 * FuncBaseClass, whose IsServiceReq setter, when bit 0x2 is set, writes ApplyVisibility and so
 * raises the static AnimateApply event that every instance shares. Several classes also expose a
 * write-only instance property that stores its value and raises their own per-instance
 * StatesChanged event. CResolutionData works in two steps: getCurTopology loads the configuration
 * into selTopology and a baseline copy, then getGraphicsModeList marks each path of selTopology
 * before asking the service for modes.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using ServiceLibrary;


namespace CustomModeApp
{
    #region ApplyAnimationBase
    /// <summary>
    /// Carries one static event, so assigning ApplyVisibility on any instance, including a private
    /// one held by another class, notifies every subscriber of AnimateApply with the value just
    /// assigned.
    /// </summary>
    public class ApplyAnimationBase
    {
        #region Declarations

        public delegate void ApplyAnimationDelegate(System.Windows.Visibility VisibilityState);
        public static event ApplyAnimationDelegate AnimateApply;
        private System.Windows.Visibility _ApplyVisibility;

        #endregion

        #region Constructors

        /// <summary>
        /// Write-only, and every assignment raises the event, even when the new value equals the
        /// old one.
        /// </summary>
        public System.Windows.Visibility ApplyVisibility
        {
            set
            {
                _ApplyVisibility = value;
                // Raises the static event straight away; with no subscriber attached nothing is raised.
                AnimateApply?.Invoke(_ApplyVisibility);
            }
        }


        #endregion
    }
    #endregion


    /// <summary>
    /// Base for many settings holders; IsServiceReq is a bit mask, and only bit 0x2 has an effect
    /// here.
    /// </summary>
    public class FuncBaseClass : ApplyAnimationBase
    {
        uint _isServiceReq;

        public uint IsServiceReq
        {
            get
            {
                return _isServiceReq;
            }

            set
            {
                _isServiceReq = value;

                // Only bit 0x2 triggers the animation: a value of 3 has it set and pushes Visible,
                // a value of 1 does not, and clearing the bit later never sets any other
                // visibility.
                if ((_isServiceReq & 0x2) != 0)
                {
                    ApplyVisibility = System.Windows.Visibility.Visible;
                }
            }
        }


    }

    /// <summary>
    /// CFuncRectangle
    /// </summary>
    public class CFuncRectangle : ServiceLibrary.CDisplayConfig.CRectangle
    {
        /// <summary>
        /// Turns edge coordinates into origin plus size: left 100, top 50, right 1380, bottom 770
        /// gives X 100, Y 50, Width 1280, Height 720. Right must not be less than left, nor bottom
        /// less than top, because WPF Rect rejects a negative width or height with
        /// ArgumentException; the target must not be Rect.Empty either, whose size setters throw
        /// InvalidOperationException.
        /// </summary>
        public static void CopyToRect(ServiceLibrary.CDisplayConfig.CRectangle intPosition, ref System.Windows.Rect PositionRect)
        {
            PositionRect.X = intPosition.ILeft;
            PositionRect.Y = intPosition.ITop;
            PositionRect.Width = intPosition.IRight - intPosition.ILeft;
            PositionRect.Height = intPosition.IBottom - intPosition.ITop;
        }

        /// <summary>
        /// Inverse of CopyToRect: Convert.ToInt32 rounds to the nearest integer with halves to
        /// even, so an edge at 10.5 becomes 10 and one at 11.5 becomes 12; an edge outside the
        /// Int32 range, such as the infinite edges of Rect.Empty, throws OverflowException.
        /// </summary>
        public static void CopyFromRect(ref ServiceLibrary.CDisplayConfig.CRectangle intPosition, System.Windows.Rect PositionRect)
        {
            intPosition.ILeft = Convert.ToInt32(PositionRect.Left);
            intPosition.ITop = Convert.ToInt32(PositionRect.Top);
            intPosition.IRight = Convert.ToInt32(PositionRect.Right);
            intPosition.IBottom = Convert.ToInt32(PositionRect.Bottom);
        }
    }

    public class CFuncScanRate : ServiceLibrary.CDisplayConfig.CScanRate
    {
        #region constructor
        /// <summary>
        /// Copies refresh rate and interlace flag only when obj is a CScanRate; for null or any
        /// other type the fields stay as the base constructor left them.
        /// </summary>
        public CFuncScanRate(Object obj)
        {
            if (obj is CDisplayConfig.CScanRate scanRate)
            {
                this.u16RefreshRate = scanRate.u16RefreshRate;
                this.IsInterlaced = scanRate.IsInterlaced;
            }
        }
        #endregion

        /// <summary>
        /// Matches on refresh rate and interlace flag only, so a 60 Hz progressive scan rate equals
        /// every 60 Hz progressive mode whatever the mode's other fields hold.
        /// </summary>
        public static bool EqCondition(CDisplayConfig.CScanRate ScanRate, CDisplayConfig.CMode Mode) //Condition for comparing mode with scanrate
        {
            bool bResult = false;
            if (ScanRate.u16RefreshRate == Mode.U16RefreshRate && ScanRate.IsInterlaced == Mode.BInterlaceFlag)
            {
                bResult = true;
            }

            return bResult;
        }
    }


    #region CDeviceData
    /// <summary>
    /// Holds the device availability value, the current configuration, the available configurations
    /// and one position rectangle per pipe.
    /// </summary>
    public class CDeviceData : FuncBaseClass
    {
        public uint AvailableDevices;
        public CDisplayConfig.CConfig CurConfig = new CDisplayConfig.CConfig();
        /// <summary>
        /// One slot per pipe, as in the resolution and colour data.
        /// </summary>
        public Rect[] PositionData = new Rect[CDisplayConfig.U16NMAXPATHS];

        public CDisplayConfig.CAvailableConfigs AvailableConfigs = new CDisplayConfig.CAvailableConfigs();

        #region constructor

        /// <summary>
        /// Each slot becomes a zero-size rectangle at the origin rather than Rect.Empty, so
        /// CopyToRect can later set its size without throwing.
        /// </summary>
        public CDeviceData()
        {
            for (int index = 0; index < CDisplayConfig.U16NMAXPATHS; index++)
            {
                PositionData[index] = new Rect();
            }
        }

        #endregion
    }

    #endregion

    #region CMBM
    /// <summary>
    /// Supported and enabled state of this feature for the one device in DisplayDev.
    /// </summary>
    public class CMBM : FuncBaseClass
    {
        public bool isSupported;
        public bool isEnabled;

        public CDevice DisplayDev = new CDevice();

        #region constructor
        public CMBM()
        {

        }
        #endregion
    }
    #endregion

    #region CXVYCC
    /// <summary>
    /// Same shape as CMBM: supported and enabled state for the device in DisplayDev.
    /// </summary>
    public class CXVYCC : FuncBaseClass
    {

        public bool isSupported;
        public bool isEnabled;

        public CDevice DisplayDev = new CDevice();

        #region constructor
        public CXVYCC()
        {

        }
        #endregion
    }
    #endregion

    #region CResolution
    /// <summary>
    /// Per-pipe resolution state: the device, two modes, a sorted mode list and two check-box
    /// feature settings.
    /// </summary>
    public class CResolution : FuncBaseClass
    {
        public bool IsHDTV;
        public bool IsXvycc;

        public CDevice DisplayDev = new CDevice();
        public CDisplayConfig.CMode Mode = new CDisplayConfig.CMode();

        public CDisplayConfig.CSortedModeList GraphicsModes = new CDisplayConfig.CSortedModeList();
        public CheckBoxFeature MBMSettings = new CheckBoxFeature();
        public CheckBoxFeature COLORIMETRYSettings = new CheckBoxFeature();

        public CDisplayConfig.CMode NativeMode = new CDisplayConfig.CMode();

        #region constructor
        public CResolution()
        {

        }
        #endregion
    }
    #endregion

    #region CResolutionData
    public class CResolutionData : FuncBaseClass
    {
        /// <summary>
        /// Sized by U16NMAXPATHS and filled in the constructor, so every pipe slot holds an object
        /// and none is null.
        /// </summary>
        public CResolution[] Resolutions = new CResolution[CDisplayConfig.U16NMAXPATHS];
        
        /// <summary>
        /// Left null here; getGraphicsModeList creates a fresh list only when a path matches the
        /// requested device, otherwise the existing reference, null on first use, goes to the mode
        /// query.
        /// </summary>
        public CDisplayConfig.CThreePipe_CSortedModeList GraphicsModes;
        /// <summary>
        /// selTopology is the working copy whose per-path mode flags getGraphicsModeList rewrites;
        /// curTopology is the baseline it compares against.
        /// </summary>
        public CDisplayConfig.CTopology selTopology = new CDisplayConfig.CTopology();
        public CDisplayConfig.CTopology curTopology = new CDisplayConfig.CTopology();

        #region constructor
        public CResolutionData()
        {
            for (int index = 0; index < CDisplayConfig.U16NMAXPATHS; index++)
            {
                Resolutions[index] = new CResolution();
            }
        }
        #endregion

        /// <summary>
        /// Reads the configuration into selTopology and stores CTopology.DeepCopy of it in
        /// curTopology; call it before getGraphicsModeList, whose comparisons otherwise run against
        /// the topologies created with the object.
        /// </summary>
        public void getCurTopology()
        {
            CDisplayConfig aDisplay = new CDisplayConfig();
            aDisplay.GetConfiguration(ref this.selTopology);
            this.curTopology = CDisplayConfig.CTopology.DeepCopy(this.selTopology);
        }

        /// <summary>
        /// Marks every path of selTopology before one mode query: the path driving reqDevice asks
        /// for all supported modes, a path already on CURRENTMODE stays so, and any other path gets
        /// CURRENTMODE if the setup is not clone and its current mode still equals the baseline,
        /// else NOMODES. Example, not clone, three paths, reqDevice on path 1: unchanged path 0
        /// gets CURRENTMODE, path 1 ALLSUPPORTEDMODES, path 2, not yet CURRENTMODE and with a
        /// changed mode, NOMODES; after the query path 1 is set back to CURRENTMODE.
        /// </summary>
        public void getGraphicsModeList(ref CDevice reqDevice)
        {

            // When several paths carry reqDevice's ID, each gets ALLSUPPORTEDMODES and a new list,
            // but index keeps only the last, so only that path is reset after the query.
            int index = -1;
            for (int i = 0; i < this.selTopology.U32NumOfPaths; i++)
            {
                if (reqDevice.U32DeviceID == this.selTopology.PathInfo[i].TargetDevice.U32DeviceID)
                {
                    this.GraphicsModes = new CDisplayConfig.CThreePipe_CSortedModeList();
                    this.selTopology.PathInfo[i].EModeInfoType = CDisplayConfig.ModeInfoType.ALLSUPPORTEDMODES;
                    index = i;
                }
                else if(this.selTopology.PathInfo[i].EModeInfoType != CDisplayConfig.ModeInfoType.CURRENTMODE)
                {
                    // The index checks cover a selTopology with more paths than the baseline; such
                    // a path, or any path while IsClone is set, gets NOMODES.
                    if ( (i<this.curTopology.PathInfo.Count) && (i < this.selTopology.PathInfo.Count) && !(this.selTopology.OpMode.IsClone) &&
                         (this.curTopology.PathInfo[i].currentMode.compareMode(this.selTopology.PathInfo[i].currentMode)))
                    {
                        this.selTopology.PathInfo[i].EModeInfoType = CDisplayConfig.ModeInfoType.CURRENTMODE;
                    }
                    else
                    {
                        this.selTopology.PathInfo[i].EModeInfoType = ServiceLibrary.CDisplayConfig.ModeInfoType.NOMODES;
                    }
                }
            }
           
            CDisplayConfig aDisplay = new CDisplayConfig();
            // The service reads the flags set above and fills GraphicsModes, which is passed by
            // ref so the call may also replace the list.
            aDisplay.getGraphicsModes(ref this.selTopology, ref this.GraphicsModes);
            // If no path matches reqDevice, index stays -1 and there is no path to put back.
            if (index != -1)
            {
                this.selTopology.PathInfo[index].EModeInfoType = ServiceLibrary.CDisplayConfig.ModeInfoType.CURRENTMODE;
            }
        }
    }
    #endregion

    #region CColorData
    /// <summary>
    /// Colour data for each pipe, cloned slot by slot.
    /// </summary>
    public class CColorData : FuncBaseClass, ICloneable
    {
       public CColor[] colors = new CColor[CDisplayConfig.U16NMAXPATHS];

       #region constructor
       public CColorData()
       {
           for (int index = 0; index < CDisplayConfig.U16NMAXPATHS; index++)
           {
                colors[index] = new CColor();
           }
       }
       #endregion

       #region Deep Copy
       /// <summary>
       /// Copying IsServiceReq goes through the FuncBaseClass setter, so cloning a value with bit
       /// 0x2 set also raises AnimateApply. Each slot is replaced by a CColor clone; a null slot
       /// throws NullReferenceException.
       /// </summary>
       public object Clone()
        {
            CColorData currentData = new CColorData();

            currentData.IsServiceReq = this.IsServiceReq;

           for (int i = 0; i < CDisplayConfig.U16NMAXPATHS; i++)
           {
                currentData.colors[i] = (CColor)(this.colors[i].Clone());
           }
            return currentData;
        }
       #endregion
    }
    #endregion

    #region CCustomModeDevice
    /// <summary>
    /// A display device with its custom-mode capabilities; the support flags start false and
    /// SupportedStandards empty.
    /// </summary>
    public class CCustomModeDevice : CDevice
    {
        bool _IsBasicSupported;
        bool _IsAdvancedSupported;
        bool _IsInterlacedSupported;
        public List<string> SupportedStandards = new List<string>();

        public CCustomModeDevice(uint DevID)
        {
            this.U32DeviceID = DevID;
        }

        public bool IsBasicSupported
        {
            get
            {
                return _IsBasicSupported;
            }

            set
            {
                _IsBasicSupported = value;
            }
        }

        public bool IsAdvancedSupported
        {
            get
            {
                return _IsAdvancedSupported;
            }

            set
            {
                _IsAdvancedSupported = value;
            }
        }

        public bool IsInterlacedSupported
        {
            get
            {
                return _IsInterlacedSupported;
            }

            set
            {
                _IsInterlacedSupported = value;
            }
        }

        /// <summary>
        /// Anything that shows the object through ToString, such as a list item without a template,
        /// gets the Utils display string for the device ID instead of the type name.
        /// </summary>
        public override string ToString()
        {
            return GfxUIMetro.Utils.GetDeviceDisplayStrings(this.U32DeviceID);
        }
    }
    #endregion

    #region CCustomModeBaseClass
    /// <summary>
    /// Shared fields for custom-mode requests: flag and error values plus a list of modes to add
    /// and a list of int entries to remove.
    /// </summary>
    public class CCustomModeBaseClass : FuncBaseClass
    {

        bool _IsForceModeAddition;
        uint _Flags;
        uint _ErrorCode;

        public bool IsForceModeAddition
        {
            get
            {
                return _IsForceModeAddition;
            }

            set
            {
                _IsForceModeAddition = value;
            }
        }

        public uint Flags
        {
            get
            {
                return _Flags;
            }

            set
            {
                _Flags = value;
            }
        }

        public uint ErrorCode
        {
            get
            {
                return _ErrorCode;
            }

            set
            {
                _ErrorCode = value;
            }
        }

        public List<CDisplayConfig.CBasicCustomMode> AddedModes = new List<CDisplayConfig.CBasicCustomMode>();
        public List<int> RemoveModes = new List<int>();

    }
    #endregion

    #region CCustomModes
    /// <summary>
    /// Basic request carrying one basic mode; CAdvCustomModes below carries a basic and an advanced
    /// part.
    /// </summary>
    public class CBasicCustomModes : CCustomModeBaseClass
    {
        public CDisplayConfig.CBasicCustomMode Mode = new CDisplayConfig.CBasicCustomMode();
    }

    public class CAdvCustomModes : CCustomModeBaseClass
    {
        public CDisplayConfig.CBasicCustomMode BasicMode = new CDisplayConfig.CBasicCustomMode();
        public CDisplayConfig.CAdvancedCustomMode AdvMode = new CDisplayConfig.CAdvancedCustomMode();
    }

    /// <summary>
    /// One custom-mode request: Flags says which job, DisplayDev which device, and each job
    /// leaves its result in DeviceList or in the basic and advanced parts.
    /// </summary>
    public class CCustomModes : CCustomModeBaseClass
    {
        public CDevice DisplayDev = new CDevice();
        public List<CCustomModeDevice> DeviceList = new List<CCustomModeDevice>();
        public CBasicCustomModes BasicCustomMode = new CBasicCustomModes();
        public CAdvCustomModes AdvCustomMode = new CAdvCustomModes();
    }
    #endregion

    #region DisplaySettings
    /// <summary>
    /// Groups device, resolution and custom-mode data; unlike AnimateApply, StatesChanged here
    /// belongs to each instance, so only that object's handlers run.
    /// </summary>
    public class DisplaySettings : FuncBaseClass
    {

        #region Declarations

        public uint previousPath;
        public uint currentPath;
        public delegate void StateChangedDelegate(object aService);
        public event StateChangedDelegate StatesChanged;
        public bool bUpdateOnlyScaling = false;
        private object _displayInstance;

        #endregion

        #region Constructors

        public CDeviceData DeviceData = new CDeviceData();
        public CResolutionData ResolutionData = new CResolutionData();
        public CCustomModes CustomModes = new CCustomModes();


        public int OnlyDispSettingsChanged = -1;

        public object DisplayInstance
        {
            set
            {
                _displayInstance = value;
                // Raises the event with the new value; with no handler attached nothing is raised.
                StatesChanged?.Invoke(_displayInstance);
            }
        }
        #endregion
    }
    #endregion

    #region HotKeySettings
    public class HotKeySettings : FuncBaseClass, ICloneable
    {

        #region Declarations

        public delegate void StateChangedDelegate(object aService);
        public event StateChangedDelegate StatesChanged;
        private object _hKeyInstance;

        #endregion

        #region Constructors

        #region Deep Copy
        /// <summary>
        /// Returns a new, blank object: IsServiceReq, the stored instance and StatesChanged
        /// handlers are not carried over.
        /// </summary>
        public object Clone()
        {
            return new HotKeySettings();
        }
        #endregion


        public object HKInstance
        {
            set
            {
                _hKeyInstance = value;
                StatesChanged?.Invoke(_hKeyInstance);
            }
        }
        #endregion
    }
    #endregion




    #region ThreeDSettings
    /// <summary>
    /// 3D settings kept as Val and Def pairs of uint values, plus a write-only D3DInstance that
    /// raises StatesChanged.
    /// </summary>
    public class ThreeDSettings : FuncBaseClass, ICloneable
    {
        

        #region Declarations
        public delegate void StateChangedDelegate(object aService);
        public event StateChangedDelegate StatesChanged;

        private uint _i32BasicVal;
        private uint _i32BasicDef;
        private uint _i32VertexProcessingVal;
        private uint _i32VertexProcessingDef;
        private uint _i32TextureQualityVal;
        private uint _i32TextureQualityDef;
        private uint _i32AnisotropicVal;
        private uint _i32AnisotropicDef;
        private uint _i32VSyncVal;
        private uint _i32VSyncDef;
        private uint _i32AILVal;
        private uint _i32AILDef;
        private uint _i32MSAAVal;
        private uint _i32MSAADef;

        private object _d3dInstance;


        #endregion

        #region Deep Copy
        /// <summary>
        /// MemberwiseClone copies every field at once, including the Val and Def values, the base
        /// IsServiceReq field, the stored instance reference and the StatesChanged delegate, so the
        /// clone raises the same handlers and shares the instance object; no setter runs, so no
        /// AnimateApply is raised.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
        #endregion

        public uint I32BasicVal
        {
            get { return _i32BasicVal; }
            set { this._i32BasicVal = value; }
        }

        public uint I32BasicDef
        {
            get { return _i32BasicDef; }
            set { this._i32BasicDef = value; }
        }

        public uint I32VertexProcessingVal
        {
            get { return _i32VertexProcessingVal; }
            set { this._i32VertexProcessingVal = value; }
        }

        public uint I32VertexProcessingDef
        {
            get { return _i32VertexProcessingDef; }
            set { this._i32VertexProcessingDef = value; }
        }

        public uint I32TextureQualityVal
        {
            get { return _i32TextureQualityVal; }
            set { this._i32TextureQualityVal = value; }
        }

        public uint I32TextureQualityDef
        {
            get { return _i32TextureQualityDef; }
            set { this._i32TextureQualityDef = value; }
        }

        public uint I32AnisotropicVal
        {
            get { return _i32AnisotropicVal; }
            set { this._i32AnisotropicVal = value; }
        }

        public uint I32AnisotropicDef
        {
            get { return _i32AnisotropicDef; }
            set { this._i32AnisotropicDef = value; }
        }

        public uint I32VSyncVal
        {
            get { return _i32VSyncVal; }
            set { this._i32VSyncVal = value; }
        }

        public uint I32VSyncDef
        {
            get { return _i32VSyncDef; }
            set { this._i32VSyncDef = value; }
        }

        public uint I32AILVal
        {
            get { return _i32AILVal; }
            set { this._i32AILVal = value; }
        }

        public uint I32AILDef
        {
            get { return _i32AILDef; }
            set { this._i32AILDef = value; }
        }

        public uint I32MSAAVal
        {
            get { return _i32MSAAVal; }
            set { this._i32MSAAVal = value; }
        }

        public uint I32MSAADef
        {
            get { return _i32MSAADef; }
            set { this._i32MSAADef = value; }
        }

        #region Constructors
        public object D3DInstance
        {
            set
            {
                _d3dInstance = value;
                StatesChanged?.Invoke(_d3dInstance);
            }
        }
        #endregion

    }
    #endregion

    #region CPower
    public class CPower : FuncBaseClass, ICloneable
    {
        /// <summary>
        /// Numbering starts at 1, so MaxBatteryLife is 1, Balanced 2 and MaxPerformance 3;
        /// default(PowerPolicies) is 0, which names no member.
        /// </summary>
        public enum PowerPolicies
        {
            MaxBatteryLife = 1,
            Balanced,
            MaxPerformance,
        };
        #region Declarations

        public delegate void StateChangedDelegate(object aService);
        public event StateChangedDelegate StatesChanged;
        public enum Service
        {
            PowerPlan,
            PowerFeature,
            ChipsetInfo
        };
        /// <summary>
        /// Defaults to PowerPlan, the enum's zero member.
        /// </summary>
        public Service curService;
        private object _GfxUIPowerInstance;

        #endregion

        public PowerInfo powerInfo = new PowerInfo();

        #region Deep Copy
        public bool bIsChipsetMobile = false;
        /// <summary>
        /// Clones powerInfo, copies the mobile flag and the handler list; curService, IsServiceReq
        /// and the stored instance are not copied, so the clone has PowerPlan and 0.
        /// </summary>
        public object Clone()
        {
            CPower power = new CPower
            {
                powerInfo = (ServiceLibrary.PowerInfo)this.powerInfo.Clone(),
                bIsChipsetMobile = this.bIsChipsetMobile,
            };
            // A field-like event can be assigned inside its class; delegates are immutable, so
            // later subscriptions on either object do not reach the other.
            power.StatesChanged = this.StatesChanged;
            return power;

        }
        #endregion

        #region Constructors

        public object GfxUIPowerInstance
        {
            set
            {
                _GfxUIPowerInstance = value;
                StatesChanged?.Invoke(_GfxUIPowerInstance);
            }
        }

        #endregion
    }
    #endregion

    #region CColor
    public class CColor : ColorInfo, ICloneable
    {
        /// <summary>
        /// Red, Green and Blue are 0, 1 and 2, so NumColors is 3, the channel count.
        /// </summary>
        public enum Colors
        {
            Red = 0,
            Green,
            Blue,
            NumColors
        };

        public const int GAMUTEXPANSIONDEFAULT = 5;

        /// <summary>
        /// CColor derives from ColorInfo, not FuncBaseClass, so these flags are plain storage and
        /// setting them raises no AnimateApply.
        /// </summary>
        uint _isServiceReq;
        uint _isHLSServiceReq;
        uint _isWGServiceReq;


        public uint IsServiceReq
        {
            get { return _isServiceReq; }
            set { _isServiceReq = value; }
        }

        public uint IsHLSServiceReq
        {
            get { return _isHLSServiceReq; }
            set { _isHLSServiceReq = value; }
        }

        public uint IsWGServiceReq
        {
            get { return _isWGServiceReq; }
            set { _isWGServiceReq = value; }
        }

        #region Deep Copy
        /// <summary>
        /// Copies flags and selectedColor directly; feature objects are cloned only for groups
        /// marked supported, so with bGammaSupport false the clone keeps a blank GammaRamp and
        /// whatever device, Gamma, Brightness and Contrast the constructor gives.
        /// </summary>
        public object Clone()
        {
            CColor currentColor = new CColor();

            currentColor.gammaRamp = new GammaRamp();

            currentColor.IsServiceReq = this.IsServiceReq;
            currentColor.IsHLSServiceReq = this.IsHLSServiceReq;
            currentColor.IsWGServiceReq = this.IsWGServiceReq;

            currentColor.bGammaSupport = this.bGammaSupport;
            currentColor.bHLSSupport = this.bHLSSupport;

            currentColor.selectedColor = this.selectedColor;

            if (this.bGammaSupport == true)
            {
                currentColor.device = (CDevice)(this.device.Clone());
                currentColor.Gamma = (ColorFeature)(this.Gamma.Clone());
                currentColor.Brightness = (ColorFeature)(this.Brightness.Clone());
                currentColor.Contrast = (ColorFeature)(this.Contrast.Clone());
                currentColor.gammaRamp = (GammaRamp)(this.gammaRamp.Clone());
            }

            // Hue and Saturation follow bHLSSupport the same way.
            if (this.bHLSSupport == true)
            {
                currentColor.Hue = (ColorFeature)(this.Hue.Clone());
                currentColor.Saturation = (ColorFeature)(this.Saturation.Clone());
            }

            // Cloned whenever present, regardless of either support flag; when null the clone
            // keeps what its constructor set.
            if (this.gamutExpansion != null)
                currentColor.gamutExpansion = (GamutExpansion)(this.gamutExpansion.Clone());

            return currentColor;
        }
        #endregion
    }
    #endregion



    #region CEdidInfo
    /// <summary>
    /// Adds nothing to CEDID; CInformation holds one as EdidInfo.
    /// </summary>
    public class CEdidInfo : CEDID
    {

    }
    #endregion

    #region CDisplayInfo
    public class CDisplayInfo : ServiceLibrary.CDisplayConfig
    {

    }
    #endregion

    #region CSettings
    public class CSettings : Settings
    {
    }
    #endregion

    #region CDisplayInformation
    /// <summary>
    /// Per-display report values, mostly preformatted strings; CInformation keeps 24 of these in
    /// each of its two arrays.
    /// </summary>
    public class CDisplayInformation
    {
        public int i32Device;
        public bool bActive;
        public bool bIsSupported;
        public GfxUIMetro.Utils.DFP_TYPES eDFPDevType;
        public string strDisplayType;
        public string strIsDPMSStandbySupported;
        public string strIsDPMSSuspendSupported;
        public string strIsActiveOffModeSupported;
        public string strGamma;
        public string strSerialNumber;
        public string strIsDDC2Supported;
        public string strHorSize;
        public string strVerSize;
        public string strDisplayName;
        public string strDisplayModes;
        public string strConnectorInfo;
        public string strDeviceType;
    }
    #endregion

    #region CInformation
    /// <summary>
    /// Adapter, driver, system and per-display information, with a write-only InfoInstance that
    /// raises StatesChanged.
    /// </summary>
    public class CInformation: FuncBaseClass
    {
        #region Declarations

        public delegate void StateChangedDelegate(object aService);
        public event StateChangedDelegate StatesChanged;

        public GfxUIMetro.AdapterInformation AdapterInfo;

        public string strReportTitle;
        public string strDriverVersion;
        public string strOSVersion;
        public string strDefaultOSLanguage;
        public string strDirectXVersion;
        public string strPhysicalMemory;
        public string strInUseGraphicsMemory;
        public string strMinGraphicsMemory;
        public string strMaxGraphicsMemory;
        public string strProcessorType;
        public string strProcessorSpeed;
        public string strVBIOSVersion;
        public string strOEMDriverVersion;
        public string stradapterName;
        public string strDirectXSupportedVersion;
        public string strComputeShaderVersion;
        public string strOGLVersion;

        public uint nDisplays;

        private object _infoInstance;

        #endregion

        #region Constructors

        public SDVO_ENCODER_DATA Encoder = new SDVO_ENCODER_DATA();
        public CDisplayInfo dispInfo = new CDisplayInfo();
        public CEdidInfo EdidInfo = new CEdidInfo();
        public CEDID.CEDID_V1_Block EdidData = new CEDID.CEDID_V1_Block();
        public CSettings Settings = new CSettings();
        public CDevice AvailableDevices = new CDevice();

        /// <summary>
        /// Both arrays have a fixed 24 slots, independent of U16NMAXPATHS; the constructor fills
        /// every slot so none is null.
        /// </summary>
        public CDisplayInformation[] DisplayInfo = new CDisplayInformation[24];

        public CDisplayInformation[] ReportInfo = new CDisplayInformation[24];

        public CInformation()
        {
            for (int i = 0; i < 24; i++)
            {
                DisplayInfo[i] = new CDisplayInformation();
            }

            for (int i = 0; i < 24; i++)
            {
                ReportInfo[i] = new CDisplayInformation();
            }
        }

        public object InfoInstance
        {
            set
            {
                _infoInstance = value;
                StatesChanged?.Invoke(_infoInstance);
            }
        }

        #endregion
    }
    #endregion

    #region CMediaSettings
    /// <summary>
    /// Derives from SrvMediaData rather than FuncBaseClass, so it keeps its own IsServiceReq and a
    /// private ApplyAnimationBase to fire the same static AnimateApply event.
    /// </summary>
    public class CMediaSettings: SrvMediaData, ICloneable
    {

        #region Declarations

        public delegate void StateChangedDelegate(object aService);
        public uint _isServiceReq;

        public event StateChangedDelegate StatesChanged;
        public enum Service
        {
            Color,
            Quality,
            Scaling,
            Gamut,
            AllMedia,
        };


        public Service curService;

        private object _MediaInstance;

        #endregion

       
        /// <summary>
        /// Any instance works here because AnimateApply is static; this one is used only to reach
        /// the ApplyVisibility setter.
        /// </summary>
        ApplyAnimationBase ApplyAnimation = new ApplyAnimationBase();

        public uint IsServiceReq
        {
            get
            {
                return _isServiceReq;
            }

            set
            {
                _isServiceReq = value;

                // Same rule as FuncBaseClass: bit 0x2 pushes Visible, other bits do nothing here.
                if ((_isServiceReq & 0x2) != 0)
                {
                    
                    ApplyAnimation.ApplyVisibility = System.Windows.Visibility.Visible;
                }
            }
        }

        #region Constructors



        public object MediaInstance
        {
            set
            {
                _MediaInstance = value;
                StatesChanged?.Invoke(_MediaInstance);
            }
        }

        #endregion
        public CMediaSettings() { }
        /// <summary>
        /// Copies through the IsServiceReq setter, so a source with bit 0x2 set raises
        /// AnimateApply; the four video groups are cloned, so ms and each group must be non-null.
        /// StatesChanged handlers and the stored instance are not copied.
        /// </summary>
        public CMediaSettings(CMediaSettings ms)
        {
            this.IsServiceReq = ms.IsServiceReq;
            this.curService = ms.curService;
            this.cColor = (SrvMediaData.videoColor)ms.cColor.Clone();
            this.cQuality = (SrvMediaData.videoQuality)ms.cQuality.Clone();
            this.cScaling = (SrvMediaData.videoScaling)ms.cScaling.Clone();
            this.cGamut = (SrvMediaData.videoGamut)ms.cGamut.Clone();
            this.uMediaCaps = ms.uMediaCaps;
        }
        #region Deep Copy
        /// <summary>
        /// Deep copy through the copy constructor, with the same side effect on AnimateApply.
        /// </summary>
        public object Clone()
        {
            return new CMediaSettings(this);
        }
        #endregion

    }
    #endregion

    #region CAdvancedHDMISettings
    public class CAdvancedHDMISettings : ICloneable
    {

        #region Member variables

        private uint _uiFlags;
        private bool _bITContent;
        private uint _uiQuantizationRange;
        private uint _uiPictureAspectRatio;

        #endregion



        #region Properties
        public uint Flags
        {
            get
            {
                return _uiFlags;
            }
            set
            {
                _uiFlags = value;
            }
        }
        public bool ITContent
        {
            get
            {
                return _bITContent;
            }
            set
            {
                _bITContent = value;
            }
        }
        public uint QuantizationRange
        {
            get
            {
                return _uiQuantizationRange;
            }
            set
            {
                _uiQuantizationRange = value;
            }
        }
        public uint PictureAspectRatio
        {
            get
            {
                return _uiPictureAspectRatio;
            }
            set
            {
                _uiPictureAspectRatio = value;
            }
        }
        #endregion

        #region ICloneable Members
        /// <summary>
        /// For deep copy
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // All four members are value types, so the new object shares no state with this one.
            return new CAdvancedHDMISettings
            {
                ITContent = this.ITContent,
                PictureAspectRatio = this.PictureAspectRatio,
                QuantizationRange = this.QuantizationRange,
                Flags = this.Flags
            };
        }
        #endregion
    }
    #endregion
}
