namespace Torlalor.INSITE.CNL.Help
{
  /// <summary>
  /// A help provider that a feature brings itself: the page takes its helper as one and registers
  /// it as the context-sensitive help provider.
  /// </summary>
  public interface ICustomHelpProvider : IContextSensitiveHelpProvider
  {
  }
}
