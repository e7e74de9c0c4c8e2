using System.Text;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;

static partial class Gen
{
	// ---------------------------------------------------------------- pass 2: members, overrides, interface members
	static void MemberPass(Proj p, Diagnostic d)
	{
		var tree = d.Location.SourceTree;
		if (tree.FilePath.Contains("/StandIn/") && d.Id is not ("CS0535" or "CS0738")) return;
		var node = tree.GetRoot().FindNode(d.Location.SourceSpan, getInnermostNodeForTie: true);
		var m = p.Comp.GetSemanticModel(tree);
		bool ok = d.Id switch
		{
			"CS1061" or "CS0117" or "CS1501" or "CS1929" or "CS0411" or "CS1973" or "CS7036" => MissingMember(p, node, m, d.Id),
			"CS0507" or "CS0508" => BaseAccess(node, m),
			"CS0103" => !Consumed.Contains(d.Location) && MissingName(p, node, m),
			"CS0115" or "CS0539" => BaseMember(p, node, m, d.Id),
			"CS0538" or "CS1721" or "CS1722" => FlipToInterface(node, m),
			"CS1729" => Ctor(p, node, m),
			"CS1579" => Special(node, m, "GetEnumerator()", "{0}global::System.Collections.Generic.IEnumerator<dynamic> GetEnumerator() { yield break; }", null),
			"CS1674" => Special(node, m, "Dispose()", "{0}void Dispose() { }", "global::System.IDisposable"),
			"CS0021" => Special(node, m, "this[]", "{0}dynamic this[params object[] index] { get => default; set { } }", null),
			"CS0150" or "CS1736" or "CS0182" or "CS9135" => ToEnum(node, m),
			"CS1503" or "CS0029" or "CS0266" or "CS0030" => Conversion(p, node, m, d.Id),
			"CS0039" or "CS8121" => Relate(p, node, m),
			"CS0535" or "CS0738" => Implement(p, node, m),
			"CS1977" or "CS1975" or "CS1976" => Retype(p, node, m),
			"CS8133" => Tuple(node, m),
			"CS0540" => AddIface(p, node, m),
			"CS0120" => ColorColor(p, node, m) || MakeStatic(node, m),
			"CS0019" => Operator(p, node, m),
			"CS0104" => Relocate(p, node, m),
			_ => false
		};
		if (!ok) Unhandled[d.Id] = Unhandled.GetValueOrDefault(d.Id) + 1;
	}

	static ITypeSymbol Receiver(SimpleNameSyntax name, SemanticModel m, out bool isStatic)
	{
		isStatic = false;
		if (name.Parent is MemberAccessExpressionSyntax ma && ma.Name == name)
		{
			var si = m.GetSymbolInfo(ma.Expression);
			if ((si.Symbol ?? si.CandidateSymbols.FirstOrDefault()) is INamedTypeSymbol nt && ma.Expression is not InvocationExpressionSyntax
				&& !(ma.Expression is IdentifierNameSyntax idn && m.GetTypeInfo(idn).Type is { } it && SymbolEqualityComparer.Default.Equals(it, nt) && si.Symbol is not INamedTypeSymbol))
			{ isStatic = true; return nt; }
			var t = m.GetTypeInfo(ma.Expression).Type;
			if (t == null && ma.Expression is NameSyntax) { var ts = m.GetSymbolInfo(ma.Expression).Symbol as ITypeSymbol; if (ts != null) { isStatic = true; return ts; } }
			return t;
		}
		if (name.Parent is MemberBindingExpressionSyntax mb)
		{
			var ca = mb.Ancestors().OfType<ConditionalAccessExpressionSyntax>().FirstOrDefault(c => c.WhenNotNull.Span.Contains(mb.Span));
			var t = ca == null ? null : m.GetTypeInfo(ca.Expression).Type;
			if (t is INamedTypeSymbol { OriginalDefinition.SpecialType: SpecialType.System_Nullable_T } n) t = n.TypeArguments[0];
			return t;
		}
		if (name.Parent is AssignmentExpressionSyntax asg && asg.Left == name && asg.Parent is InitializerExpressionSyntax ie)
			return ie.Parent switch
			{
				BaseObjectCreationExpressionSyntax oc => m.GetTypeInfo(oc).Type,
				AssignmentExpressionSyntax outer => m.GetTypeInfo(outer.Left).Type,
				_ => null
			};
		return null;
	}

	static bool MissingMember(Proj p, SyntaxNode node, SemanticModel m, string id)
	{
		var name = node as SimpleNameSyntax ?? node.DescendantNodesAndSelf().OfType<SimpleNameSyntax>().LastOrDefault();
		if (id is "CS1501" or "CS1929" or "CS0411" or "CS1973" or "CS7036" && !(node is SimpleNameSyntax sn0 && !(sn0.Parent is MemberAccessExpressionSyntax pa && pa.Expression == sn0)))
		{
			var inv = node.AncestorsAndSelf().OfType<InvocationExpressionSyntax>().FirstOrDefault();
			if (node.Parent is MemberAccessExpressionSyntax { Parent: InvocationExpressionSyntax outer } rm && rm.Expression == node) inv = outer;   // the diagnostic marks the receiver
			name = inv?.Expression switch { MemberAccessExpressionSyntax ma => ma.Name, SimpleNameSyntax s => s, MemberBindingExpressionSyntax b => b.Name, _ => null };
			if (node.Parent is MemberAccessExpressionSyntax vm && vm.Expression == node && vm.Parent is not InvocationExpressionSyntax) name = vm.Name;   // x.Left: a value
		}
		if (name == null) return false;
		if (name.Parent is not (MemberAccessExpressionSyntax or MemberBindingExpressionSyntax or AssignmentExpressionSyntax))
			return MissingName(p, name, m);
		var recv = Receiver(name, m, out var isStatic);
		if (recv == null) return false;
		// an extension (Union, Last, Count) that cannot infer its type on a stand-in: the stand-in gets the member
		if (id == "CS0411" && GOf(recv) == null && DeclaringProj(recv) == null) return false;
		return AddUse(p, recv, name, m, isStatic, id);
	}

	static bool AddUse(Proj p, ITypeSymbol recv, SimpleNameSyntax name, SemanticModel m, bool isStatic, string id)
	{
		var g = recv.TypeKind == TypeKind.Error || IsGenerated(recv) ? Lookup(recv) : null;
		var colorColor = name.Parent is MemberAccessExpressionSyntax { Expression: IdentifierNameSyntax cc } && cc.Identifier.ValueText == recv.Name;   // UIJob.Usage.X where UIJob is also a property
		if ((isStatic || colorColor) && recv is INamedTypeSymbol ont && name.Parent is MemberAccessExpressionSyntax pm
			&& pm.Parent is MemberAccessExpressionSyntax pm2 && pm2.Expression == pm
			&& (pm.Ancestors().Any(a => a is CaseSwitchLabelSyntax || a is ConstantPatternSyntax || a is AttributeArgumentSyntax)
				|| pm2.Parent is ArgumentSyntax && LooksTypeName(name.Identifier.ValueText) && LooksTypeName(pm2.Name.Identifier.ValueText)))   // O.T.A handed on as an argument
		{
			NestedVote(p, ont, name, pm, pm2.Name);
			return true;
		}
		if (g != null)
		{
			g.Users.Add(p.Name);
			if (g.Kind == "enum")
			{
				var e = (ExpressionSyntax)(name.Parent is MemberAccessExpressionSyntax ma2 ? ma2 : name);
				var enumish = isStatic && !(e.Parent is InvocationExpressionSyntax) && !(e.Parent is MemberAccessExpressionSyntax m3 && m3.Expression == e && !EnumOk.Contains(m3.Name.Identifier.ValueText))
					&& !(e.Parent is AssignmentExpressionSyntax a3 && a3.Left == e);
				if (enumish) { if (!g.EnumVals.Contains(name.Identifier.ValueText)) { g.EnumVals.Add(name.Identifier.ValueText); changes++; } return true; }
				EnumToClass(g);
			}
			if (g.Kind == "delegate") return false;
			var (key, text) = MemberFromUse(name, m, isStatic, g.Kind, true, g.Tags, g.Refs);
			Shape(g.Members, key, name);
			return AddTo(g.Members, key, text, 1);
		}
		if (IsGenerated(recv) || recv.TypeKind == TypeKind.Error) return false;
		var dp = DeclaringProj(recv);
		if (dp != null && recv is INamedTypeSymbol nt && recv.TypeKind is TypeKind.Class or TypeKind.Interface or TypeKind.Struct)
		{
			var pt = PartialOf(dp, nt);
			var (key, text) = MemberFromUse(name, m, isStatic || nt.IsStatic, pt.OwnerKind, false, pt.Tags, pt.Refs);
			Shape(pt.Members, key, name);
			return AddTo(pt.Members, key, text, 1);
		}
		if (dp == null && !isStatic && recv is INamedTypeSymbol && recv.TypeKind is TypeKind.Class or TypeKind.Interface or TypeKind.Struct or TypeKind.Enum)
		{
			// a member on a framework type: an extension in the using project
			var tags = new HashSet<string>(); var refs = new HashSet<string>();
			var rt = Render(recv, tags, refs);
			var (key, text) = MemberFromUse(name, m, false, "class", false, tags, refs);
			if (text.Contains(" event ")) return false;
			string ext;
			if (text.EndsWith("{ get; set; }"))
				ext = "extension(" + rt + " self) { " + text.Replace("{ get; set; }", "{ get => default; set { } }") + " }";
			else
			{
				var open = text.IndexOf('(');
				var args = text[(open + 1)..];
				ext = "public static " + text["public ".Length..open] + "(this " + rt + " self" + (args.StartsWith(")") ? "" : ", ") + args;
			}
			if (!Extensions.TryGetValue(p.Name, out var ex)) Extensions[p.Name] = ex = new();
			if (ex.ContainsKey(rt + "." + key)) return false;
			ex[rt + "." + key] = ext;
			changes++;
			return true;
		}
		return false;
	}

