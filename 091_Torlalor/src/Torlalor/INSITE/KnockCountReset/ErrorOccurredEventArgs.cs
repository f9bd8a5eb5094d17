/*
 * Event data that carries one FeatureError to error handlers; it is fixed at construction and
 * cannot be changed from outside this class.
 */
using System;
using Torlalor.INSITE.CNL.Errors;

namespace Torlalor.INSITE.KnockCountReset;

public class ErrorOccurredEventArgs : EventArgs
{
    private FeatureError error;

    public FeatureError Error
    {
        get
        {
            return error;
        }
        private set
        {
            error = value;
        }
    }

    /// <summary>
    /// Null is not rejected here and is stored as given.
    /// </summary>
    public ErrorOccurredEventArgs(FeatureError error)
    {
        Error = error;
    }
}
