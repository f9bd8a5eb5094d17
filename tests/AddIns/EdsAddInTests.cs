using System.Linq;
using System.Windows.Forms;
using Xunit;
using static Torlalor.Tests.AddInHostTests;

namespace Torlalor.Tests
{
    /// <summary>
    /// 155, the EDS add-in (an AddInBase add-in), opened by the host example by its ProgId on a
    /// simulated ECM: its EDS web link holds the ECM's parameters and prioritized fault codes, and
    /// follows the connection.
    /// </summary>
    public class EdsAddInTests
    {
        private const string AddInProgId = "Torlalor.INSITE.EDS.EDSAddin";

        private static LinkLabel Link(Control parent)
        {
            return parent.Controls.Cast<Control>().Select(control => control as LinkLabel ?? Link(control)).FirstOrDefault(found => found != null);
        }

        [Fact]
        public void HostOpensTheAddInWhoseLinkHoldsTheEcmsParametersAndPrioritizedFaults()
        {
            OnPage(AddInProgId, null, (page, device, connection) =>
            {
                Assert.True(PumpUntil(() => Link(page).Text.Length > 0));
                string link = Link(page).Text;
                Assert.StartsWith("127.0.0.1/eds/fnp?", link);
                Assert.Contains("ECM_CODE=2350101", link);
                Assert.Contains("SYSTEM_SERIAL_NUMBER=79012345", link);
                // The ECM's priorities: 2346 first, then 3714, then 1117.
                Assert.Contains("PrimaryFault=2346&RelatedFaults=3714%2C1117#", link);
            });
        }

        [Fact]
        public void TheLinkIsWithdrawnWhenTheConnectionIsTerminated()
        {
            OnPage(AddInProgId, null, (page, device, connection) =>
            {
                Assert.True(PumpUntil(() => Link(page).Text.Length > 0));
                connection.Disconnect(true);
                Assert.True(PumpUntil(() => Link(page).Text.Length == 0));
            });
        }
    }
}
