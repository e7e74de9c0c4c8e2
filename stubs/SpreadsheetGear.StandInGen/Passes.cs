using System.Text;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;

static partial class Gen
{
	sealed class Pending
	{
		public string Name, Ns, Outer, OuterP; public int Arity;
		public HashSet<string> Cands, FromUsing = new(), Votes = new(), Users = new();
		public List<string> EnumVals = new();
	}

	static readonly Dictionary<string, Pending> Pend = new();
	static readonly HashSet<string> DeclaredNs = new();
	static readonly HashSet<Location> Consumed = new();
	static readonly HashSet<string> AliasNames = new();
	static readonly Dictionary<string, string> AliasTargets = new();   // alias -> the namespace or type it names
	static readonly HashSet<string> BareNames = new();   // unknown names used as values somewhere (not only as X.Y)
	static readonly Dictionary<string, SortedSet<string>> NameIndex = new();      // type name -> namespaces declaring it (own code)
	static readonly Dictionary<string, HashSet<string>> UsingEdits = new();      // file -> namespaces to import

	static readonly Dictionary<string, SortedSet<string>> FrameworkIndex = new();

	/// <summary>UI framework types by simple name, for the projects that reference the UI frameworks (built once).</summary>
	static void IndexFramework()
	{
		if (FrameworkIndex.Count > 0) return;
		foreach (var p in Projs.Where(p => p.Caps.Contains("wpf") || p.Caps.Contains("wf")))
		{
			var all = new Dictionary<string, SortedSet<string>>();
			void Walk(INamespaceSymbol ns)
			{
				foreach (var t in ns.GetTypeMembers())
					if (t.DeclaredAccessibility == Accessibility.Public && AsmTag.TryGetValue(t.ContainingAssembly.Name, out var tag) && tag != "bcl"
						&& ns.ToDisplayString() is var nsn && (nsn.StartsWith("System.Windows") || nsn.StartsWith("System.Drawing") || nsn.StartsWith("System.Printing")))   // the UI namespaces proper
					{
						if (!all.TryGetValue(t.Name, out var set)) all[t.Name] = set = new(StringComparer.Ordinal);
						set.Add(ns.ToDisplayString());
					}
				foreach (var n in ns.GetNamespaceMembers()) Walk(n);
			}
			Walk(p.Comp.GlobalNamespace);
			foreach (var (n, set) in all) if (set.Count == 1) FrameworkIndex[p.Name + "|" + n] = set;
		}
	}

	static void IndexNames()
	{
		IndexFramework();
		NameIndex.Clear();
		var asms = Projs.Select(p => p.Asm).ToHashSet();
		var gen = Types.Values.Where(g => g.Outer == null).Select(g => g.Ns + "." + g.Name).ToHashSet();
		foreach (var p in Projs)
		{
			void Walk(INamespaceSymbol ns)
			{
				foreach (var t in ns.GetTypeMembers())
				{
					if (ns.IsGlobalNamespace || !asms.Contains(t.ContainingAssembly.Name) || gen.Contains(ns.ToDisplayString() + "." + t.Name)) continue;
					if (t.DeclaredAccessibility != Accessibility.Public && t.ContainingAssembly.Name != p.Asm && t.ContainingAssembly.Name == "SpreadsheetGear") continue;
					// what an earlier run wrote into the stand-in for other fragments is not theirs to take: without --write-stub they write their own
					if (!WriteStub && Only != null && t.ContainingAssembly.Name != p.Asm && t.DeclaringSyntaxReferences.Any(r => r.SyntaxTree.FilePath.StartsWith(ProjOf("stub").Dir + "/StandIn/"))) continue;
					var key = p.Name + "|" + t.Name;
					if (!NameIndex.TryGetValue(key, out var set)) NameIndex[key] = set = new(StringComparer.Ordinal);
					set.Add(ns.ToDisplayString());
				}
				foreach (var n in ns.GetNamespaceMembers()) Walk(n);
			}
			Walk(p.Comp.GlobalNamespace);
		}
	}

