namespace Torlalor.UpdateManager.UpdateModel
{
    /// <summary>How a product's installation is found (ProductVersionDetection in product definitions).</summary>
    public enum CheckType
    {
        None = 0,
        /// <summary>A registry value below one of the product's registry paths names its folder.</summary>
        KeyValueCheck = 1,
        /// <summary>The product's file lies at a relative path below a special folder.</summary>
        EnvironmentVariableCheck = 2
    }
}
