namespace Nemesis
{
  /// <summary>
  /// Internal, so code outside this assembly cannot use Create or Modify.
  /// </summary>
  internal enum ManipulationType
  {
    Create,
    Modify,
    // The task and event builders call Create by these names.
    Add = Create,
    Save = Create,
  }
}
