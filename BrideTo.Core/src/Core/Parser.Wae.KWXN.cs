/*
 * Lists the control-structure keywords that emit code without an argument, numbered by their order
 * in the enum. Several names also appear in KWXA, but the two enums are separate types with their
 * own numbering.
 */
using AlbeTix.Common.Helpers;
using BrideTo.Data;

namespace BrideTo.Core
{
	internal partial class Parser
	{
		internal partial class Wae
		{
			#region KWXN

			/// <summary>
			/// Values are implicit from 0, so KWXN.CATCH is 0 while KWXA.CATCH is 5; a value must
			/// never be cast from one enum to the other.
			/// </summary>
			[DevComp("Control Structures", "Keyword XCODE Emission - NO Argument", true, 3)]
			internal enum KWXN
			{
				[DevStatus("CodeBy: Morgan", "Done")]
				CATCH,

				[DevStatus("CodeBy: Morgan", "Done")]
				CATCHALL,

				/// <summary>
				/// COLON is one of nine members here (with ENDIFTEST, ENDLOC, ENDTEST, FAIL, NORES,
				/// PASS, TAIL and TEST) marked DevSkip.This rather than with a DevStatus.
				/// </summary>
				[DevItem(DevSkip.This)]
				COLON,

				[DevStatus("CodeBy: Morgan", "Done")]
				CONTINUE,

				[DevStatus("CodeBy: Morgan", "Done")]
				ELSE,

				[DevStatus("CodeBy: Morgan", "Done")]
				ENDDEF,

				[DevStatus("CodeBy: Morgan", "Done")]
				ENDFOR,

				[DevStatus("CodeBy: Morgan", "Done")]
				ENDFOREACH,

				[DevStatus("CodeBy: Morgan", "Done")]
				ENDIF,

				[DevStatus("CodeBy: Morgan", "Done")]
				ENDIFDEBUG,

				[DevItem(DevSkip.This)]
				ENDIFTEST,

				[DevItem(DevSkip.This)]
				ENDLOC,

				[DevStatus("CodeBy: Morgan", "Done")]
				ENDREGION,

				[DevStatus("CodeBy: Morgan", "Done")]
				ENDREPEAT,

				[DevStatus("CodeBy: Morgan", "Done")]
				ENDSELECT,

				[DevItem(DevSkip.This)]
				ENDTEST,

				[DevStatus("CodeBy: Morgan", "Done")]
				ENDTRY,

				[DevStatus("CodeBy: Morgan", "Done", "check that :Finally exit is being handled properly")]
				ENDTRYALL,

				[DevStatus("CodeBy: Morgan", "Done")]
				ENDWHILE,

				[DevItem(DevSkip.This)]
				FAIL,

				[DevStatus("CodeBy: Morgan", "Done")]
				FINALLY,

				[DevStatus("CodeBy: Morgan", "Done")]
				LEAVE,

				[DevStatus("CodeBy: Morgan", "Done")]
				NEXTCASE,

				[DevItem(DevSkip.This)]
				NORES,

				[DevItem(DevSkip.This)]
				PASS,

				[DevStatus("CodeBy: Morgan", "Done")]
				PASSTHRU,

				[DevStatus("CodeBy: Morgan", "Done")]
				REGION,

				[DevStatus("CodeBy: Morgan", "Done")]
				REPEAT,

				[DevStatus("CodeBy: Morgan", "Done")]
				RETURN,

				[DevItem(DevSkip.This)]
				TAIL,

				[DevItem(DevSkip.This)]
				TEST,

				[DevStatus("CodeBy: Morgan", "Done")]
				TRACE,

				[DevStatus("CodeBy: Morgan", "Done")]
				TRY,

				[DevStatus("CodeBy: Morgan", "Done")]
				TRYALL,

			};

			#endregion KWXN
		}
	}
}
