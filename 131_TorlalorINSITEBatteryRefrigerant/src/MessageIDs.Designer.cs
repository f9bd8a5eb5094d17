using Torlalor.Localization;

namespace Torlalor.INSITE.BatteryRefrigerantCompressorOverrideTest
{
	/// <summary>
	/// Message string identifiers
	/// </summary>
	internal enum MessageIDs
	{
        /// <summary>
        /// Title message
        /// </summary>
        Title = 1797,

        /// <summary>
        /// Subtitle message
        /// </summary>
        Subtitle = 1798,
        
        /// <summary>
        /// Instructions message
        /// </summary>
        Instructions = 1799,
        
        /// <summary>
        /// Status area header message
        /// </summary>
        StatusHeader = 1824,
        
        /// <summary>
        /// Monitors area header message
        /// </summary>
        MonitorsHeader = 1825,
        
        /// <summary>
        /// Instructions header
        /// </summary>
        InstructionsHeader = 5,
        
        /// <summary>
        /// Show Button
        /// </summary>
        ShowButton = 6,
        
        /// <summary>
        /// Parameter headers text
        /// </summary>
        ParameterText = 1826,
        
        /// <summary>
        /// Value header text
        /// </summary>
        ValueText = 1827,
        
        /// <summary>
        /// Unit header text
        /// </summary>
        UnitText = 1828,
        
        MsgId3744 = 1800,
        
        MsgId3745 = 1801,
        
        MsgId3746 = 1802,
        
        MsgId3747 = 1803,
        
        MsgId3748 = 1804,
        
        MsgId3749 = 1805,
        
        MsgId3750 = 1806,
        
        MsgId3751 = 1807,
        
        MsgId3752 = 1808,
        
        MsgId3753 = 1809,
        
        MsgId3754 = 1810,
        
        MsgId3755 = 1811,
        
        MsgId3756 = 1812,
        
        MsgId3757 = 1813,
        
        MsgId3758 = 1814,
        
        MsgId3759 = 1815,
        
        MsgId3760 = 1816,
        
        MsgId3761 = 1817,
        
        MsgId3762 = 1818,
        
        MsgId3763 = 1819,
        
        MsgId3764 =1820 ,
        
        MsgId3765 = 1821,
        
        MsgId3766 = 1822,
        
        MsgId3767 =1823,

        /// <summary>
        /// Msg Id for Read Operation failure
        /// </summary>
        ReadOperationFailed = 1829
    }
}
