// Stand-in for the System.DirectoryServices classes that ELOS uses, compiled only off Windows.
// Mono's own System.DirectoryServices hands every attribute value back as text, so objectSid is
// never a byte[]. These classes speak LDAP through Mono's Novell.Directory.Ldap instead and hand
// each value back as its raw bytes, as Windows does. Only the members that ELOS calls are here;
// each search opens and closes its own connection, so Dispose has nothing to release.
using System;
using System.Collections.Generic;
using Novell.Directory.Ldap;

namespace ELOS
{
    /// <summary>
    /// An entry of the directory: the server named by an "LDAP://host[:port]" path, or one entry
    /// found by a DirectorySearcher.
    /// </summary>
    public class DirectoryEntry : IDisposable
    {
        internal readonly string Path;

        public DirectoryEntry(string path)
        {
            Path = path;
        }

        internal DirectoryEntry(LdapEntry found)
        {
            // The first RDN of the entry's DN, for example "cn=Archive Admins".
            Name = found.DN.Split(',')[0];
            foreach (LdapAttribute attribute in found.getAttributeSet())
            {
                List<object> values = new List<object>();
                foreach (sbyte[] value in attribute.ByteValueArray)
                {
                    values.Add((byte[])(Array)value);
                }
                Properties[attribute.Name] = values;
            }
        }

        public string Name { get; private set; }

        /// <summary>
        /// Every value of each attribute as its raw bytes, by attribute name in any case.
        /// </summary>
        public Dictionary<string, List<object>> Properties { get; } = new Dictionary<string, List<object>>(StringComparer.OrdinalIgnoreCase);

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Searches the whole naming context of the entry's server with Filter.
    /// </summary>
    public class DirectorySearcher : IDisposable
    {
        readonly DirectoryEntry searchRoot;

        public DirectorySearcher(DirectoryEntry searchRoot)
        {
            this.searchRoot = searchRoot;
        }

        public string Filter { get; set; }

        /// <summary>
        /// Connects to the server anonymously and returns every entry below its naming context
        /// that matches Filter. A server that cannot be reached throws.
        /// </summary>
        public SearchResultCollection FindAll()
        {
            string server = searchRoot.Path.Substring("LDAP://".Length);
            string[] hostAndPort = server.Split(':');
            int port = hostAndPort.Length > 1 ? int.Parse(hostAndPort[1]) : LdapConnection.DEFAULT_PORT;

            LdapConnection connection = new LdapConnection();
            try
            {
                connection.Connect(hostAndPort[0], port);
                connection.Bind(LdapConnection.Ldap_V3, null, (string)null);
                LdapEntry rootDse = connection.Read("", new string[] { "namingContexts" }, null);
                string namingContext = rootDse.getAttribute("namingContexts").StringValue;

                SearchResultCollection results = new SearchResultCollection();
                LdapSearchResults found = connection.Search(namingContext, LdapConnection.SCOPE_SUB, Filter, null, false);
                while (found.hasMore())
                {
                    results.Add(new SearchResult(new DirectoryEntry(found.next())));
                }
                return results;
            }
            finally
            {
                if (connection.Connected)
                {
                    connection.Disconnect();
                }
            }
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// The entries found by DirectorySearcher.FindAll, read once the connection is closed.
    /// </summary>
    public class SearchResultCollection : List<SearchResult>, IDisposable
    {
        public void Dispose()
        {
        }
    }

    /// <summary>
    /// One entry found by DirectorySearcher.FindAll.
    /// </summary>
    public class SearchResult
    {
        readonly DirectoryEntry entry;

        internal SearchResult(DirectoryEntry entry)
        {
            this.entry = entry;
        }

        public DirectoryEntry GetDirectoryEntry()
        {
            return entry;
        }
    }
}
