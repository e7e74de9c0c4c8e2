// Stand-in for the AvalonEdit text-editor library (not served), written from its callers: highlighting definitions
// loaded from their XML rule files and registered by name and file extension.
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Linq;

namespace ICSharpCode.AvalonEdit.Highlighting
{
    public interface IHighlightingDefinition
    {
        string Name { get; }
    }

    public class HighlightingManager
    {
        private readonly Dictionary<string, IHighlightingDefinition> byName = new Dictionary<string, IHighlightingDefinition>();
        private readonly Dictionary<string, IHighlightingDefinition> byExtension = new Dictionary<string, IHighlightingDefinition>(StringComparer.OrdinalIgnoreCase);

        public static HighlightingManager Instance { get; } = new HighlightingManager();

        /// <summary>
        /// A later registration under the same name or extension replaces the earlier one.
        /// </summary>
        public void RegisterHighlighting(string name, string[] extensions, IHighlightingDefinition highlighting)
        {
            ArgumentNullException.ThrowIfNull(highlighting);
            if (name != null)
                byName[name] = highlighting;
            foreach (string extension in extensions ?? Array.Empty<string>())
                byExtension[extension] = highlighting;
        }
    }
}

namespace ICSharpCode.AvalonEdit.Highlighting.Xshd
{
    public static class HighlightingLoader
    {
        /// <summary>
        /// Reads a rule file whose root is SyntaxDefinition. The manager resolves references to other definitions; the
        /// stand-in's definitions hold none.
        /// </summary>
        public static IHighlightingDefinition Load(XmlReader reader, HighlightingManager resolver)
        {
            XElement root = XElement.Load(reader);
            if (root.Name.LocalName != "SyntaxDefinition")
                throw new XmlException("A highlighting definition must have a SyntaxDefinition root, not " + root.Name.LocalName + ".");
            return new XshdDefinition((string)root.Attribute("name"));
        }

        private sealed class XshdDefinition : IHighlightingDefinition
        {
            public XshdDefinition(string name) { Name = name; }

            public string Name { get; }
        }
    }
}
