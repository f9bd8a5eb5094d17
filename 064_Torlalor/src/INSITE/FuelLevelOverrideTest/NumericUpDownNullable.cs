using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Torlalor.INSITE.FuelLevelOverrideTest
{
    /// <summary>
    /// Inherited version of updown control supporting null values
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    [Guid("65662726-E2DE-45E9-9552-A4F5752A498E")]
    [DefaultEvent("ValueChanged")]
    [DefaultProperty("Value")]
    [DefaultBindingProperty("Value")]
    public class NumericUpDownNullable : NumericUpDown
    {
        /// <summary>
        /// Holds the nullable value the control reports, and is kept separate from base.Value,
        /// which cannot be null. It is null whenever the text box is blank, and otherwise it
        /// follows base.Value.
        /// </summary>
        private decimal? _value;

        /// <summary>
        /// Inherited version of updown control supporting null values
        /// </summary>
        public NumericUpDownNullable()
        {
            // Both handlers are needed. ValueChanged copies a real value into _value, and
            // TextChanged clears _value when the text is blanked.
            this.ValueChanged += new EventHandler(this.NumericUpDown_ValueChanged);
            this.TextChanged += new EventHandler(this.NumericUpDown_TextChanged);
        }

        /// <summary>
        /// Inherited version of updown control supporting null values
        /// </summary>
        /// <param name="container">container</param>
        public NumericUpDownNullable(IContainer container)
        {
            // The container argument is not used. This constructor wires the same two handlers as
            // the parameterless one.
            this.ValueChanged += new EventHandler(this.NumericUpDown_ValueChanged);
            this.TextChanged += new EventHandler(this.NumericUpDown_TextChanged);
        }

        /// <summary>
        /// Handles base control value changes
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        private void NumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            // because of using this event to sync UI texbox and nullvalue
            // sync value may equal to null value and should not be treated as base class value
            if (!string.IsNullOrWhiteSpace(base.Text))
                _value = base.Value;
        }

        /// <summary>
        /// Handles base control text changes that may be triggered by setting Base.Value
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        private void NumericUpDown_TextChanged(object sender, EventArgs e)
        {
            // Blank or whitespace text means no value, so a user who clears the box gets null
            // rather than the last number.
            if (string.IsNullOrWhiteSpace(base.Text))
                _value = null;
        }

        /// <summary>
        /// Value property
        /// </summary>
        [Bindable(true)]
        public new decimal? Value
        {
            get => _value;
            set
            {
                // _value keeps the caller's value exactly, even when it is outside the range. For
                // example, with Minimum 0 and Maximum 100, setting 150 stores 150 here, while the
                // control shows 100.
                _value = value;
                // The value is clamped before it is assigned because NumericUpDown throws
                // ArgumentOutOfRangeException when Value is outside Minimum..Maximum.
                if (value.HasValue)
                {
                    base.Value = Math.Min(Maximum, Math.Max(Minimum, value.Value));
                    UpdateEditText();
                }
                else
                    base.Text = string.Empty;
            }
        }
    }
}
