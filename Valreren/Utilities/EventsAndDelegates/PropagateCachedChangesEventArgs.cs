/*
 * Batches propagated changes for transmission, grouping them by primary client interface name,
 * then method, then object id, with each call's argument array kept in arrival order. EventArgs
 * expands the batch back into single PropagateChangesEventArgs. Custom serialization writes the
 * whole tree as one Deflate-compressed byte blob, and the deserialization constructor reads the
 * same layout back, rebuilding the tree through Add. Dispose clears and drops the tree, after
 * which members that read it throw.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using Valreren.Framework.Business.Interfaces;
using Valreren.Utilities.Compression;
using Valreren.Utilities.Serialization;

#endregion

namespace Valreren.Utilities.EventsAndDelegates {
    [Serializable]
    public class PropagateCachedChangesEventArgs : EventArgs, ISerializable, IDisposable {
        #region Variables
        /// <summary>
        /// Written by hand in GetObjectData. The field initializer runs in both constructors, so
        /// the tree exists before the deserialization constructor refills it.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, Dictionary<
            MethodInfo, Dictionary<Guid, List<Object[]>>>> changes_ = 
            new Dictionary<string, Dictionary<MethodInfo,
                Dictionary<Guid, List<Object[]>>>>();

        /// <summary>
        /// Counts each argument array added across all groups, whereas HasEvents only checks for at
        /// least one interface group.
        /// </summary>
        private int m_Count = 0;
        #endregion

        #region Accessors
        public bool HasEvents {
            get { return changes_.Count > 0; }
        }

        public int Count {
            get { return m_Count; }
        }

        /// <summary>
        /// Lazily yields a new event args object for each stored call, carrying the stored method
        /// and array references; TransactSerial on these stays zero.
        /// </summary>
        public IEnumerable<PropagateChangesEventArgs> EventArgs {
            get {
                foreach (var pcaKvp in changes_)
                    foreach (var maKvp in pcaKvp.Value)
                        foreach (var idKvp in maKvp.Value)
                            foreach (var array in idKvp.Value)
                                yield return 
                                    new PropagateChangesEventArgs(pcaKvp.Key,
                                        idKvp.Key, maKvp.Key, array);
            }
        }
        #endregion

        #region Constructors
        public PropagateCachedChangesEventArgs() { }

        public PropagateCachedChangesEventArgs(SerializationInfo info,
            StreamingContext context) {
            // Reads exactly the layout GetObjectData writes: the interface count and the total
            // count, then for each interface its name and method count. Each method is a
            // length-prefixed blob followed by an id count, and each id is followed by a list
            // count and length-prefixed arrays of values.
            var bytes = (byte[])info.GetValue("bytes", typeof(Byte[]));

            Compressor compressor = Compressor.DeflateStream;

            CompressionHelper.Decompress(
                bytes,
                compressor,
                (reader) =>
                {
                    int primaryClientInterfaceNameCount = reader.ReadInt32();

                    m_Count = reader.ReadInt32();

                    while (primaryClientInterfaceNameCount-- > 0)
                    {
                        string primaryClientInterfaceName =
                            reader.ReadString();

                        int methodCount = reader.ReadInt32();

                        while (methodCount-- > 0)
                        {
                            int methodBytesCount = reader.ReadInt32();

                            // Each MethodInfo was stored as its own uncompressed blob, preceded by
                            // its byte length.
                            MethodInfo method =
                                CompressionHelper.Decompress<MethodInfo>(
                                    reader.ReadBytes(methodBytesCount),
                                    Compressor.None);

                            int idCount = reader.ReadInt32();

                            while (idCount-- > 0)
                            {
                                // A Guid takes 16 bytes, matching the ToByteArray output written
                                // during serialization.
                                Guid id =
                                    new Guid(reader.ReadBytes(sizeof(UInt64) * 2));

                                int jaggedArrayCount = reader.ReadInt32();

                                while (jaggedArrayCount-- > 0)
                                {
                                    int arrayLength = reader.ReadInt32();

                                    object[] arr = new object[arrayLength];

                                    for (int i = 0; i < arrayLength; i++) {
                                        // Read per value with SerializationHelper.Read, the
                                        // counterpart of the Write used for each value in
                                        // GetObjectData.
                                        object obj = SerializationHelper.Read(reader);
                                        arr[i] = obj;
                                    }

                                    Add(primaryClientInterfaceName,
                                        id, method, arr);
                                }
                            }
                        }
                    }
                });
        }
        #endregion

        #region Methods
        /// <summary>
        /// Files the event's call under its interface name, method and id.
        /// </summary>
        public void Add(PropagateChangesEventArgs e) {
            Add(e.PrimaryClientInterfaceName, e.Id, e.Method, e.Args);
        }

        /// <summary>
        /// Creates missing levels on demand, so calls with the same interface, method and id gather
        /// in one list; identical argument arrays are kept as separate entries. A null interface
        /// name or method throws as a dictionary key.
        /// </summary>
        private void Add(string primaryClientInterfaceName, Guid id,
            MethodInfo method, Object[] args) {
            if (!changes_.ContainsKey(primaryClientInterfaceName))
                changes_[primaryClientInterfaceName] =
                    new Dictionary<MethodInfo, Dictionary<Guid, List<Object[]>>>();

            Dictionary<MethodInfo, Dictionary<Guid, List<Object[]>>> methods =
                changes_[primaryClientInterfaceName];
            if (!methods.ContainsKey(method))
                methods[method] = new Dictionary<Guid, List<Object[]>>();

            Dictionary<Guid, List<Object[]>> ids = methods[method];
            if (!ids.ContainsKey(id))
                ids[id] = new List<Object[]>();

            ids[id].Add(args);
            m_Count++;
        }
        #endregion

        #region ISerializable Members

        public void GetObjectData(SerializationInfo info, StreamingContext context) {
            byte[] bytes =
                CompressionHelper.Compress(Compressor.DeflateStream,
                (writer) =>
                {
                    // Each count is written before its level so the reader knows how many entries
                    // follow; this order must match the reads in the deserialization constructor
                    // field by field.
                    writer.Write(changes_.Count);
                    writer.Write(m_Count);

                    foreach (KeyValuePair<string, Dictionary<
                    MethodInfo, Dictionary<Guid, List<Object[]>>>>
                        pca in changes_) {
                        writer.Write(pca.Key);

                        writer.Write(pca.Value.Count);
                        foreach (KeyValuePair<MethodInfo,
                        Dictionary<Guid, List<Object[]>>> ma in pca.Value) {
                            byte[] methodBytes =
                                CompressionHelper.Compress(ma.Key, Compressor.None);

                            writer.Write(methodBytes.Length);
                            writer.Write(methodBytes);

                            writer.Write(ma.Value.Count);
                            foreach (KeyValuePair<Guid, List<Object[]>> id in ma.Value) {

                                writer.Write(id.Key.ToByteArray());

                                writer.Write(id.Value.Count);
                                foreach (Object[] array in id.Value) {
                                    writer.Write(array.Length);
                                    foreach (Object obj in array)
                                        SerializationHelper.Write(obj, writer);
                                }
                            }
                        }
                    }
                });
            // The whole batch becomes a single byte array entry named bytes.
            info.AddValue("bytes", bytes);
        }
        #endregion

        #region IDisposable Members
        /// <summary>
        /// Leaves the field null, so HasEvents, EventArgs, Add and serialization all fail after
        /// disposal, while Count still returns its last value.
        /// </summary>
        public void Dispose() {
            this.changes_.Clear();
            this.changes_ = null;
        }
        #endregion
    }
}
