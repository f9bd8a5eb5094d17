namespace Torlalor.INSITE.AFTSCRSystemCleaningTest
{
  using System.Resources;

  /// <summary>
  /// The test's texts, read from TestResources.resx by the names of their keys.
  /// </summary>
  public static class TestResources
  {
    private static ResourceManager resourceManager;

    public static ResourceManager ResourceManager =>
      resourceManager ?? (resourceManager = new ResourceManager("Torlalor.INSITE.AFTSCRSystemCleaningTest.TestResources", typeof(TestResources).Assembly));
  }
}
