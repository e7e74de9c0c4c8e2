using System;
using System.Diagnostics;
using System.Linq;
using BrideTo.Data;

namespace BrideTo.Core
{
    internal partial class Parser
    {
		internal partial class Wae
		{
			#region waej0300

			[DevStatus(PN.PJ0300, Author: "CodeBy: Sam", Status: "Done")]
			[DevStatus(KW.LEFTARROW, Author: "CodeBy: Sam", Status: "Done")]
			private int waej0300(IA b, Node a)
			{

				var t1t = a.x1.SIT;
				if (t1t == SIT.CC) // COLLATERAL CONTROL CHARACTER
				{
					Walk(IA.NONE, a.x2);
					Emit(new Code.XGOTON());

					// In the last statement of an FNEX stack entry an XEOSEN follows the branch as
					// well.
					if (is_last_statement_ && apl.Si.Type == SiType.FNEX)
						Emit(new Code.XEOSEN());

					// The walked target leaves one value on the stack and the emitted code
					// consumes it, hence the decrement; the same holds for each ptw.vvp -= 1
					// below.
					ptw.vvp -= 1;
				}
				else if (t1t == SIT.KW) // KEYWORD
				{
					KW xkw = a.x1.token.KW;
					switch (xkw)
					{
						case KW.ANDIF:
						case KW.ELSEIF:
						case KW.IF:
						case KW.ORIF:
						case KW.UNTIL:
						case KW.WHILE:
						case KW.RETURNIF:
						case KW.LEAVEIF:
						case KW.CONTINUEIF:
						case KW.AND:
						case KW.OR:

							// Sisters: IF ANDIF ELSEIF ENDIF ENDWHILE ORIF UNTIL WHILE RETURNIF LEAVEIF CONTINUEIF
							Walk(IA.NONE, a.x2);
							Emit(new Code.XCSBTF());
							// The slot after XCSBTF is always filled, with XNOP when the block
							// gives no continuation, so every conditional keyword emits the same
							// number of codes after its condition.
							Emit(apl.Si.Block.ConditionalCont() ?? new Code.XNOP()); // Jump to start of while loop if necessary
							ptw.vvp -= 1;
							break;

						case KW.PASSTHRU: // the parser will handle this
							break;

						case KW.CATCHIF:
							if (apl.csTryNodeElxParent())
								Emit(new Code.XCSTRYLEAVE());
							Walk(IA.NONE, a.x2);
							Emit(new Code.XCSBTF());
							Emit(new Code.XNOP());
							ptw.vvp -= 1;
							break;

						case KW.CATCH:  // Note: TRYALL code generation is done without a node and is primarily the responsibility of the try code.
							if (apl.csTryNodeElxParent())
								Emit(new Code.XCSTRYLEAVE());
							Walk(IA.NONE, a.x2);
							Emit(new Code.XCSCATCH()); // See also XCSTRYLATER :CATCHALL and :CATCH
							ptw.vvp -= 1;
							break;

						case KW.SELECT:
							Walk(IA.NONE, a.x2);
							Emit(new Code.XCSSELECT());
							ptw.vvp -= 1;
							break;

						case KW.CASE:
							Walk(IA.NONE, a.x2);
							Emit(new Code.XCSCASE());
							ptw.vvp -= 1;
							break;

						case KW.CASELIST:
							Walk(IA.NONE, a.x2);
							Emit(new Code.XCSCASELIST());
							ptw.vvp -= 1;
							break;

						case KW.LIKE:
							Walk(IA.NONE, a.x2);
							Emit(new Code.XCSLIKE());
							ptw.vvp -= 1;
							break;

						case KW.GOTO:
							Walk(IA.NONE, a.x2);
							Emit(new Code.XGOTON());

							if (is_last_statement_ && apl.Si.Type == SiType.FNEX)
								Emit(new Code.XEOSEN());

							ptw.vvp -= 1;
							break;

						case KW.FOR:
							// No code is emitted here: walking the assignment under FOR must
							// itself produce XCSFOR as the first code, and ptw.vvp is left as the
							// walk leaves it.
							Walk(IA.NONE, a.x2);
							if (codes[0].X != X.XCSFOR) throw Syntax(a); // several names without parentheses make a strand
							Debug.Assert(codes[0].X == X.XCSFOR);
							break;

						case KW.FOREACH:
							Walk(IA.NONE, a.x2);
							if (codes[0].X != X.XCSFOREACH) throw Syntax(a); // several names without parentheses make a strand
							Debug.Assert(codes[0].X == X.XCSFOREACH);
							break;

						case KW.TRY:
							Walk(IA.NONE, a.x2);
							Emit(new Code.XCSTRY());
							ptw.vvp -= 1;
							break;

						case KW.TRYALL:
							// TRYALL emits the TRY code followed by the same BTF sequence a
							// conditional uses, with XCSTRUE in place of a walked condition.
							Walk(IA.NONE, a.x2);
							Emit(new Code.XCSTRY());
							Emit(new Code.XCSTRUE());
							Emit(new Code.XCSFALSE());
							Emit(new Code.XCSBTF());
							Emit(new Code.XNOP());
							ptw.vvp -= 1;
							break;

						case KW.DEBUG:
							// Outside debug mode this statement emits nothing and ptw.vvp is
							// unchanged, so its expression is never evaluated.
							if (apl.IsDebug)
							{
								Emit(new Code.XCSDEBUG());
								Walk(IA.NONE, a.x2);
								Emit(new Code.XEOSN());
								ptw.vvp -= 1;
							}
							break;

						case KW.TRACE:
							// Unlike DEBUG, TRACE emits its code in every mode; XCSDEBUG comes
							// before the expression and the LOG system function is applied after
							// it.
							Emit(new Code.XCSDEBUG());
							Walk(IA.NONE, a.x2);
							Emit(new Code.XCSEOS());
							Emit(new Code.XAQD1(Quad.Def(Q.LOG)));
							Emit(new Code.XCSEOS());
							Emit(new Code.XEOSN());
							ptw.vvp -= 1;
							break;

						case KW.IFDEBUG:
							{
								Emit(new Code.XCSIFDEBUG());
								Walk(IA.NONE, a.x2);
								Emit(new Code.XCSBTF());
								Emit(new Code.XNOP());
								ptw.vvp -= 1;
							}
							break;

						case KW.IFTEST:
							{
								Emit(new Code.XCSIFTEST());
								Walk(IA.NONE, a.x2);
								Emit(new Code.XCSBTF());
								Emit(new Code.XNOP());
								ptw.vvp -= 1;
							}
							break;

						case KW.ASSERT:
							{
								// ASSERT is guarded by XCSDEBUG before the expression; VERIFY
								// below emits the same XCSASSERT without it.
								Emit(new Code.XCSDEBUG());
								Walk(IA.NONE, a.x2);
								Emit(new Code.XCSASSERT());
								ptw.vvp -= 1;
							}
							break;

						case KW.VERIFY:
							{
								Walk(IA.NONE, a.x2);
								Emit(new Code.XCSASSERT());
								ptw.vvp -= 1;
							}
							break;

						case KW.RETURN:
							Walk(IA.NONE, a.x2);
							Emit(new Code.XCSRETURN());
							ptw.vvp -= 1;
							break;

						case KW.TEST:
							Walk(IA.NONE, a.x2);
							Emit(new Code.XCSTEST());
							ptw.vvp -= 1;
							break;

						case KW.FAIL:
							Walk(IA.NONE, a.x2);
							Emit(new Code.XCSTESTCASE());
							ptw.vvp -= 1;
							break;

						case KW.LOC:
							Walk(IA.NONE, a.x2);
							Emit(new Code.XCSLOC());
							ptw.vvp -= 1;
							break;

						case KW.EX:
						case KW.COLON:
						case KW.LEFTARROW:
							{
								Walk(IA.NONE, a.x2);

								// Statement end: XEOSEN in the last statement of an FNEX stack
								// entry, XEOSN otherwise.
								if (is_last_statement_ && apl.Si.Type == SiType.FNEX)
									Emit(new Code.XEOSEN());
								else
									Emit(new Code.XEOSN());

								ptw.vvp -= 1;
							}
							break;

						default:
							// Any keyword not listed is a syntax error; a first item that is
							// neither CC nor KW is an internal error.
							throw Syntax(a);
					}
				}
				else
					throw new SystemError("");

				return 0;
			}
			#endregion

