/*
 * Converts objects to and from XML with XmlSerializer, either through a file or a string, reusing
 * one serializer per type. GetSerializer builds serializers on demand under a lock and caches
 * them; all four public methods go through it, and the two readers also share reader settings that
 * ignore DTDs. Both Serialize overloads merge the caller's namespaces or, when none are given,
 * register an empty prefix so the output carries no xsi and xsd declarations. A null object
 * produces no output: no file is written and the string overload returns null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace LocalServiceManager
{
    public static class ToolsSerialize
    {
        // Keyed by the type and its extra types: a serializer made without them cannot write derived objects.
        private static Dictionary<string, XmlSerializer> serializerCache = new Dictionary<string, XmlSerializer>();
        /// <summary>
        /// The lock guards the Dictionary, which is not safe for concurrent use, because several
        /// callers may ask for a serializer at once.
        /// </summary>
        private static readonly object serializerCacheLock = new object();

        private static XmlSerializer GetSerializer(Type type, Type[] extraTypes = null)
        {
            XmlSerializer serializer;
            // Example: with no extra types the key is the type's assembly-qualified name; with
            // types A and B it becomes that name plus "|A|B", using each type's ToString. Order
            // counts, so [A, B] and [B, A] get separate entries.
            string key = extraTypes == null ? type.AssemblyQualifiedName : type.AssemblyQualifiedName + "|" + string.Join<Type>("|", extraTypes);
            lock (serializerCacheLock)
            {
                if (serializerCache.ContainsKey(key))
                {
                    serializer = serializerCache[key];
                }
                else
                {
                    if (extraTypes == null)
                    {
                        serializer = new XmlSerializer(type);
                    }
                    else
                    {
                        // The constructor taking extra types builds a new serializer assembly each
                        // time it runs, so caching these entries keeps repeated calls from piling
                        // up assemblies.
                        serializer = new XmlSerializer(type, extraTypes);
                    }
                    serializerCache.Add(key, serializer);
                }
            }
            return serializer;
        }

        private static XmlReaderSettings SafeReaderSettings()
        {
            // Ignore skips a DTD rather than throwing on it, and a null resolver stops external
            // entities or schemas from being fetched.
            return new XmlReaderSettings
            {
                DtdProcessing = DtdProcessing.Ignore,
                XmlResolver = null
            };
        }

        public static void Serialize<T>(T obj, string Filename, XmlSerializerNamespaces[] Name_Space = null, System.Type[] extraTypes = null)
        {
            MemoryStream strmRecBuf = null;
            XmlSerializerNamespaces myNamespaces = new XmlSerializerNamespaces();
            // The empty prefix mapping suppresses the default xsi and xsd declarations; otherwise
            // every prefix and namespace pair from each supplied set is copied into one set.
            if (Name_Space == null) { myNamespaces.Add("", ""); }
            else { foreach (XmlSerializerNamespaces ns in Name_Space) foreach (XmlQualifiedName q in ns.ToArray()) myNamespaces.Add(q.Name, q.Namespace); }
            // Se l'oggetto non è null
            if (obj != null)
            {
                // Recupero il serializer in base all'oggetto passato come parametro
                XmlSerializer mySerializer = GetSerializer(typeof(T), extraTypes);
                // Inizializzo il buffer
                strmRecBuf = new MemoryStream();
                // Eseguo la serializzazione
                mySerializer.Serialize(strmRecBuf, obj, myNamespaces);
                // Overwrites Filename; these bytes keep the byte order mark that the string
                // overload strips.
                File.WriteAllBytes(Filename, strmRecBuf.ToArray());
                // Chiudo il buffer
                strmRecBuf?.Close();
            }
        }
        public static string Serialize<T>(T obj, XmlSerializerNamespaces[] Name_Space = null, System.Type[] extraTypes = null)
        {
            MemoryStream strmRecBuf = null;
            XmlSerializerNamespaces myNamespaces = new XmlSerializerNamespaces();
            if (Name_Space == null) { myNamespaces.Add("", ""); }
            else { foreach (XmlSerializerNamespaces ns in Name_Space) foreach (XmlQualifiedName q in ns.ToArray()) myNamespaces.Add(q.Name, q.Namespace); }
            string retValue = null;
            // Se l'oggetto non è null
            if (obj != null)
            {
                // Recupero il serializer in base all'oggetto passato come parametro
                XmlSerializer mySerializer = GetSerializer(typeof(T), extraTypes);
                // Inizializzo il buffer
                strmRecBuf = new MemoryStream();
                // Eseguo la serializzazione
                mySerializer.Serialize(strmRecBuf, obj, myNamespaces);
                // The serializer writes UTF-8 after a byte order mark, which is not part of the text.
                retValue = System.Text.Encoding.UTF8.GetString(strmRecBuf.ToArray()).TrimStart('\uFEFF');

                // Chiudo il buffer
                strmRecBuf?.Close();
            }
            return retValue;
        }

        public static T Deserialize<T>(string str)
        {
            TextReader tR = new StringReader(str);
            T record = default(T);
            XmlSerializer mySerializer = GetSerializer(typeof(T));
            try
            {
                // The XmlReader applies the DTD and resolver limits; the StringReader is closed in
                // the finally block even when malformed input makes Deserialize throw.
                record = (T)mySerializer.Deserialize(XmlReader.Create(tR, SafeReaderSettings()));

            }
            finally
            {
                tR.Close();
            }
            return record;
        }


        public static T DeserializeFile<T>(string FullPathFileName)
        {
            // FileMode.Open throws before any reading when the file is missing; once opened, the
            // stream is closed in the finally block even if deserialization fails.
            FileStream fs = new FileStream(FullPathFileName, FileMode.Open, FileAccess.Read);
            T record = default(T);
            XmlSerializer mySerializer = GetSerializer(typeof(T));
            try
            {
                record = (T)mySerializer.Deserialize(XmlReader.Create(fs, SafeReaderSettings()));

            }
            finally
            {
                fs.Close();
            }

            return record;
        }
    }
}
