using System.Collections.Generic;
using System.Globalization;
using System.Xml.XPath;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.DEFDoserPumpOverrideTest
{
    /// <summary>
    /// The test's TIS tests as the parameter information file describes them: each TIS element
    /// (its id in "value") names its parameters by "name" and gives their ids (or the leg and
    /// doser index) in "value". Each TIS reads its parameters through the common layer's
    /// parameter interface the page hands over.
    /// </summary>
    internal static class TestParameterList
    {
        private static IECUDataService comInterface;

        /// <summary>
        /// The page's parameter interface (its helper's ECU data service).
        /// </summary>
        public static void SetComInterface(object parameters)
        {
            comInterface = parameters as IECUDataService;
        }

        /// <summary>
        /// The TIS tests of the file, by TIS id, in the file's order.
        /// </summary>
        public static Dictionary<int, TestTisInformation> Load(string fileName)
        {
            var tests = new Dictionary<int, TestTisInformation>();
            XPathNavigator file = new XPathDocument(fileName).CreateNavigator();
            foreach (XPathNavigator tis in file.Select("//" + TestConstants.TIS))
            {
                var information = new TestTisInformation { ECUDataService = comInterface };
                foreach (XPathNavigator parameter in tis.SelectChildren(XPathNodeType.Element))
                {
                    Set(information, parameter.GetAttribute(TestConstants.AttributeName, string.Empty), parameter.GetAttribute(TestConstants.AttributeValue, string.Empty));
                }
                tests.Add(int.Parse(tis.GetAttribute(TestConstants.AttributeValue, string.Empty), CultureInfo.InvariantCulture), information);
            }
            return tests;
        }

        private static void Set(TestTisInformation information, string name, string value)
        {
            switch (name)
            {
                case TestConstants.FeatureActive:
                    information.FeatureActiveName = name;
                    information.FeatureActiveId = value;
                    break;
                case TestConstants.OperationId:
                    information.OperationName = name;
                    information.OperationId = value;
                    break;
                case TestConstants.DEFPressure:
                    information.DEFPressureName = name;
                    information.DEFPressureId = value;
                    break;
                case TestConstants.Timer:
                    information.TimerName = name;
                    information.TimerId = value;
                    break;
                case TestConstants.DosingRate:
                    information.DosingRateName = name;
                    information.DosingRateId = value;
                    break;
                case TestConstants.DosingVolume:
                    information.DosingVolumeName = name;
                    information.DosingVolumeId = value;
                    break;
                case TestConstants.Status:
                    information.StatusName = name;
                    information.StatusId = value;
                    break;
                case TestConstants.LegIndex:
                    information.LegValue = value;
                    information.LegIndex = int.Parse(value, CultureInfo.InvariantCulture);
                    break;
                case TestConstants.DoserIndex:
                    information.DoserValue = value;
                    information.DoserIndex = int.Parse(value, CultureInfo.InvariantCulture);
                    break;
            }
        }
    }
}
