/*
 * A reusable cursor that reads one element at a time from an Aval's typed data and converts it on
 * the fly. Init picks a routine from tab or tabx by data type and fetch type, keeps the matching
 * data array and sets the position and steps. FetchC, FetchI or FetchF then run that routine,
 * which writes vc, vi or vd and advances x by inc1; At and the Inc methods reposition x between
 * fetches.
 */
using System.Numerics;

namespace BrideTo.Data;

internal class FetchCs
{
	internal int x;
	internal byte[] z;
	internal char[] c;
	internal BoolArray b;
	internal int[] i;
	internal double[] d;
	/// <summary>
	/// Only the slot matching the chosen routine's result kind is written by a fetch; the others
	/// keep older values.
	/// </summary>
	internal char vc;
	internal int vi;
	internal double vd;
	internal FetchFn Fetch;

	/// <summary>
	/// The one-argument Init sets only inc1, so inc2 and inc3 keep values from any earlier strided
	/// Init.
	/// </summary>
	int inc1 , inc2 , inc3;

	internal void Init( Aval a , FetchType ft )	
	{
		// Each table entry binds a routine to this instance; rows are indexed by DT and columns by
		// FetchType, so both enum orders must match the table layout.
		Fetch = tab[(int)a.Type,(int)ft]( this );
		switch( a.Type )
		{
		case DT.Char: 
			c = a.CharValues; 
			break;
		case DT.Zc: 
			z = a.ZcValues; 
			break;
		case DT.Bool: 
			b = a.BoolValues;
			break;
		case DT.Int: 
			i = a.IntValues; 
			break;
		case DT.Double: 
			d = a.DoubleValues; 
			break;
		default: 
			throw new DomainError();
		}
		x = 0;
		inc1 = 1;
	}

	/// <summary>
	/// Strided form: starts at k0 and steps k1 per fetch, keeping k2 and k3 for Inc2 and Inc3; k0 2
	/// and k1 3 read elements 2, 5, 8.
	/// </summary>
	internal void Init( Aval a , FetchType ft , int k0 , int k1 , int k2 , int k3 )
	{
		Fetch = tabx[(int)a.Type,(int)ft]( this );
		switch( a.Type )
		{
		case DT.Char: 
			c = a.CharValues; 
			break;
		case DT.Zc: 
			z = a.ZcValues; 
			break;
		case DT.Bool: 
			b = a.BoolValues;
			break;
		case DT.Int: 
			i = a.IntValues; 
			break;
		case DT.Double: 
			d = a.DoubleValues; 
			break;
		default: 
			// Unlike the one-argument Init, an empty array of any other type is accepted without
			// keeping data.
			if( a.Nelm!=0 ) 
				throw new DomainError();
			break;
		}
		x = k0;
		inc1 = k1;
		inc2 = k2;
		inc3 = k3;
	}

	static private FetchFn F______( FetchCs a ) => a.F______;
	private void F______()
	{
		throw new DomainError();
	}

	/// <summary>
	/// Writes no value and leaves x where it is.
	/// </summary>
	static private FetchFn Fetch00( FetchCs a ) => a.Fetch00;
	private void Fetch00()
	{ 
	}

	static private FetchFn Fetchcc( FetchCs a ) => a.Fetchcc;
	private void Fetchcc()
	{
		vc = c[x];
		Inc();
	}

	static private FetchFn Fetchzc( FetchCs a ) => a.Fetchzc;
	private void Fetchzc()
	{
		vc = Chars.ToChar( z[x] );
		Inc();
	}

	static private FetchFn Fetchbw( FetchCs a ) => a.Fetchbw;
	private void Fetchbw()
	{
		throw new NonceError("FIXME: Fetchbw not done");
	}

	static private FetchFn Fetchbn( FetchCs a ) => a.Fetchbn;
	private void Fetchbn()
	{
		vi = b.GetInt(x);
		Inc();
	}

	static private FetchFn Ftchbnx( FetchCs a ) => a.Ftchbnx;
	private void Ftchbnx()
	{
		vi = b.GetInt( x );
		Inc();
	}

	static private FetchFn Fetchbf( FetchCs a ) => a.Fetchbf;
	private void Fetchbf()
	{ 
		vd = b.GetInt( x );
		Inc();
	}

	static private FetchFn Ftchbfx( FetchCs a ) => a.Ftchbfx;
	private void Ftchbfx()
	{
		vd = b.GetInt( x );
		Inc();
	}

	static private FetchFn Fetchiw( FetchCs a ) => a.Fetchiw;
	private void Fetchiw()
	{
		throw new NonceError("FIXME: Fetchiw not done");
	}

