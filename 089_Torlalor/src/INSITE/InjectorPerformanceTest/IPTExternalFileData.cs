/*
 * Holds the values gathered for an injector performance test and turns them into text for three
 * sections: the measurement file, the FON file and trending. Scalar values are plain strings,
 * series are string lists, per-test-point pressure drops are dictionaries, and the FON data comes
 * as IStructure and IArray objects from the ECM services API. Most getters use one of three
 * layouts. GetFormattedString writes "index:value" pairs joined by semicolons.
 * GetStringInTabularFormat writes a tab and newline table with one column per cylinder.
 * GetCylinderRow writes one labelled line per cylinder. The filtered-residual and trending
 * cylinder getters read the cylinder count stored through TestPoint, so that count must be set
 * first. WriteFONPressureBasedDataPoints needs FONPressureBasedDataPoints to be set first.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.InjectorPerformanceTest
{
  public class IPTExternalFileData
  {
    #region Private
        /// <summary>
        /// Set only through TestPoint. It is the cylinder count that the three filtered-residual
        /// getters and GetTrendingIPTCylinderData pass on.
        /// </summary>
        private int _noOfCylinders;
        private string ecmCode;
        private string engineRun;
        private string barcodeCylinder1;
        private string barcodeCylinder2;
        private string barcodeCylinder3;
        private string barcodeCylinder4;
        private string barcodeCylinder5;
        private string barcodeCylinder6;
        private string systemSNR;
        private string engineRunDistance;
        /// <summary>
        /// Every list starts empty, so each formatter returns an empty string until data is added.
        /// If a list property is set to null, the formatter that reads it throws on Count.
        /// </summary>
        private List<string> iptPerfTestPointPressure = new List<string>();
        private List<string> iptPerfTestPointQuantity = new List<string>();
        private List<string> iptPerfTestPointPressureDropHighLimit = new List<string>();
        private List<string> iptPerfTestPointPressureDropLowLimit = new List<string>();
        /// <summary>
        /// Each dictionary is one test point, keyed by cylinder. Every dictionary must contain all
        /// keys of the first one, because GetFormattedTestPointPressureDropArray looks up those
        /// keys in each test point.
        /// </summary>
        private List<Dictionary<string, string>> iptPerfTestPointPressureDrop = new List<Dictionary<string, string>>();
        /// <summary>
        /// The bucket lists are flat. They hold testPointcount entries for cylinder 1, then the
        /// entries for cylinder 2, and so on. The bucket getters slice them in that order.
        /// </summary>
        private List<string> fuelAdaptionCylinderFuelAdjBucket1 = new List<string>();
        private List<string> fuelAdaptionCylinderFuelAdjBucket2 = new List<string>();
        private List<string> fuelAdaptionCylinderLowFONCoefficients = new List<string>();
        private List<string> fuelAdaptionCylinderMidFONCoefficients = new List<string>();
        private List<string> fuelAdaptionCylinderHighFONCoefficients = new List<string>();
        private List<string> fuelAdaptionCylinderLowSlowFilteredResidual = new List<string>();
        private List<string> fuelAdaptionCylinderMidSlowFilteredResidual = new List<string>();
        private List<string> fuelAdaptionCylinderHighSlowFilteredResidual = new List<string>();
        private string fonHighPressureLimit;
        private string fonLowPressureLimit;
        /// <summary>
        /// Indexed by the decimal text of a FON test token, e.g. token 3 is looked up as "3". The
        /// value found there is cast to IArray.
        /// </summary>
        private IStructure fonPressureDataPoints;
        private IArray fonLowPressureInjectorArray;
        private IArray fonHighPressureInjectorArray;
        private List<string> iptTrendingTestPressure = new List<string>();
        private List<string> iptTrendingTestQuantity = new List<string>();
        private List<string> iptTrendingLowerLimit = new List<string>();
        private List<string> iptTrendingUpperLimit = new List<string>();
        private List<string> iptTrendingCylinderData = new List<string>();
        private string iptTrendingHighSlopePressure;
        private string iptTrendingHighSlopePressureUpperLimit;
        private string iptTrendingHighSlopePressureLowerLimit;
        private string iptTrendingFuelEnergyDensityUpperLimit;
        private string iptTrendingFuelEnergyDensityLowerLimit;
        private string iptTrendingIPTTargetFuelQuantity;
        private string iptTrendingStartPressure;
    #endregion Private
    #region Public

        /// <summary>
        /// These are pass-through accessors with no checks, so null or empty strings are stored as
        /// given.
        /// </summary>
        public string ECMCode { get { return this.ecmCode; } set { this.ecmCode = value; } }
        public string EngineRunTime { get { return this.engineRun; } set { this.engineRun = value; } }
        public string InjectorBarcodeCylinder1 { get { return this.barcodeCylinder1; } set { this.barcodeCylinder1 = value; } }
        public string InjectorBarcodeCylinder2 { get { return this.barcodeCylinder2; } set { this.barcodeCylinder2 = value; } }
        public string InjectorBarcodeCylinder3 { get { return this.barcodeCylinder3; } set { this.barcodeCylinder3 = value; } }
        public string InjectorBarcodeCylinder4 { get { return this.barcodeCylinder4; } set { this.barcodeCylinder4 = value; } }
        public string InjectorBarcodeCylinder5 { get { return this.barcodeCylinder5; } set { this.barcodeCylinder5 = value; } }
        public string InjectorBarcodeCylinder6 { get { return this.barcodeCylinder6; } set { this.barcodeCylinder6 = value; } }
        public string SystemSerialNumber { get { return this.systemSNR; } set { this.systemSNR = value; } }
        public string EngineDistance { get { return this.engineRunDistance; } set { this.engineRunDistance = value; } }
        /// <summary>
        /// The getters return the stored list itself. Adding items through a getter therefore
        /// changes what the formatting methods later write. A setter swaps in a different list.
        /// </summary>
        public List<string> InjectorPerformanceTestPointPressure { get { return this.iptPerfTestPointPressure; } set { this.iptPerfTestPointPressure = value; } }
        public List<string> InjectorPerformanceTestPointQuantity { get { return this.iptPerfTestPointQuantity; } set { this.iptPerfTestPointQuantity = value; } }
        public List<string> InjectorPerformanceTestPressureDropHighLimit { get { return this.iptPerfTestPointPressureDropHighLimit; } set { this.iptPerfTestPointPressureDropHighLimit = value; } }
        public List<string> InjectorPerformanceTestPressureDropLowLimit { get { return this.iptPerfTestPointPressureDropLowLimit; } set { this.iptPerfTestPointPressureDropLowLimit = value; } }
        public List<Dictionary<string, string>> InjectorPerformanceTestPointPressureDrop { get { return this.iptPerfTestPointPressureDrop; } set { this.iptPerfTestPointPressureDrop = value; } }

        public List<string> FuelingAdaptionSnRCylinderFuelAdjBucket1 { get { return this.fuelAdaptionCylinderFuelAdjBucket1; } set { this.fuelAdaptionCylinderFuelAdjBucket1 = value; } }
        public List<string> FuelingAdaptionSnRCylinderFuelAdjBucket2 { get { return this.fuelAdaptionCylinderFuelAdjBucket2; } set { this.fuelAdaptionCylinderFuelAdjBucket2 = value; } }
        public List<string> LowFuelingAdaptionSnRHighFONCoefficients { get { return this.fuelAdaptionCylinderHighFONCoefficients; } set { this.fuelAdaptionCylinderHighFONCoefficients = value; } }
        public List<string> LowFuelingAdaptionSnRMidFONCoefficients { get { return this.fuelAdaptionCylinderMidFONCoefficients; } set { this.fuelAdaptionCylinderMidFONCoefficients = value; } }
        public List<string> LowFuelingAdaptionSnRLowFONCoefficients { get { return this.fuelAdaptionCylinderLowFONCoefficients; } set { this.fuelAdaptionCylinderLowFONCoefficients = value; } }
        public List<string> LowFuelingAdaptionSnRFilteredResidual { get { return this.fuelAdaptionCylinderLowSlowFilteredResidual; } set { this.fuelAdaptionCylinderLowSlowFilteredResidual = value; } }
        public List<string> MidFuelingAdaptionSnRFilteredResidual { get { return this.fuelAdaptionCylinderMidSlowFilteredResidual; } set { this.fuelAdaptionCylinderMidSlowFilteredResidual = value; } }
        public List<string> HighFuelingAdaptionSnRFilteredResidual { get { return this.fuelAdaptionCylinderHighSlowFilteredResidual; } set { this.fuelAdaptionCylinderHighSlowFilteredResidual = value; } }
        /// <summary>
        /// Reads and writes the cylinder count field. Set it before calling the filtered-residual
        /// getters and GetTrendingIPTCylinderData, because those methods take no count argument.
        /// </summary>
        public int TestPoint { get { return this._noOfCylinders; } set { this._noOfCylinders = value; } }
        public string FONCurveLowPressureLimit { get { return this.fonLowPressureLimit; } set { this.fonLowPressureLimit = value; } }
        public string FONCurveHighPressureLimit { get { return this.fonHighPressureLimit; } set { this.fonHighPressureLimit = value; } }
        /// <summary>
        /// Stored by reference. WriteFONPressureBasedDataPoints reads the data points' fields; the
        /// two injector arrays are only held.
        /// </summary>
        public IStructure FONPressureBasedDataPoints { get { return this.fonPressureDataPoints; } set { this.fonPressureDataPoints = value; } }
        public IArray FONLowPressureInjector { get { return this.fonLowPressureInjectorArray; } set { this.fonLowPressureInjectorArray = value; } }
        public IArray FONHighPressureInjector { get { return this.fonHighPressureInjectorArray; } set { this.fonHighPressureInjectorArray = value; } }

        public List<string> TrendingIPTTestPressure { get { return this.iptTrendingTestPressure; } set { this.iptTrendingTestPressure = value; } }
        public List<string> TrendingIPTTestQuantity { get { return this.iptTrendingTestQuantity; } set { this.iptTrendingTestQuantity = value; } }
        public List<string> TrendingIPTLowerLimit { get { return this.iptTrendingLowerLimit; } set { this.iptTrendingLowerLimit = value; } }
        public List<string> TrendingIPTUpperLimit { get { return this.iptTrendingUpperLimit; } set { this.iptTrendingUpperLimit = value; } }
        /// <summary>
        /// Backs the trending cylinder data list that GetTrendingIPTCylinderData writes.
        /// </summary>
        public List<string> Trendingiptcyldata { get { return this.iptTrendingCylinderData; } set { this.iptTrendingCylinderData = value; } }
        public string TrendingIPTHighSlopePressure { get { return this.iptTrendingHighSlopePressure; } set { this.iptTrendingHighSlopePressure = value; } }
        public string TrendingIPTHighSlopePressureUpperLimit { get { return this.iptTrendingHighSlopePressureUpperLimit; } set { this.iptTrendingHighSlopePressureUpperLimit = value; } }
        public string TrendingIPTHighSlopePressureLowerLimit { get { return this.iptTrendingHighSlopePressureLowerLimit; } set { this.iptTrendingHighSlopePressureLowerLimit = value; } }
        public string TrendingIPTFEDUpperLimit { get { return this.iptTrendingFuelEnergyDensityUpperLimit; } set { this.iptTrendingFuelEnergyDensityUpperLimit = value; } }
        public string TrendingIPTFEDLowerLimit { get { return this.iptTrendingFuelEnergyDensityLowerLimit; } set { this.iptTrendingFuelEnergyDensityLowerLimit = value; } }
        public string TrendingIPTTargetFuelQuantity { get { return this.iptTrendingIPTTargetFuelQuantity; } set { this.iptTrendingIPTTargetFuelQuantity = value; } }
        public string TrendingIPTStartPressure { get { return this.iptTrendingStartPressure; } set { this.iptTrendingStartPressure = value; } }

    #endregion Public
    #region Methods
    #region Measurement File
        /// <summary>
        /// Example: pressures ["100", "200"] give "0:100;1:200".
        /// </summary>
        public string GetTestPointPressureString()
        {
            return GetFormattedString(this.iptPerfTestPointPressure);
        }

        public string GetTestPointQuantityString()
        {
            return GetFormattedString(this.iptPerfTestPointQuantity);
        }




        public string GetTestPointPressureDropHighLimitString()
        {
            return GetFormattedString(this.iptPerfTestPointPressureDropHighLimit);

        }

        /// <summary>
        /// Takes the cylinder count as an argument. The filtered-residual getters below use the
        /// stored TestPoint count instead.
        /// </summary>
        public string GetLowFuelingAdaptionSnRHighFONCoefficientsString(int noOfCylinders)
        {
            return GetStringInTabularFormat(noOfCylinders, this.fuelAdaptionCylinderHighFONCoefficients);
        }

        public string GetLowFuelingAdaptionSnRMidFONCoefficientsString(int noOfCylinders)
        {
            return GetStringInTabularFormat(noOfCylinders, this.fuelAdaptionCylinderMidFONCoefficients);
        }

        public string GetLowFuelingAdaptionSnRLowFONCoefficientsString(int noOfCylinders)
        {
            return GetStringInTabularFormat(noOfCylinders, this.fuelAdaptionCylinderLowFONCoefficients);
        }

        /// <summary>
        /// If TestPoint was never set, the count is 0 and the result is an empty string.
        /// </summary>
        public string GetLowFuelingAdaptionSnRFilteredResidual()
        {
            return GetStringInTabularFormat(this._noOfCylinders, this.fuelAdaptionCylinderLowSlowFilteredResidual);
        }

        public string GetMidFuelingAdaptionSnRFilteredResidual()
        {
            return GetStringInTabularFormat(this._noOfCylinders, this.fuelAdaptionCylinderMidSlowFilteredResidual);
        }

        public string GetHighFuelingAdaptionSnRFilteredResidual()
        {
            return GetStringInTabularFormat(this._noOfCylinders, this.fuelAdaptionCylinderHighSlowFilteredResidual);
        }

        /// <summary>
        /// Each element is prefixed with its zero-based index. Example: ["a", "b", "c"] gives
        /// "0:a;1:b;2:c". An empty list gives "". The bucket and pressure-drop rows reuse this
        /// form, so each index there is a test point number.
        /// </summary>
        public string GetFormattedString(List<string> monitoredElementsList)
        {
            string formatString = String.Empty;
            for (int iterator = 0; iterator < monitoredElementsList.Count; iterator++)
            {
                formatString = formatString + String.Format("{0}:{1}", iterator, monitoredElementsList[iterator]);
                // A semicolon is added only between elements, so the string never ends with one.
                formatString += (iterator != monitoredElementsList.Count - 1) ? ";" : String.Empty;
            }
            return formatString;
        }

        /// <summary>
        /// Writes the elements as a table with one column a cylinder: each row holds noOfCylinders
        /// elements separated by tabs, and the rows are separated by new lines, with none after the
        /// last. For example, 2 cylinders and ["1", "2", "3", "4"] give "1\t2" and "3\t4" on two
        /// lines. No cylinders give an empty string.
        /// </summary>
        public string GetStringInTabularFormat(int noOfCylinders, List<string> tableElementsList)
        {
            StringBuilder table = new StringBuilder();
            // The noOfCylinders > 0 condition keeps the modulo below from dividing by zero. A zero
            // or negative count ends the loop at once.
            for (int iterator = 0; noOfCylinders > 0 && iterator < tableElementsList.Count; iterator++)
            {
                if (iterator > 0)
                {
                    // A new row starts when the index is a multiple of the cylinder count. If the
                    // count does not divide the list evenly, the last row is short: 5 elements
                    // with 2 cylinders give "1\t2", "3\t4" and "5".
                    table.Append((iterator % noOfCylinders == 0) ? Environment.NewLine : "\t");
                }
                table.Append(tableElementsList[iterator]);
            }
            return table.ToString();
        }

        public string GetTestPointPressureDropLowLimitString()
        {
            return GetFormattedString(this.iptPerfTestPointPressureDropLowLimit);
        }

        /// <summary>
        /// One line a cylinder: the bucket holds testPointcount adjustments for each cylinder in
        /// turn, written as "{cylinderText} {cylinder}: " and the GetFormattedString form of the
        /// cylinder's adjustments (indexed by test point), e.g. "Cylinder 1: 0:5;1:7".
        /// </summary>
        public string GetBucket1FuelAdjustmentArrayString(int testPointcount, string cylinderText)
        {
            return GetCylinderRowsString(testPointcount, cylinderText, this.fuelAdaptionCylinderFuelAdjBucket1);
        }
        public string GetBucket2FuelAdjustmentArrayString(int testPointcount, string cylinderText)
        {
            return GetCylinderRowsString(testPointcount, cylinderText, this.fuelAdaptionCylinderFuelAdjBucket2);
        }

        private string GetCylinderRowsString(int testPointcount, string cylinderText, List<string> bucketElementsList)
        {
            List<string> rows = new List<string>();
            // Without the testPointcount > 0 check, start would never advance and the loop would
            // not end. A zero or negative count gives an empty string.
            for (int start = 0; testPointcount > 0 && start < bucketElementsList.Count; start += testPointcount)
            {
                // The last slice may be shorter than testPointcount. Example: 5 entries with 2
                // test points give slices of 2, 2 and 1, numbered as cylinders 1, 2 and 3.
                int count = Math.Min(testPointcount, bucketElementsList.Count - start);
                // Cylinder numbers are 1-based and taken from the number of rows already built, so
                // each slice gets the next number.
                rows.Add(GetCylinderRow(cylinderText, rows.Count + 1, bucketElementsList.GetRange(start, count)));
            }
            // Rows are joined with no trailing newline, and an empty bucket gives "".
            return String.Join(Environment.NewLine, rows);
        }

        private string GetCylinderRow(string cylinderText, int cylinder, List<string> testPointElementsList)
        {
            // Example: cylinderText "Cylinder", cylinder 2 and ["4", "6"] give "Cylinder 2:
            // 0:4;1:6".
            return String.Format("{0} {1}: {2}", cylinderText, cylinder, GetFormattedString(testPointElementsList));
        }

        /// <summary>
        /// Appends one line a cylinder to sb. Each test point's dictionary holds the pressure drop
        /// of every cylinder under the same keys; the cylinders are numbered in the order of the
        /// first test point's keys, and each line is written as the bucket lines are.
        /// </summary>
        public void GetFormattedTestPointPressureDropArray(StringBuilder sb, string cylinderText)
        {
            // With no test points nothing is appended, and sb is left as it was.
            if (this.iptPerfTestPointPressureDrop.Count == 0)
            {
                return;
            }
            int cylinder = 0;
            // Keys that appear only in later test points are ignored. A later test point missing
            // one of the first point's keys makes the lookup below throw.
            foreach (string key in this.iptPerfTestPointPressureDrop[0].Keys)
            {
                // This collects one cylinder's value from each test point in list order, so index
                // i in the row is test point i.
                List<string> pressureDrops = new List<string>();
                foreach (Dictionary<string, string> testPoint in this.iptPerfTestPointPressureDrop)
                {
                    pressureDrops.Add(testPoint[key]);
                }
                // AppendLine ends every line, the last included, with a newline. The bucket
                // getters leave no newline after the last row.
                sb.AppendLine(GetCylinderRow(cylinderText, ++cylinder, pressureDrops));
            }
        }

    #endregion Measurement File
    #region FON File
        /// <summary>
        /// Writes the field of the FON pressure based data points that iptFONTestToken names (an
        /// array, e.g. the low fueling points) in the tabular form, one column a cylinder.
        /// </summary>
        public string WriteFONPressureBasedDataPoints(int noOfCylinders, int iptFONTestToken)
        {
            // The field must hold an IArray, or the cast throws. If FONPressureBasedDataPoints was
            // never set, this line fails on a null reference.
            IArray dataPoints = (IArray)this.fonPressureDataPoints[iptFONTestToken.ToString()];
            List<string> dataPointsList = new List<string>();
            // Display values are collected in array order, so the table fills row by row, one
            // cylinder per column.
            for (int iterator = 0; iterator < dataPoints.Count; iterator++)
            {
                dataPointsList.Add(dataPoints.ItemDisplayValue(iterator));
            }
            return GetStringInTabularFormat(noOfCylinders, dataPointsList);
        }
    #endregion FON File
    #region Trending
        /// <summary>
        /// The trending series use the same "index:value" form as the measurement file getters.
        /// </summary>
        public string GetTrendingIPTTestPressureString()
        {
            return GetFormattedString(this.iptTrendingTestPressure);
        }
        public string GetTrendingIPTTestQuantityString()
        {
            return GetFormattedString(this.iptTrendingTestQuantity);
        }

        public string GetTrendingIPTLowerLimitString()
        {
            return GetFormattedString(this.iptTrendingLowerLimit);
        }

        public string GetTrendingIPTUpperLimitString()
        {
            return GetFormattedString(this.iptTrendingUpperLimit);
        }

        /// <summary>
        /// Tabular, like the filtered-residual getters, with the count stored through TestPoint.
        /// </summary>
        public string GetTrendingIPTCylinderData() 
        {
            return GetStringInTabularFormat(this._noOfCylinders, this.iptTrendingCylinderData);
        }

        #endregion Trending
    #endregion Methods
  }
}
