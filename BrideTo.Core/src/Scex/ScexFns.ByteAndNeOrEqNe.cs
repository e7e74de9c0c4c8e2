//
// ScexFns.ByteAndNeOrEqNe.cs
//
// Primitive comparison inner loops for equal and nonequal, with and/or
// reductions.
//

using BrideTo.Core;
using BrideTo.Data;
using BrideTo.Core.Scex;
using System.ComponentModel.Design;

///////////////////////////////////////////////////////////////////////////
//
// ScexFns - Primitive Fn comparison inner loops for equal and nonequal,
// with and/or reductions.
//

namespace BrideTo.Scex
{
	////////////////////////////////////////////////////////////////////////

	public partial class ScexFns
	{
		/// <summary>
		/// Comparison kernels that produce a boolean per result slot. Each ScexFn takes the left,
		/// right and result descriptors from ScexState, reads left bytes against right bytes or
		/// chars, and turns both values to int through Prim.Z2I or Prim.C2I before testing them for
		/// equal or not-equal. Two counted loops driven by pcount2 and pcount1 walk cursors taken
		/// from each descriptor's px. The reducing variants add an inner do-while over pcount0 that
		/// folds a run of comparisons into one bit with &amp;&amp; or ||. apl.DATTN() is polled
		/// after every stored bit, and returning there skips the px write-back, so cursors are
		/// saved only when both loops finish.
		/// </summary>
		internal static void ScexFn1032(ScexState state)
		{
			Apl apl = state.Apl;
			ScexFcs lFcs = state.lfcs;
			ScexFcs rFcs = state.rfcs;
			ScexFcs zFcs = state.zfcs;
			// Working cursors are copied from the descriptors and written back to px only at the
			// end, so an interrupted call leaves each px at its entry value.
			int l = lFcs.px;
			int r = rFcs.px;
			int z = zFcs.px;
			// Only row and plane steps are loaded because right and result move down by one
			// element, and the left cursor never moves inside the loops.
			int rInc2 = rFcs.inc2;
			int zInc2 = zFcs.inc2;
			int lInc3 = lFcs.inc3;
			int rInc3 = rFcs.inc3;
			byte[] lhs = lFcs.z;
			byte[] rhs = rFcs.z;
			BoolArray zValues = zFcs.b;
			bool zbit;
			int z0, r0;
			bool ztog, zok;
			int pc2;

			// pcount2 drives the outer loop and pcount1 the middle loop, and each middle pass
			// stores exactly one bit; a zero or negative count skips the body, leaving the cursors
			// as they were before the write-back.
			for (pc2 = state.pcount2; 0 < pc2; --pc2)
			{
				for (int pc1 = state.pcount1; 0 < pc1; --pc1)
				{
					// Seed comparison. Only r moves, so the same left value at l meets every right
					// element of the group and of the whole middle loop, until lInc3 is added.
					z0 = Prim.Z2I(lhs[l]);
					r0 = Prim.Z2I(rhs[r]);
					--r;
					// ipfnR is set before each comparison and cleared only after the && combine in
					// the loop body, so it is false after a finished group.
					state.ipfnR = true;
					zok = (z0 != r0);
					// The do-while runs its body once even when pcount0 is zero or negative, so a
					// group always covers at least two pairs. With pcount0 = 3 it compares four
					// pairs, the seed plus three.
					int pc0 = state.pcount0;
					do
					{
						// ztog carries the running result. Combining with && makes the group true
						// only when every pair differs: left 5 against right 7, 9, 5 gives true,
						// true, false, and the stored bit is false.
						ztog = zok;
						z0 = Prim.Z2I(lhs[l]);
						r0 = Prim.Z2I(rhs[r]);
						--r;
						state.ipfnR = true;
						zok = (z0 != r0);
						zbit = zok;
						state.ipfnR = false;
						zok = (zbit && ztog);
					} while (0 < --pc0);
					// One bit is stored per group, then the result cursor steps back one slot.
					zValues[z] = zok;
					--z;
					// Attention is checked after each stored bit. Returning here skips the
					// write-back, and r has not yet received rInc2.
					if (apl.DATTN())
						return;
					// rInc2 is added after every group inside the middle loop, while lInc3, rInc3
					// and zInc2 are added once each middle loop ends.
					r += rInc2;
				}
				l += lInc3;
				r += rInc3;
				z += zInc2;
			}
			// The final cursors are saved so a later call continues from where this one stopped.
			lFcs.px = l;
			rFcs.px = r;
			zFcs.px = z;
		}       

