/*
 * Builds AvalonEdit highlighting definitions for APL64 by loading an embedded XSHD resource,
 * overwriting the colors of its named Color elements with entries from the shared aplColorSet, and
 * then parsing the edited XML. The static aplColorSet must be assigned before either Get method
 * runs. Each call reloads the resource and returns null if it is not found. The UnDef variant
 * gives every category the colors of the "Undefined Name" spec. RegisterAPLSyntaxHighlighter then
 * makes a returned definition available through the global HighlightingManager.
 */
namespace AlbeTix.SyntaxHighlighting {

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using ICSharpCode.AvalonEdit.Highlighting;
using ICSharpCode.AvalonEdit.Highlighting.Xshd;
using AlbeTix.SessionConfigOpts;

public static class APLSyntaxHighlighting {

/// <summary>
/// Shared by both Get methods; if it is still null when they run, the first lookup in the loop
/// throws.
/// </summary>
public static AplColorSet aplColorSet;

public static IHighlightingDefinition GetAPL64HighlightingDefinition()
{
  IHighlightingDefinition highlightingDefinition = null;
  // Must match the assembly's manifest resource name exactly, or GetManifestResourceStream returns
  // null and the method returns null.
  string mode_name = "AlbeTix.SyntaxHighlighting.APL64-Mode.xshd";
  using (Stream s = typeof(APLSyntaxHighlighting).Assembly.GetManifestResourceStream(mode_name))
  {
    if (s != null)
    {
      s.Position = 0;
      XDocument doc = XDocument.Load(s);
      // XSHD elements sit in the document's default namespace, so "Color" must be qualified with
      // ns; a bare name would match nothing and no colors would change.
      XNamespace ns = doc.Root.GetDefaultNamespace();
      // Keys are the name attributes of Color elements in the XSHD, and values are
      // ColorDescription strings looked up in aplColorSet.ColorSpecColl.
      Dictionary<string, string> colorNameMappings = new Dictionary<string, string>
      {
        { "BlankArea", "Blank Area" },
        { "CharacterLiteral", "Character Literal"} ,
        { "CodingError", "Coding Error" },
        { "Comment", "Comment" } ,
        { "ControlStructure", "Control Structure" } ,
        { "CurrentFunction", "Current Function" },
        { "Diamond", "Diamond" },
        { "GlobalQuadVariable", "Global Quad-Variable" },
        { "GlobalVariable", "Global Variable" } ,
        { "Label", "Label" } ,
        { "LineContinuation", "Line Continuation" } ,
        { "LocalFunctions", "Local Functions" } ,
        { "LocalQuadVariable", "Local Quad-Variable" } ,
        { "LocalVariable", "Local Variable" } ,
        { "NumericLiteral", "Numeric Literal" } ,
        { "Primitive", "Primitive" } ,
        { "QuadFunction", "Quad Function" } ,
        { "StringLiteral", "String Literal" } ,
        { "UndefinedName", "Undefined Name" }
    };
    foreach (KeyValuePair<string, string> item in colorNameMappings)
    {
        // Each description in the map must exist in ColorSpecColl, because FirstOrDefault yields
        // null for a missing one and the member access then throws.
        string aplColorSpecColor_Fore  = aplColorSet.ColorSpecColl.Where( x => x.ColorDescription == item.Value ).FirstOrDefault().ColorForeground.ToString();
        string aplColorSpecColor_Back  = aplColorSet.ColorSpecColl.Where( x => x.ColorDescription == item.Value ).FirstOrDefault().ColorBackground.ToString();
        // Every Color element needs a name attribute for this filter to read its Value; only the
        // first element with a matching name is changed.
        XElement colorElement = doc.Descendants(ns + "Color").Where(e => e.Attribute("name").Value == item.Key ).FirstOrDefault();
        if (colorElement != null)
        {
          // Only attributes the XSHD already defines are replaced; a color that sets just a
          // foreground keeps no background instead of gaining one.
          if (aplColorSpecColor_Fore != null && colorElement.Attribute("foreground") != null)
          {
            colorElement.SetAttributeValue("foreground", aplColorSpecColor_Fore);
          }
          if (aplColorSpecColor_Back != null && colorElement.Attribute("background") != null)
          {
            colorElement.SetAttributeValue("background", aplColorSpecColor_Back);
          }
        }
      }
      // The edited in-memory document is parsed, not the raw resource, and the manager is passed
      // so that references to other registered definitions can be resolved.
      highlightingDefinition = HighlightingLoader.Load(doc.CreateReader(), HighlightingManager.Instance);
    }
  }
  return highlightingDefinition;
}


/// <summary>
/// Same steps as GetAPL64HighlightingDefinition, but it paints every category with one color pair.
/// </summary>
public static IHighlightingDefinition GetAPL64HighlightingUnDefDefinition()
{
  IHighlightingDefinition highlightingDefinition = null;
  string mode_name = "AlbeTix.SyntaxHighlighting.APL64-Mode.xshd";
  using (Stream s = typeof(APLSyntaxHighlighting).Assembly.GetManifestResourceStream(mode_name))
  {
    if (s != null)
    {
      s.Position = 0;
      XDocument doc = XDocument.Load(s);
      XNamespace ns = doc.Root.GetDefaultNamespace();
      // Every key maps to "Undefined Name"; for example, Comment and Primitive both receive that
      // spec's foreground and background wherever their elements define those attributes.
      Dictionary<string, string> colorNameMappings = new Dictionary<string, string>
        {
          { "BlankArea", "Undefined Name" },
          { "CharacterLiteral", "Undefined Name"} ,
          { "CodingError", "Undefined Name" },
          { "Comment", "Undefined Name" } ,
          { "ControlStructure", "Undefined Name" } ,
          { "CurrentFunction", "Undefined Name" },
          { "Diamond", "Undefined Name" },
          { "GlobalQuadVariable", "Undefined Name" },
          { "GlobalVariable", "Undefined Name" } ,
          { "Label", "Undefined Name" } ,
          { "LineContinuation", "Undefined Name" } ,
          { "LocalFunctions", "Undefined Name" } ,
          { "LocalQuadVariable", "Undefined Name" } ,
          { "LocalVariable", "Undefined Name" } ,
          { "NumericLiteral", "Undefined Name" } ,
          { "Primitive", "Undefined Name" } ,
          { "QuadFunction", "Undefined Name" } ,
          { "StringLiteral", "Undefined Name" } ,
          { "UndefinedName", "Undefined Name" }
      };
      foreach (KeyValuePair<string, string> item in colorNameMappings)
      {
        string aplColorSpecColor_Fore  = aplColorSet.ColorSpecColl.Where( x => x.ColorDescription == item.Value ).FirstOrDefault().ColorForeground.ToString();
        string aplColorSpecColor_Back  = aplColorSet.ColorSpecColl.Where( x => x.ColorDescription == item.Value ).FirstOrDefault().ColorBackground.ToString();
        XElement colorElement = doc.Descendants(ns + "Color").Where(e => e.Attribute("name").Value == item.Key ).FirstOrDefault();
        if (colorElement != null)
        {
          if (aplColorSpecColor_Fore != null && colorElement.Attribute("foreground") != null)
          {
            colorElement.SetAttributeValue("foreground", aplColorSpecColor_Fore);
          }
          if (aplColorSpecColor_Back != null && colorElement.Attribute("background") != null)
          {
            colorElement.SetAttributeValue("background", aplColorSpecColor_Back);
          }
        }
      }
      highlightingDefinition = HighlightingLoader.Load(doc.CreateReader(), HighlightingManager.Instance);
    }
  }
  return highlightingDefinition;
}


public static 
    void RegisterAPLSyntaxHighlighter(IHighlightingDefinition ihd)
{
  // A null definition, such as one returned when the resource is missing, is skipped rather than
  // registered.
  if (ihd!=null)
  {
    // Registering the ".sf" extension lets the manager return this definition when asked by
    // extension as well as by name.
    HighlightingManager.Instance.RegisterHighlighting("APL64 SyntaxHighlighting", new[] { ".sf" }, ihd);
  }
}

}
}
