namespace Torlalor.JALNOTEC.PrelubeControl
{
    /// <summary>
    /// The prelube's own texts, by id, from its resources (FeatureResources.resx).
    /// </summary>
    internal static class FeatureStrings
    {
        /// <summary>
        /// The texts' ids: each is the text's name in the resources.
        /// </summary>
        public enum StringId
        {
            VehicleNotSupported,
            UnitsNotSupported,
            MinimumDefaultActiveTime,
            CommunicationError,
            WarningMessage
        }

        public static string GetString(StringId id)
        {
            return FeaturePresenter.Helper.Context.StringProvider.GetString(id);
        }
    }
}
