using System;
using System.Collections.Generic;
using log4net;

namespace ShowManager.Client.Data
{
    /// <summary>
    /// Base of the domain model: the parameter bag shared between screens and the log.
    /// </summary>
    public abstract class LocalDomainModelBase
    {
        protected static readonly ILog Log = LogManager.GetLogger(typeof(LocalDomainModelBase));

        public Dictionary<string, object> Parameters { get; } = new Dictionary<string, object>();

        /// <summary>
        /// Adds the value, replacing any value already held under the key.
        /// </summary>
        public void AddParameter(string key, object value)
        {
            Parameters[key] = value;
        }

        public abstract void Dispose();
    }
}
