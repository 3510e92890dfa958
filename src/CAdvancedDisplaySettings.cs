namespace CustomModeApp
{
   using ServiceLibrary;
   using System;
   using System.Collections.Generic;
   using System.Threading;
   using System.Windows;

   /// <summary>
   /// This class holds the advanced display settings of the selected device
   /// </summary>
   public class CAdvancedDisplaySettings : ICloneable
   {
      /// <summary>
      /// bool to indicate whether the supported settings are to be queried
      /// </summary>
      public bool bIsSupportedToBeQueried;

      /// <summary>
      /// instance of advMonitorSettings
      /// </summary>
      public CAdvancedMonitorSettings advMonitorSettings = new CAdvancedMonitorSettings();

      /// <summary>
      /// instance of advTVSettings
      /// </summary>
      public CAdvancedTVSettings advTVSettings = new CAdvancedTVSettings();

      /// <summary>
      /// instance of advHDMISettings
      /// </summary>
      public CAdvancedHDMISettings advHDMISettings = new CAdvancedHDMISettings();

      /// <summary>
      /// instance of ApplyAnimation
      /// </summary>
      private ApplyAnimationBase ApplyAnimation = new ApplyAnimationBase();

      /// <summary>
      /// The list of devices
      /// </summary>
      public List<CAdvancedDisplayDevice> GDGDeviceList = new List<CAdvancedDisplayDevice>();

      /// <summary>
      /// backing for DeviceID property
      /// </summary>
      private CDevice _deviceID;

      /// <summary>
      ///  This is the DeiceID  field.
      /// </summary>
      public CDevice DeviceID
      {
           get
           {
              return this._deviceID;
           }

           set
           {
              this._deviceID = value;
           }
      }

      /// <summary>
      /// backing for Rotation property
      /// </summary>
      private uint _uiRotation;

      /// <summary>
      ///  This is the Rotation  field.
      /// </summary>
      public uint Rotation
      {
           get
           {
              return this._uiRotation;
           }

           set
           {
              this._uiRotation = value;
           }
      }

      /// <summary>
      /// backing for value of IsServiceReq
      /// </summary>
      private uint _isServiceReq;

      /// <summary>
      /// Gets or sets a value of IsServiceReq
      /// </summary>
      public uint IsServiceReq
      {
           get
           {
              return this._isServiceReq;
           }

           set
           {
              this._isServiceReq = value;
           }
      }

      /// <summary>
      /// backing for IsModified property
      /// </summary>
      private bool _IsModified;

      /// <summary>
      /// Gets or sets a value of IsModified
      ///  When set to true, the apply option is made visible
      /// </summary>
      public bool IsModified
      {
           get
           {
              return this._IsModified;
           }

           set
           {
              this._IsModified = value;
              // Only true changes the apply visibility. Setting false stores the value but leaves
              // ApplyVisibility as it was.
              if (this._IsModified == true)
              {
                    this.ApplyAnimation.ApplyVisibility = Visibility.Visible;
              }
           }
      }

      /// <summary>
      /// This is the callback function to receive the notification from other dll
      /// </summary>
      /// <param name="aService">generic instance</param>
      public delegate void StateChangedDelegate(Object aService);

      /// <summary>
      /// Instance of StateChangedDelegate
      /// </summary>
      private StateChangedDelegate m_StateChanged;

      /// <summary>
      ///  This is delegate function to notify the page whether any changes happend due to API call or Switch drive
      /// </summary>
      public event StateChangedDelegate StatesChanged
      {
           // Compare-and-swap retry loop, so concurrent subscriptions are not lost.
           add
           {
              StateChangedDelegate handler = this.m_StateChanged;
              StateChangedDelegate comparand;
              do
              {
                  comparand = handler;
                  StateChangedDelegate updated = (StateChangedDelegate)Delegate.Combine(comparand, value);
                  handler = Interlocked.CompareExchange(ref this.m_StateChanged, updated, comparand);
              }
              while ((object)handler != (object)comparand);
           }

           // Removal uses the same retry. Removing a handler that is not present leaves the list
           // unchanged.
           remove
           {
              StateChangedDelegate handler = this.m_StateChanged;
              StateChangedDelegate comparand;
              do
              {
                  comparand = handler;
                  StateChangedDelegate updated = (StateChangedDelegate)Delegate.Remove(comparand, value);
                  handler = Interlocked.CompareExchange(ref this.m_StateChanged, updated, comparand);
              }
              while ((object)handler != (object)comparand);
           }
      }

      /// <summary>
      /// Instance of object
      /// </summary>
      private object _advancedDisplayInstance;

      /// <summary>
      ///  This is used to notify the state change to the page
      /// </summary>
      public object AdvancedDisplayInstance
      {
           set
           {
              this._advancedDisplayInstance = value;
              // Raises StatesChanged to the page. With no handler attached, m_StateChanged is null
              // and nothing is raised.
              this.m_StateChanged?.Invoke(this._advancedDisplayInstance);
           }
      }

      /// <summary>
      /// Returns a copy of the current instance
      /// </summary>
      /// <returns>The Clone value</returns>
      public object Clone()
      {
         CAdvancedDisplaySettings NewCloneObj = new CAdvancedDisplaySettings();

         NewCloneObj.GDGDeviceList.Clear();
         foreach (CAdvancedDisplayDevice CurValue in this.GDGDeviceList)
         {
            CAdvancedDisplayDevice devicetoAdd = (CAdvancedDisplayDevice)CurValue.Clone();
            // The three support flags are set again after CurValue.Clone() because they live in
            // this class's own private fields.
            devicetoAdd.IsMCCSSupported = CurValue.IsMCCSSupported;
            devicetoAdd.IsTVSettingsSupported = CurValue.IsTVSettingsSupported;
            devicetoAdd.IsHDMISupported = CurValue.IsHDMISupported;
            NewCloneObj.GDGDeviceList.Add(devicetoAdd);
         }

         NewCloneObj.advMonitorSettings = (CAdvancedMonitorSettings)this.advMonitorSettings.Clone();
         NewCloneObj.advTVSettings = (CAdvancedTVSettings)this.advTVSettings.Clone();
         NewCloneObj.advHDMISettings = (CAdvancedHDMISettings)this.advHDMISettings.Clone();
         // The clone notifies the same handlers as the source, so assigning
         // AdvancedDisplayInstance on either one reaches the same page.
         NewCloneObj.m_StateChanged = this.m_StateChanged;
         NewCloneObj.DeviceID = this.DeviceID;
         NewCloneObj.Rotation = this.Rotation;
         return NewCloneObj;

      }
   }
}
