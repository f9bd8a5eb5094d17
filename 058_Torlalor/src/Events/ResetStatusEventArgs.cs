/*
 * Carries a ResetStatusInfo value for reset-status events; the constructor sets it, and the get
 * and set methods read or replace that same field.
 */
using System;

namespace Events
{
    internal class ResetStatusEventArgs : EventArgs
    {
        private ResetStatusInfo _statusInfo;

        public ResetStatusInfo GetStatusInfo()
        {
            return _statusInfo;
        }

        public void SetStatusInfo(ResetStatusInfo statusInfo)
        {
            _statusInfo = statusInfo;
        }

        public ResetStatusEventArgs(ResetStatusInfo statusInfo)
        {
            _statusInfo = statusInfo;
        }
    }
}