		////////////////////////////////////////////////////////////////////

		internal static void ScexFn1033(ScexState state)
		{
			Apl apl = state.Apl;
			ScexFcs lFcs = state.lfcs;
			ScexFcs rFcs = state.rfcs;
			ScexFcs zFcs = state.zfcs;
			int l = lFcs.px;
			int r = rFcs.px;
			int z = zFcs.px;
			// The extra element step is folded into the stride: with rFcs.inc1 = 2 and rFcs.inc2 =
			// 0, r = 10 gives reads at 10, 13 and 16.
			int rInc1 = rFcs.inc1 + 1;
			int zInc1 = zFcs.inc1 + 1;
			int rInc2 = rFcs.inc2;
			int zInc2 = zFcs.inc2;
			int lInc3 = lFcs.inc3;
			int rInc3 = rFcs.inc3;
			byte[] lhs = lFcs.z;
			byte[] rhs = rFcs.z;
			BoolArray zValues = zFcs.b;
			int z0, r0;
			bool zok;
			int pc2;

			for (pc2 = state.pcount2; 0 < pc2; --pc2)
			{
				for (int pc1 = state.pcount1; 0 < pc1; --pc1)
				{
					z0 = Prim.Z2I(lhs[l]);
					--l;
					r0 = Prim.Z2I(rhs[r]);
					r += rInc1;
					state.ipfnR = true;
					// Each bit is the plain not-equal of one pair; no fold runs, so pcount0 is not
					// read here.
					zok = (z0 != r0); 
					zValues[z] = zok;
					z += zInc1;
					if (apl.DATTN())
						return;
					r += rInc2;
				}
				l += lInc3;
				r += rInc3;
				z += zInc2;
			}
			lFcs.px = l;
			rFcs.px = r;
			zFcs.px = z;
		}

		////////////////////////////////////////////////////////////////////

		internal static void ScexFn1034(ScexState state)
		{
			Apl apl = state.Apl;
			ScexFcs lFcs = state.lfcs;
			ScexFcs rFcs = state.rfcs;
			ScexFcs zFcs = state.zfcs;
			int l = lFcs.px;
			int r = rFcs.px;
			int z = zFcs.px;
			int rInc1 = rFcs.inc1 + 1;
			int zInc1 = zFcs.inc1 + 1;
			int rInc2 = rFcs.inc2;
			int zInc2 = zFcs.inc2;
			int lInc3 = lFcs.inc3;
			int rInc3 = rFcs.inc3;
			byte[] lhs = lFcs.z;
			byte[] rhs = rFcs.z;
			BoolArray zValues = zFcs.b;
			bool zbit;
			int z0, r0;
			bool ztog, zok;
			int pc2;

			for (pc2 = state.pcount2; 0 < pc2; --pc2)
			{
				for (int pc1 = state.pcount1; 0 < pc1; --pc1)
				{
					z0 = Prim.Z2I(lhs[l]);
					r0 = Prim.Z2I(rhs[r]);
					r += rInc1;
					state.ipfnR = true;
					zok = (z0 != r0);
					int pc0 = state.pcount0;
					do
					{
						ztog = zok;
						z0 = Prim.Z2I(lhs[l]);
						r0 = Prim.Z2I(rhs[r]);
						// Inside the fold each further right element is reached by rInc1. With
						// pcount0 of at least one, a group spans (pcount0 + 1) × rInc1 positions
						// before rInc2 is added.
						r += rInc1;
						state.ipfnR = true;
						zok = (z0 != r0);
						zbit = zok;
						state.ipfnR = false;
						zok = (zbit && ztog);
					} while (0 < --pc0);
					zValues[z] = zok;
					// The result moves by zInc1 once per group, so result bits are spaced inc1 + 1
					// apart while the right cursor advances a whole group.
					z += zInc1;
					if (apl.DATTN())
						return;
					r += rInc2;
				}
				l += lInc3;
				r += rInc3;
				z += zInc2;
			}
			lFcs.px = l;
			rFcs.px = r;
			zFcs.px = z;
		}

