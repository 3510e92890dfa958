/*
 * Two settings containers, one for TV parameters and one for monitor parameters, each extending a
 * ServiceLibrary type and holding one Values object per adjustable property. Each class implements
 * ICloneable so that a copy can be edited apart from the instance it came from. Clone creates a
 * new instance and replaces every Values field with that field's own clone. It copies the plain
 * flag and degauss fields by value. The monitor class also rebuilds its colour temperature list,
 * so the two instances never share a list.
 */
namespace CustomModeApp
{
   using System;
   using System.Collections.Generic;
   using ServiceLibrary;

   /// <summary>
   ///  CAdvancedTVSettings has TV param
   /// </summary>
   public class CAdvancedTVSettings : TVParam, ICloneable
   {
      /// <summary>
      /// Backs Flags. Clone copies it as a plain uint, so the copy's Flags can change without
      /// touching this instance.
      /// </summary>
      private uint _uiFlags;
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

      /// <summary>
      /// Builds a new CAdvancedTVSettings whose 21 Values fields are each set to the clone of the
      /// matching field here, so edits to the copy's values do not reach this instance. Flags is
      /// copied by value. Any Values field added to this class must also be listed here; otherwise
      /// the copy keeps the fresh Values from its field initializer rather than this instance's
      /// value.
      /// </summary>
      public object Clone()
      {
         return
           (new CAdvancedTVSettings()
           {
              AdvancedAdaptiveFlickerFilter = (Values)AdvancedAdaptiveFlickerFilter.Clone(),
              AdvancedFlickerFilter = (Values)AdvancedFlickerFilter.Clone(),
              BasicFlicker = (Values)BasicFlicker.Clone(),
              Brightness = (Values)Brightness.Clone(),
              Chroma = (Values)Chroma.Clone(),
              Composite = (Values)Composite.Clone(),
              Contrast = (Values)Contrast.Clone(),
              DotCrawl = (Values)DotCrawl.Clone(),
              HDRGB = (Values)HDRGB.Clone(),
              HDTV = (Values)HDTV.Clone(),
              HorizontalPosition = (Values)HorizontalPosition.Clone(),
              HorizontalSize = (Values)HorizontalSize.Clone(),
              Hue = (Values)Hue.Clone(),
              Luma = (Values)Luma.Clone(),
              RGB = (Values)RGB.Clone(),
              Saturation = (Values)Saturation.Clone(),
              Sharpness = (Values)Sharpness.Clone(),
              Tilt = (Values)Tilt.Clone(),
              VerticalPosition = (Values)VerticalPosition.Clone(),
              VerticalSize = (Values)VerticalSize.Clone(),
              YC = (Values)YC.Clone(),
              Flags = Flags
           });
      }
      /// <summary>
      /// Every Values field starts as a new Values, so a fresh instance has no null members. Clone
      /// calls Clone on each of them, so if any of these public fields is set to null, Clone throws
      /// a NullReferenceException.
      /// </summary>
      public Values Brightness = new Values();
      public Values Contrast = new Values();
      public Values Tilt = new Values();
      public Values HorizontalSize = new Values();
      public Values VerticalSize = new Values();
      public Values HorizontalPosition = new Values();
      public Values VerticalPosition = new Values();
      public Values BasicFlicker = new Values();
      public Values Saturation = new Values();
      public Values Chroma = new Values();
      public Values Hue = new Values();
      public Values Luma = new Values();
      public Values Sharpness = new Values();
      public Values AdvancedAdaptiveFlickerFilter = new Values();
      public Values AdvancedFlickerFilter = new Values();
      public Values DotCrawl = new Values();
      public Values RGB = new Values();
      public Values HDTV = new Values();
      public Values YC = new Values();
      public Values HDRGB = new Values();
      public Values Composite = new Values();
   }
   /// <summary>
   /// CAdvancedMonitorSettings is MCCS param
   /// </summary>
   public class CAdvancedMonitorSettings : MCCS, ICloneable
   {
      /// <summary>
      /// Stored as a uint rather than a bool. Clone copies it unchanged, whatever its value.
      /// </summary>
      private uint _uiIsDegaussRequired;
      private bool _bIsDegaussSupported;
      private bool _bisFactDefSupported;
      /// <summary>
      /// The three properties below only read and write their backing fields, with no checks or
      /// side effects.
      /// </summary>
      public uint IsDegaussRequired
      {
           get
           {
              return _uiIsDegaussRequired;
           }

           set
           {
              _uiIsDegaussRequired = value;
           }
      }
      public bool IsDegaussSupported
      {
           get
           {
              return _bIsDegaussSupported;
           }

           set
           {
              _bIsDegaussSupported = value;
           }
      }
      public bool IsFactDefSupported
      {
           get
           {
              return _bisFactDefSupported;
           }

           set
           {
              _bisFactDefSupported = value;
           }
      }
      /// <summary>
      /// Returns a staged copy of the monitor settings: every Values member, the colour
      /// temperature list and the three degauss and factory-default flags are carried over.
      /// </summary>
      public object Clone()
      {
         // Each Values member is cloned, so edits to the copy do not reach this instance. A Values
         // field added to this class must also be added here.
         CAdvancedMonitorSettings NewCloneObj = new CAdvancedMonitorSettings
         {
            Brightness = (Values)Brightness.Clone(),
            Contrast = (Values)Contrast.Clone(),
            Tilt = (Values)Tilt.Clone(),
            HorizontalSize = (Values)HorizontalSize.Clone(),
            HorizontalPosition = (Values)HorizontalPosition.Clone(),
            VerticalPosition = (Values)VerticalPosition.Clone(),
            VerticalSize = (Values)VerticalSize.Clone(),
            VideoBlackBlue = (Values)VideoBlackBlue.Clone(),
            VideoBlackGreen = (Values)VideoBlackGreen.Clone(),
            VideoBlackRed = (Values)VideoBlackRed.Clone(),
            VideoGainBlue = (Values)VideoGainBlue.Clone(),
            VideoGainGreen = (Values)VideoGainGreen.Clone(),
            VideoGainRed = (Values)VideoGainRed.Clone(),
            Trapezoid = (Values)Trapezoid.Clone(),
            Focus = (Values)Focus.Clone(),
            MisconvergenceHorizontal = (Values)MisconvergenceHorizontal.Clone(),
            MisconvergenceVertical = (Values)MisconvergenceVertical.Clone(),
            Parallelogram = (Values)Parallelogram.Clone(),
            PincushionHorizontal = (Values)PincushionHorizontal.Clone(),
            PincushionHorizontalBalance = (Values)PincushionHorizontalBalance.Clone(),
            PincushionVertical = (Values)PincushionVertical.Clone(),
            PincushionVerticalBalance = (Values)PincushionVerticalBalance.Clone(),
            SaturationBlue = (Values)SaturationBlue.Clone(),
            SaturationCyan = (Values)SaturationCyan.Clone(),
            SaturationGreen = (Values)SaturationGreen.Clone(),
            SaturationMagenta = (Values)SaturationMagenta.Clone(),
            SaturationRed = (Values)SaturationRed.Clone(),
            LinearityHorizontal = (Values)LinearityHorizontal.Clone(),
            LinearityHorizontalBalance = (Values)LinearityHorizontalBalance.Clone(),
            LinearityVertical = (Values)LinearityVertical.Clone(),
            LinearityVerticalBalance = (Values)LinearityVerticalBalance.Clone(),
            SaturationYellow = (Values)SaturationYellow.Clone(),
            HueBlue = (Values)HueBlue.Clone(),
            HueGreen = (Values)HueGreen.Clone(),
            HueRed = (Values)HueRed.Clone(),
            HueYellow = (Values)HueYellow.Clone(),
            HueMagenta = (Values)HueMagenta.Clone(),
            HueCyan = (Values)HueCyan.Clone(),
            KeystoneHorizontal = (Values)KeystoneHorizontal.Clone(),
            KeystoneVertical = (Values)KeystoneVertical.Clone(),
            Gamma = (Values)Gamma.Clone()
         };
         // The list is rebuilt entry by entry so the copy owns its own List. Adding or removing a
         // colour temperature on the copy leaves this list alone. Order is kept: a source list of
         // three entries gives a copy with the same three strings in the same order.
         NewCloneObj.ColorTempList.Clear();
         foreach (string aColTemp in ColorTempList)
         {
            // string.Copy gives a new string instance with the same characters. Because strings
            // are immutable, the copied text is the same as the source text either way.
            NewCloneObj.ColorTempList.Add(string.Copy(aColTemp));
         }

