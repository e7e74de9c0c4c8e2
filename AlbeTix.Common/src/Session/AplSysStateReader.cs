using System;
using System.IO;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace AlbeTix.Common.Session
{
    /// <summary>
    /// Read-only translation of an APL64 XML configuration document into a
    /// <see cref="PortableAplSysState"/>.
    ///
    /// Nothing here writes, saves, or publishes anything -- it only consumes and
    /// returns data.
    /// </summary>
    public static class AplSysStateReader
    {
        const string ConfigurationRootElement = "APL64Config";
        const string AplSysStateElement = "AplSysState";

        /// <summary>
        /// This is kept static because the runtime does not cache an XmlSerializer built with an
        /// XmlRootAttribute, so building one per call would generate a new serializer assembly each
        /// time.
        /// </summary>
        static readonly XmlSerializer Serializer = new XmlSerializer(
            typeof(PortableAplSysState),
            new XmlRootAttribute(AplSysStateElement));

        /// <summary>
        /// Reads the configuration from a stream and extracts its session system state.
        /// </summary>
        public static PortableAplSysState Read(Stream apl64ConfigStream, out string errMsg)
        {
            // Stays empty on success and for a null stream. Only a load failure, a wrong root or a
            // bad AplSysState element sets a message.
            errMsg = string.Empty;

            if (apl64ConfigStream == null)
            {
                return new PortableAplSysState();
            }

            try
            {
                // Rewinding lets a stream the caller has already read be parsed from the start. A
                // non-seekable stream is read from its current position.
                if (apl64ConfigStream.CanSeek)
                {
                    apl64ConfigStream.Seek(0, SeekOrigin.Begin);
                }

                var apl64Config = XElement.Load(apl64ConfigStream, LoadOptions.PreserveWhitespace);
                return Read(apl64Config, out errMsg);
            }
            catch (Exception exc)
            {
                errMsg = $"APL64 configuration invalid: {exc.Message}";
                return new PortableAplSysState();
            }
        }

        /// <summary>
        /// Extracts the session system state from an already-parsed APL64 configuration
        /// root element.
        /// </summary>
        /// <remarks>
        /// The config root must be &lt;APL64Config&gt;, and the AplSysState element
        /// (when present) is deserialized through its own XmlSerializer. A document
        /// with a missing/invalid root element, or one that carries no AplSysState
        /// element at all, resolves to an empty, all-default state.
        /// </remarks>
        public static PortableAplSysState Read(XElement apl64Config, out string errMsg)
        {
            errMsg = string.Empty;

            if (apl64Config == null)
            {
                return new PortableAplSysState();
            }

            // XName equality includes the namespace, so an APL64Config root in a namespace is
            // rejected.
            if (apl64Config.Name != (XName)ConfigurationRootElement)
            {
                errMsg = $"{ConfigurationRootElement} xml-root element not found in APL64 xml-format " +
                    $"configuration; found '{apl64Config.Name}'";
                return new PortableAplSysState();
            }

            // Only the first direct child with this name is used.
            var sysStateElement = apl64Config.Element((XName)AplSysStateElement);
            if (sysStateElement == null)
            {
                return new PortableAplSysState();
            }

            try
            {
                using (var reader = sysStateElement.CreateReader())
                {
                    // Any element missing from the XML keeps the field initializer default of the
                    // new instance.
                    return (PortableAplSysState)Serializer.Deserialize(reader);
                }
            }
            catch (Exception exc)
            {
                // XmlSerializer wraps parse errors in an outer exception, and the inner one
                // carries the position and the offending value.
                errMsg = $"APL64 configuration AplSysState invalid: {(exc.InnerException ?? exc).Message}";
                return new PortableAplSysState();
            }
        }
    }
}