		////////////////////////////////////////////////////////////////////

		internal static void ScexFn1035(ScexState state)
		{
			Apl apl = state.Apl;
			ScexFcs lFcs = state.lfcs;
			ScexFcs rFcs = state.rfcs;
			ScexFcs zFcs = state.zfcs;
			int l = lFcs.px;
			int r = rFcs.px;
			int z = zFcs.px;
			int rInc2 = rFcs.inc2;
			int zInc2 = zFcs.inc2;
			int lInc3 = lFcs.inc3;
			int rInc3 = rFcs.inc3;
			byte[] lhs = lFcs.z;
			char[] rhs = rFcs.c;
			BoolArray zValues = zFcs.b;
			bool zbit;
			int z0, r0;
			bool ztog, zok;
			int pc2;

			for (pc2 = state.pcount2; 0 < pc2; --pc2)
			{
				for (int pc1 = state.pcount1; 0 < pc1; --pc1)
				{
					z0 = Prim.Z2I(lhs[l]);
					r0 = Prim.C2I(rhs[r]);
					--r;
					state.ipfnR = true;
					zok = (z0 != r0);
					int pc0 = state.pcount0;
					do
					{
						ztog = zok;
						z0 = Prim.Z2I(lhs[l]);
						r0 = Prim.C2I(rhs[r]);
						--r;
						state.ipfnR = true;
						zok = (z0 != r0);
						zbit = zok;
						state.ipfnR = false;
						zok = (zbit && ztog);
					} while (0 < --pc0);
					zValues[z] = zok;
					--z;
					if (apl.DATTN())
						return;
					r += rInc2;
				}
				l += lInc3;
				r += rInc3;
				z += zInc2;
			}
			lFcs.px = l;
			rFcs.px = r;
			zFcs.px = z;
		}

		////////////////////////////////////////////////////////////////////

		internal static void ScexFn1036(ScexState state)
		{
			Apl apl = state.Apl;
			ScexFcs lFcs = state.lfcs;
			ScexFcs rFcs = state.rfcs;
			ScexFcs zFcs = state.zfcs;
			int l = lFcs.px;
			int r = rFcs.px;
			int z = zFcs.px;
			int rInc2 = rFcs.inc2;
			int zInc2 = zFcs.inc2;
			int lInc3 = lFcs.inc3;
			int rInc3 = rFcs.inc3;
			byte[] lhs = lFcs.z;
			char[] rhs = rFcs.c;
			BoolArray zValues = zFcs.b;
			int z0, r0;
			bool zok;
			int pc2;

			for (pc2 = state.pcount2; 0 < pc2; --pc2)
			{
				for (int pc1 = state.pcount1; 0 < pc1; --pc1)
				{
					z0 = Prim.Z2I(lhs[l]);
					// l is decremented after the read, so the next result pairs the next lower
					// left position with the next right position.
					--l;
					r0 = Prim.C2I(rhs[r]);
					--r;
					state.ipfnR = true;
					zok = (z0 != r0);
					zValues[z] = zok;
					--z;
					if (apl.DATTN())
						return;
					r += rInc2;
				}
				l += lInc3;
				r += rInc3;
				z += zInc2;
			}
			lFcs.px = l;
			rFcs.px = r;
			zFcs.px = z;
		}

		////////////////////////////////////////////////////////////////////

		internal static void ScexFn1037(ScexState state)
		{
			Apl apl = state.Apl;
			ScexFcs lFcs = state.lfcs;
			ScexFcs rFcs = state.rfcs;
			ScexFcs zFcs = state.zfcs;
			int l = lFcs.px;
			int r = rFcs.px;
			int z = zFcs.px;
			int rInc1 = rFcs.inc1 + 1;
			int zInc1 = zFcs.inc1 + 1;
			int rInc2 = rFcs.inc2;
			int zInc2 = zFcs.inc2;
			int lInc3 = lFcs.inc3;
			int rInc3 = rFcs.inc3;
			byte[] lhs = lFcs.z;
			char[] rhs = rFcs.c;
			BoolArray zValues = zFcs.b;
			int z0, r0;
			bool zok;
			int pc2;

			for (pc2 = state.pcount2; 0 < pc2; --pc2)
			{
				for (int pc1 = state.pcount1; 0 < pc1; --pc1)
				{
					z0 = Prim.Z2I(lhs[l]);
					--l;
					r0 = Prim.C2I(rhs[r]);
					r += rInc1;
					state.ipfnR = true;
					zok = (z0 != r0);
					zValues[z] = zok;
					z += zInc1;
					if (apl.DATTN())
						return;
					r += rInc2;
				}
				l += lInc3;
				r += rInc3;
				z += zInc2;
			}
			lFcs.px = l;
			rFcs.px = r;
			zFcs.px = z;
		}

