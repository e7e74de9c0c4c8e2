using System.Text;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;

static partial class Gen
{
	// A type that exists nowhere: written by the tool into one (or more) projects' Generated.cs.
	sealed class GType
	{
		public string Ns = "", Name, Kind = "class", Base;
		public int Arity;
		public readonly SortedSet<string> Ifaces = new(StringComparer.Ordinal);
		public readonly Dictionary<string, (string text, int prio)> Members = new();
		public readonly List<string> EnumVals = new();
		public readonly HashSet<string> Users = new(), Tags = new(), Refs = new();
		public HashSet<string> Homes = new();
		public HashSet<string> Cands;   // namespaces every simple-name use can see
		public bool Internal, NsFixed;
		public string DelegateSig, Outer, OuterP;   // Outer: full name of the containing type; OuterP: its partial part
		public string Key => (Outer != null ? Outer + "+" : "") + Name + (Arity > 0 ? "`" + Arity : "");
		public string Full => Outer != null ? Outer + "." + Name : "global::" + (Ns == "" ? "" : Ns + ".") + Name;
	}

	// Members added to a type the fragments (or the stand-in) declare: written as a partial part.
	sealed class PType
	{
		public string Proj, Ns, Chain, Close, OwnerKind;
		public bool IsStatic;
		public readonly Dictionary<string, (string text, int prio)> Members = new();
		public readonly SortedSet<string> Ifaces = new(StringComparer.Ordinal);
		public readonly HashSet<string> Tags = new(), Refs = new();
		public readonly HashSet<string> Existing = new();   // name/arity of the members the type's own code declares
	}

	static readonly Dictionary<string, Dictionary<string, string>> Extensions = new(); // proj -> key -> text
	static readonly List<(string file, int pos)> PartialEdits = new();
	static readonly HashSet<string> EditedFiles = new();

	// ---------------------------------------------------------------- type rendering
	static readonly SymbolDisplayFormat Fq = SymbolDisplayFormat.FullyQualifiedFormat
		.WithMiscellaneousOptions(SymbolDisplayMiscellaneousOptions.EscapeKeywordIdentifiers | SymbolDisplayMiscellaneousOptions.UseSpecialTypes);

	static bool IsGenerated(ISymbol s) => s.Locations.Length > 0 && s.Locations.All(l => l.SourceTree?.FilePath.EndsWith("/StandIn/" + GenName) == true);

	static Proj DeclaringProj(ISymbol s)
	{
		var asm = s.ContainingAssembly?.Name;
		if (IsGenerated(s)) return null;
		return Projs.FirstOrDefault(p => p.Asm == asm && s.Locations.Any(l => l.IsInSource));
	}

	static GType Lookup(ITypeSymbol t)
	{
		var n = t as INamedTypeSymbol;
		var key = t.Name + (n != null && n.Arity > 0 ? "`" + n.Arity : "");
		if (t.ContainingType != null) key = OuterName(t.ContainingType) + "+" + key;
		return Types.TryGetValue(key, out var g) ? g : Copy(n);
	}

