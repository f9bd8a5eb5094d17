/*
 * Carries settings for a read-by-ID task, pairing repeat count, delay and error code with a
 * dictionary from uint IDs to string data.
 */
using System.Collections.Generic;


namespace Nemesis
{
   public class ReadByIDTaskParameters : BaseTaskParameters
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
      /// <summary>
      /// Each uint ID appears at most once, and the caller's dictionary is stored by reference, so
      /// the caller's later changes show up here.
      /// </summary>
      public Dictionary<uint, string> ParameterData
      {
         get;
         set;
      }
      #endregion
      #region Constructors
      public ReadByIDTaskParameters( int repeatCount, uint delay, ErrorCode errorCode, Dictionary<uint, string> parameterData )
      {
         Delay         = delay;
         ParameterData = parameterData;
         RepeatCount   = repeatCount;
         ErrorCode     = errorCode;
      }
      #endregion
   }
}