		////////////////////////////////////////////////////////////////////

		internal static void ScexFn1038(ScexState state)
		{
			Apl apl = state.Apl;
			ScexFcs lFcs = state.lfcs;
			ScexFcs rFcs = state.rfcs;
			ScexFcs zFcs = state.zfcs;
			int l = lFcs.px;
			int r = rFcs.px;
			int z = zFcs.px;
			int rInc1 = rFcs.inc1 + 1;
			int zInc1 = zFcs.inc1 + 1;
			int rInc2 = rFcs.inc2;
			int zInc2 = zFcs.inc2;
			int lInc3 = lFcs.inc3;
			int rInc3 = rFcs.inc3;
			byte[] lhs = lFcs.z;
			char[] rhs = rFcs.c;
			BoolArray zValues = zFcs.b;
			bool zbit;
			int z0, r0;
			bool ztog, zok;
			int pc2;

			for (pc2 = state.pcount2; 0 < pc2; --pc2)
			{
				for (int pc1 = state.pcount1; 0 < pc1; --pc1)
				{
					z0 = Prim.Z2I(lhs[l]);
					r0 = Prim.C2I(rhs[r]);
					r += rInc1;
					state.ipfnR = true;
					zok = (z0 != r0);
					int pc0 = state.pcount0;
					do
					{
						ztog = zok;
						z0 = Prim.Z2I(lhs[l]);
						r0 = Prim.C2I(rhs[r]);
						r += rInc1;
						state.ipfnR = true;
						zok = (z0 != r0);
						zbit = zok;
						state.ipfnR = false;
						zok = (zbit && ztog);
					} while (0 < --pc0);
					zValues[z] = zok;
					z += zInc1;
					if (apl.DATTN())
						return;
					r += rInc2;
				}
				l += lInc3;
				r += rInc3;
				z += zInc2;
			}
			lFcs.px = l;
			rFcs.px = r;
			zFcs.px = z;
		}

		////////////////////////////////////////////////////////////////////

		internal static void ScexFn1039(ScexState state)
		{
			Apl apl = state.Apl;
			ScexFcs lFcs = state.lfcs;
			ScexFcs rFcs = state.rfcs;
			ScexFcs zFcs = state.zfcs;
			int l = lFcs.px;
			int r = rFcs.px;
			int z = zFcs.px;
			int rInc2 = rFcs.inc2;
			int zInc2 = zFcs.inc2;
			int lInc3 = lFcs.inc3;
			int rInc3 = rFcs.inc3;
			byte[] lhs = lFcs.z;
			byte[] rhs = rFcs.z;
			BoolArray zValues = zFcs.b;
			int z0, r0;
			bool zok;
			int pc2;

			for (pc2 = state.pcount2; 0 < pc2; --pc2)
			{
				for (int pc1 = state.pcount1; 0 < pc1; --pc1)
				{
					z0 = Prim.Z2I(lhs[l]);
					// Here the left cursor moves with every element, so each result pairs one left
					// element with one right element, unlike the folding kernels that reuse a
					// single left value.
					--l;
					r0 = Prim.Z2I(rhs[r]);
					--r;
					state.ipfnR = true;
					zok = (z0 == r0);
					zValues[z] = zok;
					--z;
					if (apl.DATTN())
						return;
					r += rInc2;
				}
				l += lInc3;
				r += rInc3;
				z += zInc2;
			}
			lFcs.px = l;
			rFcs.px = r;
			zFcs.px = z;
		}

		////////////////////////////////////////////////////////////////////

