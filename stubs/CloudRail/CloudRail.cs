// Stand-in for CloudRail's unified cloud API (not served here): its OneDrive service keeps the
// drive in the local folder $ONEDRIVE_ROOT, so cloud path /a/b is $ONEDRIVE_ROOT/a/b.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Com.Cloudrail.SI.Interfaces;
using Com.Cloudrail.SI.Types;

namespace Com.Cloudrail.SI
{
    public static class CloudRail
    {
        public static string AppKey { get; set; }
    }
}

namespace Com.Cloudrail.SI.Types
{
    public class CloudMetaData
    {
        public string Path { get; set; }
        public string Name { get; set; }
    }
}

namespace Com.Cloudrail.SI.Interfaces
{
    public interface ICloudStorage
    {
        IList<CloudMetaData> GetChildren(string folderPath);
        void Upload(string filePath, Stream stream, long size, bool overwrite);
        Stream Download(string filePath);
        void Delete(string path);
    }
}

namespace Com.Cloudrail.SI.Services
{
    public class OneDrive : ICloudStorage
    {
        /// <summary>
        /// This stub ignores the context, client id and client secret and works on local files with
        /// no sign-in, unlike CloudRail's OneDrive service, which uses them to sign in.
        /// </summary>
        public OneDrive(Android.Content.Context context, string clientId, string clientSecret) { }

        static string Local(string cloudPath) =>
            Path.Combine(Environment.GetEnvironmentVariable("ONEDRIVE_ROOT"), cloudPath.TrimStart('/'));

        public IList<CloudMetaData> GetChildren(string folderPath) =>
            Directory.GetFileSystemEntries(Local(folderPath)).OrderBy(p => p, StringComparer.Ordinal)
                .Select(p => new CloudMetaData { Path = folderPath.TrimEnd('/') + "/" + Path.GetFileName(p), Name = Path.GetFileName(p) })
                .ToList();

        public void Upload(string filePath, Stream stream, long size, bool overwrite)
        {
            string local = Local(filePath);
            if (!overwrite && File.Exists(local))
                throw new IOException("File already exists: " + filePath);
            Directory.CreateDirectory(Path.GetDirectoryName(local));
            using (var file = File.Create(local))
                stream.CopyTo(file);
        }

        public Stream Download(string filePath) => new MemoryStream(File.ReadAllBytes(Local(filePath)));

        public bool Exists(string path) => File.Exists(Local(path)) || Directory.Exists(Local(path));

        public void Delete(string path)
        {
            string local = Local(path);
            if (Directory.Exists(local))
                Directory.Delete(local, true);
            else if (File.Exists(local))
                File.Delete(local);
            else
                throw new FileNotFoundException("Not found: " + path);
        }
    }
}
