/*
 * Event data that carries a parameter id and its value as strings. The constructor sets both, and
 * both stay settable afterwards.
 */
using System;

namespace Torlalor.INSITE.InjectorPerformanceTest
{
  public class MonitorUpdatedEventArgs : EventArgs
  {
    //Constructor
    #region Constructor 
    public MonitorUpdatedEventArgs(string parameterId, string value)
        {
            this.ParameterId = parameterId;
            this.Value = value;
        }

    #endregion Constructor

    //Properties
    #region Properties
    public String Value { get; set; }

        public String ParameterId { get; set; }
    #endregion Properties
  }
}
