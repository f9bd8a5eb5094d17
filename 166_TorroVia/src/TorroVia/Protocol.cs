/*
 * Declares a protocol enumeration whose only member is Serial.
 */
namespace TorroVia
{
    public enum Protocol
    {
        /// <summary>
        /// As the first member, Serial has the underlying value zero.
        /// </summary>
        Serial,
    }
}
