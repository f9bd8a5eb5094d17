namespace Torlalor.INSITE.HeaterControlTest
 {
   internal enum MessageIDs
   {
     /// <summary>
     /// The numbers identify each message, so changing a value changes which message a member
     /// refers to. Reordering the members changes nothing.
     /// </summary>
     Title = 1854, // 0x00000746
     Subtitle = 1831, // 0x00000727
     Instructions = 1832, // 0x00000728
     StatusHeader = 4,
     MonitorsHeader = 213, // 0x000000D5
     InstructionsHeader = 5,
     ShowButton = 6,
     NameText = 210, // 0x000000D2
     ValueText = 211, // 0x000000D3
     UnitText = 212, // 0x000000D4
     /// <summary>
     /// These member names do not match their values. For example, MsgId3770 is 1833, so look them
     /// up by value.
     /// </summary>
     MsgId3770 = 1833, // 0x00000729
     MsgId3771 = 1834, // 0x0000072A
     MsgId3772 = 1835, // 0x0000072B
     MsgId3773 = 1836, // 0x0000072C
     MsgId3774 = 1837, // 0x0000072D
     MsgId3775 = 1838, // 0x0000072E
     MsgId3776 = 1839, // 0x0000072F
     MsgId3777 = 1840, // 0x00000730
     MsgId3778 = 1841, // 0x00000731
     MsgId3779 = 1842, // 0x00000732
     MsgId3780 = 1843, // 0x00000733
     MsgId3781 = 1844, // 0x00000734
     MsgId3782 = 1845, // 0x00000735
     MsgId3783 = 1846, // 0x00000736
     MsgId3784 = 1847, // 0x00000737
     MsgId3785 = 1848, // 0x00000738
     MsgId3786 = 1849, // 0x00000739
     MsgId3787 = 1850, // 0x0000073A
     MsgId3788 = 1851, // 0x0000073B
     ComboVal1 = 1852, // 0x0000073C
     ComboVal2 = 1853, // 0x0000073D
     Inputs = 20,
     NA_Text = 1751, // 0x000006D7
     CSSJobId = 1746, // 0x000006D2
     Date = 1747, // 0x000006D3
     Time = 1748, // 0x000006D4
   }
 }