	// where one name is used both as a value and as a call, the more frequent use decides which member is written
	static readonly Dictionary<(object, string), (HashSet<string> values, HashSet<string> calls)> Shapes = new();

	static void Shape(object members, string key, SyntaxNode at)
	{
		var bare = key.Replace("static ", "").Split('(')[0].Split('<')[0];
		if (!Shapes.TryGetValue((members, bare), out var s)) Shapes[(members, bare)] = s = (new(), new());
		(key.Contains('(') ? s.calls : s.values).Add(at.SyntaxTree.FilePath + at.SpanStart);
	}

	static bool ValuesWin(object members, string bare) => Shapes.TryGetValue((members, bare), out var s) && s.values.Count > s.calls.Count;

	static bool weak;
	static readonly HashSet<(object, string)> WeakTexts = new();   // properties made from a bare name inside a type (they may shadow a type of that name)

	static bool AddTo(Dictionary<string, (string text, int prio)> members, string key, string text, int prio)
	{
		if (key == null) return false;
		if (weak) WeakTexts.Add((members, key));
		if (members.TryGetValue(key, out var old) && old.prio >= prio) return false;
		members[key] = (text, prio);
		changes++;
		return true;
	}

	static void EnumToClass(GType g)
	{
		g.Kind = "class";
		Flips[g.Key] = "class";
		foreach (var v in g.EnumVals) g.Members[v] = ("public static dynamic " + v + " { get; set; }", 1);
		g.EnumVals.Clear();
		changes++;
	}

	/// <summary>An unknown simple name inside a type: a member of the nearest generated base, else of the type itself.</summary>
	static bool MissingName(Proj p, SyntaxNode node, SemanticModel m)
	{
		if (node is not SimpleNameSyntax name) return false;
		var sym = m.GetEnclosingSymbol(name.SpanStart);
		var member = sym;
		while (member != null && member is not INamedTypeSymbol && (member is IMethodSymbol { MethodKind: MethodKind.AnonymousFunction or MethodKind.LocalFunction } || member.ContainingSymbol is IMethodSymbol))
			member = member.ContainingSymbol;
		var type = sym as INamedTypeSymbol ?? sym?.ContainingType;
		if (type == null) return false;
		var isStatic = member != null && member is not INamedTypeSymbol && member.IsStatic;
		if (name.Parent is AttributeArgumentSyntax || name.Ancestors().Any(a => a is AttributeArgumentSyntax)) return false;
		weak = true;
		try
		{
			for (var b = type.BaseType; b != null; b = b.BaseType)
				if (b.TypeKind == TypeKind.Error || IsGenerated(b))
					return AddUse(p, b, name, m, isStatic, "CS0103");
			return AddUse(p, type, name, m, isStatic, "CS0103");
		}
		finally { weak = false; }
	}

	/// <summary>An override with other access or return type than the stand-in's base member: the base member takes the override's.</summary>
	static bool BaseAccess(SyntaxNode node, SemanticModel m)
	{
		var decl = node.AncestorsAndSelf().OfType<MemberDeclarationSyntax>().FirstOrDefault();
		var sym = decl == null ? null : m.GetDeclaredSymbol(decl);
		var over = sym switch { IMethodSymbol ms => (ISymbol)ms.OverriddenMethod, IPropertySymbol ps => ps.OverriddenProperty, _ => null };
		if (over == null || GOf(over.ContainingType) is not { } g) return false;
		foreach (var (k, v) in g.Members.ToList())
			if (!v.text.Contains(" static ") && System.Text.RegularExpressions.Regex.IsMatch(v.text, @"[\s.]" + System.Text.RegularExpressions.Regex.Escape(over.Name) + @"[\s(<]")
				&& MemberFromDecl(sym, g.Kind, g.Tags, g.Refs, Access(sym)).text is { } text && text != v.text)
			{
				g.Members[k] = (text, v.prio);
				changes++;
				return true;
			}
		return false;
	}

	static bool BaseMember(Proj p, SyntaxNode node, SemanticModel m, string id)
	{
		var decl = node.AncestorsAndSelf().FirstOrDefault(n => n is MemberDeclarationSyntax || n is VariableDeclaratorSyntax || n is AccessorDeclarationSyntax);
		if (decl is AccessorDeclarationSyntax) decl = decl.Parent.Parent;
		if (decl is EventFieldDeclarationSyntax ef) decl = ef.Declaration.Variables[0];
		var sym = decl == null ? null : m.GetDeclaredSymbol(decl);
		if (sym == null) return false;
		ITypeSymbol owner;
		if (id == "CS0115")
		{
			owner = sym.ContainingType.BaseType;
			// a class that overrides but names only an interface: the first name in its base list is its base class
			if (owner?.SpecialType == SpecialType.System_Object && sym.ContainingType.Interfaces.FirstOrDefault() is { } first && GOf(first) is { Kind: "interface" } gi
				&& sym.ContainingType.DeclaringSyntaxReferences.Select(r => r.GetSyntax()).OfType<TypeDeclarationSyntax>().Any(td => td.BaseList?.Types.FirstOrDefault() is { } bt && m.Compilation.GetSemanticModel(bt.SyntaxTree).GetTypeInfo(bt.Type).Type?.Name == first.Name))
			{
				gi.Kind = "class"; Flips[gi.Key] = "class";
				gi.Members.Clear();
				changes++;
				return true;
			}
		}
		else
		{
			var spec = decl.ChildNodes().OfType<ExplicitInterfaceSpecifierSyntax>().FirstOrDefault();
			if (spec == null) return false;
			owner = m.GetTypeInfo(spec.Name).Type ?? m.GetSymbolInfo(spec.Name).Symbol as ITypeSymbol;
		}
		if (owner == null) return false;
		var g = owner.TypeKind == TypeKind.Error || IsGenerated(owner) ? Lookup(owner) : null;
		if (g != null)
		{
			if (g.Kind == "enum" || g.Kind == "delegate") return false;
			if (id == "CS0539" && g.Kind != "interface") { g.Kind = "interface"; Flips[g.Key] = "interface"; changes++; }
			var (key, text) = MemberFromDecl(sym, g.Kind, g.Tags, g.Refs, Access(sym));
			// a generated generic base: the deriving class's type arguments are the base's own type parameters
			if (owner is INamedTypeSymbol { IsGenericType: true } gt && key != null)
				for (var i = 0; i < gt.TypeArguments.Length; i++)
				{
					if (gt.TypeArguments[i] is ITypeParameterSymbol) continue;
					var r = Render(gt.TypeArguments[i], new(), new());
					if (r == "dynamic" || r == "object") continue;
					var re = System.Text.RegularExpressions.Regex.Escape(r) + @"(?![\w.])";
					key = System.Text.RegularExpressions.Regex.Replace(key, re, "T" + i);
					text = System.Text.RegularExpressions.Regex.Replace(text, re, "T" + i);
				}
			return AddTo(g.Members, key, text, 2);
		}
		var dp = DeclaringProj(owner);
		if (dp != null && owner is INamedTypeSymbol nt)
		{
			var pt = PartialOf(dp, nt);
			var (key, text) = MemberFromDecl(sym, pt.OwnerKind, pt.Tags, pt.Refs, Access(sym));
			return AddTo(pt.Members, key, text, 2);
		}
		return false;
	}