		internal static void ScexFn1040(ScexState state)
		{
			Apl apl = state.Apl;
			ScexFcs lFcs = state.lfcs;
			ScexFcs rFcs = state.rfcs;
			ScexFcs zFcs = state.zfcs;
			int l = lFcs.px;
			int r = rFcs.px;
			int z = zFcs.px;
			int rInc2 = rFcs.inc2;
			int zInc2 = zFcs.inc2;
			int lInc3 = lFcs.inc3;
			int rInc3 = rFcs.inc3;
			byte[] lhs = lFcs.z;
			byte[] rhs = rFcs.z;
			BoolArray zValues = zFcs.b;
			bool zbit;
			int z0, r0;
			bool ztog, zok;
			int pc2;

			for (pc2 = state.pcount2; 0 < pc2; --pc2)
			{
				for (int pc1 = state.pcount1; 0 < pc1; --pc1)
				{
					z0 = Prim.Z2I(lhs[l]);
					r0 = Prim.Z2I(rhs[r]);
					--r;
					state.ipfnR = true;
					zok = (z0 == r0);
					int pc0 = state.pcount0;
					do
					{
						ztog = zok;
						z0 = Prim.Z2I(lhs[l]);
						r0 = Prim.Z2I(rhs[r]);
						--r;
						state.ipfnR = true;
						zok = (z0 == r0);
						zbit = zok;
						state.ipfnR = false;
						// With left 4 against right 1, 4, 6, the seed is false, then true || false
						// gives true, then false || true keeps true.
						zok = (zbit || ztog);
					} while (0 < --pc0);
					zValues[z] = zok;
					--z;
					if (apl.DATTN())
						return;
					r += rInc2;
				}
				l += lInc3;
				r += rInc3;
				z += zInc2;
			}
			lFcs.px = l;
			rFcs.px = r;
			zFcs.px = z;
		}       

		////////////////////////////////////////////////////////////////////

		internal static void ScexFn1041(ScexState state)
		{
			Apl apl = state.Apl;
			ScexFcs lFcs = state.lfcs;
			ScexFcs rFcs = state.rfcs;
			ScexFcs zFcs = state.zfcs;
			int l = lFcs.px;
			int r = rFcs.px;
			int z = zFcs.px;
			int rInc1 = rFcs.inc1 + 1;
			int zInc1 = zFcs.inc1 + 1;
			int rInc2 = rFcs.inc2;
			int zInc2 = zFcs.inc2;
			int lInc3 = lFcs.inc3;
			int rInc3 = rFcs.inc3;
			byte[] lhs = lFcs.z;
			byte[] rhs = rFcs.z;
			BoolArray zValues = zFcs.b;
			int z0, r0;
			bool zok;
			int pc2;

			for (pc2 = state.pcount2; 0 < pc2; --pc2)
			{
				for (int pc1 = state.pcount1; 0 < pc1; --pc1)
				{
					z0 = Prim.Z2I(lhs[l]);
					--l;
					r0 = Prim.Z2I(rhs[r]);
					r += rInc1;
					state.ipfnR = true;
					zok = (z0 == r0);
					zValues[z] = zok;
					z += zInc1;
					if (apl.DATTN())
						return;
					r += rInc2;
				}
				l += lInc3;
				r += rInc3;
				z += zInc2;
			}
			lFcs.px = l;
			rFcs.px = r;
			zFcs.px = z;
		}

		////////////////////////////////////////////////////////////////////

