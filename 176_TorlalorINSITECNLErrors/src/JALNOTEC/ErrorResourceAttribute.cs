using System;

namespace Torlalor.JALNOTEC.CNL.Errors
{
    /// <summary>
    /// Names the message under which an error code's display text is looked up.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class ErrorResourceAttribute : Attribute
    {
        public string MessageID { get; set; }
    }
}
