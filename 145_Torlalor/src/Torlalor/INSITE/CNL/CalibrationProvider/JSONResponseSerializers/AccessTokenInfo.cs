/*
 * Holds the access token read from a JSON response; only the access_token property is serialized,
 * and its name must match the response key exactly.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace Torlalor.INSITE.CNL.CalibrationProvider.JSONResponseSerializers
{
	[DataContract]
	internal class AccessTokenInfo
	{
		private string accessTokenValue;

		[DataMember]
		public string access_token
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return accessTokenValue;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				accessTokenValue = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public AccessTokenInfo()
		{
		}
	}
}
