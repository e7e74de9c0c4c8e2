/*
 * Maps reduce, scan and related X symbols to new Code nodes, and lists the control-structure
 * keywords that emit code with an argument. GenCode is a single switch: some cases build their
 * node around the Prim.DSF passed in through CodeArgs, and the rest take no argument. IA gives
 * combinable flags for the kind of call expected, and KWXA numbers the argument-taking keywords.
 */
using System;
using System.Runtime.InteropServices;
using BrideTo.Data;
using AlbeTix.Common.Helpers;
using System.Runtime.CompilerServices;

namespace BrideTo.Core
{
    internal partial class Parser
	{
		internal partial class Wae
		{
			// 
			// Unique Function per X symbol
			// 
			private delegate int WaeDelegate(IA flags, Node node);

			// 
			// X Symbols
			// 
			internal static Code GenCode(X x, ref CodeArgs args)
			{
				// Each case builds a fresh node, so callers never share a Code instance between
				// two uses.
				switch (x)
				{
					// The XREDP*, XSCNP* and XDREDP* cases wrap args.sfn; every XREDG* and XSCNG*
					// case ignores args.
					case X.XREDPFN: return new Code.XREDPFN(args.sfn);
					case X.XREDPA: return new Code.XREDPA(args.sfn);
					case X.XREDPF: return new Code.XREDPF(args.sfn);
					case X.XSCNPFN: return new Code.XSCNPFN(args.sfn);
					case X.XSCNPF: return new Code.XSCNPF(args.sfn);
					case X.XSCNPA: return new Code.XSCNPA(args.sfn);
					case X.XREDGL: return new Code.XREDGL();
					case X.XREDGE: return new Code.XREDGE();
					case X.XREDGIL: return new Code.XREDGIL();
					case X.XREDGIA: return new Code.XREDGIA();
					case X.XREDGIF: return new Code.XREDGIF();
					case X.XSCNGL: return new Code.XSCNGL();
					case X.XSCNGE: return new Code.XSCNGE();
					case X.XSCNGIL: return new Code.XSCNGIL();
					case X.XSCNGIA: return new Code.XSCNGIA();
					case X.XSCNGIF: return new Code.XSCNGIF();
					case X.XDREDP: return new Code.XDREDP(args.sfn);
					case X.XDREDPA: return new Code.XDREDPA(args.sfn);
					case X.XDREDPF: return new Code.XDREDPF(args.sfn);
					// Any X value without a case here, including any later addition to X, ends in
					// a SystemError rather than a null Code.
					default: throw new SystemError($"waej2600.GenCode unexpected case X.{x}");
				}
			}

			/// <summary>
			/// Carries the optional inputs for GenCode by ref, so the struct is not copied on each
			/// call.
			/// </summary>
			[StructLayout(LayoutKind.Auto)]
			internal struct CodeArgs
			{
				/// <summary>
				/// Only the cases that take a function read this field; for the others it may be
				/// left at its default.
				/// </summary>
				public Prim.DSF sfn;
			}

			/// <summary>
			/// These are bit flags and can be combined: DYADIC | AXIS is 9, an expected dyadic call
			/// with an axis operand.
			/// </summary>
			[Flags]
			enum IA
			{
				NONE = 0,   // no args
				DYADIC = 1, // expecting dyadic call
				MONADIC = 2, // expecting monadic call
				LOCAT = 4, // expecting object location
				AXIS = 8, // expecting axis operand
			}

			#region KWXA

			/// <summary>
			/// Values are implicit and follow declaration order from 0, so AND is 0, ANDIF is 1 and
			/// CATCH is 5. The attributes carry metadata only and do not change any value, so
			/// inserting a member renumbers every member after it.
			/// </summary>
			[DevComp("Control Structures", "Keyword XCODE Emission - with Argument", true, 2)]
			internal enum KWXA
			{
				[DevStatus("CodeBy: Morgan", "Done")]
				AND,

				[DevStatus("CodeBy: Morgan", "Done")]
				ANDIF,

				[DevStatus("CodeBy: Morgan", "Done")]
				ASSERT,

				[DevStatus("CodeBy: Morgan", "Done")]
				CASE,

				[DevStatus("CodeBy: Morgan", "Done")]
				CASELIST,

				[DevStatus("CodeBy: Morgan", "Done")]
				CATCH,

				[DevStatus("CodeBy: Morgan", "Done")]
				CATCHIF,

				/// <summary>
				/// CHOOSE, at value 7, is one of eight members here (with FAIL, IFTEST, LOC, PASS,
				/// RES, TEST and THEN) marked DevSkip.This rather than with a DevStatus.
				/// </summary>
				[DevItem(DevSkip.This)]
				CHOOSE,

				[DevStatus("CodeBy: Morgan", "Done")]
				COLON,

				[DevStatus("CodeBy: Morgan", "Done")]
				CONTINUEIF,

				[DevStatus("CodeBy: Morgan", "Done")]
				DEBUG,

				[DevStatus("CodeBy: Morgan", "Done")]
				DEF,

				[DevStatus("CodeBy: Morgan", "Done")]
				ELSEIF,

				[DevStatus("CodeBy: Morgan", "Done")]
				EX,

				[DevItem(DevSkip.This)]
				FAIL,

				[DevStatus("CodeBy: Morgan", "Done")]
				FOR,

				[DevStatus("CodeBy: Morgan", "Done")]
				FOREACH,

				[DevStatus("CodeBy: Morgan", "Done")]
				GOTO,

				[DevStatus("CodeBy: Morgan", "Done")]
				IF,

				[DevStatus("CodeBy: Morgan", "Done")]
				IFDEBUG,

				[DevItem(DevSkip.This)]
				IFTEST,

				[DevStatus("CodeBy: Morgan", "Done")]
				IN,

				[DevStatus("CodeBy: Morgan", "Done")]
				LEAVEIF,

				[DevStatus("CodeBy: Morgan", "Done")]
				LEFTARROW,

				[DevStatus("CodeBy: Morgan", "Done")]
				LIKE,

				[DevItem(DevSkip.This)]
				LOC,

				[DevStatus("CodeBy: Morgan", "Done")]
				OR,

				[DevStatus("CodeBy: Morgan", "Done")]
				ORIF,

				[DevItem(DevSkip.This)]
				PASS,

				[DevStatus("CodeBy: Morgan", "Done")]
				REGION,

				[DevItem(DevSkip.This)]
				RES,

				[DevStatus("CodeBy: Morgan", "Done")]
				RETURN,

				[DevStatus("CodeBy: Morgan", "Done")]
				RETURNIF,

				[DevStatus("CodeBy: Morgan", "Done")]
				SELECT,

				[DevItem(DevSkip.This)]
				TEST,

				/// <summary>
				/// THEN sits in this enum even though KWDef tracks THEN through its own regionEnd
				/// mask.
				/// </summary>
				[DevItem(DevSkip.This)]
				THEN,

				[DevStatus("CodeBy: Morgan", "Done")]
				TRACE,

				[DevStatus("CodeBy: Morgan", "Done")]
				TRY,

				[DevStatus("CodeBy: Morgan", "Done")]
				TRYALL,

				[DevStatus("CodeBy: Morgan", "Done")]
				UNTIL,

				[DevStatus("CodeBy: Morgan", "Done")]
				VERIFY,

				[DevStatus("CodeBy: Morgan", "Done")]
				WHILE,

			}

			#endregion KWXA
		}
	}
}