			[DevStatus(PN.PJ0400, Author: "CodeBy: Sam", Status: "Partially done but **MORE** to do"
			)]
			private int waej0400(IA b, Node a)
			{

				var t1t = a.x1.SIT;
				if (SIT.CC == t1t)    // COLLATERAL CONTROL CHARACTER
				{
					Emit(new Code.XNUDE());
				}
				else if (SIT.KW == t1t)   // KEYWORD
				{
					// Keywords in the first group emit no code here and leave ptw.vvp unchanged.
					switch (a.x1.Token.KW)                                        // VV SieType
					{
						case KW.ELSE:             // Type.IF - Wae does not generate code for this
						case KW.ENDFOR:           // Type.FOR - Wae does not generate code for this
						case KW.ENDIF:            // Type.IF - Wae does not generate code for this
						case KW.ENDREPEAT:        // Type.REPEAT ;:UNTIL short hand
						case KW.ENDWHILE:         // Type.WHILE - Wae does not generate code for this
						case KW.END:              // Type.DEF - Wae does not generate code for this
						case KW.LEAVE:            // Sister: LEAVE - Wae does not generate code for this
						case KW.REPEAT:           // Type.REPEAT - Wae does not generate code for this
						case KW.RETURN:           // Sister: RETURN	- Wae does not generate code for this
						case KW.CONTINUE:         // Sister: CONTINUE	- Wae does not generate code for this
						case KW.TRY:              // Sister: :TRY NULL XCSTRY 
						case KW.ENDTRY:           // Sister: :ENDTRY
						case KW.ENDTRYALL:        // Sister: :ENDTRY
						case KW.ENDIFDEBUG:       // Sister: :ENDIFDEBUG
						case KW.NEXTCASE:         // Sister: :NEXTCASE
						case KW.ENDFOREACH:       // Sister: :ENDFOREACH
						case KW.REGION:           // Sister: :REGION
						case KW.ENDREGION:        // Sister: :ENDREGION
						case KW.ENDDEF:           // Sister: :ENDDEF
						case KW.PASSTHRU:         // Sister: :PASSTHRU
							break;

						case KW.CATCHALL:         // Sister: :CATCH XCSTRYLATER	- :TRY Sisters: none?
						case KW.CATCH:            // Sister: :CATCH XCSTRYLATER	- :TRY Sisters: :CATCHALL, :CATCHIF
							// Leaving the try region comes first, when the try node's parent calls
							// for it, before any catch or finally code.
							if (apl.csTryNodeElxParent())
								Emit(new Code.XCSTRYLEAVE());
							break;
						case KW.FINALLY:          // Sister: :FINALLY XFINAL - :TRY Sisters: none?
							if (apl.csTryNodeElxParent())
								Emit(new Code.XCSTRYLEAVE());
							Emit(new Code.XCSFINAL());
							break;

						// These are only used wiith an :ELSEIF, :ELSE, or :ENDIF
						case KW.IFDEBUG:          // Sister: :IFDEBUG XCSIFDEBUG
							{
								Emit(new Code.XCSIFDEBUG());
							}
							break;

						// Without an expression TRYALL emits only XCSTRUE, XCSFALSE and XCSBTF; XCSTRY
						// is not emitted here.
						case KW.TRYALL:
							Emit(new Code.XCSTRUE());
							Emit(new Code.XCSFALSE());
							Emit(new Code.XCSBTF());
							break;

						default:
							throw Syntax(a);
					}
				}
				else
					throw new SyntaxError("");

				return 0;
			}

