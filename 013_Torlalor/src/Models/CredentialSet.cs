/*
 * Holds an endpoint, user name and secret given once to the constructor and exposes them
 * read-only.
 */
namespace Models
{
    internal class CredentialSet
    {
        private object endpoint;
        private object userName;
        private object secret;

        public CredentialSet(string endpoint, string userName, string secret)
        {
            this.endpoint = endpoint;
            this.userName = userName;
            this.secret = secret;
        }

        public string Endpoint
        {
            // The fields are only assigned from string parameters, so the as-cast returns the
            // stored value, or null if null was passed.
            get { return endpoint as string; }
        }

        public string UserName
        {
            get { return userName as string; }
        }

        public string Secret
        {
            get { return secret as string; }
        }
    }
}