	/// <summary>A simple name that an imported-nowhere namespace of the own code declares: the file gets that using line.</summary>
	static bool ImportInstead(Proj p, string name, SyntaxNode ctx, SemanticModel model)
	{
		if (ctx is GenericNameSyntax || !NameIndex.TryGetValue(p.Name + "|" + name, out var nss) && !FrameworkIndex.TryGetValue(p.Name + "|" + name, out nss)) return false;
		var (cands, _) = Candidates(ctx);
		var ns = nss.FirstOrDefault(n => !cands.Contains(n));
		if (ns == null || nss.Any(cands.Contains)) return false;
		var file = ctx.SyntaxTree.FilePath;
		if (file.Contains("/StandIn/") || file.Contains("/obj/")) return false;
		if (!UsingEdits.TryGetValue(file, out var set)) UsingEdits[file] = set = new();
		// the one name, not its whole namespace: a namespace would bring names that clash with the file's own usings
		if (!name.Contains('`')) set.Add(name + " = " + ns + "." + name);
		return true;
	}

	static bool LooksTypeName(string id) => id.Length > 0 && (char.IsUpper(id[0]) || id[0] > 127 || id.Length > 1 && id[0] == '_' && char.IsUpper(id[1]));
	static bool LooksIface(string id) => id.Length > 2 && id[0] == 'I' && char.IsUpper(id[1]) && id.Skip(2).Any(char.IsLower);
	static readonly HashSet<string> EnumOk = new() { "ToString", "HasFlag", "GetHashCode", "Equals", "CompareTo" };

