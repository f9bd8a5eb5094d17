using System;
using Torlalor.UpdateManager.Utilities;

namespace Torlalor.UpdateManager.UpdateModel
{
	/// <summary>
	/// Provides information about how an update should be pushed to the client
	/// </summary>
	[Serializable]
	public sealed class PushInformation
	{
        #region Member Variables

        public static readonly int UnlimitedPostponement = -1;
        public static readonly DateTime UnlimitedForceAfterDate = DateTime.MaxValue;
        public static readonly int NoPostponeAllowed = 0;

        private int _postponeLimit;
		private DateTime _forceAfterDate;
		private bool _notifyUser;
		private bool _completelySilent;
		private bool _pushOnly;
		private DateTime _activeDate;

		#endregion

		#region Properties

		/// <summary>
		/// Determines the number of times a user is allowed to postpone an installation
		/// </summary>
		public int PostponeLimit
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _postponeLimit; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _postponeLimit = value; }
		}

		/// <summary>
		/// Determines the time after which an update will be forced
		/// </summary>
		public DateTime ForceAfterDate
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _forceAfterDate; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _forceAfterDate = value; }
		}

		/// <summary>
		/// Determines if update is silent or semi-silent and if the user should be notified of a pending update
		/// </summary>
		public bool NotifyUser
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _notifyUser; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _notifyUser = value; }
		}

		/// <summary>
		/// Determines if the update is completely silent if a silent push was requested
		/// </summary>
		public bool CompletelySilent
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _completelySilent; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _completelySilent = value; }
		}

		public bool PushOnly
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _pushOnly; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _pushOnly = value; }
		}

		public DateTime ActiveDate
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _activeDate; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _activeDate = value; }
		}

		#endregion

		#region Constructors

		/// <summary>
		/// A default <see cref="PushInformation" /> instance
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public PushInformation()
		{
			this.PostponeLimit = 0;
			this.ForceAfterDate = DateTime.MaxValue;
			this.NotifyUser = true;
			this.CompletelySilent = false;
		}

		/// <summary>
		/// Copies the required properties from another <see cref="PushInformation" />
		/// </summary>
		/// <param name="template">The <see cref="PushInformation" /> to copy from</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public PushInformation(PushInformation template)
		{
			this.PostponeLimit = template.PostponeLimit;
			this.ForceAfterDate = template.ForceAfterDate;
			this.NotifyUser = template.NotifyUser;
			this.CompletelySilent = template.CompletelySilent;
		}

		#endregion

		#region Object Overrides

		/// <summary>
		/// Determines whether the specified <see cref="object"/> is equal to this <see cref="PushInformation" />
		/// </summary>
		/// <param name="obj">The other <see cref="object"/></param>
		/// <returns><c>true</c> if the specified <see cref="object"/> is equal to this <see cref="PushInformation" />; 
		/// otherwise, <c>false</c></returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override bool Equals(object obj)
		{
			PushInformation pushInfo = obj as PushInformation;
			if (pushInfo == null)
			{
				return false;
			}

			if (this.NotifyUser != pushInfo.NotifyUser)
			{
				return false;
			}
            else if (this.CompletelySilent != pushInfo.CompletelySilent)
            {
                return false;
            }
            else if (this.PostponeLimit != pushInfo.PostponeLimit)
            {
                return false;
            }
            else if (this.ForceAfterDate != pushInfo.ForceAfterDate)
            {
                return false;
            }

			return true;
		}

		/// <summary>
		/// Gets the hash code for this object
		/// </summary>
		/// <returns>The hash code for this object</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override int GetHashCode()
		{
			unchecked
			{
				int hash = this.PostponeLimit.GetHashCode();
				hash = (hash * 397) ^ this.ForceAfterDate.GetHashCode();
				hash = (hash * 397) ^ this.NotifyUser.GetHashCode();
				hash = (hash * 397) ^ this.CompletelySilent.GetHashCode();
				return hash;
			}
		}

		#endregion
	}
}
