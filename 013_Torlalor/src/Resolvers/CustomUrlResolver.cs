/*
 * Subclasses XmlUrlResolver and adds a public state field; ResolveUri passes its arguments to the
 * base resolver unchanged.
 */
using System;
using System.Xml;

namespace Resolvers
{
    internal class CustomUrlResolver : XmlUrlResolver
    {
        public object resolverState;

        public override Uri ResolveUri(Uri baseUri, string relativeUri)
        {
            return base.ResolveUri(baseUri, relativeUri);
        }
    }
}
