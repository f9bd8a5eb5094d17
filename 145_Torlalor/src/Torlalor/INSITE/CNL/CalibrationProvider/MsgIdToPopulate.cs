/*
 * Numbers COM-visible message identifiers; the numbering starts at 5, and each later member adds
 * one.
 */
using System;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.CNL.CalibrationProvider
{
    [ComVisible(true)]
    [Guid("BE540C5E-C85A-46E6-9E97-493EE082C9F9")]
    public enum MsgIdToPopulate
    {
        /// <summary>
        /// Values follow on implicitly, so CalNotAuthorized is 5, UnexpectedError 8 and Default 18;
        /// inserting a member shifts every value after it.
        /// </summary>
        CalNotAuthorized = 5,
        ESNNotMatch,
        CalNotAprrovedwithRecommendation,
        UnexpectedError,
        RecommenedBaseCode,
        CalNotAprroved,
        ECMCodeApproved,
        ECMCodeFromcontroller,
        UnexpectedIssueCalSearch,
        ESNNotFound,
        RequestedCalNotApproved,
        NoESNApproval,
        DeleteConfirmationForESN,
        Default
    }
}
