/*
 * Declares the operation codes for scalar and non-scalar primitives, the delegate shapes of their
 * typed kernels, and the small holders that link them. Sigs turns a list of signature strings into
 * a cached map of PrimFn entries, each pairing one function with one signature. DSMethod and
 * MSMethod form singly linked chains of result type plus kernel, and ScexRes builds its result
 * array from the head method's result type and a shape. ScexPath carries operands, result and
 * index fields, and compares under the interpreter's current tolerance. GenScex holds APL source
 * texts, and Resid computes a residue whose sign follows the divisor.
 */
using AlbeTix.CpcTools.DevComp;
using AlbeTix.Logger;
using BrideTo.Base;
using BrideTo.Data;
using BrideTo.Files;
using BrideTo.Run.Session;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Intrinsics;
using System.Runtime.Intrinsics.X86;
using System.Runtime.Loader;
using System.Text.Encodings;
using System.Text.Encodings.Web;
using System.Text.RegularExpressions;

namespace BrideTo.Core {
	public partial class Prim {
		/// <summary>
		/// The count member follows the last code, so its value is the number of monadic codes (13
		/// here); undefined at -1 lies outside 0..count-1, so it can mark an unset code without
		/// clashing with any real one.
		/// </summary>
		[DevComp(
			"Primitive Scalar Functions",
			"Monadic Scalar Functions",
			false,
			-1,
			typeof(Prim))]
		public enum MSF { PLUS, MINUS, TIMES, DIVIDE, POWER, CIRCLE, LOG, RESIDUE, FLOOR,
			CEILING, SHRIEK, QUERY, TILDE, count, undefined = -1 };

		/// <summary>
		/// count equals 21, the number of dyadic codes; members up to SHRIEK share their positions
		/// with MSF, so the same integer names the same symbol in both enums.
		/// </summary>
		[DevComp(
			"Primitive Scalar Functions",
			"Dyadic Scalar Functions",
			false,
			-1,
			typeof(Prim))]
		public enum DSF { PLUS, MINUS, TIMES, DIVIDE, POWER, CIRCLE, LOG, RESIDUE, FLOOR,
			CEILING, SHRIEK, EQUAL, NEQUAL, LTHAN, LEQ, GTHAN, GEQ, AND, OR, NAND, NOR, count,
			undefined = -1 };

		/// <summary>
		/// _count is 22, one past Unique; unlike the scalar enums there is no undefined member.
		/// </summary>
		[DevComp(
			"Primitive Non-Scalar Functions",
			"Monadic Non-Scalar Functions",
			true,
			-1,
			typeof(Prim))]
		internal enum MNF { DeString, Depth, DiscloseT, EnString, Enclose, Enlist,
			Execute, FirstDisclose, GradeDown, GradeUp, Mix, MonDomino, MonIota, Ravel,
			Reverse, ReverseFirst, Shape, Split, Thorn, Transpose, Type, Unique, _count };

		[DevComp(
			"Primitive Non-Scalar Functions",
			"Monadic Non-Scalar with Axis Functions",
			true,
			-1,
			typeof(Prim))]
		internal enum MAF { DiscloseAxis, ReverseAxis, SplitAxis, MixAxis, EncloseAxis, RavelAxis };

		/// <summary>
		/// _count is 28, the number of dyadic non-scalar codes.
		/// </summary>
		[DevComp(
			"Primitive Non-Scalar Functions",
			"Dyadic Non-Scalar Functions",
			true,
			-1,
			typeof(Prim))]
		internal enum DNF { Baseval, DealCtSwitch, Drop, DyDomino,
			Encode, Epsiota, ExpandLastAxis, ExpandFirstAxis, Find, GradeDown, GradeUp,
			Join, JoinFirst, Match, NotMatch, Partition, Penclose, Pick,
			ReplicateFirstAxis, ReplicateLastAxis, Reshape,
			Rotate, RotateFirst, Squad, Take, Thorn, Transpose, Without, _count };

