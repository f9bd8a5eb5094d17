using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

#pragma warning disable 1591 //"Missing XML comment for publicly visible type or member"

namespace Disposal {
   class DisposableCollection : IDisposable {

      //initialized once in our constructor
      internal readonly LinkedList<object> Items;

      public DisposableCollection() : base() {
         this.Items = new LinkedList<Object>();
      }

      private void DisposeItems() {
         LinkedList<Object>.Enumerator enumerator = this.Items.GetEnumerator();
         // An empty list skips the loop entirely, so disposing an empty collection does nothing.
         if (enumerator.MoveNext()) {
            IDisposable disposable;
            do {
               // Items that do not implement IDisposable are skipped quietly.
               disposable = enumerator.Current as IDisposable;
               if (disposable != null) {
                  // If one item throws, the items after it are not disposed, and the list keeps
                  // all of its entries.
                  disposable.Dispose();
               }
            } while (enumerator.MoveNext());
         }
      }

      //if the disposing flag is true, then this method is running as part of the dispose call, otherwise this method 
      //is running as part of the destructor
      protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
         if (disposing) {
            this.DisposeItems();
         }
      }

      public void Dispose() {
         // Calling Dispose again disposes every item again, because the list is never cleared.
         Dispose(true);
         GC.SuppressFinalize(this);
      }
   }
}
