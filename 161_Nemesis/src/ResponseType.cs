/*
 * Lists command response kinds: acknowledged, interim acknowledgement, and not acknowledged.
 */
namespace Nemesis
{
  public enum ResponseType
  {
    CMD_RESPONSE_ACK,
    CMD_RESPONSE_ACK_INTERIM,
    CMD_RESPONSE_NACK,
  }
}