	static private FetchFn Fetchin( FetchCs a ) => a.Fetchin;
	private void Fetchin()
	{
		throw new NonceError( "FIXME: Fetchin not done");
	}

	static private FetchFn Fetchii( FetchCs a ) => a.Fetchii;
	private void Fetchii()
	{
		vi = i[x];
		Inc();
	}

	static private FetchFn Ftchiix( FetchCs a ) => a.Ftchiix;
	private void Ftchiix()
	{
		vi = i[x];
		Inc();
	}

	static private FetchFn Fetchif( FetchCs a ) => a.Fetchif;
	private void Fetchif()
	{
		vd = i[x];
		Inc();
	}

	static private FetchFn Fetchfw( FetchCs a ) => a.Fetchfw;
	private void Fetchfw()
	{
		throw new NonceError("FIXME: Fetchfw() not done");
	}

	static private FetchFn Fetchfn( FetchCs a ) => a.Fetchfn;
	private void Fetchfn()
	{
		// The local shadows the field, hence this.d; x advances before the range check, so it has
		// already moved when DomainError is thrown.
		double d = this.d[x];
		Inc();
		// Values from Num.K1 to Num.K2 give 0 and from Num.K3 to Num.K4 give 1; anything else,
		// including NaN, is a DomainError.
		if( d <= Num.K2 && d >= Num.K1 )
		{
			vi = 0;
		}
		else if( d >= Num.K3 && d <= Num.K4 )
		{
			vi = 1;
		}
		else
		{
			throw new DomainError();
		}
	}

	static private FetchFn Fetchfi( FetchCs a ) => a.Fetchfi;
	private void Fetchfi()
	{
		vi = Num.CheckInt( d[x] );
		Inc();
	}

	static private FetchFn Fetchff( FetchCs a ) => a.Fetchff;
	private void Fetchff()
	{
		vd = d[x];
		Inc();
	}

	/// <summary>
	/// Each returns the slot its name implies, so calling one that the chosen routine does not fill
	/// returns a stale value.
	/// </summary>
	internal char FetchC()
	{
		Fetch();
		return vc;
	}

	internal int FetchI()
	{
		Fetch();
		return vi;
	}

	internal double FetchF()
	{
		Fetch();
		return vd;
	}

	internal void At( int at )
	{
		x = at;
	}

	internal void Inc( int inc )
	{
		x += inc;
	}

	internal void Inc()
	{
		x += inc1;
	}

	internal void Inc2()
	{
		x += inc2;
	}

	internal void Inc3()
	{
		x += inc3;
	}

	/// <summary>
	/// FetchDef lets static tables name instance routines by mapping an instance to its bound
	/// FetchFn.
	/// </summary>
	internal delegate FetchFn FetchDef( FetchCs cs );
	internal delegate void FetchFn();
	internal static FetchDef[,] tab= new FetchDef[,]
	{
		{ Fetchzc,Fetch00,Fetch00,Fetch00,Fetch00 },
		{ Fetchcc,Fetch00,Fetch00,Fetch00,Fetch00 },
		{ F______,F______,F______,F______,F______ },
		{ F______,F______,F______,F______,F______ },
		{ Fetch00,Fetchbw,Fetchbn,Fetchbf,Fetchbn },
		{ Fetch00,Fetchiw,Fetchii,Fetchif,Fetchin },
		{ Fetch00,Fetchfw,Fetchfi,Fetchff,Fetchfn },
		{ F______,F______,F______,F______,F______ },
		{ F______,F______,F______,F______,F______ },
		{ F______,F______,F______,F______,F______ },
	};

	/// <summary>
	/// Differs from tab only in the x-named routines, which read the same way as their plain forms,
	/// and in F______ where tab has Fetchbw.
	/// </summary>
	internal static FetchDef[,] tabx = new FetchDef[,]
	{
		{ Fetchzc,Fetch00,Fetch00,Fetch00,Fetch00 },
		{ Fetchcc,Fetch00,Fetch00,Fetch00,Fetch00 },
		{ F______,F______,F______,F______,F______ },
		{ F______,F______,F______,F______,F______ },
		{ Fetch00,F______,Ftchbnx,Ftchbfx,Ftchbnx },
		{ Fetch00,Fetchiw,Ftchiix,Fetchif,Fetchin },
		{ Fetch00,Fetchfw,Fetchfi,Fetchff,Fetchfn },
		{ F______,F______,F______,F______,F______ },
		{ F______,F______,F______,F______,F______ },
		{ F______,F______,F______,F______,F______ },
	};
}