			#region waej1000


			[DevStatus(PN.PJ1000, Author: "CodeBy: Sam", Status: "Done")]
			private int waej1000(IA b, Node a)
			{
				if (IsIA(b, IA.LOCAT)) // check to see if left of arrow is not assignable.
					throw Syntax(a);
				int depth;

				char symin = '\0';
				KW kw = KW.Undefined;
				// x2 holds the arrow: a keyword for FOR/FOREACH, otherwise a character. ← is plain
				// assignment, ',' or ⍪ catenates into the name, and any other character is a
				// function assignment.
				var y_x2 = a.x2.token;
				var y_x2_sit = y_x2.sit;
				if (SIT.KW == y_x2_sit)
					kw = y_x2.KW;
				else if (SIT.CC == y_x2_sit)
					symin = y_x2.CC;
				else
					throw Syntax(a.x2);

				// The right side is walked before the names on the left, so its value is already
				// on the stack when the assignment code runs.
				Walk(IA.NONE, a.x3);

				Node n0 = a.x1;
				Node n1 = n0.x1;

				if (KW.Undefined != kw)      // FOR keyword doesn't use symbols 
				{
				}
				else if (symin == 0x2190)    // ← LEFT ARROW
				{
				}
				else if (symin == ',' || symin == 0x236A) // ⍪
				{
					depth = Walk(IA.NONE, a.x1);

					if (depth != 1)
						throw Syntax(a, "Catentate assignment only allowed with one name on left of assignment arrow");

					// Walking the left side pushes each name on nameStack and returns how many;
					// the two counts must agree.
					if (depth != nameStack.Count)
						throw new SystemError("Parser.Wae.waej1000() returned inconsistent nameStack");
					// Catenate and function assignment take exactly one name and pop it from
					// nameStack.
					Emit(new Code.XCATINTO(nameStack.Pop(), symin == 0x236A));  // true == vertical catenation
					return 0;
				}
				else // A real function it seems (Function Assignment)
				{
					depth = Walk(IA.NONE, a.x1);

					if (depth != 1)
						throw Syntax(a, "Functional-assignment only allowed with one name on left of assignment arrow");
					if (depth != nameStack.Count)
						throw new SystemError("Parser.Wae.waej1000() returned inconsistent nameStack");
					Emit(new Code.XFNASSIGN(nameStack.Pop(), symin, 0));   // OLD default to niladic
					return 0;

				}

				depth = Walk(IA.NONE, a.x1);
				if (depth != nameStack.Count)
					throw new SystemError("Parser.Wae.waej1000() returned inconsistent nameStack");

				if (KW.Undefined != kw)  // FOR keyword doesn't use symbols 
				{
					if (KW.FOR == kw)
						Emit(new Code.XCSFOR(nameStack));
					else if (KW.FOREACH == kw)
						Emit(new Code.XCSFOREACH(nameStack));
					else
						throw Syntax(a);
					return 0;
				}

				// Several names make a strand assignment, rejected under EvolNew; one name picks
				// the quad or the plain variable form; zero names is an internal error.
				if (depth > 1)
				{
					if (EvolNew(a))
						throw Evol(a);
					Emit(new Code.XTAGETS(nameStack));
				}
				else if (depth == 1)
				{
					if (nameStack.First.Value.IsQuad)
						Emit(new Code.XTAGETSQ(nameStack));
					else
						Emit(new Code.XTAGETSV(nameStack));
				}
				else
					throw new SystemError("Parser.waej1000() encountered invalid nameStack count");

				return 0;
			}