		/// <summary>
		/// Operand and result storage is passed as object, so one delegate type can serve every
		/// element type.
		/// </summary>
		internal delegate void MND(Apl apl, object right, object res);
		internal delegate void DSD(object vLeft, object vRight, object vRes, Conf conf, Apl apl);
		internal delegate void MSD(Apl apl, object rightValues, object resValues);

		private delegate Aval MonadicDelegate(Apl apl, MSF op, Aval right);
		private delegate Aval DyadicDelegate(Apl apl, MSF op, Aval left, Aval right);

		/// <summary>
		/// One match delegate per element array type, each given an explicit element count.
		/// </summary>
		internal delegate bool IsMatchbbD(BoolArray left, BoolArray right, int nelm);
		internal delegate bool IsMatchccD(char[] left, char[] right, int nelm);
		internal delegate bool IsMatchiiD(int[] left, int[] right, int nelm);
		internal delegate bool IsMatchuuD(uint[] left, uint[] right, int nelm);
		internal delegate bool IsMatchzzD(byte[] left, byte[] right, int nelm);

		internal delegate void MonadicIota(int quadio, Aval resAval);
		internal delegate int  SumBitsD(BoolArray bits);
		internal delegate void Intepsi(Apl apl, Aval leftAval, Aval rightAval,
			Aval resAval, bool isEpsilon, int[] epsiTab, int epsitsize);
		internal delegate void Qintepsi(Apl apl, Aval leftAval, Aval rightAval,
			Aval resAval, bool isEpsilon);
		internal delegate void Boolepsi(Apl apl, Aval leftAval, Aval rightAval,
			Aval resAval, bool isEpsilon);

		internal class Sigs {
			internal object fn;
			internal string[] sigs;
			internal PrimFn[] prims;																// [aval types]
			internal Dictionary<string, PrimFn> sig_to_fn_map;

			internal Sigs(object fn) { this.fn = fn; }

			internal Sigs(DSF dsf, params string[] sigs) {
				fn = dsf;
				this.sigs = sigs;
			}

			internal Sigs(MSF msf, params string[] sigs) {
				fn = msf;
				this.sigs = sigs;
			}

			/// <summary>
			/// The map is built once and cached, so later changes to sigs are not seen; null
			/// entries are skipped, a null sigs array yields an empty map, and a repeated signature
			/// keeps only its last PrimFn.
			/// </summary>
			internal Dictionary<string, PrimFn> GetMap() {
				if(sig_to_fn_map != null) return sig_to_fn_map;
				sig_to_fn_map = new Dictionary<string, PrimFn>();
				if(sigs != null) {
					foreach(string sig in sigs) {
						if(sig != null) {
							sig_to_fn_map[sig] = new PrimFn(fn, sig);
						}
					}
				}
				return sig_to_fn_map;
			}
		}

		internal class PrimFn {
			internal object Fn;
			internal string Sig;
			internal PrimAttribute Attr;

			internal PrimFn(object fn, string sig) {
				Fn = fn;
				Sig = sig;
			}

			/// <summary>
			/// Sig is copied from attr, so attr must not be null or this throws
			/// NullReferenceException.
			/// </summary>
			internal PrimFn(object fn, PrimAttribute attr) {
				Fn = fn;
				Attr = attr;
				Sig = attr.Sig;
			}
		}

		internal class ScexPath {
			// ►Procedural environment
			internal Apl apl;
			internal bool whole;
			internal DSMethod dsMethod;
			internal MSMethod msMethod;
			internal object vLeft;
			internal int iLeft;
			internal int sLeft;
			internal object vRight;
			internal int iRight;
			internal int sRight;
			internal ScexRes res;
			internal DT dtRes;
			internal object vRes;
			internal int iRes0;
			internal int iRes;
			internal int sRes;
			internal int eRes;																			// iRes limit

			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			internal int Comp(double left, double right) {
				return Num.qctcomp(left, right, apl.QuadCT);
			}

