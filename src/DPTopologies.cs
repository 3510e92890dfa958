namespace CustomModeApp
{
   using System;
   /// <summary>
   /// DPTopologies class has the list of Topologies with Ports information
   /// </summary>
   public partial class DPTopologies : ICloneable
   {
      /// <summary>
      /// This is the callback function to receive the notification from other dll
      /// </summary>
      public delegate void StateChangedDelegate(object aService);
      private StateChangedDelegate m_StateChanged;
      /// <summary>
      /// If StatesChanged is been invked we can able to update the page
      /// </summary>
      public event StateChangedDelegate StatesChanged
      {
           // Lock-free add. The combined delegate is stored only if the field still holds the
           // value that was read, otherwise the loop retries. This keeps concurrent subscribers
           // from overwriting each other.
           add
           {
              StateChangedDelegate handler = this.m_StateChanged;
              StateChangedDelegate comparand;
              do
              {
                  comparand = handler;
                  StateChangedDelegate updated = (StateChangedDelegate)Delegate.Combine(comparand, value);
                  handler = System.Threading.Interlocked.CompareExchange(ref this.m_StateChanged, updated, comparand);
              }
              while ((object)handler != (object)comparand);
           }

           // Same compare-and-swap retry as add, so a concurrent add or remove is not lost while a
           // handler is removed.
           remove
           {
              StateChangedDelegate handler = this.m_StateChanged;
              StateChangedDelegate comparand;
              do
              {
                  comparand = handler;
                  StateChangedDelegate updated = (StateChangedDelegate)Delegate.Remove(comparand, value);
                  handler = System.Threading.Interlocked.CompareExchange(ref this.m_StateChanged, updated, comparand);
              }
              while ((object)handler != (object)comparand);
           }
      }

      /// <summary>
      /// Holds four slots. Entries start as null until they are assigned.
      /// </summary>
      public DPTopology[] topologyList = new DPTopology[4];
      /// <summary>
      /// Total number of connected ports
      /// </summary>
      public int totalPorts;
      /// <summary>
      /// Gets or sets the selected port
      /// </summary>
      public int selectedPort;
      private uint _isServiceReq;
      /// <summary>
      /// We can check whether we got any data from API Wrapper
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
      private object _GfxUIDPTopology;
      /// <summary>
      /// Used to check the instance of DPTopologies on invocation of the callback function
      /// </summary>
      public object GfxUIDPTopologyInstance
      {
           set
           {
              this._GfxUIDPTopology = value;
              // Setting this value raises StatesChanged with the new instance. With no subscriber,
              // m_StateChanged is null and nothing is raised.
              this.m_StateChanged?.Invoke(this._GfxUIDPTopology);
           }
      }

      /// <summary>
      /// Returns a copy with its own topology array; the topologies in it, the handlers and the
      /// instance are shared with the source.
      /// </summary>
      public object Clone()
      {
         DPTopologies NewCloneObj = (DPTopologies)this.MemberwiseClone();
         NewCloneObj.topologyList = (DPTopology[])this.topologyList.Clone();
         return NewCloneObj;
      }
   }
}