	/// <summary>--only without --write-stub: a type the stand-in's Generated.cs wrote for other fragments is copied, as it
	/// stands, into the fragment's own Generated.cs (the copy hides the stand-in's, warning CS0436), where it can grow.</summary>
	static GType Copy(INamedTypeSymbol t)
	{
		if (WriteStub || Only == null || t == null || t.TypeKind is not (TypeKind.Class or TypeKind.Interface or TypeKind.Enum)
			|| t.DeclaringSyntaxReferences.Length != 1 || t.DeclaringSyntaxReferences[0].SyntaxTree.FilePath != Path.Combine(ProjOf("stub").Dir, "StandIn", "Generated.cs")) return null;
		t = t.OriginalDefinition;
		var outer = t.ContainingType != null ? Lookup(t.ContainingType) : null;
		if (t.ContainingType != null && outer == null) return null;
		var g = new GType { Name = t.Name, Arity = t.Arity, Kind = t.TypeKind.ToString().ToLowerInvariant(), Outer = outer?.Full, NsFixed = true,
			Ns = t.ContainingNamespace.IsGlobalNamespace ? "" : t.ContainingNamespace.ToDisplayString(), Internal = t.DeclaredAccessibility != Accessibility.Public };
		Types[g.Key] = g;
		changes++;
		g.Users.UnionWith(Only.Where(o => o != "stub"));
		var syn = (BaseTypeDeclarationSyntax)t.DeclaringSyntaxReferences[0].GetSyntax();
		if (syn.BaseList != null)
			foreach (var b in syn.BaseList.Types.Select(x => x.Type.ToString()))
				if (g.Kind == "class" && g.Base == null && t.BaseType?.SpecialType != SpecialType.System_Object && b == syn.BaseList.Types[0].Type.ToString()) g.Base = b; else g.Ifaces.Add(b);
		if (t.TypeKind == TypeKind.Enum) { g.EnumVals.AddRange(t.GetMembers().OfType<IFieldSymbol>().Select(x => x.Name)); return g; }
		foreach (var m in t.GetMembers())
		{
			if (m.IsImplicitlyDeclared || m is IMethodSymbol { AssociatedSymbol: not null } || m.DeclaringSyntaxReferences.Length == 0) continue;
			var node = m.DeclaringSyntaxReferences[0].GetSyntax();
			while (node is not MemberDeclarationSyntax && node.Parent != null) node = node.Parent;
			var text = node.ToString().Trim();
			var st = m.IsStatic ? "static " : "";
			var key = m switch
			{
				IMethodSymbol { MethodKind: MethodKind.Constructor } c => "ctor(" + string.Join(",", c.Parameters.Select(p => p.Type.Name)) + ")",
				IMethodSymbol { MethodKind: MethodKind.UserDefinedOperator or MethodKind.Conversion } => "op:" + text,
				IMethodSymbol { MethodKind: MethodKind.ExplicitInterfaceImplementation } or IPropertySymbol { ExplicitInterfaceImplementations.Length: > 0 } => "x:" + text,
				IMethodSymbol or IPropertySymbol => st + MemberFromDecl(m, g.Kind, new(), new(), "public").key,
				_ => st + m.Name
			};
			if (key != null && key != st && key != "ctor()") g.Members[key] = (text, 2);
		}
		foreach (var n in t.GetTypeMembers()) Lookup(n);
		return g;
	}

	static string OuterName(INamedTypeSymbol o)
	{
		if (o.TypeKind == TypeKind.Error || IsGenerated(o)) return Lookup(o)?.Full ?? o.Name;
		return o.ToDisplayString(Fq);
	}

	static string Render(ITypeSymbol t, HashSet<string> tags, HashSet<string> refs)
	{
		switch (t)
		{
			case null: return "dynamic";
			case IDynamicTypeSymbol: return "dynamic";
			case IArrayTypeSymbol a: return Render(a.ElementType, tags, refs) + "[" + new string(',', a.Rank - 1) + "]";
			case IPointerTypeSymbol pt: return Render(pt.PointedAtType, tags, refs) + "*";
			case ITypeParameterSymbol tp: return tp.Name;
		}
		if (t is IErrorTypeSymbol et && et.CandidateSymbols.FirstOrDefault() is ITypeSymbol cand && cand.TypeKind != TypeKind.Error) return Render(cand, tags, refs);
		var nt = t as INamedTypeSymbol;
		if (t.TypeKind == TypeKind.Error || (nt != null && IsGenerated(nt)))
		{
			var g = Lookup(t);
			if (g == null) return "dynamic";
			refs.Add(g.Key);
			return g.Full + (nt != null && nt.Arity > 0 ? "<" + string.Join(", ", nt.TypeArguments.Select(a => Render(a, tags, refs))) + ">" : "");
		}
		if (nt == null) return t.ToDisplayString(Fq);
		Tag(nt, tags);
		if (nt.DeclaredAccessibility != Accessibility.Public && nt.TypeKind != TypeKind.TypeParameter) tags.Add("internal");
		if (nt.IsTupleType || nt.Arity == 0 || nt.IsUnboundGenericType) return nt.ToDisplayString(Fq);
		if (nt.OriginalDefinition.SpecialType == SpecialType.System_Nullable_T) return Render(nt.TypeArguments[0], tags, refs) + "?";
		var outer = nt.ContainingType != null ? Render(nt.ContainingType, tags, refs) + "." : "global::" + (nt.ContainingNamespace.IsGlobalNamespace ? "" : nt.ContainingNamespace.ToDisplayString() + ".");
		return outer + nt.Name + "<" + string.Join(", ", nt.TypeArguments.Select(a => Render(a, tags, refs))) + ">";
	}