			// ►public properties

			internal double ct { get => apl.QuadCT; }
		}

		internal class ScexRes {
			// ►Private environment
			private DSMethod dsMethod;
			private MSMethod msMethod;
			private Aval av;
			private bool limit;																			// return unboxed value

			// ►Constructors
			internal ScexRes(DSMethod dsMethod, int[] shape) {
				this.dsMethod = dsMethod;
				av = new Aval(dsMethod.dtRes, shape);
			}

			internal ScexRes(MSMethod msMethod, int[] shape) {
				this.msMethod = msMethod;
				av = new Aval(msMethod.dtRes, shape);
			}

			// ►Methods
			internal Aval GetValue() {
				// The read is taken under this instance's own monitor, so it is ordered with any
				// other code that locks the same ScexRes.
				lock(this) {
					return av;
				}
			}

			// ►public properties
			internal bool Limit { get => limit; }
		}


		private class DSMethods {
			internal DSMethod Dyadic;

			internal DSMethods() { }
		}

		internal class DSMethod {
			// ►Procedural environment
			internal DT dtRes;
			internal DSD method;
			internal DSMethod next;

			/// <summary>
			/// Passing next prepends this method to an existing chain.
			/// </summary>
			internal DSMethod(DT dtRes, DSD method, DSMethod next = null) {
				this.dtRes = dtRes;
				this.method = method;
				this.next = next;
			}
		}

		internal class MSMethod {
			// ►Procedural environment
			internal DT dtRes;
			internal MSD method;
			internal MSMethod next;

			/// <summary>
			/// No next is accepted here, so next stays null until assigned after construction.
			/// </summary>
			internal MSMethod(DT dtRes, MSD method) {
				this.dtRes = dtRes;
				this.method = method;
			}
		}

		/// <summary>
		/// Auto layout lets the runtime reorder these fields, so the struct must not be passed to
		/// native code or relied on for field order.
		/// </summary>
		[StructLayout(LayoutKind.Auto)]
		private struct bg {
			public int zoffset;
			public int roffset;
			public int i;
			public int n;
			public int[] weights;
			public int[] counters;
			public int[] resets;
			public int[] limits;
			public int znelm;
		}

		[StructLayout(LayoutKind.Auto)]
		private struct bh {
			public int epsitsize;
			public int ihmask;
			public int[] epsitab;
			public int[] epsivals;
			public double quadCT;
		}

		[DevComp(
			"Primitive Non-Scalar Functions",
			"Dyadic Non-Scalar with Axis Functions",
			true,
			-1,
			typeof(Prim))]
		internal enum DAF { JoinAxis, ReplicateWithAxis, ExpandWithAxis,
			RotateAxis, SquadAxis, TakeAxis, DropAxis, PartitionAxis, PencloseAxis }

