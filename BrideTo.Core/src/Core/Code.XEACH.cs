/*
 * Holds the progress of an each operation so that it can be saved and restored. It keeps the two
 * operands with their element counts and pick flags, the result z, the current Index, the Count
 * and the result Shape. It serializes both through ISerializable and through Ser, writing and
 * reading the same ten keys in each form. Both restoring constructors take a reference on z, and
 * Dispose releases that one reference, so the state owns z once restored.
 */
namespace BrideTo.Core;

using System.Runtime.Serialization;
using DSF        = Prim.DSF;

internal partial class Code
{
    [Ser]
    [Serializable]
    internal class EachState : IDisposable, ISerializable
    {
        /// <summary>
        /// The Left fields describe the left operand; the Right fields mirror them for the right
        /// operand.
        /// </summary>
        internal Aval  Left;
        internal int   NelmLeft;
        internal bool  PickLeft;
        internal Aval  Right;
        internal int   NelmRight;
        internal bool  PickRight;
        internal Aval  z;

        internal int   Index;
        internal int   Count;
        internal int[] Shape;

        internal EachState()
        {
        }
        /// <summary>
        /// Restores a state saved by GetObjectData(SerializationInfo); every key read here is one
        /// written there.
        /// </summary>
        protected EachState(SerializationInfo info, StreamingContext context)
        {
            Left      = info.GetAval("Left");
            NelmLeft  = info.GetInt32("NelmLeft");
            PickLeft  = info.GetBoolean("PickLeft");
            Right     = info.GetAval("Right");
            NelmRight = info.GetInt32("NelmRight");
            PickRight = info.GetBoolean("PickRight");
            z         = info.GetAval("z");
            Index     = info.GetInt32("Index");
            Count     = info.GetInt32("Count");
            Shape     = (int[])info.GetValue("Shape", typeof(int[]));
            // z gets a reference of its own so that the later Dispose, which releases z, stays
            // balanced. A null z is skipped.
            z?.AddRef();
        }
        public void GetObjectData(SerializationInfo ser, StreamingContext context)
        {
            ser.AddValue("Left", Left);
            ser.AddValue("NelmLeft", NelmLeft);
            ser.AddValue("PickLeft", PickLeft);
            ser.AddValue("Right", Right);
            ser.AddValue("NelmRight", NelmRight);
            ser.AddValue("PickRight", PickRight);
            ser.AddValue("z", z);
            ser.AddValue("Index", Index);
            ser.AddValue("Count", Count);
            ser.AddValue("Shape", Shape);
        }

        /// <summary>
        /// Performs the same restore through the Ser form, mirroring the keys written by
        /// GetObjectData(Ser).
        /// </summary>
        internal EachState(Ser ser)
        {
            Left      = ser.GetAval("Left");
            NelmLeft  = ser.GetInt32("NelmLeft");
            PickLeft  = ser.GetBoolean("PickLeft");
            Right     = ser.GetAval("Right");
            NelmRight = ser.GetInt32("NelmRight");
            PickRight = ser.GetBoolean("PickRight");
            z         = ser.GetAval("z");
            Index     = ser.GetInt32("Index");
            Count     = ser.GetInt32("Count");
            Shape     = (int[])ser.GetValue("Shape", typeof(int[]));
            z?.AddRef();
        }

        internal void GetObjectData(Ser ser)
        {
            ser.AddValue("Left", Left);
            ser.AddValue("NelmLeft", NelmLeft);
            ser.AddValue("PickLeft", PickLeft);
            ser.AddValue("Right", Right);
            ser.AddValue("NelmRight", NelmRight);
            ser.AddValue("PickRight", PickRight);
            ser.AddValue("z", z);
            ser.AddValue("Index", Index);
            ser.AddValue("Count", Count);
            ser.AddValue("Shape", Shape);
        }


        /// <summary>
        /// Releases the reference on z at most once, because z is cleared after release and a
        /// second call finds null. The explicit path and the finalizer path do the same work.
        /// </summary>
        private void Dispose(bool disposing)
        {
            z?.ReleaseRef();
            z = null;
        }
        /// <summary>
        /// SuppressFinalize after disposal keeps the finalizer from repeating the release.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// If Dispose was never called, the finalizer still releases z.
        /// </summary>
        ~EachState()
        {
            Dispose(false);
        }
    }
}