	static bool FlipToInterface(SyntaxNode node, SemanticModel m)
	{
		var n = node as NameSyntax ?? node.DescendantNodesAndSelf().OfType<NameSyntax>().FirstOrDefault();
		var si = n == null ? default : m.GetSymbolInfo(n);
		var t = n == null ? null : (si.Symbol ?? si.CandidateSymbols.FirstOrDefault()) as ITypeSymbol ?? m.GetTypeInfo(n).Type;
		var g = GOf(t);
		if (g == null || g.Kind == "interface") return false;
		g.Kind = "interface"; g.Base = null; Flips[g.Key] = "interface";
		var fixedMembers = g.Members.ToList();
		g.Members.Clear();
		foreach (var (k, v) in fixedMembers)
			if (!k.StartsWith("ctor(")) g.Members[k] = (v.text.Replace("public virtual ", "").Replace("public ", "").Replace("{ get; set; }", "{ get => default; set { } }"), v.prio);
		changes++;
		return true;
	}

	static bool Ctor(Proj p, SyntaxNode node, SemanticModel m)
	{
		ArgumentListSyntax args = null; ITypeSymbol t = null;
		var oc = node.AncestorsAndSelf().OfType<BaseObjectCreationExpressionSyntax>().FirstOrDefault();
		var ci = node.AncestorsAndSelf().OfType<ConstructorInitializerSyntax>().FirstOrDefault();
		var cd = node.AncestorsAndSelf().OfType<ConstructorDeclarationSyntax>().FirstOrDefault();
		if (oc != null) { args = oc.ArgumentList; t = m.GetTypeInfo(oc).Type; }
		else if (ci != null) { args = ci.ArgumentList; t = (m.GetDeclaredSymbol(ci.Parent) as IMethodSymbol)?.ContainingType.BaseType; }
		else if (cd != null || node is TypeDeclarationSyntax) { t = (m.GetDeclaredSymbol(cd ?? node) as ISymbol) is { } s ? (s as INamedTypeSymbol ?? s.ContainingType).BaseType : null; }
		var g = t == null ? null : Lookup(t);
		if (g == null || g.Kind != "class") return false;
		var ps = args == null ? new List<(string type, string name)>() : args.Arguments.Select((a, i) => (type: ArgType(a, m, g.Tags, g.Refs), name: a.NameColon?.Name.Identifier.ValueText ?? "p" + i)).ToList();
		return AddTo(g.Members, "ctor(" + string.Join(",", ps.Select(x => x.type)) + ")",
			"public " + g.Name + "(" + string.Join(", ", ps.Select(x => x.type + " " + x.name)) + ")" + Body(ps, false), 1);
	}

	static bool Special(SyntaxNode node, SemanticModel m, string key, string text, string iface)
	{
		var e = node as ExpressionSyntax ?? node.DescendantNodesAndSelf().OfType<ExpressionSyntax>().FirstOrDefault();
		if (node is ElementAccessExpressionSyntax ea) e = ea.Expression;
		if (node is ForEachStatementSyntax fe) e = fe.Expression;
		if (node is UsingStatementSyntax us) e = us.Expression;
		var t = e == null ? null : m.GetTypeInfo(e).Type;
		var g = GOf(t);
		if (g == null && t is INamedTypeSymbol nt && DeclaringProj(t) is { } dp && iface == null)
		{
			var pt = PartialOf(dp, nt);
			return AddTo(pt.Members, key, text.Replace("{0}", pt.OwnerKind == "interface" ? "" : "public "), 1);
		}
		if (g == null || g.Kind is "enum" or "delegate") return false;
		if (iface != null && g.Ifaces.Add(iface)) changes++;
		return AddTo(g.Members, key, text.Replace("{0}", g.Kind == "interface" ? "" : "public virtual "), 1);
	}

	/// <summary>A nested class that only ever shows named static values (O.T.A, O.T.B) is an enum: a dynamic value would make each call dynamic.</summary>
	static void FlipEnums()
	{
		foreach (var g in Types.Values)
		{
			if (g.Outer == null || g.Kind != "class" || g.Base != null || g.Ifaces.Count > 0 || g.Members.Count == 0 || Flips.ContainsKey(g.Key)) continue;
			if (Types.Values.Any(n => n.Outer == g.Full) || g.Members.Values.Any(v => !v.text.StartsWith("public static dynamic ") || v.text.Contains('('))) continue;
			g.Kind = "enum";
			Flips[g.Key] = "enum";
			g.EnumVals.AddRange(g.Members.Keys.Select(k => k.Replace("static ", "")).Distinct());
			g.Members.Clear();
			changes++;
		}
	}

	static bool ToEnum(SyntaxNode node, SemanticModel m)
	{
		var ma = node as MemberAccessExpressionSyntax ?? node.DescendantNodesAndSelf().OfType<MemberAccessExpressionSyntax>().FirstOrDefault();
		if (ma == null) return false;
		var t = m.GetSymbolInfo(ma.Expression).Symbol as ITypeSymbol;
		var g = t == null ? null : Lookup(t);
		if (g == null || g.Kind != "class" || Flips.ContainsKey(g.Key)) return false;
		if (g.Members.Values.Any(v => !v.text.StartsWith("public static dynamic ") || v.text.Contains('('))) return false;
		g.Kind = "enum";
		Flips[g.Key] = "enum";
		g.EnumVals.AddRange(g.Members.Keys.Select(k => k.Replace("static ", "")).Distinct());
		g.Members.Clear();
		changes++;
		return true;
	}

	static GType GOf(ITypeSymbol t) => t != null && (t.TypeKind == TypeKind.Error || IsGenerated(t)) ? Lookup(t) : null;

