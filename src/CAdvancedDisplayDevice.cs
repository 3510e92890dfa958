namespace CustomModeApp
{
   using ServiceLibrary;

   /// <summary>
   /// This class has the DeviceDetsils
   /// </summary>
   public class CAdvancedDisplayDevice : CDevice
   {
      /// <summary>
      /// The bool value for HDMISupported
      /// </summary>
       bool _isHDMISupported;

      /// <summary>
      /// Initializes a new instance of the <see cref="CAdvancedDisplayDevice"/> class
      /// </summary>
      /// <param name="DeviceID">DeviceID</param>
      public CAdvancedDisplayDevice(uint DeviceID)
      {
         // A new device starts with MCCS, TV and HDMI support all off, until a caller sets the
         // flags from the queried capabilities.
         this.U32DeviceID = DeviceID;
         this._IsMCCSSupported = false;
         this._IsTVSettingsSupported = false;
         this._isHDMISupported = false;
      }

      /// <summary>
      /// Gets or sets a value indicating whether HDMI is supported for the Display 
      /// </summary> 
      public bool IsHDMISupported
      {
         get
         {
            return _isHDMISupported;
         }
         set
         {
            _isHDMISupported = value;
         }
      }

      /// <summary>
      /// Bool param for MCCS
      /// </summary>
      private bool _IsMCCSSupported;

      /// <summary>
      /// Gets or sets a value indicating whether MCCS is supported or not
      /// </summary>
      public bool IsMCCSSupported
      {
           get
           {
              return this._IsMCCSSupported;
           }

           set
           {
              this._IsMCCSSupported = value;
           }
      }

      /// <summary>
      /// Bool param for TV settings
      /// </summary>
      private bool _IsTVSettingsSupported;

      /// <summary>
      /// Gets or sets a value indicating whether TV settings is  supported or not
      /// </summary>
      public bool IsTVSettingsSupported
      {
           get
           {
              return this._IsTVSettingsSupported;
           }

           set
           {
              this._IsTVSettingsSupported = value;
           }
      }
   }
}
