using System;
using System.Collections.Generic;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.Kernel.MetadataServices.DataDefinitions
{
	/// <summary>
	/// Representation of diagnostic test information object, which implements <see cref="IDiagnosticTestInformation"/> interface.
	/// </summary>
	internal class DiagnosticTestInformation : IDiagnosticTestInformation
	{
		/// <summary>
		/// Set only in the constructor; DisplayName exposes it read-only.
		/// </summary>
		private readonly string displayName;

		/// <summary>
		/// Initializes a new instance of the <see cref="DiagnosticTestInformation"/> class.
        /// </summary>
		/// <param name="id">The DiagnosticID.</param>
		/// <param name="displayName">Display name.</param>
		public DiagnosticTestInformation(int id, string displayName)
        {
            // Id and display name are fixed at construction, while the other properties are filled
            // afterwards through their setters.
            this.Id = id;
            this.displayName = displayName;
			// Both lists start empty and never null, so the loader can add detect types and TIS
			// ids straight away. They have internal setters, though, so they can still be replaced
			// with null.
			this.SupportedInDetectTypes = new List<int>();
			this.TISIds = new List<int>();
		}


		/// <summary>
		/// Gets or sets the supported in detect types.
		/// </summary>
		/// <value>The supported detect types.</value>
		internal List<int> SupportedInDetectTypes { get; set; }

		/// <summary>
		/// Gets or sets the TI ds.
		/// </summary>
		/// <value>The list of the TIS Ids to be used as LinkIds.</value>
		internal List<int> TISIds { get; set; }

		/// <summary>
        /// Gets the display name of the diagnostic test.
        /// </summary>
        /// <value>
        /// The display name of the diagnostic test.
        /// </value>
        public string DisplayName { get { return this.displayName; } }

		/// <summary>
		/// Gets the TIS type.
		/// </summary>
		/// <value>The TIS type.</value>
		public string TISType { get; internal set; }

        /// <summary>
        /// Gets the identifier of the diagnostic test.
        /// </summary>
        /// <value>
        /// The id of the diagnostic test.
        /// </value>
		public int Id { get; private set; }
		
		/// <summary>
		/// Gets the resource identifier of the diagnostic test.
		/// </summary>
		/// <value>
		/// The resource id of the diagnostic test.
		/// </value>
		public int ResourceId { get; internal set; }

        /// <summary>
        /// Gets the unique identifier of logic to execute the diagnostic test.
        /// </summary>
        /// <value>
        /// The unique identifier of logic to execute the diagnostic test.
        /// </value>
        public Guid LogicGUID { get; internal set; }

        /// <summary>
        /// Gets the unique identifier of the HMI startup page to execute the diagnostic test.
        /// </summary>
        /// <value>
        /// The unique identifier of the HMI startup page to execute the diagnostic test.
        /// </value>
        public Guid PageGUID { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether the diagnostic test is legacy.
        /// </summary>
        /// <value>
        ///   <c>true</c> if the diagnostic test is legacy; otherwise, <c>false</c>.
        /// </value>
        public bool IsLegacy { get; internal set; }

        /// <summary>
        /// Gets the name of the source file.
        /// </summary>
        /// <value>
        /// The name of the source file.
        /// </value>
        public string SourceFileName { get; internal set; }

        /// <summary>
        /// Gets the optional readable subtitle name.
        /// </summary>
        /// <value>
        /// The subtitle name.
        /// </value>
        public string Subtitle { get; internal set; }

		/// <summary>
		/// Gets the supported In single ECM.
		/// </summary>
		/// <value>The supported In single ECM.</value>
		public string SupportedInSingleECM { get; internal set; }

		/// <summary>
		/// Assembly name of the plugin that implements this test.
		/// </summary>
		/// <value>The name of the assembly.</value>
        public string AssemblyName { get; set; }


		/// <summary>
		/// Name of the assembly where the diagnostic test lies
		/// </summary>
		/// <value>Assembly name of the diagnostic test</value>
		public string ResourceAssemblyName{ get; set; }
    }
}