		internal partial class GenScex {
			private static readonly string _expressions = @"
N✪ +.× N✪
N✪ +.= N✪
N✪ >.> N✪
N✪ ⌈.× N✪
N✪ {^∨}.{=≠<>≤≥} N✪
C✪ {^∨}.{=≠} C✪
C✪ +.= C✪

N✪ ∘.P N✪
C✪ ∘.= C✪

P / N✪
P \ N✪
P ⌿ N✪
P ⍀ N✪

2 P / N✪
2 ! / N✪
";
			private static readonly string	_variables = @"
B←1
I←2-1
F←1.5-0.5
Z←'x'
W←'😀'
S←<'X'
B0←0⍴B
B1←1⍴B
B2←2⍴B
B3←3⍴B
B0x0←0 0⍴B
B0x1←0 1⍴B
B0x2←0 2⍴B
B0x3←0 3⍴B
B1x0←1 0⍴B
B1x1←1 1⍴B
B1x2←1 2⍴B
B1x3←1 3⍴B
B2x0←2 0⍴B
B2x1←2 1⍴B
B2x2←2 2⍴B
B2x3←2 3⍴B
B3x0←3 0⍴B
B3x1←3 1⍴B
B3x2←3 2⍴B
B3x3←3 3⍴B
I0←0⍴I
I1←1⍴I
I2←2⍴I
I3←3⍴I
I0x0←0 0⍴I
I0x1←0 1⍴I
I0x2←0 2⍴I
I0x3←0 3⍴I
I1x0←1 0⍴I
I1x1←1 1⍴I
I1x2←1 2⍴I
I1x3←1 3⍴I
I2x0←2 0⍴I
I2x1←2 1⍴I
I2x2←2 2⍴I
I2x3←2 3⍴I
I3x0←3 0⍴I
I3x1←3 1⍴I
I3x2←3 2⍴I
I3x3←3 3⍴I
F0←0⍴F
F1←1⍴F
F2←2⍴F
F3←3⍴F
F0x0←0 0⍴F
F0x1←0 1⍴F
F0x2←0 2⍴F
F0x3←0 3⍴F
F1x0←1 0⍴F
F1x1←1 1⍴F
F1x2←1 2⍴F
F1x3←1 3⍴F
F2x0←2 0⍴F
F2x1←2 1⍴F
F2x2←2 2⍴F
F2x3←2 3⍴F
F3x0←3 0⍴F
F3x1←3 1⍴F
F3x2←3 2⍴F
F3x3←3 3⍴F
Z0←0⍴Z
Z1←1⍴Z
Z2←2⍴Z
Z3←3⍴Z
W0←0⍴W
W1←1⍴W
W2←2⍴W
W3←3⍴W
Z0x0←0 0⍴Z
Z0x1←0 1⍴Z
Z0x2←0 2⍴Z
Z0x3←0 3⍴Z
Z1x0←1 0⍴Z
Z1x1←1 1⍴Z
Z1x2←1 2⍴Z
Z1x3←1 3⍴Z
Z2x0←2 0⍴Z
Z2x1←2 1⍴Z
Z2x2←2 2⍴Z
Z2x3←2 3⍴Z
Z3x0←3 0⍴Z
Z3x1←3 1⍴Z
Z3x2←3 2⍴Z
Z3x3←3 3⍴Z
W0x0←0 0⍴W
W0x1←0 1⍴W
W0x2←0 2⍴W
W0x3←0 3⍴W
W1x0←1 0⍴W
W1x1←1 1⍴W
W1x2←1 2⍴W
W1x3←1 3⍴W
W2x0←2 0⍴W
W2x1←2 1⍴W
W2x2←2 2⍴W
W2x3←2 3⍴W
W3x0←3 0⍴W
W3x1←3 1⍴W
W3x2←3 2⍴W
W3x3←3 3⍴W
";
		}

		private enum RESTYPE { res }

		/// <summary>
		/// Values are powers of two so they combine; Unknown is zero and means no flag, and
		/// SameRight|OneLeft is 9.
		/// </summary>
		[Flags]
		public enum Conf { Unknown, SameRight = 1, SameLeft = 2,
			OneRight = 4, OneLeft = 8, Extend = 16};
	}

	internal class Resid {
		/// <summary>
		/// Returns y modulo x with the result taking the sign of x. A zero divisor returns y
		/// unchanged. A divisor of -1 returns 0 directly, since int.MinValue % -1 would throw
		/// OverflowException.
		/// </summary>
		internal static int Resiii(int x, int y) {
			if(x == 0)  {
				return y;
			}
			else if(x == -1)  {
				return 0;
			}
			else {
				int a = y % x;
				// C# % keeps the dividend's sign, so a nonzero remainder with the opposite sign to
				// x is shifted by x: Resiii(3, -7) gives -7 % 3 = -1, then 2; Resiii(-3, 7) gives
				// 7 % -3 = 1, then -2.
				if((x > 0 && a < 0) || (x < 0 && a > 0)) {
					a += x;
				}
				return a;
			}
		}
	}
}
