using System;

namespace AlbeTix.Common.Packaging
{
    /// <summary>
    /// Builds C# source fragments that let generated code locate one of its own
    /// embedded resources by name suffix.
    /// </summary>
    public static class GeneratedSource
    {
        /// <summary>
        /// Emits the single statement that resolves a resource suffix to the
        /// embedded resource name a generated assembly should request.
        /// </summary>
        /// <param name="variable">Local name assigned by the statement.</param>
        /// <param name="resourceSuffix">
        /// The resource name suffix; null, empty or white space means no suffix, and
        /// the statement assigns null.
        /// </param>
        /// <returns>A resolver statement or a null-resource assignment.</returns>
        public static string ResourceNameLookup(string variable, string resourceSuffix)
        {
            if (string.IsNullOrWhiteSpace(variable))
            {
                throw new ArgumentNullException(nameof(variable));
            }

            // The emitted statement needs resourceNames, System and System.Linq to be in scope in
            // the generated code. The suffix is placed inside a string literal unchanged. When
            // several names end with the suffix the first one wins, and DefaultIfEmpty(null) makes
            // First yield null instead of throwing.
            return string.IsNullOrWhiteSpace(resourceSuffix)
                ? "string " + variable + " = null;"
                : $"var {variable} = resourceNames.Where(e => e.EndsWith(\"{resourceSuffix}\", " +
                  "StringComparison.InvariantCultureIgnoreCase)).DefaultIfEmpty(null).First();";
        }

        /// <summary>
        /// Emits the stream expression for a resource name variable; the expression
        /// yields null when the variable is null.
        /// </summary>
        /// <param name="resourceNameVariable">
        /// Local name assigned by <see cref="ResourceNameLookup"/>.
        /// </param>
        /// <returns>A C# source expression yielding Stream or null.</returns>
        public static string ResourceStream(string resourceNameVariable)
        {
            // The argument is pasted in as an identifier. Wrap the result in parentheses when
            // embedding it in a larger expression, because the conditional operator binds loosely.
            return $"({resourceNameVariable} == null) ? null : assembly.GetManifestResourceStream({resourceNameVariable})";
        }
    }
}
