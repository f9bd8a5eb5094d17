namespace Torlalor.INSITE.Kernel.NetworkServices
{
  /// <summary>
  /// Kinds of engine system a detection gives (ISystem.SystemType).
  /// </summary>
  internal static class SystemTypes
  {
    public const int TORLALOR_ON_HIGHWAY = 1;
  }

  /// <summary>
  /// Torque curve configurations of an ECM, kept by name in IECUProperties.TorqueCurvesEcmConfiguration.
  /// </summary>
  internal enum IpsMacroType
  {
    IPS,
    QSKSpecial
  }
}
