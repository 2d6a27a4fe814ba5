/*
 * Base for request payloads: each subclass supplies a parameter object, a prefixed root element
 * name and the attribute text for that root, and ToString turns the three into one XML fragment.
 * The parameters are serialized by their runtime type, then placed between a start tag and an end
 * tag built by string formatting.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace LocalServiceManager.Models.SISS.Request
{
    public abstract class SoapRequestData
    {
        /// <summary>
        /// The returned name has to use the prefix that RootElementAttributes declares, such as m:
        /// with xmlns:m, because the wrapper is raw text and nothing checks that they match.
        /// </summary>
        protected abstract string RootElementName();
        protected abstract string RootElementAttributes();
        protected abstract object RequestParameters();

        public virtual string Namespace()
        {
            return "";
        }

        public override string ToString()
        {
            // NB : Il namespace deve essere vuoto! 
            //      Viene settato da markup altrimenti alla chiamata viene restituito 
            //      un errore standard XML in cui si ordina di settarlo ad una stringa vuota.
            XmlSerializerNamespaces ns = new XmlSerializerNamespaces(new[]
            {
                XmlQualifiedName.Empty
            });

            var parametri = this.RequestParameters();

            // Uses the runtime type, so the returned object's own XmlRoot and XmlElement
            // attributes decide the inner markup; a null return fails here.
            var serializer = new XmlSerializer(parametri.GetType());
            // No indentation, no newline rewriting and no XML declaration, so the output can sit
            // directly inside the wrapper tags.
            XmlWriterSettings settings = new XmlWriterSettings
            {
                Indent                = false,
                NewLineHandling       = NewLineHandling.None,
                OmitXmlDeclaration    = true
            };

            using (StringWriter outString = new StringWriter())
            {
                using (XmlWriter writer = XmlWriter.Create(outString, settings))
                {
                    serializer.Serialize(writer, parametri, ns);                    
                    // For GetCommonName this gives <m:SA.richiediCommonName xmlns:m="…"
                    // dataSetVersion = "1.0"><param /></m:SA.richiediCommonName>.
                    return string.Format("<{0} {1}>{2}</{0}>", RootElementName(), RootElementAttributes(), outString.ToString());
                }
            }
        }
    }
}
