using System;
using System.Collections.Generic;
using FjDlRwwxgEM14gIAwm;
using x0N2uBmkHMrOaUIo2M;
using qUTiBFNgMkN8K8UlZe;
using MZcTSeCp1UejSDxERJ;
using Torlalor.INSITE.CNL.CalibrationProvider;

namespace CalibrationSearch
{
    internal abstract class CalibrationSearchBase : I9JyVoJNcrAV4YpGQy
    {
        /// <summary>
        /// These fields and connection are never assigned in this class, because the constructor
        /// ignores its arguments, so they keep their defaults unless a derived class sets them.
        /// </summary>
        protected object primaryHandle;
        protected object secondaryHandle;
        protected rc1xv9tvhkuPeUFZ7y connection;
        /// <summary>
        /// Created empty with the object, so this field starts non-null; nothing in this class adds
        /// to it.
        /// </summary>
        List<QtQK1K6lvPUZMwbIYM> searchResults = new System.Collections.Generic.List<QtQK1K6lvPUZMwbIYM>();
        protected bool isLoaded;

        #region Constructors
        /// <summary>
        /// Used to instantiate objects of this type.
        /// </summary>
        /// <param name="o"></param>
        /// <param name="x"></param>
        protected CalibrationSearchBase(xu2T1o549SSZgnAcZL o, rc1xv9tvhkuPeUFZ7y x)
        {
        }
        #endregion Constructors
        #region Delegate Properties
        /// <summary>
        /// Used to notify the underlying implementation of search progress.
        /// </summary>
        public I9JyVoJNcrAV4YpGQy GetSource()
        {
            // Returns the default value, null for an interface type; the value passed to SetSource
            // is not kept.
            return default(I9JyVoJNcrAV4YpGQy);
        }

        /// <summary>
        /// Used by the underlying implementation to notify this parent implementation of different events.
        /// </summary>
        /// <param name="o">Reference to this parent classes implementation.</param>
        public void SetSource(I9JyVoJNcrAV4YpGQy o)
        {
        }

        #endregion Delegate Properties
        #region Methods
        /// <summary>
        /// Used to search for a file that matches the search criteria.
        /// </summary>
        /// <param name="ecmsInfo">ECMs information about the engine we are looking for.</param>
        /// <returns>List of results that matches the search criteria.</returns>
        public List<QtQK1K6lvPUZMwbIYM> Search(IECMsInformation ecmsInfo)
        {
            // Returns the default value, which is null for a list type, so callers get null and
            // not an empty list; FindMatches is never called from here.
            return default(List<QtQK1K6lvPUZMwbIYM>);
        }

        /// <summary>
        /// Implemented by derived searches to find the results that match the ECMs information.
        /// </summary>
        protected abstract List<QtQK1K6lvPUZMwbIYM> FindMatches(IECMsInformation p0);
        #endregion Methods
    }
}