	// ---------------------------------------------------------------- pass 1: unknown types
	static void TypePass(Proj p, Diagnostic d)
	{
		if (d.Id is not ("CS0246" or "CS0234" or "CS0103" or "CS0426")) return;
		var root = d.Location.SourceTree.GetRoot();
		var node = root.FindNode(d.Location.SourceSpan, getInnermostNodeForTie: true);
		var model = p.Comp.GetSemanticModel(d.Location.SourceTree);
		if (d.Id == "CS0103")
		{
			if (node is not SimpleNameSyntax sn || sn.Parent is not MemberAccessExpressionSyntax ma || ma.Expression != sn) return;
			var id = sn.Identifier.ValueText;
			var constCtx = sn.Ancestors().Any(a => a is CaseSwitchLabelSyntax || a is ConstantPatternSyntax || a is AttributeArgumentSyntax);
			if (!LooksTypeName(id) && !constCtx) return;
			if (!constCtx && !Types.ContainsKey(id) && !Pend.ContainsKey(id) && !KnownNs.Contains(id) && BareNames.Contains(id) && InheritsGenerated(model, sn)) return;
			Consumed.Add(d.Location);
			if (ImportInstead(p, id, sn, model)) return;
			ExprChain(p, sn, model);
			return;
		}
		if (d.Id == "CS0426")
		{
			var qn = node as QualifiedNameSyntax ?? node.Parent as QualifiedNameSyntax;
			if (qn == null) return;
			var outerT = model.GetSymbolInfo(qn.Left).Symbol as INamedTypeSymbol ?? model.GetTypeInfo(qn.Left).Type as INamedTypeSymbol;
			if (outerT == null) return;
			NestedVote(p, outerT, qn.Right, qn, null);
			return;
		}
		// climb qualified names / member accesses
		SyntaxNode top = node;
		if (top.Parent is QualifiedNameSyntax qr && qr.Right == top) top = qr;
		if (top.Parent is MemberAccessExpressionSyntax mr && mr.Name == top && d.Id == "CS0234") top = mr;
		while (top.Parent is QualifiedNameSyntax q && q.Left == top) top = q;
		while (top.Parent is AliasQualifiedNameSyntax aq) top = aq;
		if (top.Parent is MemberAccessExpressionSyntax || top is MemberAccessExpressionSyntax)
		{
			var first = top.DescendantNodesAndSelf().OfType<SimpleNameSyntax>().FirstOrDefault();
			if (first != null) ExprChain(p, first, model);
			return;
		}
		if (top.Parent is UsingDirectiveSyntax u && top == u.NamespaceOrType)
		{
			if (u.Alias == null && u.StaticKeyword == default) { NeededNs.Add(Clean(top.ToString())); return; }   // using static names a type
		}
		if (top is not NameSyntax name) return;
		var text = Clean(name.ToString());
		var last = name switch { QualifiedNameSyntax qn => qn.Right, AliasQualifiedNameSyntax a => a.Name, SimpleNameSyntax s => s, _ => null };
		if (last == null) return;
		var arity = last is GenericNameSyntax g ? g.TypeArgumentList.Arguments.Count : 0;
		var ns = name is QualifiedNameSyntax q2 ? Clean(q2.Left.ToString()) : name is AliasQualifiedNameSyntax ? "" : null;
		if (ns != null && ns != "")
		{
			var r = ResolveNs(ns, top);
			var left = ((QualifiedNameSyntax)name).Left;
			var lastSeg = ns.Split('.').Last();
			if (r == null && left is QualifiedNameSyntax && KnownNs.Contains(ns.Split('.')[0]) && ns.Split('.')[0] != "System" && !Types.ContainsKey(lastSeg) && !Pend.ContainsKey(lastSeg)
				&& !(NameIndex.TryGetValue(p.Name + "|" + lastSeg, out var lx) && lx.Count > 0) && model.GetSymbolInfo(((QualifiedNameSyntax)left).Left).Symbol is INamespaceSymbol)
			{ AddKnownNs(ns); r = ns; }
			if (r == null && model.GetSymbolInfo(left).Symbol is not INamespaceSymbol)
			{
				// Outer.Inner where Outer is unknown too: make Outer first, Inner follows as its nested type
				if (left is SimpleNameSyntax ls && model.GetTypeInfo(ls).Type is not { TypeKind: not TypeKind.Error } && model.GetSymbolInfo(ls).Symbol == null)
					Vote(p, ls.Identifier.ValueText, ls is GenericNameSyntax lg ? lg.TypeArgumentList.Arguments.Count : 0, null, ls, null);
				return;
			}
			ns = r ?? ns;
		}
		if (ns != null && ns.Contains('<')) return;
		if (ns == null && arity == 0 && ImportInstead(p, last.Identifier.ValueText, top, model)) return;
		Vote(p, last.Identifier.ValueText, arity, ns, top, null);
	}

	static bool IsNamespaceName(Proj p, string name, string ns)
	{
		var full = (ns == null || ns == "" ? "" : ns + ".") + name;
		if (KnownNs.Contains(full) || KnownNs.Contains(name) && ns == null) return true;
		return p.Comp.GlobalNamespace.GetNamespaceMembers().Any(n => n.Name == name);
	}

	static string ResolveNs(string ns, SyntaxNode ctx)
	{
		if (KnownNs.Contains(ns)) return ns;
		foreach (var nd in ctx.Ancestors().OfType<BaseNamespaceDeclarationSyntax>())
		{
			var parts = Clean(nd.Name.ToString()).Split('.');
			for (var i = parts.Length; i > 0; i--)
			{
				var c = string.Join(".", parts.Take(i)) + "." + ns;
				if (KnownNs.Contains(c)) return c;
			}
		}
		return null;
	}

	static string Clean(string s) => s.Replace("global::", "").Replace(" ", "");

	static bool InheritsGenerated(SemanticModel m, SyntaxNode n)
	{
		var t = m.GetEnclosingSymbol(n.SpanStart)?.ContainingType;
		for (var b = t?.BaseType; b != null; b = b.BaseType)
			if (b.TypeKind == TypeKind.Error || IsGenerated(b)) return true;
		return false;
	}