	static readonly Dictionary<string, string> TagOfName = new();

	static void Tag(ISymbol s, HashSet<string> tags)
	{
		var asm = s.ContainingAssembly?.Name;
		if (asm == null) return;
		if (AsmTag.TryGetValue(asm, out var tag)) { if (tag != "bcl") { tags.Add(tag); TagOfName[s.ToDisplayString(Fq).Split('<')[0]] = tag; } }
		else tags.Add("x:" + asm);
	}

	// ---------------------------------------------------------------- member text from a use
	static string Mods(string ownerKind, bool isStatic, bool isVirtual)
	{
		if (ownerKind == "interface") return isStatic ? "static " : "";
		return "public " + (isStatic ? "static " : isVirtual && ownerKind == "class" ? "virtual " : "");
	}

	/// <summary>The parameter type an argument needs: delegates for lambdas and method groups, exact types for ref/out.</summary>
	static string ArgType(ArgumentSyntax a, SemanticModel m, HashSet<string> tags, HashSet<string> refs)
	{
		var e = a.Expression;
		if (a.RefKindKeyword.IsKind(SyntaxKind.OutKeyword))
		{
			if (e is DeclarationExpressionSyntax de && de.Type.IsVar) return "out dynamic";
			var t = m.GetTypeInfo(e is DeclarationExpressionSyntax d2 ? d2.Type : e).Type;
			return "out " + (t == null || t.TypeKind == TypeKind.Error && Lookup(t) == null ? "dynamic" : Render(t, tags, refs));
		}
		if (a.RefKindKeyword.IsKind(SyntaxKind.RefKeyword))
			return "ref " + Render(m.GetTypeInfo(e).Type, tags, refs);
		// a use shapes a plain member: a delegate type that names UI or fragment types becomes System.Delegate
		var own = new HashSet<string>();
		string dt = null;
		if (e is AnonymousFunctionExpressionSyntax f) dt = LambdaType(f, m, own, refs);
		else
		{
			var si = m.GetSymbolInfo(e);
			if ((si.Symbol ?? si.CandidateSymbols.FirstOrDefault()) is IMethodSymbol { MethodKind: MethodKind.Ordinary } ms && e is SimpleNameSyntax or MemberAccessExpressionSyntax)
				dt = DelegateFor(ms, own, refs);
		}
		if (dt == null) return "object";
		if (own.Count > 0) return "global::System.Delegate";
		return dt;
	}

	static string LambdaType(AnonymousFunctionExpressionSyntax f, SemanticModel m, HashSet<string> tags, HashSet<string> refs)
	{
		var ps = f switch
		{
			SimpleLambdaExpressionSyntax s => new List<ParameterSyntax> { s.Parameter },
			ParenthesizedLambdaExpressionSyntax pl => pl.ParameterList.Parameters.ToList(),
			AnonymousMethodExpressionSyntax am => am.ParameterList?.Parameters.ToList() ?? new List<ParameterSyntax>(),
			_ => new List<ParameterSyntax>()
		};
		var types = ps.Select(p => p.Type == null ? "dynamic" : Render(m.GetTypeInfo(p.Type).Type, tags, refs)).ToList();
		bool returns;
		if (f.ExpressionBody != null)
		{
			var bt = m.GetTypeInfo(f.ExpressionBody).Type;
			returns = !(f.ExpressionBody is AssignmentExpressionSyntax || f.ExpressionBody is PostfixUnaryExpressionSyntax ||
				(bt != null && bt.SpecialType == SpecialType.System_Void) ||
				(f.ExpressionBody is InvocationExpressionSyntax && bt == null) || f.ExpressionBody is ThrowExpressionSyntax);
			if (f.AsyncKeyword != default && f.ExpressionBody is AwaitExpressionSyntax aw)
				returns = !(m.GetTypeInfo(aw).Type is { SpecialType: SpecialType.System_Void });
		}
		else
			returns = f.Block.DescendantNodes(n => n is not AnonymousFunctionExpressionSyntax && n is not LocalFunctionStatementSyntax)
				.OfType<ReturnStatementSyntax>().Any(r => r.Expression != null);
		if (f.AsyncKeyword != default)
			return "global::System.Func<" + string.Join("", types.Select(t => t + ", ")) + (returns ? "global::System.Threading.Tasks.Task<dynamic>" : "global::System.Threading.Tasks.Task") + ">";
		if (returns) return "global::System.Func<" + string.Join("", types.Select(t => t + ", ")) + "dynamic>";
		return types.Count == 0 ? "global::System.Action" : "global::System.Action<" + string.Join(", ", types) + ">";
	}

