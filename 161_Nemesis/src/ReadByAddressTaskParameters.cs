/*
 * Holds the settings for a read-by-address task: a uint address, a data string, a repeat count, a
 * delay and an error code.
 */
namespace Nemesis
{
   public class ReadByAddressTaskParameters : BaseTaskParameters
   {
      #region Properties
      public uint Address
      {
         get;
         set;
      }
      public string DataArray
      {
         get;
         set;
      }
      public int RepeatCount
      {
         get;
         set;
      }
      public uint Delay
      {
         get;
         set;
      }

      public ErrorCode ErrorCode
      {
         get;
         set;
      }
      #endregion
      #region Constructors
      /// <summary>
      /// Stores each argument unchanged, with no range or null checks, so a null dataArray or a
      /// negative repeatCount is kept as given.
      /// </summary>
      public ReadByAddressTaskParameters( uint address, string dataArray, int repeatCount, uint delay, ErrorCode errorCode )
      {
         Address     = address;
         DataArray   = dataArray;
         RepeatCount = repeatCount;
         Delay       = delay;
         ErrorCode   = errorCode;
      }
      #endregion
   }
}
