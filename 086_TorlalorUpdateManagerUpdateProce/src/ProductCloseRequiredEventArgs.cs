/*
 * Tells handlers which product must be closed and lets them answer through Cancel.
 */
using System;

namespace Torlalor.UpdateManager.UpdateProcess
{
    public class ProductCloseRequiredEventArgs : EventArgs
    {
        private string _productName;
        private bool _cancel;

        public string ProductName
        {
            get { return _productName; }
            private set { _productName = value; }
        }

        public bool Cancel
        {
            get { return _cancel; }
            set { _cancel = value; }
        }

        /// <summary>
        /// Cancel starts false, so the close goes ahead unless a handler sets it to true; the
        /// product name stays read-only.
        /// </summary>
        public ProductCloseRequiredEventArgs(string productName)
        {
            Cancel = false;
            ProductName = productName;
        }
    }
}
