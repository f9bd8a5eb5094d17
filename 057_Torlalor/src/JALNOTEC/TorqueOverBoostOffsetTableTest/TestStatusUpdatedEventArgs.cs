using System;

namespace Torlalor.JALNOTEC.TorqueOverBoostOffsetTableTest
{
	/// <summary>
	/// Event arguments for test status updates so subscribers can do something when the test status is updated.
	/// </summary>
	public class TestStatusUpdatedEventArgs : EventArgs
	{
		/// <summary>
		/// Status can be overwritten by any handler through the public setter.
		/// </summary>
		private TestStatus m_status;

		/// <summary>
		/// Gets the status associated with this test status update.
		/// </summary>
		public TestStatus Status
		{
            get { return m_status; }
            set { m_status = value; }
		}
        
		/// <summary>
		/// The status is set through the property, so the setter runs during construction too.
		/// </summary>
		public TestStatusUpdatedEventArgs(TestStatus status)
		{
			Status = status;
		}
	}
}
