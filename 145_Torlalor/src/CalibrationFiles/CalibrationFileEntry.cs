/*
 * Holds one calibration's metadata: a CalibrationFileInfo record plus a loaded flag, a read-only
 * flag and a location, each kept in its own field and reached through getter and setter methods.
 * Entries are made by the constructor or FromFileInfo, both of which just wrap the given info, or
 * filled from another ICalibrationFile by CopyFrom. IsValid reports only the loaded flag, so an
 * entry counts as valid once SetLoaded(true) runs or CopyFrom takes a valid source. Name and
 * Description read through the info record and give null when no record is held.
 */
using System.Runtime.Serialization.Json;

using Calibration.Files;

namespace CalibrationFiles
{
    /// <summary>
    /// Holds the file's metadata as separate fields.
    /// </summary>
    internal class CalibrationFileEntry : ICalibrationFile
    {
        /// <summary>
        /// The record that Format returns and that Name and Description read from; it can be null,
        /// since the constructor stores whatever it is given.
        /// </summary>
        private CalibrationFileInfo fileInfo;

        /// <summary>
        /// Stays false unless SetLoaded writes it.
        /// </summary>
        private bool loaded;

        private string checksum;

        private bool readOnly;

        private string location;

        private string displayName;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static ICalibrationFile FromFileInfo(CalibrationFileInfo info, object state)
        {
            // The new entry wraps info as it is and starts not loaded and not read-only, with no
            // location.
            return new CalibrationFileEntry(info);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CalibrationFileEntry"/> class.
        /// </summary>
        /// <param name="info">The calibration file information.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CalibrationFileEntry(CalibrationFileInfo info)
        {
            fileInfo = info;
        }

        /// <summary>
        /// Assign source calibration object.
        /// </summary>
        /// <param name="source">The source calibration object.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void CopyFrom(ICalibrationFile source)
        {
            // Only these four values come from source; a display name or checksum already set on
            // this entry keeps its value. The source's IsValid result becomes this entry's loaded
            // flag, so the copy is valid exactly when the source was. A null source throws
            // NullReferenceException at this first call.
            fileInfo = source.Format();
            loaded = source.IsValid();
            readOnly = source.IsReadOnly();
            location = source.Location;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        public CalibrationFileInfo Format()
        {
            // Returns the held record object itself, so changes made through it also show in Name
            // and Description.
            return fileInfo;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        private void SetFormat(CalibrationFileInfo value)
        {
            fileInfo = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        public bool IsValid()
        {
            // Validity comes only from the loaded flag; the info record is not examined.
            return loaded;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        public void SetLoaded(bool value)
        {
            loaded = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        public string Name()
        {
            // The name is the record's EcmCode, and null when no record is held.
            return fileInfo?.EcmCode;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string Description()
        {
            return fileInfo?.Description;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        public void SetChecksum(string value)
        {
            checksum = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        public bool IsReadOnly()
        {
            return readOnly;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        public void SetReadOnly(bool value)
        {
            // The flag is only stored here; CopyFrom also sets it from its source.
            readOnly = value;
        }

        /// <summary>
        /// A plain stored path or place string, set directly or by CopyFrom.
        /// </summary>
        public string Location
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return location;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                location = value;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        public string DisplayName()
        {
            return displayName;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        public void SetDisplayName(string value)
        {
            displayName = value;
        }
    }
}
