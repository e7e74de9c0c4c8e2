using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using BrideTo.Data;

namespace BrideTo.Core
{
    /// <summary>
    /// One entry of the ⎕PROFILE tree: an instruction (apl.ProfileCodes), an operation below it or
    /// an argument kind below that. Each entry counts its runs, errors and Stopwatch ticks. The
    /// entries below an entry are kept in its source (an array or dictionary made by FindSource)
    /// while profiling, and in Items once gathered for a report or read back from XML or JSON.
    /// </summary>
    public class ProfileItem
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public ProfileType Type { get; set; }
        public long Count { get; set; }
        public long Errors { get; set; }
        public long Ticks { get; set; }
        public List<ProfileItem> Items { get; set; }

        private object Source;

        /// <summary>The container of the entries below this one, made by create on first use.</summary>
        internal T FindSource<T>(Func<T> create) where T : class => (T)(Source ??= create());

        internal void Record(long ticks, Apl apl)
        {
            Count++;
            Ticks += ticks;
        }

        internal void Error(long ticks, Apl apl)
        {
            Errors++;
            Ticks += ticks;
        }

        /// <summary>The entry below this one for the kind of arguments given.</summary>
        internal ProfileItem Args(Aval left, Aval right, Aval axis = null)
        {
            string key = $"{FormatArg(left)} {FormatArg(right)}" + (axis == null ? "" : $" [{FormatArg(axis)}]");
            var args = FindSource(() => new Dictionary<string, ProfileItem>());
            if (!args.TryGetValue(key, out ProfileItem item))
                args[key] = item = new ProfileItem { Name = key.Trim(), Type = ProfileType.Arg };
            return item;
        }

        /// <summary>The kind of a value: its type, and its shape unless it is a scalar.</summary>
        internal static string FormatArg(Aval av)
            => av == null ? "" : av.Rank == 0 ? TypeNames[(int)av.Type] : $"{TypeNames[(int)av.Type]}[{string.Join(' ', av.Shape)}]";

        /// <summary>DT's own member names by value (its other names are aliases of the same values).</summary>
        private static readonly string[] TypeNames = [nameof(DT.Zc), nameof(DT.Char), nameof(DT.Ucs), nameof(DT.String),
            nameof(DT.Bool), nameof(DT.Int), nameof(DT.Double), nameof(DT.Aval), nameof(DT.Other), nameof(DT.Error),
            nameof(DT._count), nameof(DT.Het), nameof(DT.Ptr), nameof(DT.None)];

        /// <summary>
        /// The profile to report: the loaded one, or a root over the instructions profiled so far with
        /// the entries below each one gathered into Items.
        /// </summary>
        internal static ProfileItem GatherChildren(Apl apl)
        {
            if (apl.ProfileLoaded != null) return apl.ProfileLoaded;
            var root = new ProfileItem
            {
                Name = "⎕PROFILE",
                Description = $"GC pause {apl.ProfileGcPause * 1000.0 / TimeSpan.TicksPerSecond:F3} ms",
                Items = Gather(apl.ProfileCodes)
            };
            root.Count = root.Items.Sum(i => i.Count);
            root.Errors = root.Items.Sum(i => i.Errors);
            root.Ticks = root.Items.Sum(i => i.Ticks);
            return root;
        }

        private static List<ProfileItem> Gather(IEnumerable items)
        {
            var list = new List<ProfileItem>();
            foreach (ProfileItem item in items?.OfType<ProfileItem>() ?? [])
            {
                // A row's totals take in the rows below it; the item's own counts are left as they are.
                var below = Gather(item.Source is IDictionary d ? d.Values : item.Source as IEnumerable);
                list.Add(new ProfileItem
                {
                    Name = item.Name, Description = item.Description, Type = item.Type, Items = below,
                    Count = item.Count + below.Sum(i => i.Count), Errors = item.Errors + below.Sum(i => i.Errors),
                    Ticks = item.Ticks + below.Sum(i => i.Ticks)
                });
            }
            return list;
        }

        /// <summary>All entries, or a root with the entries of the kind selected, without the entries below them.</summary>
        internal ProfileItem SelectNodes(ProfileSelect select)
        {
            if (select == ProfileSelect.All) return this;
            ProfileType type = select == ProfileSelect.Codes ? ProfileType.Code : select == ProfileSelect.Ops ? ProfileType.Op : ProfileType.Arg;
            return new ProfileItem
            {
                Name = Name, Description = Description, Type = Type, Count = Count, Errors = Errors, Ticks = Ticks,
                Items = Descendants().Where(i => i.Type == type)
                    .Select(i => new ProfileItem { Name = i.Name, Description = i.Description, Type = i.Type, Count = i.Count, Errors = i.Errors, Ticks = i.Ticks })
                    .ToList()
            };
        }

        private IEnumerable<ProfileItem> Descendants()
            => (Items ?? []).SelectMany(i => new[] { i }.Concat(i.Descendants()));

        internal static string SerializeToXML(ProfileItem item) => AlbeTix.XMLTools.Tools.SerializeToXML(item);

        internal static ProfileItem DeSerializeFromXML(string xml) => AlbeTix.XMLTools.Tools.DeSerializeFromXML<ProfileItem>(xml);

        /// <summary>One line per entry, indented by its depth: name, runs, milliseconds, errors, description.</summary>
        public override string ToString()
        {
            var sb = new StringBuilder();
            Append(sb, 0);
            return sb.ToString();
        }

        private void Append(StringBuilder sb, int depth)
        {
            string name = new string(' ', 2 * depth) + Name;
            sb.AppendLine($"{name,-40} {Count,10} {Ticks * 1000.0 / Stopwatch.Frequency,14:F3} {Errors,6}  {Description}".TrimEnd());
            foreach (ProfileItem item in Items ?? [])
                item.Append(sb, depth + 1);
        }
    }
}