			private int waej1100sub1(Node a)
			{
				Sym? sym;
				SIT x1xSIT = a.x1.x1.SIT;
				if (SIT.QNUM == x1xSIT)    // QUAD NAME
				{
					QDef qDef = a.x1.x1.token.QDef;

					if (qDef.type == QT.Var)
						sym = qDef.sym;
					else
						throw Syntax(a);
				}
				else
					sym = a.x1.x1.token.Sym;

				// ptw.vvp is saved before the index list is walked and restored after XSUBGETS, so
				// the index values leave the count unchanged; the count returned by the walk is
				// passed to XSUBGETS.
				int vvp_save = ptw.vvp;
				Emit(new Code.XSUBGETS(sym, Walk(IA.NONE, a.x2)));
				ptw.vvp = vvp_save;
				return 0;
			}



			[DevStatus(PN.PJ1200, Author: "CodeBy: Sam", Status: "Done")]
			private int waej1200(Parser.Wae.IA b, Parser.Node a)
			{
				if (IsIA(b, Parser.Wae.IA.LOCAT)) // check to see if left of arrow is not assignable.
					throw Syntax(a);

				Sym? sym = null;
				SIT x1xSIT = a.x1.SIT;

				if (SIT.QNUM == x1xSIT)    // QUAD NAME
				{
					QDef qDef = a.x1.token.QDef;
					if (qDef.type == QT.Var)
						sym = qDef.sym;
					else
						throw Syntax(a);
				}
				else
					sym = a.x1.token.Sym;

				// The value is walked first and ptw.vvp saved after it, so restoring it later
				// drops only the index values from the count.
				Walk(IA.NONE, a.x4);
				int vvp_safe = ptw.vvp;
				int depth = Walk(IA.NONE, a.x2);
				char symChar = a.x3.token.CC;

				// ← stores into the indexed elements; any other character assigns through that
				// function, given the index count.
				if (symChar == 0x2190)    // ← LEFT ARROW
					Emit(new Code.XSUBGETS(sym, depth));
				else
					Emit(new Code.XFNASSIGN(sym, symChar, depth));

				// Code above should have needed the vvp before the Subscript/Axis resolution so we restore ptw.vvp here

				ptw.vvp = vvp_safe;
				return 0;
			}

			#endregion