         // These three values are copied after the initializer because they are properties, not
         // Values fields. Each is a plain bool or uint copy, so later changes on either instance
         // are not shared.
         NewCloneObj.IsDegaussRequired = this.IsDegaussRequired;
         NewCloneObj.IsDegaussSupported = this.IsDegaussSupported;
         NewCloneObj.IsFactDefSupported = this.IsFactDefSupported;

         return NewCloneObj;
      }
      /// <summary>
      /// As in the TV class, each field starts as a new Values, and Clone depends on none of them
      /// being null. The clone sets these members by name, so the order of these declarations does
      /// not matter to it.
      /// </summary>
      public Values Brightness = new Values();
      public Values Contrast = new Values();
      public Values Tilt = new Values();
      public Values HorizontalSize = new Values();
      public Values VerticalSize = new Values();
      public Values VerticalPosition = new Values();
      public Values HorizontalPosition = new Values();
      public Values VideoGainRed = new Values();
      public Values VideoGainGreen = new Values();
      public Values VideoGainBlue = new Values();
      public Values VideoBlackRed = new Values();
      public Values VideoBlackGreen = new Values();
      public Values VideoBlackBlue = new Values();
      public Values Parallelogram = new Values();
      public Values Trapezoid = new Values();
      public Values Focus = new Values();
      public Values MisconvergenceHorizontal = new Values();
      public Values MisconvergenceVertical = new Values();
      public Values PincushionHorizontal = new Values();
      public Values PincushionHorizontalBalance = new Values();
      public Values PincushionVertical = new Values();
      public Values PincushionVerticalBalance = new Values();
      public Values LinearityHorizontal = new Values();
      public Values LinearityHorizontalBalance = new Values();
      public Values LinearityVertical = new Values();
      public Values LinearityVerticalBalance = new Values();
      public Values SaturationBlue = new Values();
      public Values SaturationGreen = new Values();
      public Values SaturationRed = new Values();
      public Values SaturationYellow = new Values();
      public Values SaturationMagenta = new Values();
      public Values SaturationCyan = new Values();
      public Values HueBlue = new Values();
      public Values HueGreen = new Values();
      public Values HueRed = new Values();
      public Values HueYellow = new Values();
      public Values HueMagenta = new Values();
      public Values HueCyan = new Values();
      public Values KeystoneHorizontal = new Values();
      public Values KeystoneVertical = new Values();
      public Values Gamma = new Values();
      /// <summary>
      /// Starts empty, so Clone on a new instance copies nothing. Clone loops over this list, so it
      /// must not be set to null.
      /// </summary>
      public List<string> ColorTempList = new List<string>();
   }
}
