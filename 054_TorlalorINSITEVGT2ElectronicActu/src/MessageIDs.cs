namespace Torlalor.INSITE.VGT2ElectronicActuatorInstallAndCalibration
{
    /// <summary>
    /// Each value is the number used to look up localized text, so changing a value makes the
    /// member show a different message without any compile error. The number in a member name or
    /// its summary does not have to equal its value; for example, MsgID3539 carries 1434, and only
    /// the assigned value goes with the enum. Members are not in numeric order: the 1434–1464 block
    /// is contiguous, and the rest are scattered (12–16, 31, 34–36, 500, 1746–1748, 1751, 1932). C#
    /// accepts duplicate enum values silently, so check a new number against every existing one.
    /// Two names sharing a value would make them indistinguishable at run time, and ToString could
    /// return either name. Do not work out the status texts from TestStatus by adding an offset:
    /// TestStatus has Inactive 0 and Active 1, but here Active is 12 and Inactive is 13.
    /// </summary>
    internal enum MessageIDs
    {
        /// <summary>
        /// The CSS job id
        /// Text to be displayed in Lab label.
        /// </summary>        
        CSSJobId = 1746,

        /// <summary>
        /// Message ID 1747 shows Date information.
        /// Message to display current date
        /// </summary>
	    Date = 1747,

        /// <summary>
        /// Message ID 1748 shows Time Format information.
        /// Message to display current time
        /// </summary>
	    Time = 1748,

        /// <summary>
        /// Message ID 1751 shows NA Text Format information.
        /// </summary>
	    NA_Text = 1751,

        /// <summary>
        /// Message ID 1932 shows tool version.
        /// Tool version
        /// </summary>
	    ToolVersion = 1932,

        /// <summary>
        /// Message ID 500 shows Tool title.
        /// Tool Title defined in RES file.
        /// </summary>
        ToolTitle = 500,

        /// <summary>
        /// Message ID 1430 shows Title .
        /// Title defined in RES file.
        /// </summary>
        Title = 1430,

        /// <summary>
        /// Message ID 1431 shows Sub Titlel.
        /// SubTitlel defined in RES file.
        /// </summary>
        Subtitle = 1431,

        /// <summary>
        /// Message ID 1432 shows Instructions.
        /// Decription of the tool
        /// </summary>
        Instructions = 1432,

        /// <summary>
        /// Message ID 3539 shows msg.
        /// Warning Message: Battery voltage to the exhaust system must be <> volts DC or greater.
        /// </summary>
        MsgID3539 = 1434,

        /// <summary>
        /// Message ID 3540 shows msg.
        /// Warning MessageResults to be cleared on ECM reset. Results only valid immediately after calibration/installation.
        /// </summary>
        MsgID3540 = 1435,

        /// <summary>
        /// Message ID 3541 shows msg.
        /// Warning MessageTo test another VGT exhaust system, exit the test by selecting Stop, disconnect from the ECM and select InSite Exit.
        /// </summary>
        MsgID3541 = 1436,

        /// <summary>
        /// Message ID 3542 shows msg.
        /// Warning MessageDo not select delta port and barometric pressure parameters while testing CM850 exhaust control systems.
        /// </summary>
        MsgID3542 = 1437,

        /// <summary>
        /// Message ID 3543 shows msg.
        /// Warning Message: Do not power down the CM850 until the test has been completed.
        /// </summary>
        MsgID3543 = 1438,

        /// <summary>
        /// Message ID 3545 shows msg.
        /// Error MessageCheck intake and exhaust manifolds for twisting or bowing.
        /// </summary>
        MsgID3545 = 1439,

        /// <summary>
        /// Message ID 3546 shows msg.
        /// Error MessageCheck intake manifold pressure for twisting or bowing.
        /// </summary>
        MsgID3546 = 1440,

        /// <summary>
        /// Message ID 3547 shows msg.
        /// Error MessageCheck exhaust manifold pressure for twisting or bowing.
        /// </summary>
        MsgID3547 = 1441,

        /// <summary>
        /// Message ID 3551 shows msg.
        /// Error Message: 
        /// Test failed. There is a discrepency between the EAS data saved on the ECM and the EAS installed on the T-3 EGR valve. Count this attempt. If 3 attempts are reached, replace the EGR valve and install the new valve using the VGT Electronic Actuator Installation and Calibration test.
        /// </summary>
        MsgID3551 = 1442,

        /// <summary>
        /// Message ID 3552 shows msg.
        /// Error Message: 
        /// Test failed. Repeat tool. If test fails on second attempt, replace the EGR valve and repeat the VGT Electronic Actuator Installation and Calibration test.
        /// </summary>
        MsgID3552 = 1443,

        /// <summary>
        /// Message ID 3560 shows msg.
        /// Error MessageCalibration test failed. The positioner could not be calibrated.
        /// </summary>
        MsgID3560 = 1444,

        /// <summary>
        /// Message ID 3548 shows msg.
        /// Error MessageWait until ECM is fully booted and repeat test.
        /// </summary>
        MsgID3548 = 1445,

        /// <summary>
        /// Message ID 3553 shows msg.
        /// Instruct Calibration test has been stopped. To view updated parameters, click the Read Values button or restart the test.
        /// </summary>
        MsgID3553 = 1446,

        /// <summary>
        /// Message ID 3554 shows msg.
        /// Instruct Message: The test has completed successfully. Review the measured values for errors before cycling power to the engine..
        /// </summary>
        MsgID3554 = 1447,

        /// <summary>
        /// Message ID 3555 shows msg.
        /// Instruct Test staus Inactive. Test has not been initiated. Press Start Test button to initiate Test
        /// </summary>
        MsgID3555 = 1448,

        /// <summary>
        /// Message ID 3556 shows msg.
        /// Instruct Test staus Active. Test has been initiated. Apply power to the ECM (key-on, engine running)
        /// </summary>
        MsgID3556 = 1449,

        /// <summary>
        /// Message ID 3557 shows msg.
        /// Instruct Test staus Installation Completed. Test completed successfully.
        /// </summary>
        MsgID3557 = 1450,

        /// <summary>
        /// Message ID 3558 shows msg.
        /// Instruct Test staus Installaition Failed. Test Failed. Check EAS board installation.
        /// </summary>
        MsgID3558 = 1451,

        /// <summary>
        /// Message ID 3559 shows msg.
        /// Instruct Test staus ECM prohibits this test. Call your local CIE for assistance
        /// </summary>
        MsgID3559 = 1452,

        /// <summary>
        /// Message ID 1453 shows StatusHeader.
        /// </summary>
        StatusHeader = 1453,

        /// <summary>
        /// Message ID 1454 shows InstructionsHeader.
        /// </summary>
        InstructionsHeader = 1454,

        /// <summary>
        /// Message ID 1455 shows InputGridHeader.
        /// </summary>
        InputGridHeader = 1455,

        /// <summary>
        /// Message ID 1456 shows ShowButton.
        /// </summary>
        ShowButton = 1456,

        /// <summary>
        /// Message ID 1457 shows NameCol.
        /// </summary>
        NameCol = 1457,

        /// <summary>
        /// Message ID 1458 shows ValueCol.
        /// </summary>
        ValueCol = 1458,

        /// <summary>
        /// Message ID 1459 shows Procedure.
        /// </summary>
        Procedure = 1459,
        /// <summary>
        /// Message ID 1460 shows NoProcedure.
        /// </summary>
        NoProcedure = 1460,

        /// <summary>
        /// Message ID 1461 shows Install.
        /// </summary>
        Install = 1461,

        /// <summary>
        /// Message ID 1462 shows Calibrate.
        /// </summary>
        Calibrate = 1462,

        /// <summary>
        /// Message ID 1463 shows InstallPopup.
        /// </summary>
        InstallPopup = 1463,
        /// <summary>
        /// Message ID 1464 shows CalibratePopup.
        /// </summary>
        CalibratePopup = 1464,

        /// <summary>
        /// Message ID 12 shows Active.
        /// </summary>
        Active = 12,
        
        /// <summary>
        /// Message ID 13 shows Inactive.
        /// </summary>
        Inactive = 13,

        /// <summary>
        /// Message ID 14 shows TestStatus3.
        /// </summary>
        TestStatus3 = 14,
        
        /// <summary>
        /// Message ID 15 shows TestStatus4.
        /// </summary>
        TestStatus4 = 15,
        
        /// <summary>
        /// Message ID 16 shows TestStatus5.
        /// </summary>
        TestStatus5 = 16,

        /// <summary>
        /// Message ID 31 shows WarningHeader.
        /// Warning header defined in RES file.
        /// </summary>
        WarningHeader = 31,

        /// <summary>
        /// Message ID 34 shows StopTest.
        /// Prompt the user to click Stop button to stop test.
        /// </summary>
        StopTest = 34,

        /// <summary>
        /// Message ID 35 shows WarningInvalidApplication.
        /// Prompt the user to click restart application to return to Insite login page.
        /// </summary>
        WarningInvalidApplication = 35,
      
        /// <summary>
        /// Message ID 36 shows ReadOperationFailed.
        /// Warning about read operation failed
        /// </summary>
        ReadOperationFailed = 36,
    }
}
