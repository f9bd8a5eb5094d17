namespace Torlalor.INSITE.Kernel.NetworkServices.Resources
{
  /// <summary>
  /// Display names of detected systems.
  /// </summary>
  internal static class Labels
  {
    internal static string TORLALORONHIGHWAY
    {
      get { return "Torlalor On-Highway"; }
    }
  }
}
