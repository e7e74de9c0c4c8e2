/*
 * Supplies extension functions their ⎕IO and ⎕CT settings; Alloc is empty.
 */
using System.Collections.Generic;


namespace BrideTo.Data;

public interface IExtContext
{
	HashSet<string> Fsys { get; }
	int QuadIO { get; }
	double QuadCT { get; }
}


public class Alloc
{
}
