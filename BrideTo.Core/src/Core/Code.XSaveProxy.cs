/*
 * A placeholder code stored in saved workspaces that records an SI level's position as its next
 * statement, offset and code list; executing it always raises a SystemError.
 */
using BrideTo.Data;

namespace BrideTo.Core;

internal partial class Code
{
  [DevStatus(X.XSaveProxy, "CodeBy: Morgan", "Done")]
  [Ser]
  internal class XSaveProxy : Code
	{
    internal X[]? NextCodes;
    internal int NextStmt;
    internal int NextOffset;

    internal XSaveProxy(Ser ser){
      // Data saved with a SerVersion below 2_0_2 also carries CurrStmt, CurrOffset and CurrCodes;
      // these are read and discarded, and GetObjectData does not write them.
      if ((uint)ser.SerVersion < 2_0_2)
      {
        ser.GetInt32("CurrStmt");
        ser.GetInt32("CurrOffset");
        ser.GetValue<X[]>("CurrCodes");
      }
      NextStmt = ser.GetInt32("NextStmt");
      NextOffset = ser.GetInt32("NextOffset");
      NextCodes = ser.GetValue<X[]>("NextCodes");
    }
    internal void GetObjectData(Ser ser){
      ser.AddValue("NextStmt", NextStmt);
      ser.AddValue("NextOffset", NextOffset);
      ser.AddValue("NextCodes", NextCodes);
    }

    internal override void Exec(Apl apl)
		{
			throw new SystemError($"{X} cannot be executed");
		}

		internal XSaveProxy()	{}
		public override string ToString()
		{
			return $"{X} : Proxy representing SI level's CurrCode and NextCode state in saved workspace";
		}

		internal override X X => X.XSaveProxy;
	}
}