		internal static void ScexFn1042(ScexState state)
		{
			Apl apl = state.Apl;
			ScexFcs lFcs = state.lfcs;
			ScexFcs rFcs = state.rfcs;
			ScexFcs zFcs = state.zfcs;
			int l = lFcs.px;
			int r = rFcs.px;
			int z = zFcs.px;
			int rInc1 = rFcs.inc1 + 1;
			int zInc1 = zFcs.inc1 + 1;
			int rInc2 = rFcs.inc2;
			int zInc2 = zFcs.inc2;
			int lInc3 = lFcs.inc3;
			int rInc3 = rFcs.inc3;
			byte[] lhs = lFcs.z;
			byte[] rhs = rFcs.z;
			BoolArray zValues = zFcs.b;
			bool zbit;
			int z0, r0;
			bool ztog, zok;
			int pc2;

			for (pc2 = state.pcount2; 0 < pc2; --pc2)
			{
				for (int pc1 = state.pcount1; 0 < pc1; --pc1)
				{
					z0 = Prim.Z2I(lhs[l]);
					r0 = Prim.Z2I(rhs[r]);
					r += rInc1;
					state.ipfnR = true;
					zok = (z0 == r0);
					int pc0 = state.pcount0;
					do
					{
						ztog = zok;
						z0 = Prim.Z2I(lhs[l]);
						r0 = Prim.Z2I(rhs[r]);
						r += rInc1;
						state.ipfnR = true;
						zok = (z0 == r0);
						zbit = zok;
						state.ipfnR = false;
						zok = (zbit || ztog);
					} while (0 < --pc0);
					zValues[z] = zok;
					z += zInc1;
					if (apl.DATTN())
						return;
					r += rInc2;
				}
				l += lInc3;
				r += rInc3;
				z += zInc2;
			}
			lFcs.px = l;
			rFcs.px = r;
			zFcs.px = z;
		}

		////////////////////////////////////////////////////////////////////

		internal static void ScexFn1043(ScexState state)
		{
			Apl apl = state.Apl;
			ScexFcs lFcs = state.lfcs;
			ScexFcs rFcs = state.rfcs;
			ScexFcs zFcs = state.zfcs;
			int l = lFcs.px;
			int r = rFcs.px;
			int z = zFcs.px;
			int rInc2 = rFcs.inc2;
			int zInc2 = zFcs.inc2;
			int lInc3 = lFcs.inc3;
			int rInc3 = rFcs.inc3;
			byte[] lhs = lFcs.z;
			char[] rhs = rFcs.c;
			BoolArray zValues = zFcs.b;
			bool zbit;
			int z0, r0;
			bool ztog, zok;
			int pc2;

			for (pc2 = state.pcount2; 0 < pc2; --pc2)
			{
				for (int pc1 = state.pcount1; 0 < pc1; --pc1)
				{
					z0 = Prim.Z2I(lhs[l]);
					r0 = Prim.C2I(rhs[r]);
					--r;
					state.ipfnR = true;
					zok = (z0 == r0);
					int pc0 = state.pcount0;
					do
					{
						ztog = zok;
						z0 = Prim.Z2I(lhs[l]);
						r0 = Prim.C2I(rhs[r]);
						--r;
						state.ipfnR = true;
						zok = (z0 == r0);
						zbit = zok;
						state.ipfnR = false;
						zok = (zbit || ztog);
					} while (0 < --pc0);
					zValues[z] = zok;
					--z;
					if (apl.DATTN())
						return;
					r += rInc2;
				}
				l += lInc3;
				r += rInc3;
				z += zInc2;
			}
			lFcs.px = l;
			rFcs.px = r;
			zFcs.px = z;
		}

		////////////////////////////////////////////////////////////////////

		internal static void ScexFn1044(ScexState state)
		{
			Apl apl = state.Apl;
			ScexFcs lFcs = state.lfcs;
			ScexFcs rFcs = state.rfcs;
			ScexFcs zFcs = state.zfcs;
			int l = lFcs.px;
			int r = rFcs.px;
			int z = zFcs.px;
			int rInc2 = rFcs.inc2;
			int zInc2 = zFcs.inc2;
			int lInc3 = lFcs.inc3;
			int rInc3 = rFcs.inc3;
			byte[] lhs = lFcs.z;
			char[] rhs = rFcs.c;
			BoolArray zValues = zFcs.b;
			int z0, r0;
			bool zok;
			int pc2;

			for (pc2 = state.pcount2; 0 < pc2; --pc2)
			{
				for (int pc1 = state.pcount1; 0 < pc1; --pc1)
				{
					z0 = Prim.Z2I(lhs[l]);
					--l;
					r0 = Prim.C2I(rhs[r]);
					--r;
					state.ipfnR = true;
					zok = (z0 == r0);
					zValues[z] = zok;
					--z;
					if (apl.DATTN())
						return;
					r += rInc2;
				}
				l += lInc3;
				r += rInc3;
				// Between planes the operands jump by their inc3 and the result by inc2, on top of
				// the per-element steps.
				z += zInc2;
			}
			lFcs.px = l;
			rFcs.px = r;
			zFcs.px = z;
		}

