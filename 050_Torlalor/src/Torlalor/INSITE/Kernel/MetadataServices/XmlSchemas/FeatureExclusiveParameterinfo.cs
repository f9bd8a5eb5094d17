namespace Torlalor.INSITE.Kernel.MetadataServices.XmlSchemas
{
    /// <summary>
    /// A parameter of one of the ECU's features, as the template service keeps it per feature for
    /// the feature mapping of a template transfer.
    /// </summary>
    public class FeatureExclusiveParameterinfo
    {
        public int FeatureId { get; set; }

        public int ParameterId { get; set; }

        /// <summary>No other feature of the ECU has the parameter.</summary>
        public bool IsExclusive { get; set; }

        /// <summary>
        /// The feature does not apply to the template's ECU, so the parameter, when exclusive to
        /// it, is not written.
        /// </summary>
        public bool IsNotApplicable { get; set; }
    }
}