	/// <summary>A dotted expression A.B.C.D that starts with an unknown name: the longest known namespace prefix, then the type, then its member.</summary>
	static void ExprChain(Proj p, SimpleNameSyntax first, SemanticModel model)
	{
		var segs = new List<SimpleNameSyntax> { first };
		SyntaxNode cur = first;
		while (cur.Parent is MemberAccessExpressionSyntax ma && ma.Expression == cur) { segs.Add(ma.Name); cur = ma; }
		// the first segment may sit inside an already-resolved prefix (CS0234: A.B where A exists)
		var prefix = new List<string>();
		if (first.Parent is MemberAccessExpressionSyntax pm && pm.Name == first) return;
		var k = 0;
		for (var i = segs.Count - 1; i >= 1; i--)
		{
			prefix = segs.Take(i).Select(s => s.Identifier.ValueText).ToList();
			if (ResolveNs(string.Join(".", prefix), first) != null) { k = i; break; }
		}
		if (k >= segs.Count) return;
		var ns = k == 0 ? null : ResolveNs(string.Join(".", segs.Take(k).Select(s => s.Identifier.ValueText)), first);
		var t = segs[k];
		var arity = t is GenericNameSyntax g ? g.TypeArgumentList.Arguments.Count : 0;
		Vote(p, t.Identifier.ValueText, arity, ns, t, k + 1 < segs.Count ? segs[k + 1] : null);
	}

	static void Vote(Proj p, string name, int arity, string ns, SyntaxNode ctx, SimpleNameSyntax member, string outer = null, string outerP = null)
	{
		if (ns != null && AliasTargets.TryGetValue(ns, out var target) && !target.Contains('<')) ns = target;
		var votes = new HashSet<string>();
		var parent = ctx.Parent;
		if (parent is SimpleBaseTypeSyntax sb && sb.Parent is BaseListSyntax bl && bl.Parent is BaseTypeDeclarationSyntax td)
		{
			var pos = bl.Types.IndexOf(sb);
			votes.Add(td is InterfaceDeclarationSyntax || td is StructDeclarationSyntax || td is RecordDeclarationSyntax { ClassOrStructKeyword.ValueText: "struct" } || pos > 0 || LooksIface(name) ? "iface" : "base");
		}
		else if (parent is AttributeSyntax at && at.Name == ctx) votes.Add("attr");
		else if (parent is ObjectCreationExpressionSyntax oc && oc.Type == ctx)
			votes.Add(oc.Parent is ThrowStatementSyntax || oc.Parent is ThrowExpressionSyntax ? "exc" : "new");
		else if (parent is CatchDeclarationSyntax) votes.Add("exc");
		else if (parent is VariableDeclarationSyntax vd && vd.Parent is EventFieldDeclarationSyntax || parent is EventDeclarationSyntax) votes.Add("delegate");
		else if (parent is ExplicitInterfaceSpecifierSyntax) votes.Add("xiface");
		if (member != null)
		{
			var e = (ExpressionSyntax)member.Parent;
			var invoked = e.Parent is InvocationExpressionSyntax inv && inv.Expression == e;
			var chained = e.Parent is MemberAccessExpressionSyntax m2 && m2.Expression == e && !EnumOk.Contains(m2.Name.Identifier.ValueText);
			var assigned = e.Parent is AssignmentExpressionSyntax asg && asg.Left == e;
			var isConstCtx = e.Ancestors().Any(a => a is CaseSwitchLabelSyntax || a is ConstantPatternSyntax || a is AttributeArgumentSyntax || a is EqualsValueClauseSyntax { Parent: ParameterSyntax });
			if (isConstCtx && !chained || !(invoked || chained || assigned) && member is not GenericNameSyntax) votes.Add("enumish");
			else votes.Add("static");
		}
		else if (LooksIface(name) && votes.Count == 0) votes.Add("iface");
		if (votes.Contains("attr") && !name.EndsWith("Attribute")) name += "Attribute";
		if (outer == null && IsNamespaceName(p, name, ns)) return;
		if (ns != null && (ns.StartsWith("System") || ns.StartsWith("Microsoft"))) return;
		var key = (outer != null ? outer + "+" : "") + name + (arity > 0 ? "`" + arity : "");
		if (Types.TryGetValue(key, out var existing))
		{
			if (existing.Users.Add(p.Name)) changes++;
			if (ns != null && outer == null && !existing.NsFixed && existing.Ns != ns) { existing.Ns = ns; existing.NsFixed = true; changes++; }
			if (ns == null && outer == null && existing.Ns != "" && !Candidates(ctx).Item1.Contains(existing.Ns))
			{
				var file = ctx.SyntaxTree.FilePath;
				if (!file.Contains("/StandIn/") && !file.Contains("/obj/") && p.Comp.GetTypeByMetadataName(existing.Ns) == null && !Types.Values.Any(t => t.Outer == null && (t.Ns == "" ? t.Name : t.Ns + "." + t.Name) == existing.Ns))
				{
					if (!UsingEdits.TryGetValue(file, out var set)) UsingEdits[file] = set = new();
					set.Add(existing.Ns);
				}
			}
			if (member != null && existing.Kind == "enum" && votes.Contains("enumish") && !existing.EnumVals.Contains(member.Identifier.ValueText))
			{ existing.EnumVals.Add(member.Identifier.ValueText); changes++; }
			return;
		}
		if (!Pend.TryGetValue(key, out var pd)) Pend[key] = pd = new Pending { Name = name, Arity = arity, Outer = outer, OuterP = outerP };
		if (outer != null) ns = "";
		pd.Users.Add(p.Name);
		pd.Votes.UnionWith(votes);
		if (member != null && votes.Contains("enumish") && !pd.EnumVals.Contains(member.Identifier.ValueText)) pd.EnumVals.Add(member.Identifier.ValueText);
		if (ns != null) { pd.Ns ??= ns; return; }
		var (cands, fromUsing) = Candidates(ctx);
		if (pd.Cands == null) pd.Cands = cands; else pd.Cands.IntersectWith(cands);
		pd.FromUsing.UnionWith(fromUsing);
	}

