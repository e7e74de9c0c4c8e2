/*
 * Implements extension functions that receive an IExtContext for ⎕IO and ⎕CT plus left and right
 * arguments, where a null left means a monadic call. WHERE and ToUpper accept only monadic calls
 * and raise ValenceError otherwise; Test echoes its inputs as text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BrideTo.Data.Extensions;


namespace BrideTo.Data;


public class Ext
{
	static public Aval Test(IExtContext context, Aval left, Aval right )
	{
		var sb = new StringBuilder();
		sb.AppendNL( "⎕NA Test" );
		sb.AppendNL( $"  ⎕IO={context.QuadIO}" );
		sb.AppendNL( $"  ⎕CT={context.QuadCT}" );
		sb.AppendNL( $"  left={left}" );
		sb.AppendNL( $"  right={right}" );
		// Drops the newline the last AppendNL wrote, so the text ends on the right argument.
		--sb.Length;
		return Aval.MakeChars( sb.ToString() );
	}

	static public Aval WHERE(IExtContext context, Aval left, Aval right )
	{
		if( left is not null )
			throw new ValenceError();
		if( right.Rank > 1 )
			throw new RankError();
		// Positions of nonzero elements are offset by ⎕IO: right 0 1 0 3 with ⎕IO 1 gives 2 4; an
		// all-zero or empty vector gives an empty result.
		int quadIO = context.QuadIO;
		List<int> indices = [];
		switch( right.Type )
		{
		case DT.Bool: 
			{ 
				var data = right.BoolValues;
				for( int ii = 0; ii < data.Length; ii++ )
				{
					if( data[ii] ) 
						indices.Add( ii + quadIO ); 
				}
			}
			break;
		case DT.Int: 
			{ 
				var data = right.IntValues; 
				for( int ii = 0; ii < data.Length; ii++ ) 
				{ 
					if( data[ii] != 0 ) 
						indices.Add( ii + quadIO ); 
				} 
			} 
			break;
		case DT.Double: 
			{ 
				var ct = context.QuadCT; 
				var data = right.DoubleValues; 
				for( int ii = 0; ii < data.Length; ii++ ) 
				{ 
					// A double counts as zero when Num.qctcomp compares it equal to 0.0 under ⎕CT.
					if( Num.qctcomp( data[ii] , 0.0 , ct ) != 0 ) 
						indices.Add( ii + quadIO ); 
				} 
			} 
			break;
		default: 
			throw new DomainError();
		}
		return new Aval( indices );
	}

	static public Aval ToUpper(IExtContext context, Aval left, Aval right)
	{
		if( left is not null )
			throw new ValenceError();
		switch( right.Type )
		{
		case DT.Zc : return new Aval( Aval.EnPool( right.ZcValues.Select( c => Zc.ToUpper( c ) ) ), right.Shape );
		case DT.Char : return new Aval( Aval.EnPool( right.CharValues.Select( c => char.ToUpper( c ) ) ), right.Shape );
		case DT.Ucs : return new Aval( Aval.EnPool( right.UcsValues.Select( c => Ucs.ToUpper( c ) ) ), right.Shape );
		case DT.String : return new Aval( Aval.EnPool( right.StringValues.Select( c => c.ToUpper() ) ), right.Shape );
		// Nested elements are upper-cased by recursion with a null left; types not listed, such as
		// numbers, come back unchanged.
		case DT.Aval : return new Aval( Aval.ToArray( right.AvalValues.Select( c => ToUpper( context, null, c ) ) ), right.Shape );
		}
		return right;
	}
}
