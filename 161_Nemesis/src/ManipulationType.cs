namespace Nemesis
{
  /// <summary>
  /// Internal, so code outside this assembly cannot use Create or Modify.
  /// </summary>
  internal enum ManipulationType
  {
    Create,
    Modify,
  }
}
