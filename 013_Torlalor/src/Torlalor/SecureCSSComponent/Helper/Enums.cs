/*
 * Status codes for answering a CSS request, one accepting and several refusing with a reason, and
 * result codes for the steps of talking to the server.
 */
namespace Torlalor.SecureCSSComponent.Helper
 {
     public enum CSSRequestAcknowledgeCode
    {
        Accepted = 0,
        NotAccepted_OtherCSSRequestSelected = 1,
        NotAccepted_ActiveRequestFound = 2,
        NotAccepted_COREI = 3,
        NotAccepted_RomBoot_Seeded_FootPrint = 4,
        NotAccepted_InvalidCSSArguments = 5,
        Accepted_NoWorkOrder = 6,
        NotAccepted_DataNotAvailable = 7,
        NotAccepted_DuplicateJO = 8
    }

    public enum ErrorCode
    {
        /// <summary>
        /// Being zero, success is also what an unset ErrorCode field or default(ErrorCode) holds.
        /// </summary>
        ErrorSuccess = 0,
        ErrorLoadingConfigInfo = 1,
        ErrorRetrievingAuthToken = 2,
        ErrorSendingAck = 3,
        ErrorSendingData = 4
    }
}
