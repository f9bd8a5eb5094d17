using System;
using System.ComponentModel;

namespace Torlalor.Insite.AddIns.J1939DatalinkMessages.Helper
{
    /// <summary>
    /// This class is meant to be used by the derived 
    /// model class to push values to the derived view class.
    /// </summary>
    public class DisplayParameterInformation : IEquatable<DisplayParameterInformation>, INotifyPropertyChanged
    {
        #region constructor

        /// <summary>
        /// All arguments are optional; a bare instance has empty strings, null ids and both flags
        /// false.
        /// </summary>
        public DisplayParameterInformation(
            string pgnName = "",
            int? pgnId = null,
            string spnName = "",
            string spnId = "",
            int? sourceAddress = null,
            string value = "",
            string unit = "",
            bool isPropriety = false,
            bool isOutOfRange = false
            )
        {
            PGNName = pgnName;
            PGNId = pgnId;
            SPNName = spnName;
            SPNId = spnId;
            SourceAddress = sourceAddress;
            SPNValue = value;
            Unit = unit;
            IsPropriety = isPropriety;
            IsOutOfRange = isOutOfRange;
        }
        #endregion

        #region public properties
        /// <summary> Get or set the source address of the message identified by its PGNId and SPNId </summary>
        private int? _sourceAddress;
        public int? SourceAddress { get { return _sourceAddress; } set { _sourceAddress = value; OnPropertyChanged("SourceAddress"); } }

        private string _pgnName;
        public string PGNName { get { return _pgnName; } set { _pgnName = value; OnPropertyChanged("PGNName"); } }

        /// <summary> Get or set the PGN of a Displayed Parameter </summary>
        private int? _pgnId;
        public int? PGNId { get { return _pgnId; } set { _pgnId = value; OnPropertyChanged("PGNId"); } }

        private string _spnName;
        public string SPNName { get { return _spnName; } set { _spnName = value; OnPropertyChanged("SPNName"); } }
        /// <summary> Get or set the SPN of a Displayed Parameter </summary>
        private string _spnId;
        public string SPNId { get { return _spnId; } set { _spnId = value; OnPropertyChanged("SPNId"); } }
        private bool _isPropriety;
        public bool IsPropriety { get { return _isPropriety; } set { _isPropriety = value; OnPropertyChanged("IsPropriety"); } }
        /// <summary> Get or Set the formatted value of the signal identified by its PGNId and SPNId </summary>
        private string _spnValue;
        public string SPNValue { get { return _spnValue; } set { _spnValue = value; OnPropertyChanged("SPNValue"); } }
        private string _unit;
        /// <summary> Get or Set the unit associated to the SignalValue </summary>
        public string Unit { get { return _unit; } internal set { _unit = value; OnPropertyChanged("Unit"); } }
        /// <summary> This boolean is set to TRUE when the signal value is of value "Not Available". Ex.: 254 or 11111110b for an 8 bits SPN. </summary>
        private bool _isOutOfRange;
        public bool IsOutOfRange { get { return _isOutOfRange; } set { _isOutOfRange = value; OnPropertyChanged("IsOutOfRange"); } }
        #endregion

        #region public methods
        /// <summary>
        /// Equal means no value change: PGN, source address, SPN id and value match, while names,
        /// unit and flags are ignored. Null is never equal. Reachable only through IEquatable, e.g.
        /// EqualityComparer&lt;T&gt;.Default.
        /// </summary>
        bool IEquatable<DisplayParameterInformation>.Equals(DisplayParameterInformation other)
        {
            if (other == null)
                return false;
            return (!this.ValueHasChanged(other));
        }

        public bool ValueHasChanged(DisplayParameterInformation other)
        {
            // Nullable ids compare lifted: two nulls match, null against 12 differs. Throws on a
            // null other; only Equals guards that.
            return (this.PGNId != other.PGNId) || (this.SourceAddress != other.SourceAddress) || (this.SPNId != other.SPNId) || (this.SPNValue != other.SPNValue);

        }

        private void OnPropertyChanged(string propertyName)
        {
            // Copied to a local so a handler removed between the check and the call cannot cause a
            // null invocation.
            var changedEvent = PropertyChanged;
            if (changedEvent != null)
            {
                changedEvent(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
    }
}
