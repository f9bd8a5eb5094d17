using System;
using System.Collections.Generic;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.Kernel.MetadataServices.DataDefinitions
{
	/// <summary>
	/// Representation of configuration parameter information object, which implements <see cref="IConfigParameterInformation"/> interface.
    /// </summary>
	internal class ConfigParameterInformation : IConfigParameterInformation
    {
		/// <summary>
		/// Initializes a new instance of the <see cref="ConfigParameterInformation" /> class.
        /// </summary>
		/// <param name="parameterName">Name of the parameter.</param>
		public ConfigParameterInformation(string parameterName)
        {
			// Id stays 0 until the loader assigns one through the internal setter; zero is the
			// value of a parameter that has not been given an Id yet.
			this.Id = 0;
            this.Name = parameterName;
            // A new parameter is treated as a scalar UInt32 until the loader sets a type;
            // ElementType stays Unknown because no array element type applies yet.
            this.ValueType = ParameterValueType.UInt32;
            this.ElementType = ParameterValueType.Unknown;
            // One element means a single value; array parameters get a larger count from the
            // loader.
            this.ElementCount = 1;
            this.IsAdjustable = false;
            this.AccessibleById = false;
			// Both TIS lists are created here and never replaced, so the IList and IEnumerable
			// properties always return the same live list and are never null.
			this.userTISList  = new List<int>();
			this.controllingTISList = new List<int>();
			// Zero means no related axis parameter is linked.
			this.RelatedXAxisParameter = 0;
			this.RelatedYAxisParameter = 0;
		}
		
		/// <summary>
		/// Gets the list of user TIS (test information system).
		/// </summary>
		/// <value>
		/// The list of user TIS.
		/// </value>

        public IList<int> UserTISList
		{
            // Returns the live list, so callers fill it in place; whatever they add is also seen
            // through UserTISs.
            get { return this.userTISList; }
		}

		/// <summary>
		/// Gets the list of controlling TIS (test information system).
		/// </summary>
		/// <value>
		/// The list of controlling TIS.
		/// </value>
		public IList<int> ControllingTISList
		{
			// Returns the live list; whatever is added here is also seen through ControllingTISs.
			get { return this.controllingTISList; }
		}

		/// <summary>
		/// Gets the Id.
		/// </summary>
		/// <value>The Id.</value>
		public int Id { get; internal set; }

        /// <summary>
        /// Gets the name of ECM-specific parameter.
        /// </summary>
        /// <value>
        /// The name of parameter.
        /// </value>
        public string Name { get; private set; }

        /// <summary>
        /// Gets the type of the parameter value.
        /// </summary>
        /// <value>The type of the parameter value.</value>
        public ParameterValueType ValueType { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether this ECM-specific parameter value is complex.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this parameter is complex; otherwise, <c>false</c>.
        /// </value>
        public bool IsComplex { get { return true; } }

        /// <summary>
        /// Gets the type of the elements in array of this ECM-specific parameter.
        /// </summary>
        /// <value>The type of the element.</value>
        public ParameterValueType ElementType { get; internal set; }

        /// <summary>
        /// Gets an enumerable which contains a single entry for each user interface (UI) Test Information System (TIS) mapped to this ECM-specific parameter.
        /// </summary>
		/// <value>The user TISs.</value>
		public IEnumerable<int> UserTISs
        {
            // Same list as UserTISList, exposed read-only by type only; a caller could cast it
            // back and change it.
            get { return this.userTISList; }
        }

        /// <summary>
        /// Gets an enumerable which contains a single entry for each controlling Test Information System (TIS) mapped to this ECM-specific parameter.
        /// </summary>
		/// <value>The controlling TISs.</value>
		public IEnumerable<int> ControllingTISs
        {
            // Same list as ControllingTISList.
            get { return this.controllingTISList; }
        }

        /// <summary>
        /// Gets a value indicating whether this ECM-specific parameter value is adjustable through the selected interface.
        /// </summary>
        /// <value>
        /// <c>true</c> if this parameter is adjustable; otherwise, <c>false</c>.
        /// </value>
        public bool IsAdjustable { get; internal set; }

        /// <summary>
        /// Gets the maximum value with real units. (i.e. volts, miles per hour)
        /// </summary>
        /// <value>The maximum value.</value>
        public double EngrMax { get; internal set; }

        /// <summary>
        /// Gets the minimum value with real units. (i.e. volts, miles per hour)
        /// </summary>
        /// <value>The minimum value.</value>
        public double EngrMin { get; internal set; }

        /// <summary>
        /// Gets the engineering units.
        /// </summary>
        public string EngrUnit { get; internal set; }

        /// <summary>
        /// Gets the resolution used for displaying.
        /// </summary>
        public string DisplayResolution { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether this ECM-specific parameter value is accessible by ECMServices.GetParameterValue(ParamID).
        /// </summary>
        /// <value>
        ///   <c>true</c> if accessible through ID; otherwise, <c>false</c>.
        /// </value>
        public bool AccessibleById { get; internal set; }

        /// <summary>
        /// Gets the number of elements in this ECM-specific parameter array.
        /// </summary>
        public short ElementCount { get; internal set; }

        /// <summary>
        /// Gets the related XAxis index in CoreII.
        /// </summary>
        public uint RelatedXAxisParameter { get; internal set;}

        /// <summary>
        /// Gets the related YAxis index in CoreII.
        /// </summary>
        public uint RelatedYAxisParameter { get; internal set; }

        /// <summary>
        /// Not set in the constructor, so it stays null until the loader assigns a dictionary;
        /// callers must check for null.
        /// </summary>
        public Dictionary<string, IConfigParameterInformation> ContiguousFileds { get; internal set;}

        /// <summary>
        /// Gets the number of decimals of the value.
        /// </summary>
        public int Decimal { get; internal set; }

        /// <summary>
        /// Gets the number of digits the value is shown with.
        /// </summary>
        public int Precision { get; internal set; }

        /// <summary>
        /// Gets the enumeration that replaces the raw value (0 for none).
        /// </summary>
        public int ReplaceId { get; internal set; }

        /// <summary>
        /// Gets the unit family id.
        /// </summary>
        public int UnitFamilyId { get; internal set; }

        /// <summary>
        /// Gets the unit id the value is stored in.
        /// </summary>
        public int UnitId { get; internal set; }

        /// <summary>
        /// Gets the unit id the value is shown in.
        /// </summary>
        public int CurrentUnitId { get; internal set; }

        /// <summary>
        /// Gets the symbolic value.
        /// </summary>
        /// <param name="rawEnumValue">The raw enum value.</param>
        /// <returns>symbolic value or null when not supported</returns>
		public string GetSymbolicValue(int rawEnumValue)
		{
			string symbolicValue;
			// An unknown raw value gives null rather than throwing, so callers can fall back to
			// showing the raw number.
			return symbolicValues.TryGetValue(rawEnumValue, out symbolicValue) ? symbolicValue : null;
		}

		/// <summary>
		/// Adding an existing raw value overwrites its symbolic text, so the last value loaded
		/// wins.
		/// </summary>
		public void AddEnumeration(int rawValue, string symbolicValue)
		{
			symbolicValues[rawValue] = symbolicValue;
		}

		private readonly List<int> userTISList;
		private readonly List<int> controllingTISList;

		/// <summary>
		/// Created at declaration, so GetSymbolicValue works even before any enumeration has been
		/// added.
		/// </summary>
		private readonly Dictionary<int, string> symbolicValues =  new Dictionary<int, string>();
	}
}
