/*
 * Contract for a local model with string-keyed parameters, a way to add them, and an event export
 * file.
 */
using System.Collections.Generic;

namespace ShowManager.Client.Data
{
    public interface ILocalDomainModel
    {
        Dictionary<string, object> Parameters { get; }
        void AddParameter(string key, object value);
        string EventExportFile { get; set; }
    }
}
