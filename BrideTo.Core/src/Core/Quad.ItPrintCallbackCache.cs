/*
 * Gets or sets the execute-cache limit of the callback cache. A null argument returns the current
 * limit; otherwise the new limit is stored and the cache is trimmed to it.
 */
#define TRAP_ARGS
#define TRAP_BADDATA
#define TRAP_BADTYPE
#define TRAP_EMPTY
#define TRAP_RANK
#define TRAP_LENGTH
#define TRAP_NOTNUM
#define TRAP_NULLCHARS
#define TRAP_INT
#define TRAP_NULLS
using System;
using BrideTo.Data;
using BrideTo.Data.Extensions;

namespace BrideTo.Core // File: Quad.ItPrintCallbackCache.cs
{
partial class Quad
{
	internal static Aval It_CallbackCache(Apl apl, string name, Aval arg)
	{
		if (arg == null)
		{
			return new Aval(apl.CallbackCache.ExecuteCacheLimit);
		}
		int size = arg.GetInt();
		if (size < 0) throw new DomainError();
		// A negative size has already raised a domain error, and the limit is capped, so 250000
		// stores 100000.
		apl.CallbackCache.ExecuteCacheLimit = Math.Min(size, 100000);
		apl.CallbackCache.TrimExecuteCache();
		return null;
	}
}
}
