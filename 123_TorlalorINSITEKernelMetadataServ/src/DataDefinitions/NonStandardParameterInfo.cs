using System.Collections.Generic;

using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.Kernel.MetadataServices.DataDefinitions
{
    /// <summary>
    /// Non-standard read or write data for one parameter, keyed by user action.
    /// </summary>
    internal class NonStandardParameterInfo : INonStandardParameterInfo
    {
        #region Non-Standard Info Class Instance Variables

        private int _parameterId;
        private Dictionary<NonStandardEntityUserAction, NonStandardEntryInfo> _infoByAction;
        private List<List<int>> _TISID;

        #endregion
        #region Non-Standard Info Class Constructors

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public NonStandardParameterInfo(int parameterId)
        {
            _parameterId = parameterId;
            _TISID = new List<List<int>>();
            _infoByAction = new Dictionary<NonStandardEntityUserAction, NonStandardEntryInfo>();
        }
        #endregion
        #region Public/Private Methods

        /// <summary>
        /// Adds the expression and both pre- and post-actions for the given user action and
        /// entity type.
        /// </summary>
        /// <param name="userAction">
        /// The user action to add the expression/actions to; cannot be <see cref="NonStandardEntityUserAction.Unknown" />.
        /// </param>
        /// <param name="entityType">Type of the m non standard entity.</param>
        /// <param name="expression">The non-standard expression associated with the above user action.</param>
        /// <param name="preAction">The pre action corresponding to the above user action.</param>
        /// <param name="postAction">The post action corresponding to the above user action.</param>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AddExpressionAndActions(NonStandardEntityUserAction userAction,
            NonStandardEntityType entityType,
            string expression, string preAction, string postAction)
        {
            NonStandardEntryInfo xEntryInfo = new NonStandardEntryInfo(entityType,
                expression, preAction, postAction);

            // Dictionary.Add throws ArgumentException when the same action is added twice, so each
            // action keeps its first entry only.
            _infoByAction.Add(userAction, xEntryInfo);
        }

        /// <summary>
        /// Gets the parameter id.
        /// </summary>
        /// <value>The parameter id.</value>
        public int ParameterId
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _parameterId; }
        }

        /// <summary>
        /// Retrieves entity type for the requested user action.
        /// </summary>
        /// <param name="userAction">The user action; cannot be 
        /// <see cref="NonStandardEntityUserAction.Unknown" />.
        /// </param>
        /// <returns><see cref="NonStandardEntityType" /> associated with the requested action; 
        /// guaranteed to be either <see cref="NonStandardEntityType.ProtocolSupplied" /> or 
        /// <see cref="NonStandardEntityType.Intellisite" />, depending on which entity type is
        /// associated with the user action.
        /// </returns>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public NonStandardEntityType GetEntityType(NonStandardEntityUserAction userAction)
        {
            // Throws KeyNotFoundException for an action never added; check SupportsUserAction
            // first. The same holds for the getters below, so they never return null for a missing
            // action.
            return _infoByAction[userAction].Type;
        }

        /// <summary>
        /// Returns the non standard expression for the given user action, or <code>null</code>
        /// if there is no expression associated with the requested user action.
        /// </summary>
        /// <param name="userAction">The user action; cannot be 
        /// <see cref="NonStandardEntityUserAction.Unknown" />.
        /// </param>
        /// <returns>Expression associated with the requested user action; may be <code>null</code>
        /// if the data property does not support the requested user action.</returns>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string Expression(NonStandardEntityUserAction userAction)
        {
            return _infoByAction[userAction].Expression;
        }

        /// <summary>
        /// Returns the pre action for the given user action, or <code>null</code>
        /// if there is no expression associated with the requested user action.
        /// </summary>
        /// <param name="userAction">The user action; cannot be 
        /// <see cref="NonStandardEntityUserAction.Unknown" />.
        /// </param>
        /// <returns>Pre action associated with the requested user action; may be <code>null</code>
        /// if the data property does not support the requested user action.</returns>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string PreAction(NonStandardEntityUserAction userAction)
        {
            return _infoByAction[userAction].PreAction;
        }

        /// <summary>
        /// Returns the post action for the given user action, or <code>null</code>
        /// if there is no expression associated with the requested user action.
        /// </summary>
        /// <param name="userAction">The user action; cannot be 
        /// <see cref="NonStandardEntityUserAction.Unknown" />.
        /// </param>
        /// <returns>Post action associated with the requested user action; may be <code>null</code>
        /// if the data property does not support the requested user action.</returns>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string PostAction(NonStandardEntityUserAction userAction)
        {
            return _infoByAction[userAction].PostAction;
        }

        /// <summary>
        /// Gets or sets the T I S ID.
        /// </summary>
        /// <value>The T I S ID.</value>
        public List<List<int>> TISID
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _TISID; }
            // The setter replaces the list outright; null is accepted and is then returned by the
            // getter.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _TISID = value; }
        }

        /// <summary>
        /// Returns <code>true</code> if <code>AddExpressionAndActions</code> has been called for the
        /// given user action, or <code>false</code> otherwise.
        /// </summary>
        /// <param name="userAction">The user action; cannot be 
        /// <see cref="NonStandardEntityUserAction.Unknown" />.
        /// </param>
        /// <returns>true if the data property was registered as a non-standard parameter;
        /// false otherwise.</returns>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool SupportsUserAction(NonStandardEntityUserAction userAction)
        {
            return _infoByAction.ContainsKey(userAction);
        }

        #region Private data structure

        /// <summary>
        /// An immutable record of one action's entity type, expression, pre-action and post-action.
        /// </summary>
        private struct NonStandardEntryInfo
        {
            public readonly NonStandardEntityType Type;
            public readonly string Expression;
            public readonly string PreAction;
            public readonly string PostAction;

            /// <summary>
            /// Initializes a new instance of the <see cref="NonStandardParameterInfo.NonStandardEntryInfo"/> struct.
            /// </summary>
            /// <param name="type">The type.</param>
            /// <param name="expression">The expression.</param>
            /// <param name="preAction">The pre action.</param>
            /// <param name="postAction">The post action.</param>
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public NonStandardEntryInfo(NonStandardEntityType type, string expression,
                                        string preAction, string postAction)
            {
                Type = type;

                Expression = expression;
                PreAction = preAction;
                PostAction = postAction;
            }
        }

        #endregion

        #endregion
    } // class
}
