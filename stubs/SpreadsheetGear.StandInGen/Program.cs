// SpreadsheetGear.StandInGen: writes the plain stand-in declarations that the spreadsheet fragments (003 006 009 025
// 035) need from the stand-in of stubs/SpreadsheetGear. It compiles the fragments with Roslyn (the stand-in first, then
// each fragment against it), reads the compiler's errors (unknown types, names and members, overrides and explicit
// interface members without a base, conversions, ...) with the shape of each use, and writes one StandIn/Generated.cs
// per project; it adds `partial` to declarations that get members and, where a name exists in a namespace a file does
// not import (or a stand-in clashes with a UI framework type), a using alias for that one name. It repeats until no error it knows how to answer is left, then prints what remains.
// Members get plain bodies: properties store what is set, methods return default; unknown types are dynamic.
// Usage (from the repository root): dotnet run --project stubs/SpreadsheetGear.StandInGen -- . [iterations] [--write-stub] [--only=009,006] [--add=Forms]
// --add=Forms writes StandIn/Generated.Forms.cs and leaves the Generated.cs files as they are: the tool then takes their
// types as declared ones and adds what a part still lacks in partial parts beside them.
// Without --write-stub the stand-in's own Generated.cs goes to the temp folder, so that stubs/SpreadsheetGear (and ⎕XL)
// is left as it is until the fragments compile. SSGGEN_OBJ=<artifacts>/obj adds the XAML code-behind (*.g.cs) a real
// build of 006 wrote there. --only=009,006 works on those fragments (and the stand-in) alone and leaves the others as they are;
// without --write-stub, the types they lack are then written into their own StandIn/Generated.cs, not the stand-in's, and
// a type of the stand-in's Generated.cs that needs more is copied there as it stands and grows (the copy hides the stand-in's).
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;

static partial class Gen
{
	static string Root;
	static readonly List<Proj> Projs = new();
	static readonly Dictionary<string, GType> Types = new();       // simple name`arity -> generated type
	static readonly Dictionary<string, PType> Partials = new();    // proj|metadata name -> added members of a declared type
	static readonly Dictionary<string, string> AsmTag = new();
	static readonly HashSet<string> KnownNs = new();
	static readonly HashSet<string> NeededNs = new();
	static readonly Dictionary<string, string> Flips = new();      // forced kinds
	static int changes;
	static bool WriteStub;
	static string[] Only;
	static string GenName = "Generated.cs";
	static readonly Dictionary<string, int> Unhandled = new();

