/*
 * Has the same shape as the read-by-ID parameters, except that the data dictionary is keyed by
 * NameOffset values instead of uint IDs.
 */
using System.Collections.Generic;


namespace Nemesis
{
   public class ReadByNameTaskParameters : BaseTaskParameters
   {
      #region Properties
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
      public Dictionary<NameOffset, string> ParameterData
      {
         get;
         set;
      }
      #endregion
      #region Constructors
      /// <summary>
      /// Assigns properties in a different order than the arguments, which has no effect because
      /// each assignment is independent and none is validated.
      /// </summary>
      public ReadByNameTaskParameters( int repeatCount, uint delay, ErrorCode errorCode, Dictionary<NameOffset, string> parameterData )
      {
         Delay         = delay;
         ParameterData = parameterData;
         RepeatCount   = repeatCount;
         ErrorCode     = errorCode;
      }
      #endregion
   }
}
