/*
 * Declares the members an implementation must supply: connect and disconnect, sending and reading
 * messages, error lookups, hardware status and commands, each returning a short except
 * GetErrorMsg, which returns a string.
 */
namespace Briridex
{
  public interface IRP1210MockServer
  {
    short ClientConnect(
      short deviceId,
      byte[] protocol,
      byte[] fpchProtocol,
      long txBufferSize,
      long rcvBufferSize,
      short isAppPacketizingIncomingMsgs);

    short ClientDisconnect(short connectionID);

    short SendMessage(
      short clientID,
      byte[] msg,
      short messageSize,
      short notifyStatusOnTX,
      short blockOnSend);

    /// <summary>
    /// Data comes back through an out array, as with SendCommand's clientCommand, so every
    /// implementation must assign it before returning.
    /// </summary>
    short ReadMessage(short clientID, out byte[] msg, short bufferSize, bool blocking);

    string GetErrorMsg(short errorCode);

    short GetHardwareStatus(
      short clientId,
      byte[] clientInfo,
      short infoSize,
      short blockOnRequest);

    short GetLastErrorMsg(short errorCode, byte[] errorDescription);

    short SendCommand(
      short commandNumber,
      short clientId,
      out byte[] clientCommand,
      short messageSize);
  }
}
