using System;

namespace Torlalor.UpdateManager.UpdateModel
{
    /// <summary>A definition code (DefID) and what the product definitions say of it.</summary>
    [Serializable]
    public class DefCodeInfo
    {
        public DefCodeInfo()
        {
            DefCode = string.Empty;
            ProductName = string.Empty;
            ExpiryDate = string.Empty;
            Status = string.Empty;
        }

        /// <summary>The code, in the encoded form it is compared in.</summary>
        public string DefCode { get; set; }

        /// <summary>The product whose definitions hold the code.</summary>
        public string ProductName { get; set; }

        /// <summary>The expiration date given for the code; empty for none.</summary>
        public string ExpiryDate { get; set; }

        /// <summary>Active or Expired (UpdateManagerConstants.DefCodeStatusAs...).</summary>
        public string Status { get; set; }
    }
}
