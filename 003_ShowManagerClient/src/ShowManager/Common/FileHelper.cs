using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Ionic.Zip;
using Newtonsoft.Json;

namespace ShowManager.Common
{
    /// <summary>
    /// File and zip helpers. An event file (*.EventExport.dat) is a zip holding the JSON of the
    /// event export.
    /// </summary>
    public static class FileHelper
    {
        /// <summary>
        /// Reads the JSON of the first entry of the zip at the path.
        /// </summary>
        public static T DeSerializeZipFileToObject<T>(string path)
        {
            var entry = UnZipFile(CreateBytesFromFile(path)).First();
            return JsonConvert.DeserializeObject<T>(Encoding.UTF8.GetString(entry.Value));
        }

        /// <summary>
        /// Writes the object as JSON into a new zip at the path, replacing any file there.
        /// </summary>
        public static void SerializeObjectToZipFile<T>(T data, string path)
        {
            SaveFileFromBytes(SerializeObjectToZip(data), path);
        }

        /// <summary>
        /// The object as JSON in a zip.
        /// </summary>
        public static byte[] SerializeObjectToZip<T>(T data)
        {
            var json = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(data));
            return BytesToZip(new Dictionary<string, byte[]> { { typeof(T).Name + ".json", json } });
        }

        /// <summary>
        /// The entries of a zip by name. Throws when the archive holds no file.
        /// </summary>
        public static Dictionary<string, byte[]> UnZipFile(byte[] zipData)
        {
            var files = new Dictionary<string, byte[]>();
            using (var zip = ZipFile.Read(new MemoryStream(zipData)))
            {
                foreach (var entry in zip.Entries.Where(x => !x.IsDirectory))
                {
                    using (var ms = new MemoryStream())
                    {
                        entry.Extract(ms);
                        files.Add(entry.FileName, ms.ToArray());
                    }
                }
            }

            if (files.Count == 0)
                throw new InvalidDataException("The archive holds no files.");

            return files;
        }

        public static byte[] BytesToZip(Dictionary<string, byte[]> files)
        {
            using (var zip = new ZipFile())
            using (var ms = new MemoryStream())
            {
                foreach (var file in files)
                {
                    zip.AddEntry(file.Key, file.Value);
                }
                zip.Save(ms);
                return ms.ToArray();
            }
        }

        public static void SaveFileFromBytes(byte[] data, string path)
        {
            File.WriteAllBytes(path, data);
        }

        public static byte[] CreateBytesFromFile(string path)
        {
            return File.ReadAllBytes(path);
        }
    }
}
