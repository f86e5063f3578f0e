using System;
using System.Collections.Generic;
using System.Linq;

namespace ShowManager.Common
{
    /// <summary>
    /// Reflection and URI helpers the reports and server calls use.
    /// </summary>
    public static class ObjectExtensions
    {
        /// <summary>
        /// The value of the named public property, or null when the object has no such property.
        /// </summary>
        public static object GetPropValue(this object source, string propertyName)
        {
            return source.GetType().GetProperty(propertyName)?.GetValue(source);
        }

        public static List<string> GetPropertyNameList(this object source)
        {
            return source.GetType().GetProperties().Select(x => x.Name).ToList();
        }

        /// <summary>
        /// The URI with the parameters appended to its query, each name and value escaped.
        /// </summary>
        public static Uri AddQueryString(this Uri uri, Dictionary<string, string> parameters)
        {
            var query = string.Join("&", parameters.Select(x => $"{Uri.EscapeDataString(x.Key)}={Uri.EscapeDataString(x.Value ?? string.Empty)}"));
            var builder = new UriBuilder(uri);
            builder.Query = string.IsNullOrEmpty(builder.Query) ? query : builder.Query.TrimStart('?') + "&" + query;
            return builder.Uri;
        }
    }
}
