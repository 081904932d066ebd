/*
 * Wraps JSON, XML, GUID, UTF-8 and GZip conversions behind one convention: each static conversion
 * method returns an error string that is empty on success and otherwise holds a fixed message or
 * the caught exception's full text. The converted value comes back through an out parameter that
 * is reset to null, default, Guid.Empty or "" before any work. Callers therefore check the
 * returned string's length. The XML writers share the nested Utf8StringWriter, and Zip and Unzip
 * share the private CopyTo loop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace obrera.einvoice
{
    public static class Convertor
    {
        public static string JsonToObject<T>(string data, out T obj) where T : class
        {
            // Cleared first so a failed parse leaves null; Json.NET also yields null for the
            // literal input null.
            obj = null;
            try { obj = Newtonsoft.Json.JsonConvert.DeserializeObject<T>(data); }
            catch (Exception ex) { return ex.ToString(); }
            return string.Empty;
        }

        public static string ObjectToJson(object obj, out string value)
        {
            value = null;
            if (obj == null) return "Object to json is null";
            try { value = Newtonsoft.Json.JsonConvert.SerializeObject(obj); }
            catch (Exception ex) { return ex.ToString(); }
            return string.Empty;
        }

        /// <summary>
        /// Writes an indented document whose declaration carries standalone="yes" and encoding
        /// utf-8. Elements in namespaceXML are written with prefixXML instead of a default xmlns. A
        /// null obj throws inside the try and comes back as exception text.
        /// </summary>
        public static string ObjectToXML(object obj, string prefixXML, string namespaceXML, out string xml)
        {
            var msg = "";
            xml = "";
            try
            {
                using (var sw = new Utf8StringWriter())
                {
                    using (var writer = XmlWriter.Create(sw, new XmlWriterSettings { Indent = true }))
                    {
                        writer.WriteStartDocument(true);
                        var ns = new XmlSerializerNamespaces();
                        ns.Add(prefixXML, namespaceXML);
                        var serializer = new XmlSerializer(obj.GetType());
                        serializer.Serialize(writer, obj, ns);
                        xml = sw.ToString();
                    }
                }
            }
            catch (Exception ex) { msg = ex.ToString(); }
            return msg;
        }

        /// <summary>
        /// Binds prefixXML[i] to namespaceXML[i] pairwise. A shorter namespaceXML throws an index
        /// exception that is returned as text, while extra namespace entries are ignored.
        /// </summary>
        public static string ObjectToXML(object obj, List<string> prefixXML, List<string> namespaceXML, out string xml)
        {
            var msg = "";
            xml = "";
            try
            {
                using (var sw = new Utf8StringWriter())
                {
                    using (var writer = XmlWriter.Create(sw, new XmlWriterSettings { Indent = true }))
                    {
                        writer.WriteStartDocument(true);
                        var ns = new XmlSerializerNamespaces();
                        for (int i = 0; i < prefixXML.Count; i++)
                            ns.Add(prefixXML[i], namespaceXML[i]);
                        var serializer = new XmlSerializer(obj.GetType());
                        serializer.Serialize(writer, obj, ns);
                        xml = sw.ToString();
                    }
                }
            }
            catch (Exception ex) { msg = ex.ToString(); }
            return msg;
        }

        /// <summary>
        /// obj stays default(T) on failure; a root element that does not match what XmlSerializer
        /// expects for T comes back as InvalidOperationException text.
        /// </summary>
        public static string XMLToObject<T>(string xml, out T obj)
        {
            var msg = "";
            obj = default(T);
            try
            {
                using (TextReader reader = new StringReader(xml))
                    obj = (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
            catch (Exception ex) { msg = ex.ToString(); }
            return msg;
        }

        /// <summary>
        /// Reports UTF-8 so XmlWriter declares encoding="utf-8" instead of the UTF-16 a plain
        /// StringWriter reports.
        /// </summary>
        public class Utf8StringWriter : StringWriter
        {
            public override Encoding Encoding => Encoding.UTF8;
        }

        public static string StringToGuid(string guid, out Guid value)
        {
            return ObjectToGuid(guid, out value);
        }

        /// <summary>
        /// Goes through ToString, so both a string and a Guid work; null or an unrecognised format
        /// leaves Guid.Empty.
        /// </summary>
        public static string ObjectToGuid(object guid, out Guid value)
        {
            value = Guid.Empty;
            try { value = new Guid(guid.ToString()); }
            catch (Exception ex) { return ex.ToString(); }
            return "";
        }

        public static string GetBytes(string data, out byte[] bytes)
        {
            string err = string.Empty;
            bytes = null;
            try { bytes = Encoding.UTF8.GetBytes(data); }
            catch(Exception ex) { err = ex.ToString(); }
            return err;
        }

        public static string GetString(byte[] bytes, out string data)
        {
            string err = string.Empty;
            data = null;
            try { data = Encoding.UTF8.GetString(bytes); }
            catch (Exception ex) { err = ex.ToString(); }
            return err;
        }

        /// <summary>
        /// Reuses the caller's buffer until Read returns 0, writing only the bytes read in each
        /// pass.
        /// </summary>
        private static void CopyTo(byte[] buffer, Stream src, Stream dest) 
        { 
            int amount; 
            while ((amount = src.Read(buffer, 0, buffer.Length)) != 0) 
                dest.Write(buffer, 0, amount); 
        }

        public static string Zip(byte[] data, out byte[] zippedData)
        {
            string err = "";
            zippedData = null;
            try
            {
                if(data == null) { return "data is null"; }
                using (MemoryStream ms = new MemoryStream(data))
                {
                    using (MemoryStream targetStream = new MemoryStream())
                    {
                        // Disposing the GZipStream before ToArray writes its final block and gzip
                        // trailer; it also closes targetStream, which ToArray still allows.
                        using (GZipStream cs = new GZipStream(targetStream, CompressionMode.Compress)) 
                            CopyTo(new byte[8192], ms, cs); 
                        zippedData = targetStream.ToArray();
                    }
                }
            }
            catch (Exception ex) { err = ex.ToString(); }
            return err;
        }

        public static string Unzip(byte[] bytes, out byte[] unzippedBytes)
        {
            string err = "";
            unzippedBytes = null;
            try
            {
                // Null bytes or non-gzip input throw here or during decompression and come back as
                // exception text.
                using (MemoryStream ms = new MemoryStream(bytes))
                {
                    using (MemoryStream targetStream = new MemoryStream())
                    {
                        using (GZipStream cs = new GZipStream(ms, CompressionMode.Decompress)) 
                            CopyTo(new byte[8192], cs, targetStream); 
                        unzippedBytes = targetStream.ToArray();
                    }
                }
            }
            catch (Exception ex) { err = ex.ToString(); }
            return err;
        }
    }
}
