namespace CustomModeApp
{
   using ServiceLibrary;

   /// <summary>
   /// CAdvMonitorConstants is responsible for Monitor params
   /// </summary>
   public class CAdvMonitorConstants : MCCSConstants
   {
   }
}
