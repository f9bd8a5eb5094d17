/*
 * Holds an address with a repeat count, a delay and an error code, but without the data string
 * that the read-by-address parameters carry.
 */
namespace Nemesis
{
   public class ReadParameterAddressTaskParameters : BaseTaskParameters
   {
      #region Properties
      public uint Address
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

      /// <summary>
      /// Named ErrorCodeValue rather than ErrorCode as in the sibling classes, so code that reads
      /// it by name must use this spelling.
      /// </summary>
      public ErrorCode ErrorCodeValue
      {
         get;
         set;
      }
      #endregion
      #region Constructors
      public ReadParameterAddressTaskParameters( uint address, int repeatCount, uint delay, ErrorCode errorCodeValue )
      {
         Address       = address;
         RepeatCount   = repeatCount;
         Delay         = delay;
         ErrorCodeValue = errorCodeValue;
      }
      #endregion
   }
}