			[DevStatus(PN.PJ3400, Author: "CodeBy: Sam", Status: "Done")]
			private int waej3400(IA b, Node a)
			{
				// eil is passed by ref to the LOC codes below, which can change it; this copy
				// keeps its value from before that call, so each INV code is built with the
				// starting eil.
				int eilCopy = eil;
				switch (a.x1.SIT)
				{
					case SIT.CC:  // COLLATERAL CONTROL CHARACTER | Divider, initialize
						{
							char cc = a.x1.token.CC;
							// LOCAT marks a function inside a selective-assignment target. Each
							// LOC case raises ptw.vvp by one and adds minus its operand count to
							// deltaVVP_: 1 monadic, 2 dyadic, one more with an axis. For example,
							// dyadic with axis gives ++vvp and deltaVVP_ -3.
							switch (b & (IA.DYADIC | IA.MONADIC | IA.LOCAT | IA.AXIS))   // Cula CHAR unless Whole/Subset
							{
								case (IA.DYADIC | IA.LOCAT):     // CASE: Whole Or Subset Of Dyadic Assignable CHAR
									if (0x2283 == cc)    // ⊃
									{
										wholeSubset_ = 'w';     // Whole
										Emit(new Code.XSSPICKLOC(ref eil));
										++ptw.vvp;
										EmitXssInv(new Code.XSSPICKINV(eilCopy));
										deltaVVP_ += -2;
									}
									else
									{
										wholeSubset_ = 's';     // Subset
										Emit(new Code.XSSAPDLOC(cc, ref eil));
										++ptw.vvp;
										EmitXssInvPop(2);
										deltaVVP_ += -2;
									}
									break;

								case (IA.MONADIC | IA.LOCAT):     // CASE: Whole Or Subset Of Monadic Assignable CHAR

									char z = 'A';  // xx for cc
									// Which character means FIRST or ENLIST depends on the
									// evolution level: ⊃ is FIRST only under EvolOld, ↑ and ∊ only
									// under EvolNew. Every other character falls to the generic
									// monadic subset code.
									switch (cc) // Option Evolve
									{
										case '⊃': if (apl.EvolOld()) z = 'F'; break;  // FIRST
										case '↑': if (apl.EvolNew()) z = 'F'; break;  // FIRST

										case '∊': if (apl.EvolNew()) z = 'E'; break;  // ENLIST
									}

									switch (z)
									{
										case 'F':   // FIRST
											wholeSubset_ = 'w';     // Whole Array

											Emit(new Code.XSSFIRSTLOC(ref eil));
											++ptw.vvp;
											EmitXssInv(new Code.XSSFIRSTINV(eilCopy));
											deltaVVP_ += -1;
											break;

										case 'E':   // ENLIST
											wholeSubset_ = 's';     // Subset
											Emit(new Code.XSSENLISTLOC(ref eil));
											++ptw.vvp;
											EmitXssInv(new Code.XSSENLISTINV(eilCopy));
											deltaVVP_ += -1;
											break;

										default:
											wholeSubset_ = 's';     // Subset
											Emit(new Code.XSSAPMLOC(cc, ref eil));
											++ptw.vvp;
											EmitXssInvPop(1);
											deltaVVP_ += -1;
											break;
									}
									break;

								case (IA.DYADIC | IA.LOCAT | IA.AXIS):     // CASE: Whole Or Subset Of Dyadic With Axis Assignable CHAR

									if (0x2283 == cc)    // ⊃
									{
										wholeSubset_ = 'w';     // Whole
										Emit(new Code.XSSPICKALOC(ref eil));
										++ptw.vvp;
										EmitXssInv(new Code.XSSPICKAINV(eilCopy));
										deltaVVP_ += -3;
									}
									else
									{
										wholeSubset_ = 's';     // Subset
										Emit(new Code.XSSAPDALOC(cc, ref eil));
										++ptw.vvp;
										EmitXssInvPop(3);
										deltaVVP_ += -3;
									}
									break;

								case (IA.MONADIC | IA.LOCAT | IA.AXIS):     // CASE: Whole Or Subset Of Monadic With Axis Assignable CHAR

									char xsa1 = 'A';  // xx for cc
									switch (cc) // Option Evolve
									{
										case '⊃': if (apl.EvolOld()) xsa1 = 'F'; break;  // FIRST
										case '↑': if (apl.EvolNew()) xsa1 = 'F'; break;  // FIRST

										case '∊': if (apl.EvolNew()) xsa1 = 'E'; break;  // ENLIST
									}

									switch (xsa1)
									{
										case 'F':   // FIRST
											throw Nonce(a);

										case 'E':     // ENLIST
											throw Nonce(a);

										default:
											wholeSubset_ = 's';     // Subset

											Emit(new Code.XSSAPMALOC(cc, ref eil));
											++ptw.vvp;
											EmitXssInvPop(2);
											deltaVVP_ += -2;
											break;
									}
									break;

								// Without LOCAT the count follows the values consumed: monadic
								// replaces one value so ptw.vvp stays, dyadic takes two to one
								// (-1), dyadic with axis three to one (-2), monadic with axis two
								// to one (-1).
								case IA.MONADIC:
									// A character found in Prim.mmap is emitted with its mapped
									// function; any other goes by character through XAPM. The
									// dyadic cases use dmap the same way.
									if (Prim.mmap.TryGetValue(cc, out Prim.MSF mprim))
										Emit(new Code.XASPM(mprim));
									else
										Emit(new Code.XAPM(cc));
									break;

								case IA.DYADIC:
									if (Prim.dmap.TryGetValue(cc, out Prim.DSF prim))
										Emit(new Code.XASPD(prim));
									else
										Emit(new Code.XAPD(cc));
									--ptw.vvp;
									break;

								case IA.DYADIC | IA.AXIS:
									if (Prim.dmap.TryGetValue(cc, out Prim.DSF aprim))
										Emit(new Code.XASPDA(aprim));
									else
										Emit(new Code.XAPDA(cc));
									ptw.vvp -= 2;
									break;

								case IA.MONADIC | IA.AXIS:
									// A mapped monadic primitive has no axis form here, so only
									// unmapped characters reach XAPMA.
									if (Prim.mmap.TryGetValue(cc, out _))
										throw Nonce(a);
									else
										Emit(new Code.XAPMA(cc));
									--ptw.vvp;
									break;

								default:
									throw Nonce(a);
							}
						}break;

					case SIT.SYM:  // SYMBOL or quad name - naked data on either side of statement/dyadic verb
						{
							Sym? sym = a.x1.token.Sym;
							Check(sym);
							switch (b & (IA.DYADIC | IA.MONADIC | IA.LOCAT | IA.AXIS))   // SYMBOL
							{
								case IA.MONADIC:   // CASE: Monadic Symbol
									// A symbol whose code block is a method is called through XAM;
									// any other goes through XAUM.
									if (sym.HasCode && sym.GetCodeBlock().IsMethod)
										Emit(new Code.XAM(sym));
									else
										Emit(new Code.XAUM(sym));
									break;

								case IA.DYADIC:   // CASE: Dyadic Symbol
									Emit(new Code.XAUD(sym));
									--ptw.vvp;
									break;

								default:
									throw Nonce(a);
							}
						}break;

					case SIT.SYMS:  // AN ARRAY OF SYMBOLS - naked data on either side of statement
						{
							SymDef[]? syms = a.x1.token.Syms;
							Check(syms);
							switch (b & (IA.DYADIC | IA.MONADIC | IA.LOCAT | IA.AXIS))   // NIL, MONADIC, DYADIC, MONADIC+AXIS, DYADIC+AXIS
							{
								case IA.MONADIC:
									Emit(new Code.XAUMS(syms));
									break;

								case IA.DYADIC:
									Emit(new Code.XAUDS(syms));
									--ptw.vvp;
									break;

								default:
									throw Nonce(a);
							}
						}break;

					case SIT.QNUM:  // QUAD NAME
						{
							QDef qDef = a.x1.token.QDef;
							Q q = qDef.qnum;
							switch (b & (IA.DYADIC | IA.MONADIC | IA.LOCAT | IA.AXIS))   // NIL, MONADIC, DYADIC, MONADIC+AXIS, DYADIC+AXIS
							{
								case IA.MONADIC:
									if (Q.UCMD == q)
										Emit(new Code.XUCMD());
									else if (Q.TEST == q)
										Emit(new Code.XQDTEST());
									else
									{
										// Inlined system functions return straight from icsMonadic
										// and skip the common return below.
										if ((qDef.sys & QS.Inline) != 0) // it's a function we can inline.
											return icsMonadic(a, q);

										if (qDef.IsMagic)
											Emit(new Code.XAQD1Magic(qDef));
										else
											Emit(new Code.XAQD1(qDef));
									}
									break;

								case IA.DYADIC:
									if (qDef.IsMagic)
										Emit(new Code.XAQD2Magic(qDef));
									else
										Emit(new Code.XAQD2(qDef));
									--ptw.vvp;
									break;

								case IA.MONADIC | IA.AXIS:
									Emit(new Code.XAQD1A(qDef));
									--ptw.vvp;
									break;

								case IA.DYADIC | IA.AXIS:
									Emit(new Code.XAQD2A(qDef));
									ptw.vvp -= 2;
									break;

								case (IA.MONADIC | IA.LOCAT):     // CASE: Whole Or Subset Of Monadic Assignable Quad Name

									if (q == Q.FIRST)
									{
										wholeSubset_ = 'w';     // Whole Array
										Emit(new Code.XSSFIRSTLOC(ref eil));
										++ptw.vvp;
										EmitXssInv(new Code.XSSFIRSTINV(eilCopy));
										deltaVVP_ += -1;
									}
									else if (q == Q.ENLIST)
									{
										wholeSubset_ = 's';     // Subset
										Emit(new Code.XSSENLISTLOC(ref eil));
										++ptw.vvp;
										EmitXssInv(new Code.XSSENLISTINV(eilCopy));
										deltaVVP_ += -1;
									}
									else
									{
										wholeSubset_ = 's';     // Subset
										Emit(new Code.XSSAQD1LOC(qDef, ref eil));
										++ptw.vvp;
										EmitXssInv(new Code.XSSAQD1INV(qDef));
										deltaVVP_ += -1;
									}
									break;

								case (IA.DYADIC | IA.LOCAT):     // CASE: Whole Or Subset Of Dyadic Assignable Quad Name
									wholeSubset_ = 's';     // Subset
									Emit(new Code.XSSAQD2LOC(qDef, ref eil));
									++ptw.vvp;
									EmitXssInvPop(2);
									deltaVVP_ += -2;
									break;

								case (IA.MONADIC | IA.LOCAT | IA.AXIS):     // CASE: Whole Or Subset Of Monadic With Axis Assignable Quad Name
									wholeSubset_ = 's';     // Subset
									Emit(new Code.XSSAQD1ALOC(qDef, ref eil));
									++ptw.vvp;
									EmitXssInvPop(2);
									deltaVVP_ += -2;
									break;

								case (IA.DYADIC | IA.LOCAT | IA.AXIS):     // CASE: Whole Or Subset Of Dyadic  With Axis Assignable Quad Name
									wholeSubset_ = 's';     // Subset
									Emit(new Code.XSSAQD2ALOC(qDef, ref eil));
									++ptw.vvp;
									EmitXssInvPop(3);
									deltaVVP_ += -3;
									break;

								default:
									throw Nonce(a);
							}
						}break;

					default:
						throw Nonce(a);
				}
				return 0;
			}




