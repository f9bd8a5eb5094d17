/*
 * Collects a list of token ids, and optionally callbacks, and passes the whole list in one call to
 * a group read on either an InfoProvider or an IDataReader. Which target is used depends on the
 * constructor: each constructor with an argument sets exactly one of them, and the parameterless
 * one sets neither. The read methods hand over the helper's own token list, so tokens added before
 * the call are the ones read. Failures are logged, not thrown. CleanUp empties the state so the
 * same helper can gather a new batch.
 */
using System;
using System.Collections.Generic;
using Torlalor.INSITE.MessageLogger;

using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Delegates;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Interfaces;

namespace Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Classes
{
    public class GroupReadHelper
    {
        /// <summary>
        /// Created only on the first Add(callback) and set back to null by CleanUp, so it is null
        /// until a callback is added.
        /// </summary>
        private List<UpdateDataCallback> requestCallbacks;
        /// <summary>
        /// Keeps insertion order and duplicates; this same list instance is what the group read
        /// methods pass on.
        /// </summary>
        private readonly List<string> tokens;
        /// <summary>
        /// Set only by the IDataReader constructor; the read methods use it only when infoProvider
        /// is null.
        /// </summary>
        private readonly IDataReader dataReader;
        /// <summary>
        /// Set only by the InfoProvider constructor and checked first by every read method, so it
        /// takes precedence over dataReader.
        /// </summary>
        private readonly InfoProvider infoProvider;

        #region Consructors

        /// <summary>
        /// A helper with neither reader nor provider: it collects tokens but reads nothing.
        /// </summary>
        public GroupReadHelper()
        {
            this.tokens = new List<string>();
        }

        [CLSCompliant(false)]
        public GroupReadHelper(IDataReader reader)
        {
            // Rejecting null here ensures that a helper built with this constructor always has a
            // target for its reads.
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }
            this.dataReader = reader;
            this.tokens = new List<string>();
        }


        public GroupReadHelper(InfoProvider infoProvider)
        {
            if (infoProvider == null)
            {
                throw new ArgumentNullException("infoProvider");
            }
            this.infoProvider = infoProvider;
            this.tokens = new List<string>();
        }

        #endregion //Constructors

        #region APIs
        
        /// <summary>
        /// There is no duplicate check: adding "P1" twice makes the group read receive "P1" twice.
        /// </summary>
        public void Add(string tokenId)
        {
            if (this.tokens == null)
            {
                throw new InvalidOperationException("The tokens list is not initialized");
            }
                this.tokens.Add(tokenId);
       
        }

        /// <summary>
        /// Null callbacks are accepted and stored like any other entry.
        /// </summary>
        public void Add(UpdateDataCallback callback)
        {
            if (this.requestCallbacks == null)
            {
                this.requestCallbacks = new List<UpdateDataCallback>();
            }
            this.requestCallbacks.Add(callback);
        }

        /// <summary>
        /// The token and the callback go into separate lists, so they are linked only by the order
        /// in which they were added.
        /// </summary>
        public void Add(string tokenId, UpdateDataCallback callback)
        {
            this.Add(tokenId);
            this.Add(callback);
        }

        public void Add(List<string> tokens)
        {
            this.tokens.AddRange(tokens);
        }

        /// <summary>
        /// Function to update the write dependency information
        /// </summary>
        public void UpdateWriteDependencies(bool readFromECM)
        {
            // Any exception from the read is logged and swallowed, so a caller cannot tell a
            // failed read from a successful one.
            try
            {
                // With the parameterless constructor neither target is set, so the call does
                // nothing and raises no error.
                if (this.infoProvider != null)
                {
                    this.infoProvider.ReadGroupWriteDependencies(this.tokens, readFromECM);
                }
                else if (this.dataReader != null)
                {
                    this.dataReader.ReadGroupWriteDependencies(this.tokens, readFromECM);
                }
            }
            catch (Exception ex)
            {
                MessageLog.Instance.WriteMessage(ex.ToString(), MessageType.Error);


            }
        }

        /// <summary>
        /// Follows the same provider-then-reader order and the same log-and-continue handling as
        /// the other read methods.
        /// </summary>
        public void ReadParameters(bool readFromECM)
        {
            try
            {
                if (this.infoProvider != null)
                {
                    this.infoProvider.ReadGroup(this.tokens, readFromECM);
                }
                else if (this.dataReader != null)
                {
                    this.dataReader.ReadGroup(this.tokens, readFromECM);
                }
            }
            catch (Exception ex)
            {
                MessageLog.Instance.WriteMessage(ex.ToString(), MessageType.Error);
            }
        }

        public void ReadGTISParameters(bool readFromECM)
        {
            try
            {
                if (this.infoProvider != null)
                {
                    this.infoProvider.ReadGroupForGTIS(this.tokens, readFromECM);
                }
                else if (this.dataReader != null)
                {
                    this.dataReader.ReadGroupForGTIS(this.tokens, readFromECM);
                }
            }
            catch (Exception ex)
            {
                MessageLog.Instance.WriteMessage(ex.ToString(), MessageType.Error);
            }
        }

        /// <summary>
        /// Makes the same calls as UpdateWriteDependencies, with the same arguments.
        /// </summary>
        public void ReadWriteDependencyInfo(bool readFromECM)
        {
            try
            {
                if (this.infoProvider != null)
                {
                    this.infoProvider.ReadGroupWriteDependencies(this.tokens, readFromECM);
                }
                else if (this.dataReader != null)
                {
                    this.dataReader.ReadGroupWriteDependencies(this.tokens, readFromECM);
                }
            }
            catch (Exception ex)
            {
                MessageLog.Instance.WriteMessage(ex.ToString(), MessageType.Error);
            }
        }
        public void UpdateInfo(bool readFromECM = false)
        {
        }

        /// <summary>
        /// The token list is cleared but kept, so Add(tokenId) still works afterwards. The callback
        /// list is dropped, and the next Add(callback) creates a new one.
        /// </summary>
        public void CleanUp()
        {
            if (this.requestCallbacks != null)
            {
                this.requestCallbacks.Clear();
                this.requestCallbacks = null;
            }

            if (this.tokens != null)
            {
                this.tokens.Clear();
            }
        }
        #endregion //APIs
    }
}
