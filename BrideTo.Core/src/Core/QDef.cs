/*
 * Describes one ⎕ system name: its number, name, symbol, type and the delegates that read, set or
 * call it, which default to the Quad.syn* handlers. CallMagicFunc builds its code block on first
 * use through the Magic delegate, caches it per Apl, checks the call's valence against the symbol
 * and pushes a function frame with the arguments bound. LocalClone gives a variable a QDefLocal
 * that shadows its value while localised, and LocalUnclone gives the original back.
 */
using System.Diagnostics;
using BrideTo.Data;
using DynamicInterop;

#nullable enable
namespace BrideTo.Core
{
	internal class QDef
	{
		//
		// Essential fields
		//

		internal Q qnum;
		internal string name;
		internal Sym sym;
		internal QT type;
		internal QS sys;

		/// <summary>
		/// All six call delegates start at the Quad.syn* defaults, so none is null unless it is set
		/// to null later.
		/// </summary>
		internal Quad.Get Get = Quad.synGet;
		internal Quad.Set Set = Quad.synSet;
		internal Quad.Mon Mon = Quad.synMon;
		internal Quad.Dy Dy = Quad.synDy;
		internal Quad.MonAx MonAx = Quad.synMonAx;
		internal Quad.DyAx DyAx = Quad.synDyAx;

		/// <summary>
		/// These hooks are optional; a null Magic is what makes IsMagic false.
		/// </summary>
		internal Quad.UnLocDef? UnLocDef = null;
		internal Quad.CustomSym? CustomSym = null;
		internal Quad.Magic? Magic = null;

		//
		// Extended Fields
		//
		protected QDef() { }
		/// <summary>
		/// Only Var and Func resolve: Var gives SymKind.Var, Func gives Ambi, and any other QT
		/// throws SystemError.
		/// </summary>
		internal SymKind Kind =>
			type switch
			{
				QT.Var => SymKind.Var,
				QT.Func => SymKind.Ambi,
				_ => throw new SystemError($"QDef.Kind cannot be resolved for type={type}"),
			};

		public QDef(string name, QT type, QS sys)
		{
			// The name gets the ⎕ prefix and is uppercased, so "io" is stored as "⎕IO".
			this.name = ("⎕" + name).ToUpper();
			this.type = type;
			this.sys = sys;
		}

		internal void CallMagicFunc(Apl apl, Aval? left, Aval? right)
		{
			if (apl.MagicFns == null)
			{
				// The cache is created on first use per Apl, with one slot per qtab entry, indexed
				// by the cast qnum.
				apl.MagicFns = new CodeBlock[Parser.qtab.Length];
			}

			CodeBlock? cb = apl.MagicFns[(int)qnum];
			if (cb == null)
			{
				// Magic is expected to store the block in its slot; if the slot is still null
				// afterwards, a SystemError follows.
				Magic!(apl, this);
				cb = apl.MagicFns[(int)qnum];
				if (cb == null)
				{
					throw new SystemError("Magic function " + name + " definition failure");
				}
			}

			// Valence is checked against the symbol definition's Kind, not against this QDef's
			// type.
			SymDef sd = sym.Def;

			// A left argument marks a dyadic call, which only Dyad or Ambi accept; right is then
			// taken as non-null.
			if (left != null)                       // expecting dyadic call
			{
				switch (sd.Kind)
				{
					case SymKind.Dyad:
					case SymKind.Ambi:
						break;
					default:
						throw new ValenceError("");
				}
				apl.PushSi(SiType.FNDEF, cb, SiFlags.SFDYADIC);
				cb.LeftName.SetAval(apl, left);
				cb.RightName.SetAval(apl, right!);
			}
			else
			if (right != null)                      // expecting monadic call
			{
				switch (sd.Kind)
				{
					case SymKind.Monad:
					case SymKind.Ambi:
						break;
					default:
						throw new ValenceError("");
				}

				apl.PushSi(SiType.FNDEF, cb, SiFlags.SFNORM);
				cb.RightName.SetAval(apl, right);
			}
			else
			{
				// With both arguments null, only Niladic or Var kinds are accepted, and no names
				// are bound.
				switch (sd.Kind)
				{
					case SymKind.Niladic:           // empty - no arguments supplied
					case SymKind.Var:
						break;
					default:
						throw new ValenceError("");
				}

				apl.PushSi(SiType.FNDEF, cb, SiFlags.SFNORM);
			}
		}

		public bool IsMagic => Magic != null;

		public override string ToString() => name;

		public QDef LocalClone()
		{
			if (type == QT.Var)
			{
				// Debug.Assert runs only in debug builds.
				Debug.Assert(Get != null && Set != null, "QDef.LocalClone expected Get != null && Set != null for QT.Var");
				// Only variables get a shadow; a function QDef is returned unchanged, so
				// localising it shares the same instance.
				return new QDefLocal(this);
			}
			else return this;
		}

		/// <summary>
		/// The base version has nothing to release and returns itself.
		/// </summary>
		public virtual QDef LocalUnclone(Apl apl) => this;
	}

	/// <summary>
	/// Wraps a variable QDef while it is localised, sending reads and writes to its own slot and
	/// not to the original.
	/// </summary>
	internal class QDefLocal : QDef
	{
		private QDef qdef;
		private Aval? value = null;
		private bool hasValue = false;

		internal QDefLocal(QDef qdef)
		{
			this.qdef = qdef;
			qnum = qdef.qnum;
			name = qdef.name;
			sym = qdef.sym;
			type = qdef.type;
			sym = qdef.sym;
			Mon = qdef.Mon;
			Dy = qdef.Dy;
			MonAx = qdef.MonAx;
			DyAx = qdef.DyAx;

			UnLocDef = qdef.UnLocDef;
			CustomSym = qdef.CustomSym;

			// Get and Set are rebound to this instance; the other delegates and hooks copy the
			// original's.
			Get = GetLocalAval;
			Set = SetLocalAval;
		}

		private Aval GetLocalAval(Apl apl)
		{
			// Until the first local Set, reads fall through to the original's Get, so the outer
			// value stays visible.
			if (hasValue) return value!;
			else return qdef.Get(apl);
		}

		private void SetLocalAval(Apl apl, Aval aval)
		{
			hasValue = true;
			Aval.Replace(ref value, aval);
		}

		/// <summary>
		/// On leaving scope, a value that was set locally has its reference released; it never
		/// reaches the original, which keeps the value it had before.
		/// </summary>
		public override QDef LocalUnclone(Apl apl)
		{
			if (hasValue && value != null)
			{
				value.ReleaseRef();
			}

			// Returning the original lets the caller swap it back in place of this clone.
			return qdef;
		}

	}
}