	static void NestedVote(Proj p, INamedTypeSymbol outerT, SimpleNameSyntax inner, SyntaxNode ctx, SimpleNameSyntax member)
	{
		string outerP = null;
		if (outerT.TypeKind != TypeKind.Error && !IsGenerated(outerT))
		{
			var dp = DeclaringProj(outerT);
			if (dp == null) return;
			var pt = PartialOf(dp, outerT);
			outerP = dp.Name + "|" + outerT.ToDisplayString();
		}
		var arity = inner is GenericNameSyntax g ? g.TypeArgumentList.Arguments.Count : 0;
		if (inner.Identifier.ValueText == outerT.Name) return;
		Vote(p, inner.Identifier.ValueText, arity, "", ctx, member, OuterName(outerT), outerP);
	}

	static (HashSet<string>, HashSet<string>) Candidates(SyntaxNode n)
	{
		var all = new HashSet<string> { "" };
		var us = new HashSet<string>();
		foreach (var a in n.AncestorsAndSelf())
		{
			SyntaxList<UsingDirectiveSyntax> usings = default;
			if (a is BaseNamespaceDeclarationSyntax nd)
			{
				var parts = Clean(nd.Name.ToString()).Split('.');
				for (var i = 1; i <= parts.Length; i++) all.Add(string.Join(".", parts.Take(i)));
				usings = nd.Usings;
			}
			else if (a is CompilationUnitSyntax cu) usings = cu.Usings;
			foreach (var u in usings)
			{
				if (u.Alias != null || u.StaticKeyword != default) continue;
				var s = Clean(u.NamespaceOrType.ToString());
				if (s.StartsWith("System") || s.StartsWith("Microsoft") || s.StartsWith("MS.")) continue;
				all.Add(s); us.Add(s);
			}
		}
		return (all, us);
	}

