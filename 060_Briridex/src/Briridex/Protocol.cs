/*
 * Lists two protocol choices, J1939 and UDS, valued 0 and 1.
 */
namespace Briridex
{
  public enum Protocol
  {
    J1939,
    UDS,
  }
}