	static void Main(string[] args)
	{
		var plain = args.Where(a => !a.StartsWith("--")).ToArray();
		Root = Path.GetFullPath(plain.Length > 0 ? plain[0] : ".");
		var iterations = plain.Length > 1 ? int.Parse(plain[1]) : 12;
		WriteStub = args.Contains("--write-stub");
		Only = args.FirstOrDefault(a => a.StartsWith("--only="))?.Substring(7).Split(',');
		if (args.FirstOrDefault(a => a.StartsWith("--add=")) is { } add) GenName = "Generated." + add.Substring(6) + ".cs";
		SetUpProjects();
		foreach (var p in Projs) if (File.Exists(p.GenFile)) File.Delete(p.GenFile);
		for (var it = 1; it <= iterations; it++)
		{
			changes = 0;
			Unhandled.Clear();
			var diags = CompileAll();
			Consumed.Clear();
			foreach (var (p, d) in diags.Where(x => x.d.Id == "CS0103"))
				if (d.Location.SourceTree.GetRoot().FindNode(d.Location.SourceSpan, getInnermostNodeForTie: true) is SimpleNameSyntax bn
					&& !(bn.Parent is MemberAccessExpressionSyntax bm && bm.Expression == bn))
					BareNames.Add(bn.Identifier.ValueText);
			IndexNames();
			foreach (var (p, d) in diags.OrderBy(x => x.d.Id == "CS0103" ? 1 : 0)) TypePass(p, d);
			ResolvePending();
			PlaceTypes();
			diags = diags.Where(x => !IsTypeCode(x.d.Id)).ToList();
			foreach (var (p, d) in diags) MemberPass(p, d);
			FlipEnums();
			PlaceTypes();
			WriteAll();
			Console.WriteLine($"iteration {it}: {diags.Count} errors, {changes} changes, {Types.Count} types; unhandled " + string.Join(" ", Unhandled.OrderByDescending(x => x.Value).Take(12).Select(x => x.Key + ":" + x.Value)));
			if (changes == 0) break;
		}
		foreach (var g in Types.Values.Where(g => g.Outer == null && g.Users.Any(u => !g.Homes.Contains(u) && !ProjOf(u).Deps.Any(g.Homes.Contains))))
			Console.WriteLine($"split: {g.Key} users={string.Join(",", g.Users)} homes={string.Join(",", g.Homes)} tags={string.Join(",", g.Tags)} refs={string.Join(",", g.Refs.Take(8))}");
		var last = CompileAll();
		foreach (var g in last.GroupBy(x => x.p.Name)) Console.WriteLine($"{g.Key}: {g.Count()} errors");
		foreach (var (p, d) in last.Take(40)) Console.WriteLine($"{p.Name} {d}");
		Console.WriteLine("all remaining errors: " + Path.Combine(Path.GetTempPath(), "ssg-standin-errors.txt"));
		File.WriteAllLines(Path.Combine(Path.GetTempPath(), "ssg-standin-errors.txt"), last.Select(x => x.p.Name + " " + x.d));
	}

	static bool IsTypeCode(string id) => id is "CS0246" or "CS0234" or "CS0426";

	// ---------------------------------------------------------------- projects and compilations
	sealed class Proj
	{
		public string Name, Dir, Asm, GenFile;
		public string[] Deps, Caps, Usings, Refs;
		public HashSet<string> Exclude = new();
		public CSharpCompilation Comp;
	}

