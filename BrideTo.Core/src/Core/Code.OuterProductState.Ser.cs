/*
 * Saves and restores the state of an outer product under way: both arguments with their element
 * counts and pick flags, the partial result z, the left, right and result indices, a count and a
 * shape. The Ser constructor reads each field under the same nameof key that GetObjectData writes,
 * so renaming a field changes its key and older saved data would not match it.
 */
using BrideTo.Data;
using System;
using System.Runtime.Serialization;

namespace BrideTo.Core;

internal partial class Code
{
	internal partial class OuterProductState : IDisposable, ISerializable
	{
		internal OuterProductState(Ser ser)
		{
			Left = ser.GetAval(nameof(Left));
			NelmLeft = ser.GetInt32(nameof(NelmLeft));
			PickLeft = ser.GetBoolean(nameof(PickLeft));
			Right = ser.GetAval(nameof(Right));
			NelmRight = ser.GetInt32(nameof(NelmRight));
			PickRight = ser.GetBoolean(nameof(PickRight));
			z =
                ser.GetAval(nameof(z));
			IndexLeft = ser.GetInt32(nameof(IndexLeft));
			IndexRight = ser.GetInt32(nameof(IndexRight));
			IndexRes = ser.GetInt32(nameof(IndexRes));
			Count = ser.GetInt32(nameof(Count));
			Shape =
                (int[]?)ser.GetValue(nameof(Shape), typeof(int[]));
			// Only the restored partial result gets an extra reference here; Left and Right are
			// kept as GetAval returns them.
			z?.AddRef();
		}
		internal void GetObjectData(Ser ser)
		{
			ser.AddValue(nameof(Left), Left);
			ser.AddValue(nameof(NelmLeft), NelmLeft);
			ser.AddValue(nameof(PickLeft), PickLeft);
			ser.AddValue(nameof(Right), Right);
			ser.AddValue(nameof(NelmRight), NelmRight);
			ser.AddValue(nameof(PickRight), PickRight);
			ser.AddValue(nameof(z), z);
			ser.AddValue(nameof(IndexLeft), IndexLeft);
			ser.AddValue(nameof(IndexRight), IndexRight);
			ser.AddValue(nameof(IndexRes), IndexRes);
			ser.AddValue(nameof(Count), Count);
			ser.AddValue(nameof(Shape), Shape);
		}
	}
}