	static string DelegateFor(IMethodSymbol ms, HashSet<string> tags, HashSet<string> refs)
	{
		if (ms.Parameters.Any(p => p.RefKind != RefKind.None)) return "global::System.Delegate";
		var types = ms.Parameters.Select(p => Render(p.Type, tags, refs)).ToList();
		if (ms.ReturnsVoid && types.Count == 2 && ms.Parameters[0].Type.SpecialType == SpecialType.System_Object && IsEventArgs(ms.Parameters[1].Type))
			return ms.Parameters[1].Type.ToDisplayString() == "System.EventArgs" ? "global::System.EventHandler" : "global::System.EventHandler<" + types[1] + ">";
		if (!ms.ReturnsVoid) return "global::System.Func<" + string.Join("", types.Select(t => t + ", ")) + Render(ms.ReturnType, tags, refs) + ">";
		return types.Count == 0 ? "global::System.Action" : "global::System.Action<" + string.Join(", ", types) + ">";
	}

	static bool IsEventArgs(ITypeSymbol t)
	{
		for (var b = t; b != null; b = b.BaseType) if (b.ToDisplayString() == "System.EventArgs") return true;
		return t.Name.EndsWith("EventArgs") || t.Name.EndsWith("Args");
	}

	static string Body(IEnumerable<(string type, string name)> ps, bool returns)
	{
		var outs = ps.Where(p => p.type.StartsWith("out ")).Select(p => p.name + " = default; ");
		var o = string.Concat(outs);
		if (o == "") return returns ? " => default;" : " { }";
		return " { " + o + (returns ? "return default; " : "") + "}";
	}

	/// <summary>A member from the shape of its use: a call makes a method, += of a handler an event, anything else a property.</summary>
	static (string key, string text) MemberFromUse(SimpleNameSyntax name, SemanticModel m, bool isStatic, string ownerKind, bool isVirtual, HashSet<string> tags, HashSet<string> refs)
	{
		var id = name.Identifier.ValueText;
		ExpressionSyntax e = name;
		if (name.Parent is MemberAccessExpressionSyntax ma && ma.Name == name) e = ma;
		else if (name.Parent is MemberBindingExpressionSyntax mb) e = mb;
		var mods = Mods(ownerKind, isStatic, isVirtual);
		if (e.Parent is InvocationExpressionSyntax inv && inv.Expression == e)
		{
			var ps = inv.ArgumentList.Arguments.Select((a, i) => (type: ArgType(a, m, tags, refs), name: a.NameColon?.Name.Identifier.ValueText ?? "p" + i)).ToList();
			var tps = name is GenericNameSyntax g ? "<" + string.Join(", ", g.TypeArgumentList.Arguments.Select((_, i) => "T" + i)) + ">" : "";
			var key = (isStatic ? "static " : "") + id + tps + "(" + string.Join(",", ps.Select(p => p.type)) + ")";
			return (key, mods + "dynamic " + id + tps + "(" + string.Join(", ", ps.Select(p => p.type + " " + p.name)) + ")" + Body(ps, true));
		}
		if (e.Parent is AssignmentExpressionSyntax asg && asg.Left == e && (asg.IsKind(SyntaxKind.AddAssignmentExpression) || asg.IsKind(SyntaxKind.SubtractAssignmentExpression)))
		{
			var r = asg.Right;
			string dt = null;
			if (r is AnonymousFunctionExpressionSyntax f) dt = LambdaType(f, m, tags, refs);
			else
			{
				var si = m.GetSymbolInfo(r);
				var rt = m.GetTypeInfo(r).Type;
				if (rt is INamedTypeSymbol { TypeKind: TypeKind.Delegate }) dt = Render(rt, tags, refs);
				else if ((si.Symbol ?? si.CandidateSymbols.FirstOrDefault()) is IMethodSymbol { MethodKind: MethodKind.Ordinary } ms && r is SimpleNameSyntax or MemberAccessExpressionSyntax) dt = DelegateFor(ms, tags, refs);
			}
			if (dt != null)
				return (id, ownerKind == "interface" ? mods + "event " + dt + " " + id + " { add { } remove { } }" : mods + "event " + dt + " " + id + ";");
		}
		var pk = (isStatic ? "static " : "") + id;
		if (ownerKind == "interface") return (pk, mods + "dynamic " + id + " { get => default; set { } }");
		return (pk, mods + "dynamic " + id + " { get; set; }");
	}

