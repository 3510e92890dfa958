namespace CustomModeApp
{
   /// <summary>
   /// DPTopology class has the Topology with Leaf information
   /// </summary>
   public class DPTopology : ServiceLibrary.DPTopology
   {
      /// <summary>
      /// Gets or sets the selected Leaf
      /// </summary>
      public int SelectedLeaf;
   }
}
