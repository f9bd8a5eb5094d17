using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Text;
using Torlalor.INSITE.InjectorPerformanceTest;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Xunit;

namespace Torlalor.Tests
{
    /// <summary>
    /// 089 (Injector Performance Test) holds the test's support types only: IPTExternalFileData
    /// writes the measurement, FON and trending file text of a run, per test point and per cylinder.
    /// </summary>
    public class InjectorPerformanceTestDataTests
    {
        private static readonly string NewLine = Environment.NewLine;

        /// <summary>
        /// The kernel reads no arrays or structures from the simulated ECM, so the FON data points
        /// (a structure of arrays) are given by a proxy answering the calls the file data makes.
        /// </summary>
        private sealed class ParameterProxy : RealProxy
        {
            private readonly Func<string, object[], object> answer;

            public ParameterProxy(Type type, Func<string, object[], object> answer) : base(type)
            {
                this.answer = answer;
            }

            public override IMessage Invoke(IMessage message)
            {
                var call = (IMethodCallMessage)message;
                return new ReturnMessage(answer(call.MethodName, call.Args), null, 0, call.LogicalCallContext, call);
            }
        }

        private static IArray DisplayValues(params string[] values)
        {
            return (IArray)new ParameterProxy(typeof(IArray), (name, args) => name == "get_Count" ? values.Length : (object)values[(int)args[0]]).GetTransparentProxy();
        }

        [Fact]
        public void MeasurementAndTrendingTextIsWrittenPerTestPointAndCylinder()
        {
            // Two cylinders, three test points.
            var data = new IPTExternalFileData();
            data.InjectorPerformanceTestPointPressure.AddRange(new[] { "1600", "1800", "2000" });
            data.FuelingAdaptionSnRCylinderFuelAdjBucket1.AddRange(new[] { "5", "7", "9", "-2", "0", "3" });
            data.FuelingAdaptionSnRCylinderFuelAdjBucket2.AddRange(new[] { "1", "1", "1", "4", "4", "4" });
            foreach (var drops in new[] { new[] { "12.5", "13.0" }, new[] { "14.1", "14.4" }, new[] { "15.9", "16.2" } })
            {
                data.InjectorPerformanceTestPointPressureDrop.Add(new Dictionary<string, string>
                {
                    [InjectorPerformanceTestTokens.IptPressureDrop1ElementToken] = drops[0],
                    [InjectorPerformanceTestTokens.IptPressureDrop2ElementToken] = drops[1]
                });
            }

            Assert.Equal("0:1600;1:1800;2:2000", data.GetTestPointPressureString());
            Assert.Equal("Cylinder 1: 0:5;1:7;2:9" + NewLine + "Cylinder 2: 0:-2;1:0;2:3", data.GetBucket1FuelAdjustmentArrayString(3, "Cylinder"));
            Assert.Equal("Cyl 1: 0:1;1:1;2:1" + NewLine + "Cyl 2: 0:4;1:4;2:4", data.GetBucket2FuelAdjustmentArrayString(3, "Cyl"));
            var file = new StringBuilder("[PressureDrop]" + NewLine);
            data.GetFormattedTestPointPressureDropArray(file, "Cylinder");
            Assert.Equal("[PressureDrop]" + NewLine + "Cylinder 1: 0:12.5;1:14.1;2:15.9" + NewLine + "Cylinder 2: 0:13.0;1:14.4;2:16.2" + NewLine, file.ToString());

            // The coefficient tables take one column a cylinder from the count they are given; the
            // filtered residuals and the trending cylinder data from TestPoint, so nothing until it is set.
            data.LowFuelingAdaptionSnRLowFONCoefficients.AddRange(new[] { "0.1", "0.2", "0.3", "0.4", "0.5" });
            Assert.Equal("0.1\t0.2" + NewLine + "0.3\t0.4" + NewLine + "0.5", data.GetLowFuelingAdaptionSnRLowFONCoefficientsString(2));
            data.MidFuelingAdaptionSnRFilteredResidual.AddRange(new[] { "-1", "2", "3", "-4" });
            data.Trendingiptcyldata.AddRange(new[] { "98", "99", "101", "97" });
            Assert.Equal(new[] { "", "" }, new[] { data.GetMidFuelingAdaptionSnRFilteredResidual(), data.GetTrendingIPTCylinderData() });
            data.TestPoint = 2;
            Assert.Equal("-1\t2" + NewLine + "3\t-4", data.GetMidFuelingAdaptionSnRFilteredResidual());
            Assert.Equal("98\t99" + NewLine + "101\t97", data.GetTrendingIPTCylinderData());
        }

        [Fact]
        public void FonTextWritesTheDataPointsTheTokenNames()
        {
            var fields = new Dictionary<string, IArray>
            {
                [InjectorPerformanceTestTokens.LowFuelingPointsToken] = DisplayValues("10", "20", "30", "40"),
                [InjectorPerformanceTestTokens.LowOntimePointsToken] = DisplayValues("250", "260", "410", "420", "600", "610")
            };
            var data = new IPTExternalFileData
            {
                FONPressureBasedDataPoints = (IStructure)new ParameterProxy(typeof(IStructure), (name, args) => fields[(string)args.Single()]).GetTransparentProxy()
            };

            Assert.Equal("250\t260" + NewLine + "410\t420" + NewLine + "600\t610",
                data.WriteFONPressureBasedDataPoints(2, int.Parse(InjectorPerformanceTestTokens.LowOntimePointsToken)));
            Assert.Equal("10\t20\t30\t40", data.WriteFONPressureBasedDataPoints(4, int.Parse(InjectorPerformanceTestTokens.LowFuelingPointsToken)));
        }
    }
}