	static void SetUpProjects()
	{
		var core = Directory.GetDirectories("/usr/share/dotnet/packs/Microsoft.NETCore.App.Ref").Max() + "/ref/net10.0";
		var deskRoot = Directory.GetDirectories(Environment.GetEnvironmentVariable("HOME") + "/.nuget/packages/microsoft.windowsdesktop.app.ref").Max();
		var coreRefs = Directory.GetFiles(core, "*.dll");
		foreach (var f in coreRefs) AsmTag[Path.GetFileNameWithoutExtension(f)] = "bcl";
		var wpf = new List<string>(); var wf = new List<string>(); var all = new List<string>();
		foreach (var e in XDocument.Load(deskRoot + "/data/FrameworkList.xml").Root.Elements("File"))
		{
			if ((string)e.Attribute("Type") != "Managed") continue;
			var path = deskRoot + "/" + (string)e.Attribute("Path");
			var profile = (string)e.Attribute("Profile") ?? "";
			var name = Path.GetFileNameWithoutExtension(path);
			all.Add(path);
			if (profile.Contains("WPF")) wpf.Add(path);
			if (profile.Contains("WindowsForms")) wf.Add(path);
			AsmTag[name] = profile == "WPF" ? "wpf" : profile == "WindowsForms" ? "wf" : profile == "" ? "wfi" : "dc";
		}
		var npoi = Directory.GetFiles(Environment.GetEnvironmentVariable("HOME") + "/.nuget/packages/npoi", "*.dll", SearchOption.AllDirectories)
			.Where(f => f.Contains("/netstandard2.1/") || f.Contains("/net6.0/")).GroupBy(Path.GetFileName).Select(g => g.First());
		string[] u0 = { "System", "System.Collections.Generic", "System.IO", "System.Linq", "System.Net.Http", "System.Threading", "System.Threading.Tasks" };
		string[] u1 = { "System", "System.Collections.Generic", "System.Linq", "System.Threading", "System.Threading.Tasks" };
		string[] uwf = u1.Concat(new[] { "System.Drawing", "System.Windows.Forms" }).ToArray();
		void Add(string name, string dir, string asm, string genDir, string[] deps, string[] caps, string[] usings, IEnumerable<string> refs)
		{
			if (Only != null && name != "stub" && !Only.Contains(name)) return;
			var p = new Proj { Name = name, Dir = Path.Combine(Root, dir), Asm = asm, Deps = deps, Caps = caps, Usings = usings, Refs = coreRefs.Concat(refs).ToArray() };
			p.GenFile = Path.Combine(Root, dir, genDir, GenName);
			if (name == "stub" && !WriteStub) p.GenFile = Path.Combine(Path.GetTempPath(), "ssg-standin", "StandIn", GenName);
			var csproj = Directory.GetFiles(p.Dir, "*.csproj").FirstOrDefault();
			if (csproj != null)
				foreach (var m in Regex.Matches(File.ReadAllText(csproj), "<Compile Remove=\"([^\"]+)\"").Cast<Match>())
					p.Exclude.Add(Path.GetFullPath(Path.Combine(p.Dir, m.Groups[1].Value.Replace('\\', '/'))));
			Projs.Add(p);
		}
		string[] bcl = { "bcl" };
		Add("stub", "stubs/SpreadsheetGear", "SpreadsheetGear", "StandIn", new string[0], bcl, u0, npoi);
		Add("009", "009_SpreadsheetGear", "SpreadsheetGear.Windows", "StandIn", new[] { "stub" }, bcl, u0, new string[0]);
		Add("035", "035_Drawing", "SpreadsheetGear.Drawing", "StandIn", new[] { "stub" }, new[] { "bcl", "dc", "wf" }, uwf, wf);
		Add("006", "006_SpreadsheetGear", "SpreadsheetGear.Windows.WPF", "StandIn", new[] { "009", "stub" }, new[] { "bcl", "dc", "wpf" }, u1, wpf);
		Add("003", "003_SpreadsheetGear", "SpreadsheetGear.Windows.Forms", "StandIn", new[] { "009", "035", "stub" }, new[] { "bcl", "dc", "wf" }, uwf, wf);
		Add("025", "025_RENNOTIA", "SpreadsheetGear.Windows.Forms.Integration", "StandIn", new[] { "003", "006", "009", "035", "stub" }, new[] { "bcl", "dc", "wf", "wpf", "wfi" }, uwf, all);
		foreach (var p in Projs) AsmTag[p.Asm] = p.Name == "stub" ? "bcl" : "p:" + p.Name;
	}

	static Proj ProjOf(string name) => Projs.First(p => p.Name == name);

