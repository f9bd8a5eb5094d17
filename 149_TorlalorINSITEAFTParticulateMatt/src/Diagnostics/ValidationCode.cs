namespace Torlalor.INSITE.AFTParticulateMatterSensorRegenII.Diagnostics
{
    /// <summary>
    /// The code a compatibility check is asked about (FeatureModel.CheckCompatibility, which nothing
    /// calls). No part names its values, so it has none.
    /// </summary>
    public enum ValidationCode
    {
    }
}
