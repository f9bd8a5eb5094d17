using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.Kernel.MetadataServices.DataDefinitions
{
    /// <summary>
    /// Representation of dynamic enumeration object, which inherits from <see cref="Enumeration"/> abstract class.
    /// </summary>
    internal class DynamicEnumeration : Enumeration
    {
        public DynamicEnumeration(int Id, IDictionary<int, string> enumValues, int connectionId, int ecuId)
            : base(Id, enumValues, connectionId, ecuId)
        {
        }

        /// <summary>
        /// Gets a value indicating whether this instance is dynamic.
        /// </summary>
        /// <value>
        ///   <c>true</c> dynamic; otherwise, <c>false</c>.
        /// </value>
        public override bool IsDynamic { get { return true; } }

        /// <summary>
        /// Gets a list of raw enumeration values.
        /// </summary>
        /// <value>
        /// The raw values.
        /// <para>
        /// For example, the pass-fail enumeration might return: 
        /// <list type="">
        /// <item><description>0</description></item>
        /// <item><description>1</description></item>
        /// </list>
        /// </para>
        /// </value>
        public override IList<int> RawValues { get
        {
            // should not be used dynamically - CoreII gets this at GetEnumerations connection
			return null;
		} }

		/// <summary>
		/// Gets the list of display values.
		/// </summary>
		/// <value>
		/// The display values.
		/// <para>
		/// For example, the pass-fail enumeration might return: <list type="">
        /// <item><description>Pass</description></item>
		/// <item><description>Fail</description></item></list>
		/// </para></value>
		public override IList<string> DisplayValues { get
        {
            // should not be used dynamically - CoreII gets this at GetEnumerations connection
			return null;
		} }

		/// <summary>
		/// Gets the raw value that correlates to the specified display value.
		/// </summary>
		/// <param name="displayValue">The display value to get the corresponding raw value for.</param>
		/// <returns>The raw value that correlates to the specified display value, or -1 if not found.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int GetRawValue(string displayValue)
		{
			// should not be used dynamically - CoreII does this on it's own in GetParameterAttributes
            return int.Parse(displayValue);
		}

        /// <summary>
        /// Gets the display value for the specified raw enum value.
        /// </summary>
        /// <param name="rawValue">The raw enum value to get the correlating display value for.</param>
        /// <returns>
        /// The display value correlating to the specified raw enum value, or null if not found.
        /// </returns>
        /// <exception cref="System.ArgumentException">Index 0 is not valid for this enumeration, or
        /// Index is not a valid index in he current enumeration.</exception>
        public override string GetDisplayValueForEnum(int rawValue)
        {
            // should not be used dynamically - CoreII doesn't need it
            return rawValue.ToString();
        }
    }
}
