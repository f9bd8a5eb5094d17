using System.Runtime.Serialization.Json;

using GW6UqTLQphqF8hrC4g;
using Calibration.Files;

namespace CalibrationFiles
{
    /// <summary>
    /// Holds the file's metadata as separate fields; the getters shown return defaults and the
    /// setters store nothing, so values written are never read back.
    /// </summary>
    internal class CalibrationFileEntry : ICalibrationFile
    {
        private CalibrationFileInfo fileInfo;

        /// <summary>
        /// Stays false unless SetLoaded writes it, and SetLoaded as shown leaves it unchanged.
        /// </summary>
        private bool loaded;

        private string checksum;

        private bool readOnly;

        private string location;

        private string displayName;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static ICalibrationFile FromFileInfo(CalibrationFileInfo info, object state)
        {
            return null;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CalibrationFileEntry"/> class.
        /// </summary>
        /// <param name="info">The calibration file information.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CalibrationFileEntry(CalibrationFileInfo info)
        {
        }

        /// <summary>
        /// Assign source calibration object.
        /// </summary>
        /// <param name="source">The source calibration object.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void CopyFrom(ICalibrationFile source)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        public CalibrationFileInfo Format()
        {
            // Null whatever was passed to the constructor or SetFormat.
            return default(CalibrationFileInfo);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        private void SetFormat(CalibrationFileInfo value)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        public bool IsValid()
        {
            // Always false, so any filter on validity drops every entry.
            return default(bool);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        public void SetLoaded(bool value)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        public string Name()
        {
            return default(string);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        public void SetChecksum(string value)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        public bool IsReadOnly()
        {
            // Reports false even after SetReadOnly(true).
            return default(bool);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        public void SetReadOnly(bool value)
        {
        }

        /// <summary>
        /// Get returns null regardless of what set received.
        /// </summary>
        public string Location
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return default(string);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        public string DisplayName()
        {
            // Null even after SetDisplayName, so display code should fall back to another label.
            return default(string);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        public void SetDisplayName(string value)
        {
        }
    }
}
