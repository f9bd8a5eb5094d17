namespace Torlalor.INSITE.HPFSActuatorOverrideTest
{
    /// <summary>
    /// The test's status as last read from the ECM: whether the ECM enables the test, the status it
    /// reports for the override and the power mode it commands the fan with.
    /// </summary>
    public class HPFSActuatorOverrideTestStatus
    {
        public HPFSActuatorOverrideTestStatus()
        {
            TestEnabled = true;
            OverrideStatus = HPFSActuatorOverrideTestConstants.StatusUnknown;
        }

        public bool TestEnabled { get; set; }

        /// <summary>
        /// The override status the ECM reports (0 inactive, 1 active, 2 engine speed too high);
        /// StatusUnknown when it could not be read.
        /// </summary>
        public int OverrideStatus { get; set; }

        public int PowerMode { get; set; }

        public bool IsActive
        {
            get { return OverrideStatus == HPFSActuatorOverrideTestConstants.StatusActive; }
        }
    }
}