			private void waejVIDleft(Node a)   // Variable IDentifier
			{
				SIT x_SIT = a.SIT;
				if (SIT.QNUM == x_SIT)    // QUAD NAME
				{
					QDef qdef = a.token.QDef;

					if (qdef.type != QT.Var)
						throw Syntax(a);
					// Assignment targets are only collected on nameStack here; no code is emitted.
					nameStack.Push(qdef.sym);
				}
				else  // NOT A QUAD NAME
				{
					nameStack.Push(a.token.Sym);
				}
			}
			private void waejVIDlocat(Node a)   // Variable IDentifier
			{
				SIT x_sit = a.SIT;
				if (SIT.QNUM == x_sit)    // QUAD NAME
				{
					QDef qDef = a.token.QDef ?? throw new SystemError("waejVIDlocat encountered token with null QDef");
					// Only system variables can be a selective-assignment target here.
					if (qDef.type == QT.Var)  // Only Settable/gettable systems variables
					{
						#region Whole
						var sym = qDef.sym;
						// The current value is fetched first (ptw.vvp +1); XSSGETS is the inverse
						// step that stores the result back into the name.
						Emit(new Code.XFV(sym));       // whole or subset 
						++ptw.vvp;
						EmitXssInv(new Code.XSSGETS(sym));  // nat = nothing as target is here
						deltaVVP_ += -1;  //Minus 1 because no method(s), just syst vars
						#endregion
					}
					else
						throw Syntax(a, "Expected read-write system variable");
				}

				else if (SIT.SYM == x_sit)  // REGULAR SYMBOL
				{
					var sym = a.token.Sym;
					Check(sym);
					if (sym.Kind == SymKind.Var)
					{
						#region Whole
						Emit(new Code.XFV(sym));       // whole or subset
						++ptw.vvp;
						EmitXssInv(new Code.XSSGETS(sym));  // nat = nothing as target is here
						deltaVVP_ += -1;  //Minus 1 because no method(s)
						#endregion
					}
					else
						throw Syntax(a);
				}
				else
					throw Syntax(a);
				// Every path that reaches this line marks the target as the whole array.
				wholeSubset_ = 'w';
			}


