/*
 * Extends ISerializable with a Fixup step given an AplSer context and data.
 */
using System.Runtime.Serialization;

namespace BrideTo.Data {
    internal interface IAplSer : ISerializable {
        void Fixup ( AplSer context, object data );
    }

}