	static bool Conversion(Proj p, SyntaxNode node, SemanticModel m, string id)
	{
		ITypeSymbol src = null, dst = null;
		if (id == "CS1503")
		{
			var arg = node.AncestorsAndSelf().OfType<ArgumentSyntax>().FirstOrDefault();
			if (arg?.Parent?.Parent is not (ExpressionSyntax or ConstructorInitializerSyntax)) return false;
			var call = arg.Parent.Parent;
			src = m.GetTypeInfo(arg.Expression).Type;
			var si = m.GetSymbolInfo(call);
			var index = ((ArgumentListSyntax)arg.Parent).Arguments.IndexOf(arg);
			var ms = (si.Symbol != null ? new[] { si.Symbol } : si.CandidateSymbols.ToArray()).OfType<IMethodSymbol>()
				.FirstOrDefault(x => x.Parameters.Length == ((ArgumentListSyntax)arg.Parent).Arguments.Count) ?? (si.Symbol ?? si.CandidateSymbols.FirstOrDefault()) as IMethodSymbol;
			if (ms == null) return false;
			if (IsGenerated(ms))
			{
				if (call is BaseObjectCreationExpressionSyntax) return Ctor(p, call, m);
				var nm = call is InvocationExpressionSyntax iv ? iv.Expression switch { MemberAccessExpressionSyntax x => x.Name, SimpleNameSyntax x => x, MemberBindingExpressionSyntax x => x.Name, _ => null } : null;
				if (nm != null) return nm.Parent is MemberAccessExpressionSyntax or MemberBindingExpressionSyntax ? MissingMember(p, nm, m, "CS1061") : MissingName(p, nm, m);
			}
			var prm = arg.NameColon != null ? ms.Parameters.FirstOrDefault(x => x.Name == arg.NameColon.Name.Identifier.ValueText) : index < ms.Parameters.Length ? ms.Parameters[index] : null;
			dst = prm?.Type;
		}
		else
		{
			ExpressionSyntax e = id == "CS0030" ? node.AncestorsAndSelf().OfType<CastExpressionSyntax>().FirstOrDefault() : null;
			e ??= node as ExpressionSyntax ?? node.DescendantNodesAndSelf().OfType<ExpressionSyntax>().FirstOrDefault();
			if (e is CastExpressionSyntax ce0 && RelateTypes(m.GetTypeInfo(ce0.Expression).Type, m.GetTypeInfo(ce0.Type).Type)) return true;
			if (e is CastExpressionSyntax ce) { src = m.GetTypeInfo(ce.Expression).Type; dst = m.GetTypeInfo(ce.Type).Type; }
			else if (e != null) { var ti = m.GetTypeInfo(e); src = ti.Type; dst = ti.ConvertedType; }
			// a branch of c ? x : y takes the type the whole expression goes to
			if (e?.Parent is ConditionalExpressionSyntax ce2 && ce2.Condition != e && SymbolEqualityComparer.Default.Equals(src, dst))
				dst = m.GetTypeInfo(ce2).ConvertedType is { TypeKind: not TypeKind.Error } ct && !SymbolEqualityComparer.Default.Equals(ct, src) ? ct
					: m.GetTypeInfo(ce2.WhenTrue == e ? ce2.WhenFalse : ce2.WhenTrue).Type;
		}
		if (src == null || dst == null || SymbolEqualityComparer.Default.Equals(src, dst)) return false;
		if (src.SpecialType == SpecialType.System_Object || dst.SpecialType == SpecialType.System_Object || src is IDynamicTypeSymbol || dst is IDynamicTypeSymbol) return false;
		var gs = GOf(src); var gd = GOf(dst);
		if (gs?.Kind == "enum" && !Flips.ContainsKey(gs.Key) && dst.SpecialType == SpecialType.None && dst.TypeKind != TypeKind.Enum && gd == null) { EnumToClass(gs); return true; }
		if (Render(src, new(), new()) is "dynamic" || Render(dst, new(), new()) is "dynamic" || Render(src, new(), new()) == Render(dst, new(), new())) return false;
		if (src.DeclaredAccessibility != Accessibility.Public && GOf(src) == null || dst.DeclaredAccessibility != Accessibility.Public && GOf(dst) == null) return CrossOp(src, dst, id);
		for (var b = dst.BaseType; b != null; b = b.BaseType) if (SymbolEqualityComparer.Default.Equals(b, src)) return false;
		for (var b = src.BaseType; b != null; b = b.BaseType) if (SymbolEqualityComparer.Default.Equals(b, dst)) return false;
		if (gs != null && gd != null && (Derives(gd, gs) || Derives(gs, gd))) return false;
		if (gs != null && gs.Kind == "class" && src is INamedTypeSymbol)
		{
			var nt = new HashSet<string>();
			Render(dst, nt, new());
			if (!CanHost(gs, nt)) return CrossOp(src, dst, id);
			if (dst.TypeKind == TypeKind.Interface || gd?.Kind == "interface")
			{
				var r = Render(dst, gs.Tags, gs.Refs);
				if (gs.Ifaces.Add(r)) { changes++; return true; }
				return false;
			}
			if (gs.Base == null && dst.TypeKind == TypeKind.Class && !dst.IsSealed && !dst.IsStatic && !dst.IsAbstract && id != "CS0030" && Render(dst, new(), new()) != gs.Full
				&& (gd != null || dst is INamedTypeSymbol { InstanceConstructors: var ctors } && ctors.Any(c => c.Parameters.Length == 0 && c.DeclaredAccessibility is Accessibility.Public or Accessibility.Protected)))
			{
				gs.Base = Render(dst, gs.Tags, gs.Refs);
				changes++;
				return true;
			}
			if (dst.TypeKind is TypeKind.Interface) return false;
			var rt = Render(dst, gs.Tags, gs.Refs);
			return AddTo(gs.Members, "op:" + rt, "public static " + (id == "CS0030" ? "explicit" : "implicit") + " operator " + rt + "(" + gs.Full + " value) => default;", 1);
		}
		if (gd != null && gd.Kind == "class" && dst is INamedTypeSymbol && src.TypeKind != TypeKind.Interface && src is not ITypeParameterSymbol)
		{
			if (gd.Base != null && src.TypeKind == TypeKind.Class && Render(src, new(), new()) == gd.Base) return false;
			var st = new HashSet<string>();
			Render(src, st, new());
			if (!CanHost(gd, st)) return CrossOp(src, dst, id);
			var rs = Render(src, gd.Tags, gd.Refs);
			return AddTo(gd.Members, "op<" + rs, "public static " + (id == "CS0030" ? "explicit" : "implicit") + " operator " + gd.Full + "(" + rs + " value) => default;", 1);
		}
		return CrossOp(src, dst, id);
	}

	/// <summary>A conversion the stand-in cannot hold (it cannot name the later project's type): the fragment's own class holds it.</summary>
	static bool CrossOp(ITypeSymbol src, ITypeSymbol dst, string id)
	{
		if (src.TypeKind == TypeKind.Interface || dst.TypeKind == TypeKind.Interface || src is not INamedTypeSymbol || dst is not INamedTypeSymbol) return false;
		for (var b = dst.BaseType; b != null; b = b.BaseType) if (SymbolEqualityComparer.Default.Equals(b, src) || b.TypeKind == TypeKind.Error) return false;
		for (var b = src.BaseType; b != null; b = b.BaseType) if (SymbolEqualityComparer.Default.Equals(b, dst) || b.TypeKind == TypeKind.Error) return false;
		foreach (var (own, other) in new[] { (dst, src), (src, dst) })
		{
			if (own is not INamedTypeSymbol { TypeKind: TypeKind.Class or TypeKind.Struct, IsStatic: false } on || GOf(own) != null || DeclaringProj(own) is not { } dp) continue;
			var pt = PartialOf(dp, on);
			var so = Render(src, pt.Tags, pt.Refs); var d = Render(dst, pt.Tags, pt.Refs);
			if (so == "dynamic" || d == "dynamic") return false;
			return AddTo(pt.Members, "op:" + so + ">" + d, "public static " + (id == "CS0030" ? "explicit" : "implicit") + " operator " + d + "(" + so + " value) => default;", 1);
		}
		return false;
	}

	/// <summary>A dynamic argument that makes a call late-bound (where a lambda or a constructor initializer cannot be):
	/// the generated member it comes from gets the parameter's type as its type.</summary>
	static bool Retype(Proj p, SyntaxNode node, SemanticModel m)
	{
		var call = node.AncestorsAndSelf().FirstOrDefault(n => n is InvocationExpressionSyntax || n is ConstructorInitializerSyntax || n is BaseObjectCreationExpressionSyntax);
		if (call == null) return false;
		var args = call switch { InvocationExpressionSyntax i => i.ArgumentList, ConstructorInitializerSyntax c => c.ArgumentList, BaseObjectCreationExpressionSyntax o => o.ArgumentList, _ => null };
		if (args == null) return false;
		// T.Make(...).Call(lambda): a static member of a generated type that starts the chain returns that type
		if (call is InvocationExpressionSyntax { Expression: MemberAccessExpressionSyntax { Expression: InvocationExpressionSyntax { Expression: MemberAccessExpressionSyntax inner } } }
			&& m.GetSymbolInfo(inner.Expression).Symbol is INamedTypeSymbol { TypeKind: TypeKind.Class } owner0
			&& (GOf(owner0)?.Members ?? (DeclaringProj(owner0) is { } odp ? PartialOf(odp, owner0).Members : null)) is { } om)
		{
			var id = inner.Name.Identifier.ValueText;
			foreach (var k in om.Keys.ToList())
			{
				var (text, prio) = om[k];
				var at = text.IndexOf("static dynamic " + id + "(", StringComparison.Ordinal);
				if (at < 0) continue;
				om[k] = (text[..(at + "static ".Length)] + OuterName(owner0) + text[(at + "static dynamic".Length)..], prio);
				changes++;
				return true;
			}
		}
		var si = m.GetSymbolInfo(call);
		var cands = (si.Symbol != null ? new[] { si.Symbol } : si.CandidateSymbols.ToArray()).OfType<IMethodSymbol>().Where(x => x.Parameters.Length >= args.Arguments.Count).ToList();
		if (call is ConstructorInitializerSyntax ci && cands.Count == 0 && m.GetDeclaredSymbol(ci.Parent) is IMethodSymbol ctor)
		{
			var target = ci.ThisOrBaseKeyword.IsKind(SyntaxKind.BaseKeyword) ? ctor.ContainingType.BaseType : ctor.ContainingType;
			cands = target?.InstanceConstructors.Where(x => x.Parameters.Length == args.Arguments.Count).ToList() ?? new();
		}
		cands = cands.Where(x => x.Parameters.Length == args.Arguments.Count || x.Parameters.Any(q => q.IsParams)).ToList();
		if (call is ConstructorInitializerSyntax ci2 && m.GetDeclaredSymbol(ci2.Parent) is IMethodSymbol self) cands.RemoveAll(x => SymbolEqualityComparer.Default.Equals(x, self));
		if (cands.Count == 0) return false;
		var any = false;
		for (var i = 0; i < args.Arguments.Count; i++)
		{
			var a = args.Arguments[i];
			if (m.GetTypeInfo(a.Expression).Type is not IDynamicTypeSymbol) continue;
			var e = a.Expression is InvocationExpressionSyntax inv ? inv.Expression : a.Expression;
			var sym = m.GetSymbolInfo(e).Symbol ?? m.GetSymbolInfo(e).CandidateSymbols.FirstOrDefault();
			if (sym == null || !IsGenerated(sym)) continue;
			var pts = cands.Select(c => c.Parameters[Math.Min(i, c.Parameters.Length - 1)].Type).Distinct(SymbolEqualityComparer.Default).ToList();
			// several overloads: the one whose parameter is named like the member (x.Workbook -> IWorkbook workbook)
			if (pts.Count > 1)
				pts = cands.Select(c => c.Parameters[Math.Min(i, c.Parameters.Length - 1)])
					.Where(q => string.Equals(q.Name, sym.Name, StringComparison.OrdinalIgnoreCase) || q.Type.Name == sym.Name || q.Type.Name == "I" + sym.Name)
					.Select(q => q.Type).Distinct(SymbolEqualityComparer.Default).ToList();
			if (pts.Count != 1) continue;
			var pt = (ITypeSymbol)pts[0];
			var owner = sym.ContainingType;
			var members = GOf(owner)?.Members ?? (DeclaringProj(owner) is { } dp ? PartialOf(dp, owner).Members : null);
			if (members == null) continue;
			var tags = GOf(owner)?.Tags ?? PartialOf(DeclaringProj(owner), owner).Tags;
			var refs = GOf(owner)?.Refs ?? PartialOf(DeclaringProj(owner), owner).Refs;
			var r = Render(pt, tags, refs);
			foreach (var k in members.Keys.ToList())
			{
				var (text, prio) = members[k];
				var at = text.IndexOf("dynamic " + sym.Name + (sym is IMethodSymbol ? "(" : " "), StringComparison.Ordinal);
				if (at < 0 || k.Replace("static ", "").Split('(')[0].Split('<')[0] != sym.Name) continue;
				members[k] = (text[..at] + r + text[(at + "dynamic".Length)..], prio);
				changes++; any = true;
			}
		}
		return any;
	}