			private void waejVIDright(Node a)   // Variable IDentifier ⍝ The part of the parser routine that handles r-value (Right) as opposed to eg ← Left assignment
			{
				SIT x_SIT = a.SIT;
				if (SIT.QNUM == x_SIT)    // QUAD NAME
				{
					QDef qdef = a.token.QDef ?? throw new SystemError("waejVIDright encountered token with null QDef");

					switch (qdef.type)
					{
						case QT.Fn0:  // 0-Valances
									  // For System Functions, we're looking at XQD1

							if ((qdef.sys & QS.Inline) != 0)   // try to inline
							{
								// Inlined niladic calls leave ptw.vvp unchanged in this branch.
								icsNiladic(a, qdef.qnum);		// optimize out inline niladic calls
							}
							else if ((object)qdefNOVALUE == (object)qdef)
							{
								Emit(new Code.XQDNOVALUE());		// codeGen calling the special NOVALUE class
								++ptw.vvp;						// set up stack VVP
							}
							else if (qdef.IsMagic)
							{
								Emit(new Code.XQD1Magic(qdef));     // codeGen for 1-Valence system function calls
								++ptw.vvp;                        // set up stack VVP
							}
							else
							{
								Emit(new Code.XQD1(qdef));			// codeGen for 1-Valence system function calls
								++ptw.vvp;						// set up stack VVP
							}

							break;

						case QT.Var:  // For Variables			// Array <- ⎕CT
																// QT.Fn0 := System Function
																// QT.Var := System Variable

							if ((object)qdefQUAD == (object)qdef)  // Special Case
							{
								Emit(new Code.XQUAD());			// codeGen special case for evaluate input, escape no stack changes
								++ptw.vvp;						// set up stack VVP
							}
							else
							{
								Emit(new Code.XQD2(qdef));		// codeGen
								++ptw.vvp;						// set up stack VVP
							}

							break;

						default:
							throw new SystemError("waejVIDright encountered unexpected QDef.Type QT." + qdef.type.ToString());
					}
				}
				else if (SIT.SYM == x_SIT)    // SYMBOL
				{
					var sym = a.token.Sym;
					Check(sym);
					if (sym.Kind == SymKind.Var)
						Emit(new Code.XFV(sym));
					else
						Emit(new Code.XAUN(sym));			// codeGen for symbol usually a function name (niladic to be long parsed)
					++ptw.vvp;
				}
				else if (SIT.SYMS == x_SIT)   // SYMBOLS (…SYMS)
				{
					SymDef[]? syms = a.token.Syms;
					Check(syms);
					#region Whole
					// The kind of the last name in the list decides between fetching a variable
					// and calling a function.
					var whatIII = syms[syms.Length - 1];
					if (whatIII.Kind == SymKind.Var)
						Emit(new Code.XFVS(syms));       // whole or subset 
					else
						Emit(new Code.XAUNS(syms));
					++ptw.vvp;
					#endregion
				}
				else
					throw Syntax(a);
			}

			private static readonly X[] xeosWhat = [
				X.XEOSN,
				X.XEOSD,
				X.XEOSEN,   // IF - :ELSE 114
				X.XEOSED,   // 115
				X.XEOSQ,    // QUAD 116 
				X.XEOSQ,    // QUAD 117
				X.XEOSC,    // CHAR 118 :DEFAULT
				X.XEOSC,    // 119 :DEFAULT
				X.XEOSCWS,  // CMD 120 :DEFAULT
				X.XEOSCWS,  // 121 :DEFAULT
				X.XEOSV,    // 122 VAR :DEFAULT (Var Only)
				X.XEOSV,    // 123 :DEFAULT (Var Only)
				X.XEOSXN,   // XPR? :DEFAULT - NOP
				X.XEOSXD,   // XD9? :DEFAULT - DROP 1
				X.XEOSIN,   // :VARIABLE :VARIABLE
				X.XEOSID    // :VARIABLE :VARIABLE
				];
		}
    }
}
