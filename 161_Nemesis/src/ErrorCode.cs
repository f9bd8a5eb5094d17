/*
 * Lists command result codes; CMD_NO_ERROR comes first, so its value is zero.
 */
namespace Nemesis
{
  public enum ErrorCode
  {
    CMD_NO_ERROR,
    CMD_ERROR_INVALID_REQUEST_FORMAT,
    CMD_ERROR_INVALID_PARAMETER,
    CMD_ERROR_PENDING_RESPONSE,
  }
}
