namespace CalibrationFiles
{
    /// <summary>
    /// What the calibration service tells of one calibration of an ECM code.
    /// </summary>
    internal class CalibrationFileInfo
    {
        public string EcmCode { get; set; }

        public string Description { get; set; }

        public string RevisionDate { get; set; }

        public string EsnRange { get; set; }

        public string Warrantable { get; set; }

        public string CampaignNumber { get; set; }
    }
}
