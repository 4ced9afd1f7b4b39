using System;
using System.IO;
using log4net;
using ProtoBuf;

namespace Solravik.AutoUpdater.Util
{
    /// <summary>
    /// Reads objects that were saved with protobuf-net in the machine-wide application data
    /// folder.
    /// </summary>
    public static class ProtoSerializeFile<T> where T : class
    {
        private static readonly ILog s_log = LogManager.GetLogger(typeof(ProtoSerializeFile<T>));

        /// <summary>
        /// Returns the object in the file named name, or null when there is no such file or it
        /// cannot be read.
        /// </summary>
        public static T Load(string name)
        {
            var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), name);
            if (!File.Exists(path))
                return null;

            try
            {
                using (var stream = File.OpenRead(path))
                {
                    return Serializer.Deserialize<T>(stream);
                }
            }
            catch (Exception e)
            {
                s_log.Error("Could not read " + path, e);
                return null;
            }
        }
    }
}
