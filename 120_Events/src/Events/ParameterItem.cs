/*
 * Represents one parameter as a bindable item that holds the session passed in, a parameter
 * number, an Id, a display string and limit values. A new item starts inactive, so it has no value
 * source and its limits are collapsed. MinValue and MaxValue are copied from a value source only
 * when that source is non-null. A changed display value is the only thing that raises
 * PropertyChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ParameterContexts;
using SortableEntries;
using Torlalor.INSITE.Kernel.DataServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using Torlalor.INSITE.MessageLogger;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Events
{
    class ParameterItem : INotifyPropertyChanged
    {
        #region Fields
        private object evaluator;
        private object definition;
        private object parameter;
        private int id;
        private int order;
        private string displayValue;
        private string name;
        private bool limitsEnabled;
        private IEnumeration valueSource;
        private Visibility limitsVisible;
        private double minValue;
        private double maxValue;
        private PropertyChangedEventHandler propertyChanged;
        #endregion

        #region Constructors

        /// <summary>
        /// Ignores all three arguments and returns a new empty list on every call, so callers
        /// always get a list they can add to, never null.
        /// </summary>
        public static List<ParameterItem> FindParameters(object o, int p, object t)
        {
            List<ParameterItem> parameterDefs = new List<ParameterItem>();

            return parameterDefs;
        }

        public int Id
        {
            get;
            private set;
        }

        public string Name
        {
            get;
            private set;
        }

        public string Unit
        {
            get;
            private set;
        }

        public bool IsActive()
        {
            return limitsEnabled;
        }

        /// <summary>
        /// Sets the flag, then clears the value source, then derives visibility: true gives Visible
        /// and false gives Collapsed. Clearing the source leaves MinValue and MaxValue at their
        /// previous values.
        /// </summary>
        private void SetActive(bool o)
        {
            limitsEnabled = o;
            SetValueSource(null);

            LimitsVisible = limitsEnabled ? Visibility.Visible : Visibility.Collapsed;
        }

        public IEnumeration GetValueSource()
        {
            return valueSource;
        }

        private void SetValueSource(IEnumeration o)
        {
            valueSource = o;
            if (valueSource != null)
            {
                MinValue = valueSource.LowerLimit;
                MaxValue = valueSource.UpperLimit;
            }
        }

        #endregion

        #region Properties
        public Visibility LimitsVisible
        {
            get;
            private set;
        }

        public double MinValue
        {
            get;
            private set;
        }

        public double MaxValue
        {
            get;
            private set;
        }
        #endregion

        #region Constructors

        /// <summary>
        /// The int p is boxed into the parameter field and t becomes Id. SetActive(false) runs
        /// last, so a new item starts with no value source and collapsed limits.
        /// </summary>
        public ParameterItem(EcmSession o, int p, int t)
        {
            evaluator = o;
            parameter = p;

            Id = t;

            SetActive(false);
        }
        #endregion

        #region Methods
        public string DisplayValue
        {
            get { return displayValue; }
        }

        /// <summary>
        /// Stores o and always returns true. The event fires whenever either string is null or the
        /// two differ, so setting null twice still fires it.
        /// </summary>
        public bool MatchesName(string o)
        {
            bool changed = (displayValue == null) || (o == null) || !displayValue.Equals(o);

            displayValue = o;

            if (changed)
            {
                OnDisplayValueChanged();
            }
            return true;
        }

        private void OnDisplayValueChanged()
        {
            // Copying the handler to a local before the null check means an unsubscribe made
            // between the check and the call cannot cause a call on null.
            var action = propertyChanged;
            if (action != null)
            {
                action(this, new PropertyChangedEventArgs("DisplayValue"));
            }
        }
        #endregion

        #region PropertyChanged

        public event PropertyChangedEventHandler PropertyChanged
        {
            add { propertyChanged += value; }
            remove { propertyChanged -= value; }
        }

        #endregion
    }
}
