namespace CustomModeApp
{
   /// <summary>
   /// This class will build the settings
   /// </summary>
   public class Builder
   {
      /// <summary>
      /// The DisplaySettings value
      /// </summary>
      public DisplaySettings DisplaySettings = new DisplaySettings();
   }
}