	/// <summary>T.X (X a stand-in member made from an instance use) in a static context: X is static.</summary>
	static bool MakeStatic(SyntaxNode node, SemanticModel m)
	{
		var n = node as SimpleNameSyntax ?? node.DescendantNodesAndSelf().OfType<SimpleNameSyntax>().LastOrDefault();
		if (n == null) return false;
		var si = m.GetSymbolInfo(n);
		var sym = si.Symbol ?? si.CandidateSymbols.FirstOrDefault();
		if (sym == null || sym.IsStatic || !IsGenerated(sym) || sym is IMethodSymbol) return false;
		// only through the type's name, where no value of that name is in scope (Bounds.Width of a property Bounds stays)
		if (n.Parent is MemberAccessExpressionSyntax pm && pm.Name == n && (pm.Expression is not IdentifierNameSyntax tn || m.GetSymbolInfo(tn).Symbol is not INamedTypeSymbol
			|| m.LookupSymbols(tn.SpanStart, name: tn.Identifier.ValueText).Any(x => x is IPropertySymbol or IFieldSymbol or ILocalSymbol or IParameterSymbol))) return false;
		var at = m.GetEnclosingSymbol(n.SpanStart);
		while (at is IMethodSymbol { MethodKind: MethodKind.AnonymousFunction or MethodKind.LocalFunction }) at = at.ContainingSymbol;
		if (at == null || !at.IsStatic) return false;   // an instance context means a missing value of that name, not a static member
		var owner = sym.ContainingType;
		var members = GOf(owner)?.Members ?? (DeclaringProj(owner) is { } dp ? PartialOf(dp, owner).Members : null);
		if (members == null || !members.TryGetValue(sym.Name, out var v) || !v.text.StartsWith("public ")) return false;
		members.Remove(sym.Name);
		members["static " + sym.Name] = ("public static " + v.text["public ".Length..].Replace("virtual ", ""), v.prio);
		changes++;
		return true;
	}

	/// <summary>var (a, b) = [await] x.M(...): the stand-in M returns a tuple of as many (dynamic) parts.</summary>
	static bool Tuple(SyntaxNode node, SemanticModel m)
	{
		var asg = node.AncestorsAndSelf().OfType<AssignmentExpressionSyntax>().FirstOrDefault();
		if (asg == null) return false;
		var n = asg.Left.DescendantNodes().Count(x => x is SingleVariableDesignationSyntax || x is DiscardDesignationSyntax || x is ArgumentSyntax && x.Parent?.Parent == asg.Left);
		n = asg.Left is DeclarationExpressionSyntax { Designation: ParenthesizedVariableDesignationSyntax pv } ? pv.Variables.Count : asg.Left is TupleExpressionSyntax te ? te.Arguments.Count : n;
		var right = asg.Right is AwaitExpressionSyntax aw ? aw.Expression : asg.Right;
		if (right is not InvocationExpressionSyntax inv || n < 2) return false;
		var sym = m.GetSymbolInfo(inv).Symbol ?? m.GetSymbolInfo(inv).CandidateSymbols.FirstOrDefault();
		if (sym is not IMethodSymbol ms || !IsGenerated(ms)) return false;
		var owner = ms.ContainingType;
		var members = GOf(owner)?.Members ?? (DeclaringProj(owner) is { } dp ? PartialOf(dp, owner).Members : null);
		if (members == null) return false;
		var tuple = "(" + string.Join(", ", Enumerable.Repeat("dynamic", n)) + ")";
		var r = asg.Right is AwaitExpressionSyntax ? "global::System.Threading.Tasks.Task<" + tuple + ">" : tuple;
		var any = false;
		foreach (var k in members.Keys.ToList())
		{
			var (text, prio) = members[k];
			var at = text.IndexOf("dynamic " + ms.Name + "(", StringComparison.Ordinal);
			if (at < 0 || k.Replace("static ", "").Split('(')[0].Split('<')[0] != ms.Name) continue;
			members[k] = (text[..at] + r + text[(at + "dynamic".Length)..], prio);
			changes++; any = true;
		}
		return any;
	}

	/// <summary>T.M where T names both a type and (missing) member of the type in scope: the member, typed T, so that T.M binds to it.</summary>
	static bool ColorColor(Proj p, SyntaxNode node, SemanticModel m)
	{
		var ma = node as MemberAccessExpressionSyntax ?? node.Parent as MemberAccessExpressionSyntax;
		if (ma?.Expression is not IdentifierNameSyntax id || m.GetSymbolInfo(id).Symbol is not INamedTypeSymbol t || t.Name != id.Identifier.ValueText) return false;
		var c = m.GetEnclosingSymbol(id.SpanStart)?.ContainingType ?? m.GetEnclosingSymbol(id.SpanStart) as INamedTypeSymbol;
		if (c == null) return false;
		var g = GOf(c);
		var dp = g == null ? DeclaringProj(c) : null;
		if (g == null && dp == null) return false;
		var pt = g == null ? PartialOf(dp, c) : null;
		var r = Render(t, g?.Tags ?? pt.Tags, g?.Refs ?? pt.Refs);
		if (r == "dynamic") return false;
		return AddTo(g?.Members ?? pt.Members, id.Identifier.ValueText, (g?.Kind == "interface" || pt?.OwnerKind == "interface" ? "" : "public ") + r + " " + id.Identifier.ValueText + (g?.Kind == "interface" || pt?.OwnerKind == "interface" ? " { get => default; set { } }" : " { get; set; }"), 2);
	}

	/// <summary>A generated type that clashes with another type of its name in a file: moved to a namespace its own users see and that file does not.</summary>
	static bool Relocate(Proj p, SyntaxNode node, SemanticModel m)
	{
		var n = node as SimpleNameSyntax ?? node.DescendantNodesAndSelf().OfType<SimpleNameSyntax>().FirstOrDefault();
		if (n == null) return false;
		var si = m.GetSymbolInfo(n);
		var g = si.CandidateSymbols.OfType<ITypeSymbol>().Select(GOf).FirstOrDefault(x => x != null);
		// a stand-in against a UI framework type in a UI project: the file means the framework's, named by an alias
		var ui = si.CandidateSymbols.OfType<INamedTypeSymbol>().FirstOrDefault(t => GOf(t) == null && AsmTag.TryGetValue(t.ContainingAssembly?.Name ?? "", out var tg) && tg is "wpf" or "wf" or "dc");
		if (g != null && ui != null && (p.Caps.Contains("wpf") || p.Caps.Contains("wf")) && n.Arity == 0 && !n.SyntaxTree.FilePath.Contains("/StandIn/"))
		{
			if (!UsingEdits.TryGetValue(n.SyntaxTree.FilePath, out var set)) UsingEdits[n.SyntaxTree.FilePath] = set = new();
			if (set.Add(n.Identifier.ValueText + " = " + ui.ToDisplayString())) changes++;
			return true;
		}
		// two stand-ins, one of them nested in a type the file imports with using static: the file means that one
		var nested = si.CandidateSymbols.OfType<INamedTypeSymbol>().FirstOrDefault(t => GOf(t) != null && t.ContainingType != null);
		if (nested != null && si.CandidateSymbols.Length == 2 && si.CandidateSymbols.All(c => c is ITypeSymbol ct && GOf(ct) != null) && n.Arity == 0 && !n.SyntaxTree.FilePath.Contains("/StandIn/"))
		{
			if (!UsingEdits.TryGetValue(n.SyntaxTree.FilePath, out var set)) UsingEdits[n.SyntaxTree.FilePath] = set = new();
			if (set.Add(n.Identifier.ValueText + " = " + OuterName(nested.ContainingType).Replace("global::", "") + "." + nested.Name)) changes++;
			return true;
		}
		if (g == null || g.Cands == null || g.NsFixed || g.Outer != null) return false;
		var (seen, _) = Candidates(n);
		var next = g.Cands.Where(c => c != "" && !seen.Contains(c)).OrderByDescending(c => c.Length).FirstOrDefault();
		if (next == null || next == g.Ns) return false;
		g.Cands.Remove(g.Ns);
		g.Ns = next;
		changes++;
		return true;
	}

