/*
 * Gathers the DevComp, DevItem and DevStatus attributes from assemblies by reflection, links them
 * to one another, and writes Markdown reports into a folder. The public Report runs the steps in
 * order. Reset empties the attribute lists, LoadAttributes walks every type and member, and
 * AddToList files each attribute once under its Loc. Build then turns enums into item entries and
 * attaches status text, and Report(dir) writes one file per component title plus error and log
 * files, deleting any older .md files. All state is static, and Reset clears only the three
 * attribute lists; the maps, error list and log keep their entries across calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.IO;

namespace BrideTo.Core
{
   public class DevUtil
   {
      /// <summary>
      /// A filter method must match this signature. It is called once for each enum member with
      /// that member's item attribute and its integer value, and it may change the item, including
      /// its Skip.
      /// </summary>
      public delegate void FilterProc(DevItemAttribute item, int value);

      /// <summary>
      /// Each entry is "attr: message". These entries become ~Error Log.md, which is written only
      /// when at least one error was logged.
      /// </summary>
      static List<String> ErrorList = new List<String>();
      /// <summary>
      /// Holds text from Write until the next WriteLine flushes it as a single log line.
      /// </summary>
      static StringBuilder PendingLog = new StringBuilder();
      /// <summary>
      /// Flushed log lines in order; Report(dir) renders them into ~Report Log.md.
      /// </summary>
      static List<String> Log = new List<String>();

      /// <summary>
      /// Keyed by each attribute's Loc so the same declaration found twice is kept only once.
      /// </summary>
      static Dictionary<string, DevBaseAttribute> ListMap = new Dictionary<string, DevBaseAttribute>();

      static List<DevCompAttribute> CompList = new List<DevCompAttribute>();
      static List<DevItemAttribute> ItemList = new List<DevItemAttribute>();
      static List<DevStatusAttribute> StatusList = new List<DevStatusAttribute>();

      /// <summary>
      /// Keyed by the enum's full type name; Report(dir) groups and writes its values.
      /// </summary>
      internal static Dictionary<string, DevCompAttribute> CompMap = new Dictionary<string, DevCompAttribute>();
      /// <summary>
      /// Keyed by "EnumFullName.MemberName", for example "Ns.Color.Red". It holds one item for
      /// every member of every DevComp enum, including skipped members.
      /// </summary>
      internal static Dictionary<string, DevItemAttribute> ItemMap = new Dictionary<string, DevItemAttribute>();

      internal static void Reset()
      {
         WriteBox("Reset");

         CompList.Clear();
         ItemList.Clear();
         StatusList.Clear();
      }

      /// <summary>
      /// Runs in three phases: comps build the item map, explicit items are checked against it,
      /// then status texts are attached to items. The status phase depends on ItemMap being
      /// complete, so the order matters.
      /// </summary>
      internal static void Build()
      {
         WriteBox("Build Comps");

         // Only attributes placed on a type (no Member) whose type is an enum become components;
         // any other DevComp is ignored here.
         IEnumerable<DevCompAttribute> CompItems = CompList.Where(t => t.Member == null && t.Type.IsEnum);
         foreach (DevCompAttribute CompAttr in CompItems)
         {
            string TypeString = CompAttr.Type.FullName;

            WriteLine(CompAttr.ToString());
            WriteLine($"  Title={{{CompAttr.Title}}}");

            CompMap[TypeString] = CompAttr;

            // For an enum, the declared static members are its constant fields, which arrive in
            // the order reflection returns them.
            MemberInfo[] MemberInfoList = CompAttr.Type.GetMembers(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.DeclaredOnly);

            FilterProc Filter = null;
            if (CompAttr.FilterClass != null)
            {
               Type FilterClass = CompAttr.FilterClass;
               string FilterMethod = CompAttr.FilterMethod;

               try
               {
                  // With no method name given, the name is derived from the enum. An enum named
                  // Color looks up DevComp_Color_Filter.
                  if (FilterMethod == null)
                  {
                     FilterMethod = "DevComp_" + CompAttr.Type.Name + "_Filter";
                  }

                  CompAttr.FilterName = $"{FilterClass}.{FilterMethod}";

                  WriteLine($"  Filter={CompAttr.FilterName}");

                  // A missing method makes GetMethod return null, and the CreateDelegate call then
                  // throws. A signature mismatch also throws. Both cases land in the catch, which
                  // disables the filter for this component.
                  Filter = FilterClass.GetMethod(FilterMethod, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static)
                     .CreateDelegate(typeof(FilterProc)) as FilterProc;

                  if (Filter == null)
                  {
                     LogError(CompAttr, $"Could not resolve filter {CompAttr.FilterName}");
                  }
               }
               catch (Exception e)
               {
                  LogError(CompAttr, $"Disabling filter {CompAttr.FilterName} due to exception: {e}");

                  Filter = null;
                  CompAttr.FilterName = null;
               }
            }
            else
            {
               CompAttr.FilterName = null;
            }

            // Skip carries over from member to member. An item marked DevSkip.Rest keeps Skip set
            // for the following members until an explicit attribute changes it.
            DevSkip Skip = DevSkip.None;

            foreach (MemberInfo memberInfo in MemberInfoList)
            {
               string ItemString = TypeString + "." + memberInfo.Name;

               DevItemAttribute ItemAttr = null;
               // Only the first DevItem on a member is used; any further ones are logged and
               // dropped.
               foreach (DevItemAttribute itemAttr in memberInfo.GetCustomAttributes(typeof(DevItemAttribute)).Cast<DevItemAttribute>())
               {
                  if (ItemAttr == null)
                  {
                     itemAttr.Type = CompAttr.Type;
                     itemAttr.Member = memberInfo;

                     ItemAttr = itemAttr;

                     // An explicit attribute's Skip replaces the carried value, which can start or
                     // end a run of skipped members.
                     Skip = itemAttr.Skip;
                  }
                  else
                  {
                     LogError(itemAttr, "Ignoring duplicate");
                  }
               }
               if (ItemAttr == null)
               {
                  // Members without an attribute get a new item, and the current carried Skip is
                  // passed in.
                  ItemAttr = new DevItemAttribute(CompAttr.Type, memberInfo, Skip);
               }

               if (Filter != null)
               {
                  try
                  {
                     FieldInfo fi = memberInfo as FieldInfo;
                     // The cast to int throws when the enum's underlying type is not int. The
                     // catch then disables the filter for the remaining members of this enum.
                     int value = (int)fi.GetValue(null);

                     Filter(ItemAttr, value);
                  }
                  catch (Exception e)
                  {
                     LogError(CompAttr, $"Disabling filter {CompAttr.FilterName} due to exception on {ItemAttr}: {e}");
                     Filter = null;
                  }
               }

               ItemMap[ItemString] = ItemAttr;
               CompAttr.Items.Add(ItemString);

               // Skip is read again after the filter runs, so a filter can skip an item or start a
               // Rest run.
               Skip = ItemAttr.Skip;
               if (Skip == DevSkip.None)
               {
                  if (ItemAttr.Skip == DevSkip.None)
                  {
                     WriteLine($"  {ItemAttr}");
                  }
                  else
                  {
                     WriteLine($"  Skipped {ItemAttr}");
                  }
               }
               else
               {
                  // Skipped items stay in ItemMap and in the comp's Items list; they are only
                  // logged as skipped. Any value other than Rest resets Skip after this member, so
                  // only this one member is skipped.
                  WriteLine($"  Skipped {ItemAttr}");

                  if (Skip != DevSkip.Rest)
                  {
                     Skip = DevSkip.None;
                  }
               }
            }
         }

         WriteBox("Build Items");

         // This pass only validates: DevItem attributes found by LoadAttributes must sit on
         // members of an enum that a DevComp already put into ItemMap. Nothing is added here.
         foreach (DevItemAttribute ItemAttr in ItemList)
         {
            if (ItemAttr.Type.IsEnum && ItemAttr.Member != null)
            {
               string ItemString = ItemAttr.Type.FullName + "." + ItemAttr.Member.Name;

               if (ItemMap.TryGetValue(ItemString, out DevItemAttribute itemAttr))
               {
                  WriteLine("- DevItem " + ItemAttr);
               }
               else
               {
                  LogError(ItemAttr, $"[DevItem]s must be contained inside a [DevComp] enumeration");
               }
            }
            else
            {
               LogError(ItemAttr, $"[DevItem] can only be declared on a member of an enum");
            }
         }

         WriteBox("Build Status");

         // The current declaration is tracked so that consecutive status attributes on the same
         // type and member print one heading. Moving to a new declaration clears the selected
         // item.
         Type inType = null;
         MemberInfo inMember = null;
         DevItemAttribute inItem = null;

         foreach (DevStatusAttribute statusAttr in StatusList)
         {
            if (statusAttr.Type != inType || statusAttr.Member != inMember)
            {
               WriteLine(statusAttr.ToString());
               inType = statusAttr.Type;
               inMember = statusAttr.Member;
               inItem = null;
            }

            if (statusAttr.Args != null)
            {
               // Arguments are read left to right. An enum value selects the item, and each
               // following string is added to it. For example, (Color.Red, "a", Color.Blue, "b")
               // gives "a" to Red and "b" to Blue.
               foreach (object arg in statusAttr.Args)
               {
                  Type argType = arg.GetType();
                  // When the first argument is not an enum, the item falls back to the member the
                  // status is declared on, provided that member is itself in ItemMap. This lets a
                  // status sit directly on an enum constant and list only strings.
                  if (inItem == null && !argType.IsEnum)
                  {
                     if (inType.IsEnum && inMember != null)
                     {
                        string virtualItem = inType.FullName + "." + inMember.Name;

                        if (ItemMap.TryGetValue(virtualItem, out DevItemAttribute itemAttr))
                        {
                           inItem = itemAttr;
                        }
                     }
                  }

                  if (argType.IsEnum)
                  {
                     // The key uses the enum value's ToString. A defined value gives its member
                     // name, while an undefined or combined value gives text that is not in
                     // ItemMap and is logged as an error.
                     string argItem = $"{argType.FullName}.{arg}";
                     if (ItemMap.TryGetValue(argItem, out DevItemAttribute argAttr))
                     {
                        if (argAttr.Skip == DevSkip.None)
                        {
                           inItem = argAttr;

                           WriteLine($"  {inItem} {argType.Name}.{arg}");
                        }
                        else
                        {
                           LogError(statusAttr, $"Invalid reference to skipped {argAttr}");
                        }
                     }
                     else
                     {
                        LogError(statusAttr, $"Item **{argItem}** does not refer to an element of a [DevComp] enum");
                     }
                  }
                  else if (inItem == null)
                  {
                     LogError(statusAttr, $"First argument of [DevStatus] must be a [DevItem] reference");
                  }
                  else if (arg is string)
                  {
                     WriteLine($"  {{{arg}}}");
                     inItem.Add(arg as string);
                  }
                  else
                  {
                     LogError(statusAttr, $"Unrecognized argument type {argType}");
                  }
               }
            }
         }
      }

      /// <summary>
      /// Entry point that does the full run for the given assemblies and writes the reports into
      /// dir.
      /// </summary>
      public static void Report(string dir, params Assembly[] assemblies)
      {
         Reset();
         foreach (Assembly assembly in assemblies)
         {
            LoadAttributes(assembly);
         }

         Build();

         Report(dir);
      }

      internal static void Report(string dir)
      {
         Console.WriteLine("Reporting |");
         Console.WriteLine("----------|");

         // Every existing .md file under dir is first marked for deletion. Each file written or
         // rewritten below is unmarked, and whatever remains at the end is deleted.
         Directory.CreateDirectory(dir);

         List<string> drop = new List<string>();
         foreach (string mdFile in Directory.EnumerateFiles(dir, "*.md", SearchOption.AllDirectories))
         {
            drop.Add(mdFile.ToLower());
         }

         Dictionary<string, List<DevCompAttribute>> aggregate = new Dictionary<string, List<DevCompAttribute>>();
         foreach (KeyValuePair<string, DevCompAttribute> entry in CompMap)
         {
            DevCompAttribute devAttr = entry.Value;
            // The grouping key is the title trimmed of spaces and tildes and lowercased, so "Foo"
            // and "~foo " end up in one file. An empty result becomes "Anonymous", and that text
            // is also written back into the title.
            string key = devAttr.Title.Trim(new char[] { ' ', '~' }).ToLower();
            if (key.Length == 0)
            {
               key = devAttr.Title = "Anonymous";
            }

            if (!aggregate.TryGetValue(key, out List<DevCompAttribute> list))
            {
               list = new List<DevCompAttribute>();
               aggregate[key] = list;
            }
            list.Add(devAttr);
         }

         foreach (KeyValuePair<string, List<DevCompAttribute>> entry in aggregate)
         {
            List<DevCompAttribute> devAttrs = entry.Value;
            // The file title comes from the first component added to the group; sorting happens
            // only afterwards.
            string reportTitle = devAttrs[0].Title.Trim(new char[] { ' ', '~' });

            StringBuilder sb = new StringBuilder();
            sb.AppendLine(@"# " + reportTitle);
            sb.AppendLine();

            // compareCount is both the "several parts" flag and the next part number, starting at
            // 1. With a single component it stays 0 and no Part headings are written.
            int compareCount = 0;
            if (devAttrs.Count > 1)
            {
               compareCount++;

               sb.AppendLine($"Multiple components are reported together in this file:");
               sb.AppendLine();
               devAttrs.Sort(new DevCompComparer());
            }
            else
            {
               sb.AppendLine($"One component is reported in this file:");
               sb.AppendLine();
            }

            List<string> formats = new List<string>();
            foreach (DevCompAttribute devAttr in devAttrs)
            {
               sb.AppendLine($"- {devAttr}");
               sb.AppendLine();

               // Format returns the body and fills in a citation. Bodies are stored so that all
               // citations come first, and the second loop emits the bodies in the same order
               // using partCount.
               string rec = devAttr.Format(out string citation);
               formats.Add(rec);

               sb.Append(citation);
               sb.AppendLine();
            }

            int partCount = 0;
            foreach (DevCompAttribute devAttr in devAttrs)
            {
               if (compareCount > 0)
               {
                  sb.Append($"## Part {compareCount++}");
                  if (devAttr.Description != null)
                  {
                     sb.Append($": {devAttr.Description}");
                  }
                  sb.AppendLine();
                  sb.AppendLine();
               }

               // Lone carriage returns in the body are widened to CR-LF line breaks.
               sb.AppendLine(formats[partCount++].Replace("\r", "\r\n"));
               sb.AppendLine();
            }
            
            // The title is used as the file name as it stands, and the lowercased path is then
            // removed from the deletion list.
            string path = Path.Combine(dir, reportTitle + ".md");
            WriteFile(path, sb.ToString());

            drop.Remove(path.ToLower());
         }

         StringBuilder file = new StringBuilder();

         // When there are no errors, an older ~Error Log.md stays in the deletion list and is
         // removed.
         if (ErrorList.Count > 0)
         {
            file.AppendLine(@"# Error Log");
            file.AppendLine();
            foreach (string error in ErrorList)
            {
               file.AppendLine(error);
               file.AppendLine();
            }
            string path = Path.Combine(dir, @"~Error Log.md");
            WriteFile(path, file.ToString());

            drop.Remove(path.ToLower());
         }

         file.Clear();
         file.AppendLine(@"# Report Log");

         // Lines containing "|" (the WriteBox headers) are copied verbatim, and blank lines stay
         // blank. A line starting with two spaces becomes a nested bullet, so "  Title={X}" turns
         // into "- - Title={X}"; every other line becomes a plain bullet.
         foreach (string line in Log)
         {
            if (line.Length == 0)
            {
               file.AppendLine();
            }
            else if (line.Contains("|"))
            {
               file.AppendLine(line);
            }
            else if (line.Length > 2 && line.Substring(0, 2) == "  ")
            {
               file.AppendLine("- - " + line.Substring(2));
            }
            else
            {
               file.AppendLine(@"- " + line);
            }
         }

         {
            string path = Path.Combine(dir, @"~Report Log.md");
            WriteFile(path, file.ToString());

            drop.Remove(path.ToLower());
         }

         foreach (string stale in drop)
         {
            File.Delete(stale);
         }
      }

      /// <summary>
      /// Orders components by DevCompAttribute.CompareTo when several share one report file.
      /// </summary>
      class DevCompComparer : Comparer<DevCompAttribute>
      {
         public override int Compare(DevCompAttribute x, DevCompAttribute y)
         {
            return x.CompareTo(y);
         }
      }

      internal static void LoadAttributes(Assembly assembly)
      {
         WriteBox("Load " + assembly.FullName);

         Type[] types = assembly.GetTypes();
         foreach (Type type in types)
         {
            LoadAttributes(type);
         }
      }

      /// <summary>
      /// Type-level attributes are registered before the type's members are walked.
      /// </summary>
      internal static void LoadAttributes(Type type)
      {
         { 
            object[] attrs = type.GetCustomAttributes(true);
            if (attrs.Length > 0)
            {
               foreach (object attr in attrs)
               {
                  DevBaseAttribute ba = attr as DevBaseAttribute;
                  if (ba != null)
                  {
                     // Reassigning type also affects any later attributes in this loop and all the
                     // member attributes below. They are registered against the proxy type rather
                     // than the type that declares them.
                     if (ba.ProxyFor != null)
                     {
                        //
                        // !!! CAUTION !!!
                        //  ProxyFor keeps the attribute *attached* to the ProxyFor Type 
                        //  for uniqueness.  However, this can give confusing results about
                        //  where the entity is coded.
                        type = ba.ProxyFor;
                     }
                     AddToList(ba, type);
                  }
               }
            }
         }

         {
            // Unlike Build, this includes instance members, so attributes on any declared member
            // are collected.
            MemberInfo[] memberInfo = type.GetMembers(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            foreach (MemberInfo member in memberInfo)
            {
               LoadAttributes(type, member);
            }
         }
      }

      internal static void LoadAttributes(Type type, MemberInfo member)
      {
         object[] attrs = member.GetCustomAttributes(true);
         if (attrs.Length > 0)
         {
            foreach (object attr in attrs)
            {
               DevBaseAttribute ba = attr as DevBaseAttribute;
               if (ba != null)
               {
                  AddToList(ba, type, member);
               }
            }
         }
      }

      /// <summary>
      /// Type and Member are stamped on the attribute before its Loc is read as the identity key.
      /// </summary>
      internal static void AddToList(DevBaseAttribute attr, Type type, MemberInfo member = null)
      {
         attr.Type = type;
         attr.Member = member;

         string s = attr.Loc;
         // A repeat of a known Loc is never added again. If the earlier record came from a member
         // and this one from a type, the record is moved to the type.
         if (ListMap.TryGetValue(s, out DevBaseAttribute record))
         {
            // this item we've already seen...
            if (record.Member == null)
            {
               // we saw the class that we're processing now...
            }
            else if (attr.Member == null)
            {
               // we saw a member of this class earlier...
               record.Type = attr.Type;
               record.Member = null;
            }
         }
         else
         {
            if (attr is DevCompAttribute)
            {
               CompList.Add(attr as DevCompAttribute);
            }
            else if (attr is DevItemAttribute)
            {
               ItemList.Add(attr as DevItemAttribute);
            }
            else if (attr is DevStatusAttribute)
            {
               StatusList.Add(attr as DevStatusAttribute);
            }
            else
            {
               // Unrecognized kinds are not stored in ListMap, so each time one is found it is
               // logged again.
               LogError(attr, $"Unrecognized attribute {attr}");
               return;
            }

            ListMap[s] = attr;

            WriteLine(attr.ToString());
         }
      }

      internal static void LogError(DevBaseAttribute attr, string message)
      {
         // The carriage-return replacement below affects only the log line; ErrorList keeps the
         // raw text.
         string Text = $"{attr}: {message}";
         ErrorList.Add(Text);
         WriteLine("**ERROR:** " + Text.Replace("\r", "\r\n"));
      }

      internal static void Write(string s)
      {
         PendingLog.Append(s);
      }

      /// <summary>
      /// Appends s to any partial text from Write, then emits the whole line once to the console
      /// and to Log.
      /// </summary>
      internal static void WriteLine(string s)
      {
         PendingLog.Append(s);
         Console.WriteLine(PendingLog);
         Log.Add(PendingLog.ToString());
         PendingLog.Clear();
      }
      internal static void WriteLine()
      {
         Console.WriteLine(PendingLog);
         Log.Add(PendingLog.ToString());
         PendingLog.Clear();
      }

      /// <summary>
      /// Flushes any partial line first, so the header starts on its own line. The header is a
      /// one-column Markdown table, for example "Build |" over "----- |", with a blank line before
      /// and after.
      /// </summary>
      internal static void WriteBox(string msg)
      {
         if (PendingLog.Length > 0)
         {
            WriteLine();
         }

         WriteLine();
         WriteLine($"{msg} |");
         WriteLine($"{new String('-', msg.Length)} |");
         WriteLine();
      }

      /// <summary>
      /// The file is written only when its content differs from what is already on disk, so
      /// unchanged reports are left untouched.
      /// </summary>
      internal static void WriteFile(string path, string report)
      {
         string dir = Path.GetDirectoryName(path);
         Directory.CreateDirectory(dir);

         string prior = "";
         if (File.Exists(path))
         {
            prior = File.ReadAllText(path);
         }

         if (report == prior)
         {
            Console.WriteLine($"File \"{path}\" has not changed");
         }
         else
         {
            File.WriteAllText(path, report);
            Console.WriteLine($"File \"{path}\" updated");
         }
      }

      /// <summary>
      /// Writes the same table-style header as WriteBox into a builder, without the surrounding
      /// blank lines.
      /// </summary>
      internal static void Box(StringBuilder sb, string msg)
      {
         sb.AppendLine($"{msg} |");
         sb.AppendLine($"{new String('-', msg.Length)} |");
      }

      /// <summary>
      /// The prefix is worked out once on first use. A path is shortened only if its lowercased
      /// start equals the prefix, and one more character, the separator, is then dropped. For
      /// example, prefix "c:\src" turns "C:\Src\Engine\A.cs" into "Engine\A.cs".
      /// </summary>
      internal static string RelativePath(string path)
      {
         if (PathPrefix == null)
         {
            PathPrefix = GetPathPrefix();
         }

         int prefix = PathPrefix.Length;

         if (path != null &&
             prefix > 0 &&
             path.Length > prefix &&
             path.Substring(0, prefix).ToLower() == PathPrefix)
         {
            // Null paths, an empty prefix or no match return the path unchanged.
            return path.Substring(prefix + 1);
         }
         else
         {
            return path;
         }
      }

      static string PathPrefix = null;

      /// <summary>
      /// With no argument, the compiler fills in this source file's own build-time path. Removing
      /// the expected backslash-separated suffix leaves the root folder. If the file sits anywhere
      /// else, the result is "" and RelativePath does no trimming.
      /// </summary>
      internal static string GetPathPrefix([CallerFilePath] string path = null)
      {
         string testFile = "\\Engine\\BrideTo.Core\\util\\DevUtil.cs".ToLower();
         if (path != null &&
             path.Length > testFile.Length &&
             path.Substring(path.Length - testFile.Length).ToLower() == testFile)
         {
            return path.Substring(0, path.Length - testFile.Length).ToLower();
         }
         else
         {
            return "";
         }
      }
   }
}