	static List<(Proj p, Diagnostic d)> CompileAll()
	{
		var result = new List<(Proj, Diagnostic)>();
		var opts = new CSharpParseOptions(LanguageVersion.Preview);
		foreach (var p in Projs)
		{
			var trees = new List<SyntaxTree>();
			foreach (var f in Directory.EnumerateFiles(p.Dir, "*.cs", SearchOption.AllDirectories))
			{
				if (f.Contains("/obj/") || f.Contains("/bin/") || f.Contains("/tools/") || p.Exclude.Contains(f)) continue;
				trees.Add(CSharpSyntaxTree.ParseText(File.ReadAllText(f), opts, f, Encoding.UTF8));
			}
			if (!p.GenFile.StartsWith(p.Dir) && File.Exists(p.GenFile))
				trees.Add(CSharpSyntaxTree.ParseText(File.ReadAllText(p.GenFile), opts, p.GenFile, Encoding.UTF8));
			var extra = Environment.GetEnvironmentVariable("SSGGEN_OBJ");
			if (extra != null && Directory.Exists(extra + "/" + p.Asm))
				foreach (var f in Directory.EnumerateFiles(extra + "/" + p.Asm, "*.g.cs", SearchOption.AllDirectories))
					if (!f.Contains("GlobalUsings") && !f.Contains("AssemblyInfo"))
						trees.Add(CSharpSyntaxTree.ParseText(File.ReadAllText(f), opts, f, Encoding.UTF8));
			if (extra == null && p.Caps.Contains("wpf"))
				foreach (var f in Directory.EnumerateFiles(p.Dir, "*.xaml", SearchOption.AllDirectories))
					if (XamlBehind(f) is { } xb) trees.Add(CSharpSyntaxTree.ParseText(xb, opts, p.Dir + "/obj/xaml/" + Path.GetFileNameWithoutExtension(f) + ".g.cs", Encoding.UTF8));
			trees.Add(CSharpSyntaxTree.ParseText(string.Join("\n", p.Usings.Select(u => "global using " + u + ";")), opts, p.Dir + "/GlobalUsings.g.cs"));
			var refs = p.Refs.Select(r => (MetadataReference)MetadataReference.CreateFromFile(r)).ToList();
			refs.AddRange(p.Deps.Select(d => ProjOf(d).Comp.ToMetadataReference()));
			p.Comp = CSharpCompilation.Create(p.Asm, trees, refs, new CSharpCompilationOptions(OutputKind.DynamicallyLinkedLibrary,
				allowUnsafe: true, nullableContextOptions: NullableContextOptions.Disable));
			foreach (var t in trees)
			{
				if (p.Name == "stub" && !t.FilePath.Contains("/StandIn/")) continue;
				foreach (var d in p.Comp.GetSemanticModel(t).GetDiagnostics())
					if (d.Severity == DiagnosticSeverity.Error) result.Add((p, d));
			}
			foreach (var t in trees)
				foreach (var n in t.GetRoot().DescendantNodes())
				{
					if (n is UsingDirectiveSyntax u && u.Alias == null && u.StaticKeyword == default) AddKnownNs(u.NamespaceOrType.ToString());
					else if (n is UsingDirectiveSyntax ua && ua.Alias != null) { AliasNames.Add(ua.Alias.Name.Identifier.ValueText); AliasTargets[ua.Alias.Name.Identifier.ValueText] = ua.NamespaceOrType.ToString().Replace("global::", ""); }
					else if (n is BaseNamespaceDeclarationSyntax nd) { AddKnownNs(nd.Name.ToString()); if (!t.FilePath.Contains("/StandIn/")) DeclaredNs.Add(Clean(nd.Name.ToString())); }
				}
		}
		return result;
	}

	/// <summary>What the XAML compiler will add to a class with markup (its base, InitializeComponent, the named
	/// elements), for a run without SSGGEN_OBJ: the tool then writes none of it.</summary>
	static string XamlBehind(string file)
	{
		XElement root;
		try { root = XDocument.Load(file).Root; } catch { return null; }
		XNamespace x = "http://schemas.microsoft.com/winfx/2006/xaml";
		var cls = (string)root.Attribute(x + "Class");
		if (cls == null || !cls.Contains('.')) return null;
		string TypeOf(XElement e)
		{
			var ns = e.Name.NamespaceName;
			if (ns.StartsWith("clr-namespace:")) return "global::" + ns["clr-namespace:".Length..].Split(';')[0] + "." + e.Name.LocalName;
			return e.Name.LocalName is "Window" or "Application" ? "global::System.Windows." + e.Name.LocalName : "global::System.Windows.Controls." + e.Name.LocalName;
		}
		var sb = new StringBuilder("namespace " + cls[..cls.LastIndexOf('.')] + " { partial class " + cls[(cls.LastIndexOf('.') + 1)..] + " : " + TypeOf(root) + " {\n");
		sb.Append("public void InitializeComponent() { }\n");
		foreach (var e in root.Descendants())
			if ((string)e.Attribute(x + "Name") is { } n) sb.Append("internal " + TypeOf(e) + " " + n + ";\n");
		return sb.Append("} }\n").ToString();
	}

	static void AddKnownNs(string ns)
	{
		ns = ns.Replace("global::", "").Replace(" ", "");
		var parts = ns.Split('.');
		for (var i = 1; i <= parts.Length; i++) KnownNs.Add(string.Join(".", parts.Take(i)));
	}
}