	/// <summary>x as T, x is T, (T)x between unrelated types: the generated one of the two derives from the other.</summary>
	static bool Relate(Proj p, SyntaxNode node, SemanticModel m)
	{
		ITypeSymbol src = null, dst = null;
		var bin = node.AncestorsAndSelf().OfType<BinaryExpressionSyntax>().FirstOrDefault(b => b.IsKind(SyntaxKind.AsExpression) || b.IsKind(SyntaxKind.IsExpression));
		if (bin != null) { src = m.GetTypeInfo(bin.Left).Type; dst = m.GetTypeInfo(bin.Right).Type; }
		else if (node.AncestorsAndSelf().OfType<IsPatternExpressionSyntax>().FirstOrDefault() is { } ip && ip.Pattern.DescendantNodesAndSelf().OfType<TypeSyntax>().FirstOrDefault() is { } pt)
		{ src = m.GetTypeInfo(ip.Expression).Type; dst = m.GetTypeInfo(pt).Type; }
		return RelateTypes(src, dst);
	}

	static bool RelateTypes(ITypeSymbol src, ITypeSymbol dst)
	{
		if (src is not INamedTypeSymbol || dst is not INamedTypeSymbol || SymbolEqualityComparer.Default.Equals(src, dst)) return false;
		var gs = GOf(src); var gd = GOf(dst);
		bool Plain(ITypeSymbol t) => GOf(t) != null || !t.IsAbstract && t.SpecialType == SpecialType.None && t.ToDisplayString() is not ("System.Delegate" or "System.MulticastDelegate" or "System.Array" or "System.Enum" or "System.ValueType");
		if (!Plain(src) || !Plain(dst)) return false;
		if (gs?.Outer != null && gs.Outer == gd?.Full || gd?.Outer != null && gd.Outer == gs?.Full) return false;
		if (gd is { Kind: "class", Base: null } && src.TypeKind == TypeKind.Class && !src.IsSealed && (gs == null || !Derives(gs, gd)))
		{
			var r = Render(src, gd.Tags, gd.Refs);
			if (r == "dynamic" || r == gd.Full || !CanHost(gd, new HashSet<string>(gd.Tags))) return false;
			gd.Base = r; changes++; return true;
		}
		if (gs is { Kind: "class", Base: null } && dst.TypeKind == TypeKind.Class && !dst.IsSealed && (gd == null || !Derives(gd, gs)))
		{
			var more = new HashSet<string>();
			var r = Render(dst, more, gs.Refs);
			if (r == "dynamic" || r == gs.Full || !CanHost(gs, more)) return false;
			gs.Tags.UnionWith(more);
			gs.Base = r; changes++; return true;
		}
		return false;
	}

	static bool Operator(Proj p, SyntaxNode node, SemanticModel m)
	{
		var be = node as BinaryExpressionSyntax ?? node.AncestorsAndSelf().OfType<BinaryExpressionSyntax>().FirstOrDefault();
		if (be == null) return false;
		var lt = m.GetTypeInfo(be.Left).Type; var rt = m.GetTypeInfo(be.Right).Type;
		var g = GOf(lt) ?? GOf(rt);
		if (g == null || g.Kind != "class" || lt == null || rt == null || lt.TypeKind == TypeKind.Error || rt.TypeKind == TypeKind.Error) return false;
		var op = be.OperatorToken.ValueText;
		var ls = Render(lt, g.Tags, g.Refs); var rs = Render(rt, g.Tags, g.Refs);
		var isCmp = op is "==" or "!=" or "<" or ">" or "<=" or ">=";
		var res = isCmp ? "bool" : g.Full;
		var ops = op switch { "==" or "!=" => new[] { "==", "!=" }, "<" or ">" => new[] { "<", ">" }, "<=" or ">=" => new[] { "<=", ">=" }, _ => new[] { op } };
		var any = false;
		foreach (var o in ops)
			any |= AddTo(g.Members, "op" + o + ls + "," + rs, "public static " + res + " operator " + o + "(" + ls + " a, " + rs + " b) => default;", 1);
		return any;
	}

	static bool AddIface(Proj p, SyntaxNode node, SemanticModel m)
	{
		var decl = node.AncestorsAndSelf().FirstOrDefault(n => n is MemberDeclarationSyntax);
		var spec = decl?.ChildNodes().OfType<ExplicitInterfaceSpecifierSyntax>().FirstOrDefault();
		var c = decl == null ? null : m.GetDeclaredSymbol(decl)?.ContainingType;
		if (spec == null || c == null) return false;
		var si = m.GetSymbolInfo(spec.Name);
		var it = (si.Symbol ?? si.CandidateSymbols.FirstOrDefault()) as ITypeSymbol;
		if (it == null) return false;
		var g = GOf(c);
		if (g != null) { if (g.Ifaces.Add(Render(it, g.Tags, g.Refs))) { changes++; return true; } return false; }
		var dp = DeclaringProj(c);
		if (dp == null) return false;
		var pt = PartialOf(dp, c);
		if (pt.Ifaces.Add(Render(it, pt.Tags, pt.Refs))) { changes++; return true; }
		return false;
	}

	/// <summary>A conversion operator to or from a type this one derives from, or that derives from it, is not allowed.</summary>
	/// <summary>A conversion in a declared type's part between it and a generated type that derives from it (not allowed).</summary>
	static bool PartialOpClash(string text)
	{
		var names = GlobalName.Matches(text).Select(x => x.Value).ToList();
		return names.Any(n => Types.Values.FirstOrDefault(o => o.Outer == null && o.Full == n) is { Base: { } b } && names.Contains(b.Split('<')[0]));
	}

	static bool OperatorClash(GType g, string text)
	{
		foreach (System.Text.RegularExpressions.Match mm in GlobalName.Matches(text))
		{
			var n = mm.Value;
			if (n == g.Full) continue;
			// with a framework base the other type may be one of its bases: such conversions are left out
			if (g.Base != null && (n == g.Base.Split('<')[0] || !Types.Values.Any(o => o.Full == g.Base.Split('<')[0]) && !Types.Values.Any(o => o.Full == n))) return true;
			var other = Types.Values.FirstOrDefault(o => o.Full == n);
			if (other != null && (Derives(other, g) || Derives(g, other))) return true;
			// or derives through a type the fragments declare
			if (DerivesIn(n, g.Full) || DerivesIn(g.Full, n)) return true;
		}
		return false;
	}

	static bool DerivesIn(string a, string b)
	{
		foreach (var p in Projs)
			for (var t = p.Comp?.GetTypeByMetadataName(a.Replace("global::", ""))?.BaseType; t != null; t = t.BaseType)
				if (t.ToDisplayString(Fq) == b) return true;
		return false;
	}

	static bool CanHost(GType g, HashSet<string> more)
	{
		var req = new HashSet<string>(g.Tags.Concat(more)); req.Remove("internal");
		return Projs.Any(p => req.IsSubsetOf(CapsOf(p)) && g.Users.All(u => u == p.Name || ProjOf(u).Deps.Contains(p.Name)));
	}

	static bool Derives(GType a, GType b)
	{
		for (var i = 0; a != null && i < 20; i++)
		{
			if (a.Base == b.Full) return true;
			a = a.Base == null ? null : Types.Values.FirstOrDefault(t => t.Full == a.Base);
		}
		return false;
	}