	static void ResolvePending()
	{
		var nsWithTypes = new HashSet<string>(DeclaredNs);
		foreach (var g in Types.Values) nsWithTypes.Add(g.Ns);
		foreach (var pd in Pend.Values.OrderBy(x => x.Name, StringComparer.Ordinal))
		{
			var g = new GType { Name = pd.Name, Arity = pd.Arity, Outer = pd.Outer, OuterP = pd.OuterP };
			if (pd.Ns != null) { g.Ns = pd.Ns; g.NsFixed = true; }
			else if (AliasNames.Contains(pd.Name) && pd.Cands.Count > 1) { pd.Cands.Remove(""); g.Ns = pd.Cands.OrderByDescending(c => c.Length).First(); }
			else
			{
				var usingOk = pd.Cands.Where(c => pd.FromUsing.Contains(c)).OrderBy(c => c, StringComparer.Ordinal).ToList();
				g.Ns = usingOk.FirstOrDefault(c => !nsWithTypes.Contains(c))
					?? usingOk.FirstOrDefault(c => c == "SpreadsheetGear")
					?? usingOk.FirstOrDefault()
					?? pd.Cands.OrderByDescending(c => c.Length).First();
			}
			if (pd.Outer == null && KnownNs.Contains((g.Ns == "" ? "" : g.Ns + ".") + g.Name)) continue;
			nsWithTypes.Add(g.Ns);
			g.Cands = pd.Cands;
			var v = pd.Votes;
			if (Flips.TryGetValue(g.Key, out var f)) g.Kind = f;
			else if (v.Contains("attr")) { g.Base = "global::System.Attribute"; }
			else if (v.Contains("delegate")) g.Kind = "delegate";
			else if (v.Contains("exc")) g.Base = "global::System.Exception";
			else if (v.Contains("xiface") || v.Contains("iface") && !v.Contains("new") && !v.Contains("base")) g.Kind = "interface";
			else if (v.Contains("enumish") && !v.Contains("static") && !v.Contains("new") && !v.Contains("base")) g.Kind = "enum";
			if (g.Kind == "enum") g.EnumVals.AddRange(pd.EnumVals);
			if (g.Kind == "delegate") g.DelegateSig = DelegateSig(g.Name, g);
			g.Users.UnionWith(pd.Users);
			Types[g.Key] = g;
			changes++;
		}
		Pend.Clear();
		foreach (var ns in NeededNs)
			if (!nsWithTypes.Contains(ns) && !KnownDeclared(ns) && !Types.Values.Any(t => t.Ns == ns))
			{
				// a namespace only named by using directives gets one plain marker type so that the directives bind
				var g = new GType { Name = "NamespaceMarker", Ns = ns, Internal = true };
				g.Users.Add("stub");
				Types["NamespaceMarker@" + ns] = g;
				changes++;
			}
	}

	static bool KnownDeclared(string ns) => DeclaredNs.Contains(ns) || DeclaredNs.Any(d => d.StartsWith(ns + "."));

	static string DelegateSig(string name, GType g)
	{
		if (!name.EndsWith("Handler")) return "void {0}(params object[] args)";
		var args = name[..^"Handler".Length] + (name.EndsWith("EventHandler") ? "Args" : "EventArgs");
		foreach (var p in Projs)
		{
			var s = p.Comp?.GetSymbolsWithName(args, SymbolFilter.Type).OfType<INamedTypeSymbol>().FirstOrDefault();
			if (s != null) { Tag(s, g.Tags); return "void {0}(object sender, " + s.ToDisplayString(Fq) + " e)"; }
		}
		if (Types.ContainsKey(args)) g.Refs.Add(args);
		return Types.ContainsKey(args) ? "void {0}(object sender, " + Types[args].Full + " e)" : "void {0}(object sender, global::System.EventArgs e)";
	}
}
