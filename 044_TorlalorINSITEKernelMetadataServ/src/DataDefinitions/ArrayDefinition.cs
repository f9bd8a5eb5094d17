/*
 * Holds one array's id, detect type, name and parameter group; the constructor wraps the given
 * parameter ids in an ArrayGroup once, and each getter returns its stored field.
 */
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.MetadataServicesPreGTIS45.MetadataProviders;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Torlalor.INSITE.Kernel.MetadataServicesPreGTIS45.DataDefinitions
{
    /// <summary>
    /// No member changes a field after the constructor, so one instance can be cached and handed
    /// out repeatedly, as ArrayDefinitions does.
    /// </summary>
    internal class ArrayDefinition : IArrayDefinition
    {
        #region Fields
        private int m_Id;
        private int m_DetectType;
        private string m_Name;
        private IParameterGroup m_Parameters;
        #endregion //Fields

        #region Constructors
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ArrayDefinition(int Id, int detectType, string name, IEnumerable<int> parameters)
        {
            this.m_Id = Id;
            this.m_DetectType = detectType;
            this.m_Name = name;
            // The ids go straight to ArrayGroup, so how null, empty or repeated ids are handled
            // depends on that class.
            this.m_Parameters = new ArrayGroup(parameters);
        }

        #endregion //Constructors

        #region Public properties
        public int DetectType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {

                return this.m_DetectType;
            }
        }

        public int Id
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {

                return this.m_Id;
            }
        }

        public string Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {

                return this.m_Name;
            }
        }

        public IParameterGroup Parameters
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {

                return this.m_Parameters;
            }
        }

        #endregion //Public properties
    }
}