	static bool Implement(Proj p, SyntaxNode node, SemanticModel m)
	{
		var td = node.AncestorsAndSelf().OfType<TypeDeclarationSyntax>().FirstOrDefault();
		var c = td == null ? null : m.GetDeclaredSymbol(td) as INamedTypeSymbol;
		if (c == null) return false;
		var any = false;
		foreach (var i in c.AllInterfaces)
			foreach (var mem in i.GetMembers())
			{
				if (mem.IsStatic || !mem.IsAbstract || mem is IMethodSymbol { MethodKind: not MethodKind.Ordinary }) continue;
				var impl = c.FindImplementationForInterfaceMember(mem);
				if (impl != null && !(impl is IPropertySymbol ip && mem is IPropertySymbol mp && !SymbolEqualityComparer.Default.Equals(ip.Type, mp.Type))
					&& !(impl is IMethodSymbol im && mem is IMethodSymbol mm && !SymbolEqualityComparer.Default.Equals(im.ReturnType, mm.ReturnType))) continue;
				var g = GOf(c);
				PType pt = null;
				if (g == null) { var dp = DeclaringProj(c); if (dp == null || GOf(i) == null && DeclaringProj(i) == null) continue; pt = PartialOf(dp, c); }
				var tags = g?.Tags ?? pt.Tags; var refs = g?.Refs ?? pt.Refs;
				var (key, text) = MemberFromDecl(mem, "interface", tags, refs, "");
				if (key == null) continue;
				var ir = Render(i, tags, refs);
				var nm = mem is IPropertySymbol { IsIndexer: true } ? "this[" : mem.Name;
				var at = text.IndexOf(" " + nm + (mem is IMethodSymbol ? "(" : ""), StringComparison.Ordinal);
				if (mem is IPropertySymbol { IsIndexer: true }) at = text.IndexOf(" this[", StringComparison.Ordinal);
				if (mem is IEventSymbol) { text = "event " + Render(((IEventSymbol)mem).Type, tags, refs) + " " + ir + "." + mem.Name + " { add { } remove { } }"; at = -2; }
				if (at == -1) continue;
				if (at >= 0) text = text[..(at + 1)] + ir + "." + text[(at + 1)..];
				any |= AddTo(g?.Members ?? pt.Members, "x:" + ir + "." + key, text, 2);
			}
		return any;
	}

	static PType PartialOf(Proj p, INamedTypeSymbol t)
	{
		var key = p.Name + "|" + t.ToDisplayString();
		if (Partials.TryGetValue(key, out var pt)) return pt;
		pt = new PType { Proj = p.Name, Ns = t.ContainingNamespace.IsGlobalNamespace ? "" : t.ContainingNamespace.ToDisplayString() };
		pt.OwnerKind = t.TypeKind switch { TypeKind.Interface => "interface", TypeKind.Struct => "struct", _ => "class" };
		pt.IsStatic = t.IsStatic;
		foreach (var mem in t.GetMembers().Where(x => !IsGenerated(x)))
			pt.Existing.Add(mem.Name + "/" + (mem is IMethodSymbol ms ? ms.Parameters.Length : -1));
		var chain = new List<INamedTypeSymbol>();
		for (var c = t; c != null; c = c.ContainingType) chain.Insert(0, c);
		var open = new StringBuilder(); var close = new StringBuilder();
		foreach (var c in chain)
		{
			var kw = c.TypeKind switch { TypeKind.Interface => "interface", TypeKind.Struct => c.IsRecord ? "record struct" : "struct", _ => c.IsRecord ? "record" : "class" };
			var tps = c.Arity > 0 ? "<" + string.Join(", ", c.TypeParameters.Select(x => x.Name)) + ">" : "";
			open.Append("partial " + kw + " " + Esc(c.Name) + tps + (SymbolEqualityComparer.Default.Equals(c, t) ? "{IFACES}" : "") + " { ");
			close.Append("} ");
			foreach (var r in c.DeclaringSyntaxReferences)
			{
				if (r.SyntaxTree.FilePath.Contains("/StandIn/") && (GenName == "Generated.cs" || r.SyntaxTree.FilePath.EndsWith("/" + GenName))) continue;
				if (r.GetSyntax() is TypeDeclarationSyntax td && !td.Modifiers.Any(SyntaxKind.PartialKeyword))
					PartialEdits.Add((r.SyntaxTree.FilePath, td.Keyword.SpanStart));
			}
		}
		pt.Chain = open.ToString();
		pt.Close = close.ToString();
		Partials[key] = pt;
		changes++;
		return pt;
	}

	static void ApplyPartialEdits()
	{

		foreach (var f in PartialEdits.GroupBy(e => e.file))
		{
			if (!WriteStub && Only != null && f.Key.StartsWith(ProjOf("stub").Dir + "/")) continue;   // the stand-in's own files stay as they are
			var text = File.ReadAllText(f.Key);
			foreach (var pos in f.Select(e => e.pos).Distinct().OrderByDescending(x => x))
				text = text.Insert(pos, "partial ");
			File.WriteAllText(f.Key, text);
			EditedFiles.Add(f.Key);
		}
		PartialEdits.Clear();
		foreach (var (file, nss) in UsingEdits)
		{
			var text = File.ReadAllText(file);
			foreach (var ns in nss)
				if (!text.Contains("using " + ns + ";")) text = "using " + ns + ";\n" + text;
			File.WriteAllText(file, text);
			EditedFiles.Add(file);
		}
		UsingEdits.Clear();
	}

	// ---------------------------------------------------------------- placing and writing
	static HashSet<string> CapsOf(Proj p) => new(p.Caps.Concat(p.Deps.Select(d => "p:" + d)).Append("p:" + p.Name));

	static void PlaceTypes()
	{
		for (var round = 0; round < 5; round++)
			foreach (var g in Types.Values)
			{
				if (g.Outer != null) continue;
				var req = new HashSet<string>(g.Tags);
				g.Internal = g.Internal || g.Tags.Contains("internal") || Nested(g).Any(n => n.Tags.Contains("internal"))
					|| g.Base != null && Types.Values.Any(b => b.Internal && b.Full == g.Base.Split('<')[0]);
				var allRefs = new HashSet<string>(g.Refs);
				foreach (var n in Nested(g)) { req.UnionWith(n.Tags); allRefs.UnionWith(n.Refs); }
				req.Remove("internal");
				foreach (var r0 in allRefs)
				{
					var r = r0;
					if (Types.TryGetValue(r0, out var np) && np.OuterP != null) { req.Add("p:" + np.OuterP.Split('|')[0]); continue; }
					for (var hop = 0; hop < 10 && r != null && Types.TryGetValue(r, out var x) && x.Outer != null; hop++)
						r = Types.Values.FirstOrDefault(o => o.Full == x.Outer)?.Key;
					if (r == null || !Types.ContainsKey(r) || Types[r].Outer != null) continue;
					if (Types.TryGetValue(r, out var rg) && rg != g && rg.Homes.Count > 0)
					{
						var h = Projs.First(p => rg.Homes.Contains(p.Name));
						if (h.Name != "stub") req.Add("p:" + h.Name);
					}
				}
				// --only without --write-stub leaves the stand-in as it is: the fragments named hold what they need themselves
				var homes = Projs.Where(p => WriteStub || Only == null || p.Name != "stub").ToList();
				var home = homes.FirstOrDefault(p => req.IsSubsetOf(CapsOf(p)) && g.Users.All(u => u == p.Name || ProjOf(u).Deps.Contains(p.Name)));
				// no project has all it needs: the last one every user sees holds it, without the members it cannot name
				home ??= homes.LastOrDefault(p => g.Users.All(u => u == p.Name || ProjOf(u).Deps.Contains(p.Name)));
				g.Homes = home != null ? new HashSet<string> { home.Name } : new HashSet<string>(g.Users);
			}
	}

	static IEnumerable<GType> Nested(GType g) => Types.Values.Where(n => n.Outer == g.Full && n.OuterP == null).SelectMany(n => Nested(n).Prepend(n));