	/// <summary>The exact declaration a member of a fragment needs in its base or interface (virtual, or an interface member).</summary>
	static (string key, string text) MemberFromDecl(ISymbol s, string ownerKind, HashSet<string> tags, HashSet<string> refs, string access)
	{
		var iface = ownerKind == "interface";
		var mods = iface ? "" : access + " " + (ownerKind == "class" ? "virtual " : "");
		string P(IParameterSymbol p) => (p.IsParams ? "params " : "") + (p.RefKind switch { RefKind.Out => "out ", RefKind.Ref => "ref ", RefKind.In => "in ", _ => "" }) + Render(p.Type, tags, refs) + " " + Esc(p.Name);
		switch (s)
		{
			case IMethodSymbol ms:
			{
				var name = ms.Name.Contains('.') ? ms.Name[(ms.Name.LastIndexOf('.') + 1)..] : ms.Name;
				var tps = ms.Arity > 0 ? "<" + string.Join(", ", ms.TypeParameters.Select(t => t.Name)) + ">" : "";
				var ps = ms.Parameters.Select(p => (type: (p.RefKind == RefKind.Out ? "out " : "") + Render(p.Type, tags, refs), name: Esc(p.Name))).ToList();
				var ret = ms.ReturnsVoid ? "void" : Render(ms.ReturnType, tags, refs);
				var key = name + tps + "(" + string.Join(",", ms.Parameters.Select(p => p.RefKind + Render(p.Type, new(), new()))) + ")";
				return (key, mods + ret + " " + name + tps + "(" + string.Join(", ", ms.Parameters.Select(P)) + ")" + Body(ps, !ms.ReturnsVoid));
			}
			case IPropertySymbol ps when ps.IsIndexer:
				return ("this[]" + ps.Parameters.Length, mods + Render(ps.Type, tags, refs) + " this[" + string.Join(", ", ps.Parameters.Select(P)) + "]"
					+ (iface && ps.SetMethod == null ? " { get => default; }" : iface && ps.GetMethod == null ? " { set { } }" : " { get => default; set { } }"));
			case IPropertySymbol ps:
			{
				var name = ps.Name.Contains('.') ? ps.Name[(ps.Name.LastIndexOf('.') + 1)..] : ps.Name;
				var acc = iface ? (ps.GetMethod != null && ps.SetMethod != null ? " { get => default; set { } }" : ps.GetMethod != null ? " { get => default; }" : " { set { } }")
					: ownerKind != "class" ? " { get => default; set { } }" : " { get; set; }";
				return (name, mods + Render(ps.Type, tags, refs) + " " + Esc(name) + acc);
			}
			case IEventSymbol es:
			{
				var name = es.Name.Contains('.') ? es.Name[(es.Name.LastIndexOf('.') + 1)..] : es.Name;
				return (name, mods + "event " + Render(es.Type, tags, refs) + " " + Esc(name) + (iface ? " { add { } remove { } }" : ";"));
			}
		}
		return (null, null);
	}

	static string Esc(string n) => SyntaxFacts.GetKeywordKind(n) != SyntaxKind.None ? "@" + n : n;

	static string Access(ISymbol s) => s.DeclaredAccessibility switch
	{
		Accessibility.Protected => "protected",
		Accessibility.ProtectedOrInternal => "protected internal",
		Accessibility.Internal => "internal",
		Accessibility.ProtectedAndInternal => "private protected",
		_ => "public"
	};
}
