/*
 * Resolves names for evaluation: added values are checked first, and missing names go to the
 * ValueNeeded handlers.
 */
using System;
using System.Collections.Generic;

namespace Torlalor.INSITE.Kernel.EvaluatorServices.FormulaEngine
{
    public class ValueStore
    {
        Dictionary<string, double> _valueDictionary;
        Func<string, double> _acquireValue;

        public ValueStore()
        {
            _valueDictionary = new Dictionary<string, double>();
        }

        public void AddValue(string itemName, double itemValue)
        {
            // A repeated name is ignored, so the first value added wins.
            if (!_valueDictionary.ContainsKey(itemName))
            {
                _valueDictionary.Add(itemName, itemValue);
            }
        }

        public double GetValue(string itemName)
        {
            if (_valueDictionary.ContainsKey(itemName))
            {
                return _valueDictionary[itemName];
            }

            if (null != _acquireValue)
            {
                // Answers are not stored, so the handler runs on every lookup; with several
                // handlers, the last one's return value is used.
                return _acquireValue(itemName);
            }
            throw new Exception("value not found");
        }

        public event Func<string, double> ValueNeeded
        {
            add { _acquireValue += value; }
            remove { _acquireValue -= value; }
        }
    }
}