		////////////////////////////////////////////////////////////////////

		internal static void ScexFn1045(ScexState state)
		{
			Apl apl = state.Apl;
			ScexFcs lFcs = state.lfcs;
			ScexFcs rFcs = state.rfcs;
			ScexFcs zFcs = state.zfcs;
			int l = lFcs.px;
			int r = rFcs.px;
			int z = zFcs.px;
			int rInc1 = rFcs.inc1 + 1;
			int zInc1 = zFcs.inc1 + 1;
			int rInc2 = rFcs.inc2;
			int zInc2 = zFcs.inc2;
			int lInc3 = lFcs.inc3;
			int rInc3 = rFcs.inc3;
			byte[] lhs = lFcs.z;
			char[] rhs = rFcs.c;
			BoolArray zValues = zFcs.b;
			int z0, r0;
			bool zok;
			int pc2;

			for (pc2 = state.pcount2; 0 < pc2; --pc2)
			{
				for (int pc1 = state.pcount1; 0 < pc1; --pc1)
				{
					z0 = Prim.Z2I(lhs[l]);
					--l;
					r0 = Prim.C2I(rhs[r]);
					r += rInc1;
					state.ipfnR = true;
					zok = (z0 == r0);
					zValues[z] = zok;
					z += zInc1;
					if (apl.DATTN())
						return;
					r += rInc2;
				}
				l += lInc3;
				r += rInc3;
				z += zInc2;
			}
			lFcs.px = l;
			rFcs.px = r;
			zFcs.px = z;
		}

		////////////////////////////////////////////////////////////////////

		internal static void ScexFn1046(ScexState state)
		{
			Apl apl = state.Apl;
			ScexFcs lFcs = state.lfcs;
			ScexFcs rFcs = state.rfcs;
			ScexFcs zFcs = state.zfcs;
			int l = lFcs.px;
			int r = rFcs.px;
			int z = zFcs.px;
			int rInc1 = rFcs.inc1 + 1;
			int zInc1 = zFcs.inc1 + 1;
			int rInc2 = rFcs.inc2;
			int zInc2 = zFcs.inc2;
			int lInc3 = lFcs.inc3;
			int rInc3 = rFcs.inc3;
			byte[] lhs = lFcs.z;
			char[] rhs = rFcs.c;
			BoolArray zValues = zFcs.b;
			bool zbit;
			int z0, r0;
			bool ztog, zok;
			int pc2;

			for (pc2 = state.pcount2; 0 < pc2; --pc2)
			{
				for (int pc1 = state.pcount1; 0 < pc1; --pc1)
				{
					z0 = Prim.Z2I(lhs[l]);
					r0 = Prim.C2I(rhs[r]);
					r += rInc1;
					state.ipfnR = true;
					zok = (z0 == r0);
					int pc0 = state.pcount0;
					do
					{
						ztog = zok;
						z0 = Prim.Z2I(lhs[l]);
						r0 = Prim.C2I(rhs[r]);
						r += rInc1;
						state.ipfnR = true;
						zok = (z0 == r0);
						zbit = zok;
						state.ipfnR = false;
						zok = (zbit || ztog);
					} while (0 < --pc0);
					zValues[z] = zok;
					z += zInc1;
					if (apl.DATTN())
						return;
					r += rInc2;
				}
				l += lInc3;
				r += rInc3;
				z += zInc2;
			}
			lFcs.px = l;
			rFcs.px = r;
			zFcs.px = z;
		}

		////////////////////////////////////////////////////////////////////

