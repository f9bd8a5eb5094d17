/*
 * Bundles service ID and response strings with a repeat count, delay, error code and ResponseType
 * for a service task, and the constructor copies each argument unchanged.
 */
namespace Nemesis
{
   public class ServiceTaskParameters : BaseTaskParameters
   {
      #region Properties
      /// <summary>
      /// Kept as one string rather than a collection, and nothing here splits it or checks its
      /// format.
      /// </summary>
      public string ServiceIDs
      {
         get;
         set;
      }
      public string Responses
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
      public ResponseType ResponseType
      {
         get;
         set;
      }
      #endregion
      #region Constructors
      public ServiceTaskParameters( string serviceIDs, string responses, int repeatCount, uint delay, ErrorCode errorCode, ResponseType responseType )
      {
         ServiceIDs  = serviceIDs;
         Responses   = responses;
         RepeatCount = repeatCount;
         Delay       = delay;
         ErrorCode   = errorCode;
         ResponseType = responseType;
      }
      #endregion
   }
}