	/// <summary>Drops members a use made twice under one signature (a property and a method of one name keep the method).</summary>
	static IEnumerable<string> Dedupe(Dictionary<string, (string text, int prio)> members, string owner = null, HashSet<string> existing = null)
	{
		var seen = new HashSet<string>();
		var nested = new HashSet<string>(Types.Values.Where(n => n.Outer != null).Select(n => n.Outer + "." + n.Name));
		// a name used both as a value and as a call stays a (dynamic) property, which the call then invokes; exact methods win
		string Bare(string k) => k.Replace("static ", "")[..k.Replace("static ", "").IndexOf('(')].Split('<')[0];
		var exact = new HashSet<string>(members.Where(x => x.Value.prio > 1 && x.Key.Contains('(') && !x.Key.StartsWith("ctor(") && !x.Key.StartsWith("x:") && !x.Key.StartsWith("op")).Select(x => Bare(x.Key)));
		var props = new HashSet<string>(members.Where(x => !x.Key.Contains('(') && !x.Key.StartsWith("op") && !x.Key.StartsWith("x:") && !x.Key.StartsWith("this[") && x.Value.text.Contains(" { ")).Select(x => x.Key.Replace("static ", "")));
		var methods = new HashSet<string>(members.Keys.Where(k => k.Contains('(') && !k.StartsWith("ctor(") && !k.StartsWith("x:") && !k.StartsWith("op")).Select(Bare));
		foreach (var (k, v) in members.OrderByDescending(x => x.Value.prio).ThenBy(x => x.Key.StartsWith("static ") == x.Key.Contains('(') ? 0 : 1).ThenBy(x => x.Key, StringComparer.Ordinal))
		{
			if (!k.Contains('(') && !k.StartsWith("op") && !k.StartsWith("x:") && !k.StartsWith("this[") && (methods.Contains(k.Replace("static ", "")) && (exact.Contains(k.Replace("static ", "")) || !ValuesWin(members, k.Replace("static ", ""))) || owner != null && nested.Contains(owner + "." + k.Replace("static ", "")))) continue;
			if (v.prio == 1 && k.Contains('(') && !k.StartsWith("ctor(") && !k.StartsWith("x:") && !k.StartsWith("op") && props.Contains(Bare(k)) && !exact.Contains(Bare(k)) && ValuesWin(members, Bare(k))) continue;
			if (v.prio == 1 && !k.Contains('(') && WeakTexts.Contains((members, k)) && Types.TryGetValue(k, out var en) && en.Kind == "enum") continue;
			var sig = k.Replace("out ", "ref ").Replace("Out", "Ref").Replace("static ", "").Replace("(None", "(").Replace(",None", ",");
			if (sig.Contains('(')) sig = sig[..sig.IndexOf('(')] + System.Text.RegularExpressions.Regex.Replace(sig[sig.IndexOf('(')..], "dynamic|object", "object");
			if (!seen.Add(sig)) continue;
			if (existing != null && v.prio == 1 && k.Contains('(') && !k.StartsWith("ctor(") && !k.StartsWith("op") && !k.StartsWith("x:"))
			{
				var inner = k[(k.IndexOf('(') + 1)..^1];
				if (existing.Contains(Bare(k) + "/" + (inner == "" ? 0 : inner.Count(c => c == ',') + 1))) continue;
			}
			var on = owner?.Replace("global::", "");
			on = on?[(on.LastIndexOf('.') + 1)..];
			if (on != null && (k == on || k.StartsWith(on + "(") || k.StartsWith(on + "<"))) continue;
			if (owner != null && nested.Contains(owner + "." + k.Split('(')[0].Split('<')[0]) && !k.StartsWith("ctor(")) continue;
			yield return v.text;
		}
	}

	static readonly System.Text.RegularExpressions.Regex GlobalName = new(@"global::[\w.]+");

	/// <summary>Whether a declaration names only types the project can see (a type split over projects drops the rest).</summary>
	static bool Fits(string text, Proj p)
	{
		if (p == null) return true;
		var caps = CapsOf(p);
		foreach (System.Text.RegularExpressions.Match mm in GlobalName.Matches(text))
		{
			var n = mm.Value;
			while (true)
			{
				if (TagOfName.TryGetValue(n, out var tag)) { if (!caps.Contains(tag)) return false; break; }
				var dot = n.LastIndexOf('.');
				if (dot < 0) break;
				n = n[..dot];
			}
			// a generated type of another project that this one cannot see
			var o = Types.Values.FirstOrDefault(t => t.Outer == null && t.Full == mm.Value);
			if (o != null && o.Homes.Count > 0 && !o.Homes.Any(h => h == p.Name || caps.Contains("p:" + h))) return false;
		}
		return true;
	}

	/// <summary>Whether a generated base type is written where the project can see it (in its own or a referenced project).</summary>
	static bool Visible(string full, Proj p)
	{
		var b = Types.Values.FirstOrDefault(t => t.Outer == null && t.Full == full.Split('<')[0]);
		return p == null || b == null || b.Homes.Count == 0 || b.Homes.Any(h => h == p.Name || p.Deps.Contains(h));
	}

	static string TypeText(GType g, Proj p = null)
	{
		var tps = g.Arity > 0 ? "<" + string.Join(", ", Enumerable.Range(0, g.Arity).Select(i => "T" + i)) + ">" : "";
		var acc = g.Internal ? "internal" : "public";
		var sb = new StringBuilder();
		switch (g.Kind)
		{
			case "enum":
				return acc + " enum " + g.Name + " { " + string.Join(", ", g.EnumVals) + " }\n";
			case "delegate":
				return acc + " delegate " + string.Format(g.DelegateSig, g.Name + tps) + ";\n";
		}
		var bases = new List<string>();
		var hp = p ?? (g.Outer == null && g.Homes.Count > 0 ? ProjOf(g.Homes.First()) : null);
		if (g.Kind == "class" && g.Base != null && Fits(g.Base, p) && Visible(g.Base, hp)) bases.Add(g.Base);
		bases.AddRange(g.Ifaces.Where(i => Fits(i, p)));
		sb.Append(acc + " " + (g.Kind == "interface" ? "interface" : "class") + " " + g.Name + tps + (bases.Count > 0 ? " : " + string.Join(", ", bases) : "") + "\n{\n");
		if (g.Kind == "class" && !g.Members.ContainsKey("ctor()")) sb.Append("\tpublic " + g.Name + "() { }\n");
		foreach (var t in Dedupe(g.Members, g.Full).OrderBy(x => x, StringComparer.Ordinal))
			if (!(t.Contains(" operator ") && OperatorClash(g, t)) && Fits(t, p))
				sb.Append("\t" + t + "\n");
		foreach (var n in Types.Values.Where(n => n.Outer == g.Full && n.OuterP == null).OrderBy(n => n.Key, StringComparer.Ordinal)) sb.Append(TypeText(n, p));
		sb.Append("}\n");
		return sb.ToString();
	}

	static readonly string Header = "// Stand-in (generated by stubs/SpreadsheetGear.StandInGen from the uses in the spreadsheet fragments): the engine is absent;\n" +
		"// these types and members only let the fragments compile and run: properties store what is set, methods return default.\n" +
		"#pragma warning disable\n";

	static void WriteAll()
	{
		ApplyPartialEdits();
		foreach (var p in Projs)
		{
			var sb = new StringBuilder(Header);
			var later = Projs.Skip(Projs.IndexOf(p) + 1).Where(q => q.Deps.Contains(p.Name)).ToList();
			foreach (var q in later) sb.Append("[assembly: global::System.Runtime.CompilerServices.InternalsVisibleTo(\"" + q.Asm + "\")]\n");
			var types = Types.Values.Where(g => g.Outer == null && g.Homes.Contains(p.Name)).Select(g => (ns: g.Ns, text: TypeText(g, p)));
			var parts = Partials.Where(kv => kv.Value.Proj == p.Name && (kv.Value.Members.Count > 0 || Types.Values.Any(n => n.OuterP == kv.Key)))
				.Select(kv => (ns: kv.Value.Ns, text: kv.Value.Chain.Replace("{IFACES}", kv.Value.Ifaces.Count > 0 ? " : " + string.Join(", ", kv.Value.Ifaces) : "") + "\n" + string.Concat(Dedupe(kv.Value.Members, null, kv.Value.Existing).Where(x => !(x.Contains(" operator ") && PartialOpClash(x))).OrderBy(x => x, StringComparer.Ordinal).Select(x => "\t" + x + "\n"))
					+ string.Concat(Types.Values.Where(n => n.OuterP == kv.Key).OrderBy(n => n.Key, StringComparer.Ordinal).Select(n => TypeText(n))) + kv.Value.Close + "\n"));
			var all = types.Concat(parts).ToList();
			if (Extensions.TryGetValue(p.Name, out var ex) && ex.Count > 0)
				all.Add(("", "internal static class StandInExtensions_" + p.Name + "\n{\n" + string.Concat(ex.OrderBy(x => x.Key, StringComparer.Ordinal).Select(x => "\t" + x.Value + "\n")) + "}\n"));
			foreach (var grp in all.GroupBy(x => x.ns).OrderBy(x => x.Key, StringComparer.Ordinal))
			{
				if (grp.Key == "") { foreach (var t in grp.OrderBy(x => x.text, StringComparer.Ordinal)) sb.Append(t.text); continue; }
				sb.Append("namespace " + grp.Key + "\n{\n");
				foreach (var t in grp.OrderBy(x => x.text, StringComparer.Ordinal)) sb.Append(t.text);
				sb.Append("}\n");
			}
			var old = File.Exists(p.GenFile) ? File.ReadAllText(p.GenFile) : null;
			if (old != sb.ToString())
			{
				Directory.CreateDirectory(Path.GetDirectoryName(p.GenFile));
				File.WriteAllText(p.GenFile, sb.ToString());
			}
		}
	}
}