		internal static void ScexFn1047(ScexState state)
		{
			Apl apl = state.Apl;
			ScexFcs lFcs = state.lfcs;
			ScexFcs rFcs = state.rfcs;
			ScexFcs zFcs = state.zfcs;
			int l = lFcs.px;
			int r = rFcs.px;
			int z = zFcs.px;
			int rInc2 = rFcs.inc2;
			int zInc2 = zFcs.inc2;
			int lInc3 = lFcs.inc3;
			int rInc3 = rFcs.inc3;
			byte[] lhs = lFcs.z;
			byte[] rhs = rFcs.z;
			BoolArray zValues = zFcs.b;
			int z0, r0;
			bool z1;
			int pc2;

			for (pc2 = state.pcount2; 0 < pc2; --pc2)
			{
				for (int pc1 = state.pcount1; 0 < pc1; --pc1)
				{
					z0 = Prim.Z2I(lhs[l]);
					--l;
					r0 = Prim.Z2I(rhs[r]);
					--r;
					state.ipfnR = true;
					z1 = (z0 != r0);
					zValues[z] = z1;
					--z;
					if (apl.DATTN())
						return;
					r += rInc2;
				}
				l += lInc3;
				r += rInc3;
				z += zInc2;
			}
			lFcs.px = l;
			rFcs.px = r;
			zFcs.px = z;
		}

		////////////////////////////////////////////////////////////////////

		internal static void ScexFn1048(ScexState state)
		{
			Apl apl = state.Apl;
			ScexFcs lFcs = state.lfcs;
			ScexFcs rFcs = state.rfcs;
			ScexFcs zFcs = state.zfcs;
			int l = lFcs.px;
			int r = rFcs.px;
			int z = zFcs.px;
			int rInc2 = rFcs.inc2;
			int zInc2 = zFcs.inc2;
			int lInc3 = lFcs.inc3;
			int rInc3 = rFcs.inc3;
			byte[] lhs = lFcs.z;
			byte[] rhs = rFcs.z;
			BoolArray zValues = zFcs.b;
			bool zbit;
			int z0, r0;
			bool ztog, zok;
			int pc2;

			for (pc2 = state.pcount2; 0 < pc2; --pc2)
			{
				for (int pc1 = state.pcount1; 0 < pc1; --pc1)
				{
					z0 = Prim.Z2I(lhs[l]);
					r0 = Prim.Z2I(rhs[r]);
					--r;
					state.ipfnR = true;
					zok = (z0 != r0);
					int pc0 = state.pcount0;
					do
					{
						ztog = zok;
						z0 = Prim.Z2I(lhs[l]);
						r0 = Prim.Z2I(rhs[r]);
						--r;
						state.ipfnR = true;
						zok = (z0 != r0);
						zbit = zok;
						state.ipfnR = false;
						// Left 3 against right 3, 3, 8 gives false, false, then true, so the group
						// stores true; if all three were 3 it would store false.
						zok = (zbit || ztog);
					} while (0 < --pc0);
					zValues[z] = zok;
					--z;
					if (apl.DATTN())
						return;
					r += rInc2;
				}
				l += lInc3;
				r += rInc3;
				z += zInc2;
			}
			lFcs.px = l;
			rFcs.px = r;
			zFcs.px = z;
		}

		////////////////////////////////////////////////////////////////////

		internal static void ScexFn1049(ScexState state)
		{
			Apl apl = state.Apl;
			ScexFcs lFcs = state.lfcs;
			ScexFcs rFcs = state.rfcs;
			ScexFcs zFcs = state.zfcs;
			int l = lFcs.px;
			int r = rFcs.px;
			int z = zFcs.px;
			int rInc1 = rFcs.inc1 + 1;
			int zInc1 = zFcs.inc1 + 1;
			int rInc2 = rFcs.inc2;
			int zInc2 = zFcs.inc2;
			int lInc3 = lFcs.inc3;
			int rInc3 = rFcs.inc3;
			byte[] lhs = lFcs.z;
			byte[] rhs = rFcs.z;
			BoolArray zValues = zFcs.b;
			int z0, r0;
			bool zok;
			int pc2;

			for (pc2 = state.pcount2; 0 < pc2; --pc2)
			{
				for (int pc1 = state.pcount1; 0 < pc1; --pc1)
				{
					z0 = Prim.Z2I(lhs[l]);
					--l;
					r0 = Prim.Z2I(rhs[r]);
					r += rInc1;
					state.ipfnR = true;
					zok = (z0 != r0);
					zValues[z] = zok;
					z += zInc1;
					if (apl.DATTN())
						return;
					r += rInc2;
				}
				l += lInc3;
				r += rInc3;
				z += zInc2;
			}
			// As in every kernel here, the write-back runs only when both loops complete without
			// an attention return.
			lFcs.px = l;
			rFcs.px = r;
			zFcs.px = z;
		}
	}
}
