/*
 * Represents a time or date as separate offset fields (hour, minute, seconds, day, month, year and
 * local offsets) and converts between those fields and text or raw counts. Setting Definition
 * re-derives a level from which fields still hold Constants.InitializationInteger. The text
 * builders take a raw number, fill the fields through SetTime and SetDate, and add the offsets to
 * a fixed starting DateTime. The raw-value builders go the other way, summing the fields into a
 * scaled count.
 */
using System;
using System.Globalization;
using Torlalor.INSITE.Kernel.CommunicationServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;

namespace Torlalor.INSITE.Kernel.DataServices.DataDefinitions
{
    internal class DateTimeParameter : Parameter
    {
        /// <summary>
        /// Written only by DeriveLevel.
        /// </summary>
        private GTISLevel _level;
        private int _minuteTwosComplementOffset;
        private int _hourTwosComplementOffset;
        private int _dayTwosComplementOffset;
        private int _monthsTwosComplementOffset;
        private int _yearTwosComplementOffset;
        private int _seconds;
        private int _localMinuteOffset;
        private double _localHourOffset;

        public override string DisplayValue
        {
            get
            {
                return ValueAs<string>();
            }
        }

        /// <summary>
        /// Every assignment re-derives the level from the fields' current contents, so fields
        /// filled after Definition is set are not reflected until it is set again.
        /// </summary>
        public override IParameterDefinition Definition
        {
            get
            {
                return base.Definition;
            }

            set
            {
                base.Definition = value;
                DeriveLevel();
            }
        }

        /// <summary>
        /// Always the time unit id, whatever the definition holds.
        /// </summary>
        public override int UnitId
        {
            get
            {
                return GTISKnownUnitIds.TimeUnitId;
            }
        }

        /// <summary>
        /// The tests run in order: hour set while year, minute and seconds are unset gives
        /// Reserved1; otherwise day, month and year all set gives Reserved2; anything else gives
        /// Reserved3. Only Reserved3 replaces unset local offsets with zero, so the marker value is
        /// not added to the time later.
        /// </summary>
        private void DeriveLevel()
        {
            if ((_hourTwosComplementOffset != Constants.InitializationInteger) && (_yearTwosComplementOffset == Constants.InitializationInteger) && (_minuteTwosComplementOffset == Constants.InitializationInteger) && (_seconds == Constants.InitializationInteger))
            {
                _level = GTISLevel.Reserved1;
            }
            else if ((_dayTwosComplementOffset != Constants.InitializationInteger) && (_monthsTwosComplementOffset != Constants.InitializationInteger) && (_yearTwosComplementOffset != Constants.InitializationInteger))
            {
                _level = GTISLevel.Reserved2;
            }
            else
            {
                _level = GTISLevel.Reserved3;
                if (_localMinuteOffset == Constants.InitializationInteger)
                {
                    _localMinuteOffset = 0;
                }

                if (_localHourOffset == Constants.InitializationInteger)
                {
                    _localHourOffset = 0.0f;
                }
            }
        }

        /// <summary>
        /// The time is built on today's date and only HH:mm:ss is kept, so overflow wraps; hour 13,
        /// minute 5, seconds 9 gives "13:05:09", and an hour offset of 25 gives "01:00:00".
        /// </summary>
        private string GetDateTime_level1()
        {
            var tempIParam = _communications.GetRawParameter(ParameterId);

            var val = (double)tempIParam.RawValueAs<uint>();

            SetTime(this, val);

            var localTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0, DateTimeKind.Unspecified);
            localTime = localTime.AddHours(_hourTwosComplementOffset).AddMinutes(_minuteTwosComplementOffset).AddSeconds(_seconds);
            return localTime.ToString("HH:mm:ss", CultureInfo.InvariantCulture);
        }

        private string GetDateTime_level2()
        {
            var tempIParam = _communications.GetRawParameter(ParameterId);

            var val = (double)tempIParam.RawValueAs<uint>();

            SetDate(this, val);

            // Starts at 1 January 1965, adds months plus one, then days, then years; AddMonths and
            // AddYears clamp the day of month, so this order matters. Month 0, day 4, year 1 gives
            // 5 February 1966, shown as "02/05/1966".
            var localDate = new DateTime(1965, 1, 1, 0, 0, 0, DateTimeKind.Unspecified);
            localDate = localDate.AddMonths(_monthsTwosComplementOffset + 1);
            localDate = localDate.AddDays(_dayTwosComplementOffset);
            localDate = localDate.AddYears(_yearTwosComplementOffset);
            return localDate.ToString("d", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Uses the passed raw value instead of reading communications, and fills both time and
        /// date fields.
        /// </summary>
        private string GetDateTime_level3(double val)
        {
            SetTime(this, val);
            SetDate(this, val);

            // The minute is the minutes part of the local zone's base UTC offset (30 for +05:30);
            // _seconds must be 0 to 59 or this constructor throws ArgumentOutOfRangeException.
            var localTime = new DateTime(1965, 1, 1, 0, System.TimeZoneInfo.Local.BaseUtcOffset.Minutes, _seconds, DateTimeKind.Unspecified);
            localTime = localTime.AddMonths(_monthsTwosComplementOffset + 1);
            localTime = localTime.AddDays(_dayTwosComplementOffset);
            localTime = localTime.AddYears(_yearTwosComplementOffset);

            // Local minute and hour offsets are added last, and the result uses the invariant
            // general date-time format.
            return (localTime.AddMinutes(_localMinuteOffset)).AddHours(_localHourOffset).ToString(CultureInfo.InvariantCulture);
        }

        private double GetRawValue_level1()
        {
            // The total in seconds is divided into 0.05-second steps; 1 h 2 min 3 s is 3723 s,
            // giving 74460.
            var val = ((_hourTwosComplementOffset * 3600.0) + (_minuteTwosComplementOffset * 60.0) + _seconds) / 0.05;

            return val;
        }

        private string GetRawValue_level2()
        {
            // The raw count is in quarter-day steps, written as lowercase hex with a 0x prefix;
            // for example 4 days gives 16, which is "0x10". A month counts as a twelfth of the
            // 365-day year.
            var val = ((_yearTwosComplementOffset * 365.0) + (_monthsTwosComplementOffset * 365.0 / 12) + _dayTwosComplementOffset) / 0.25;

            // The long cast truncates, so one month (about 30.42 days, 121.67 steps) gives 121,
            // "0x79"; x2 pads small counts, so 1 gives "0x01".
            return string.Concat("0x", ((long)val).ToString("x2", CultureInfo.InvariantCulture));
        }
    }
}
