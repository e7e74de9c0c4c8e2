/*
 * Dispatches APL scalar primitives to typed array kernels, and supplies the scalar helpers and
 * conversions those kernels use. Dyadic and Monadic look up a cached chain of delegates for each
 * function and operand type. On a cache miss they read a tails string from dsTails or msTails,
 * bind one kernel per character through BindMethod, and store the chain. Each run tries the chain
 * head first and moves to the next link when the kernel sets apl.blowup or throws
 * OverflowException, ending in LimitError. BindMethod prefers a Native_ method from an optionally
 * loaded BrideTo.X64.dll, then a Fast_ method, then the plain name, and Init_Sigs merges the
 * static Sigs tables with the [Prim] attributes such as those on the TIMES methods here.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;

using static BrideTo.Data.Extensions.StringBuilderExtensions;

namespace BrideTo.Core;

using BrideTo.Data;

public partial class Prim
{
    // *********************************************************************
    // scalar element level functions
    //	they implement and extend . (inner product)
    //  note: these functions should be  not depend on static fields
    // *********************************************************************

    [MethodImpl( MethodImplOptions.AggressiveInlining )]
    [Prim( Fn=Day.TIMES, Sig="idd")]
    public static double TIMESidd( int left, double right )
    {
        // Multiplying an int by a double promotes left to double, so no int overflow can happen
        // before Data.Num.Check sees the product.
        return Data.Num.Check( left * right );
    }

    /// <summary>
    /// Wraps the int scalar in an Aval and hands the pair to Dyadic, so the array path does the
    /// type dispatch, the shape handling via extconf and the overflow fallback for this mixed case.
    /// </summary>
    [MethodImpl( MethodImplOptions.AggressiveInlining )]
    [Prim( Fn=Day.TIMES, Sig="iaA")]
    internal static Aval TIMESiaaA( int left, Aval right, Apl apl )
        => Dyadic( apl, DSF.TIMES, new( left ), right );

    /// <summary>
    /// Both ints are widened before multiplying, so a product beyond int range stays exact as a
    /// double: 100000 × 100000 gives 1e10 instead of wrapping.
    /// </summary>
    [MethodImpl( MethodImplOptions.AggressiveInlining )]
    [Prim( Fn=Day.TIMES, Sig="iid")]
    internal static double TIMESiid( int left, int right )
        => ToDouble(left) * ToDouble(right);

    /// <summary>
    /// Multiplying by a boolean needs no arithmetic: true returns left unchanged and false returns
    /// 0, so 2.5 × false gives 0.
    /// </summary>
    [MethodImpl( MethodImplOptions.AggressiveInlining )]
    [Prim( Fn=Day.TIMES, Sig="dbd")]
    internal static double TIMESdbd( double left, bool right )
    {
        return right ? left : 0;
    }

    [MethodImpl( MethodImplOptions.AggressiveInlining )]
    [Prim( Fn=Day.TIMES, Sig="did")]
    public static double TIMESdid( double left, int right )
    {
        return Data.Num.Check( left * ToDouble( right ) );
    }

    [MethodImpl( MethodImplOptions.AggressiveInlining )]
    [Prim( Fn=Day.TIMES, Sig="ddd" )]
    public static double TIMESddd( double left, double right )
    {
        return Data.Num.Check( left * right );
    }

    /// <summary>
    /// Same wrapping as the int overload, with a double scalar as the left operand.
    /// </summary>
    [MethodImpl( MethodImplOptions.AggressiveInlining )]
    [Prim( Fn=Day.TIMES, Sig="daA")]
    internal static Aval TIMESdaaA( double left, Aval right, Apl apl )
        => Dyadic( apl, DSF.TIMES, new( left ), right );

    /// <summary>
    /// The bool operand becomes an Aval through Aval.Const, not the constructor used for the int
    /// and double scalars.
    /// </summary>
    [MethodImpl( MethodImplOptions.AggressiveInlining )]
    [Prim( Fn=Day.TIMES, Sig="baA")]
    internal static Aval TIMESabaA( Aval left, bool right, Apl apl )
        => Dyadic( apl, DSF.TIMES, left, Aval.Const( right ) );

    /// <summary>
    /// Mirror of the scalar-left cases: the int scalar is wrapped and placed on the right.
    /// </summary>
    [MethodImpl( MethodImplOptions.AggressiveInlining )]
    [Prim( Fn=Day.TIMES, Sig="aiA" )]
    internal static Aval TIMESaiaA( Aval left, int right, Apl apl )
        => Dyadic( apl, DSF.TIMES, left, new( right ) );

	[MethodImpl( MethodImplOptions.AggressiveInlining )]
    [Prim( Fn=Day.TIMES, Sig="adA" )]
    internal static Aval TIMESadaA( Aval left, double right, Apl apl )
        => Dyadic( apl, DSF.TIMES, left, new( right ) );

	[MethodImpl( MethodImplOptions.AggressiveInlining )]
    [Prim( Fn=Day.TIMES, Sig="aaA" )]
    internal static Aval TIMESaaaA( Aval left, Aval right, Apl apl )
        => Dyadic( apl, DSF.TIMES, left, right );

    /// <summary>
    /// Monadic × on a boolean is its own sign: 1 stays 1 and 0 stays 0.
    /// </summary>
    [MethodImpl( MethodImplOptions.AggressiveInlining )]
    [Prim( Fn=Day.TIMES, Sig="bb" )]
    internal static bool TIMESbb( bool right )
    {
        return right;
    }

    /// <summary>
    /// Sign of an int: 5 gives 1, -3 gives -1, 0 gives 0.
    /// </summary>
    [MethodImpl( MethodImplOptions.AggressiveInlining )]
    [Prim( Fn=Day.TIMES, Sig="ii" )]
    internal static int TIMESii( int right )
    {
        if( right > 0 ) return 1;
        else if( right < 0 ) return -1;
        else return 0;
    }

    [MethodImpl( MethodImplOptions.AggressiveInlining )]
    [Prim( Fn=Day.TIMES, Sig="diA" )]
    internal static int TIMESdiA( double right, Apl apl )
    {
        // The sign comes from apl.Comp against 0.0 rather than from a raw comparison, so values
        // near zero follow the equality rule apl.Comp applies.
        int rc = apl.Comp( right, 0.0 );
        if( rc > 0 ) return 1;
        else if( rc < 0 ) return -1;
        else return 0;
    }

    /// <summary>
    /// Whole-array monadic × goes through Monadic with MSF.TIMES and its cached kernel chain.
    /// </summary>
    [MethodImpl( MethodImplOptions.AggressiveInlining )]
    [Prim( Fn=Day.TIMES, Sig="aA" )]
    internal static Aval TIMESaaA( Aval right, Apl apl )
        => Monadic( apl, MSF.TIMES, right );

    // *********************************************************************
    // caches
    // *********************************************************************
    private static string[,,] Init_dsTails()
    {
        // When Prim has a static non-public Build_dsTails, it is found by reflection and its table
        // is used as the dyadic tails.
        if( typeof(Prim).GetMethod(
            "Build_dsTails",
            BindingFlags.Static|BindingFlags.NonPublic )
            is MethodInfo mi )
        {
            return (string[,,]) mi.Invoke( null, null );
        }
        // Otherwise every entry is null, so each Dyadic call that misses the method cache finds no
        // tails for any type pair and ends in NonceError.
        return new string[nDS,nDT,nDT];
    }

    private static string[,] Init_msTails()
    {
        // Same lookup for the monadic table through Build_msTails.
        if( typeof(Prim).GetMethod(
            "Build_msTails",
            BindingFlags.Static|BindingFlags.NonPublic )
            is MethodInfo mi )
        {
            return (string[,]) mi.Invoke( null, null );
        }
        // With an all-null table every uncached Monadic call throws NonceError.
        return new string[nMS,nDT];
    }

    // *********************************************************************
    // Func invoker
    // *********************************************************************
    internal static Aval Dyadic( Apl apl, DSF dsf,
        Aval left, Aval right, bool CheckConformability=true )
    {
        // extconf derives three things from the two operands: the conformability flags in conf,
        // the result shape, and hasFunction. All three drive the steps below.
        Prim.Conf conf = extconf( left, right, out int[] shape, out int hasFunction );

        // Extended
        if( hasFunction == 0 )
        {
            // When hasFunction is zero no kernel runs. The result is a Bool array made like right
            // if conf has SameRight, otherwise like left.
            if( (conf & Conf.SameRight)!= 0 )
                return Aval.MakeLike( right, DT.Bool );

            return Aval.MakeLike( left, DT.Bool );
        }

        // A hasFunction above apl.tuneDS selects the fast table and makes BindDSD prefer Native_
        // and Fast_ kernels; at or below it, the slow table with plain-named kernels is used. Each
        // table caches its own chains, so the same type pair can be bound twice.
        bool miss = hasFunction > apl.tuneDS;

        DSMethods[,,] methodss = miss ? dsMethodsFast : dsMethodsSlow;

        DT dtLeft = left.Type;
        DT dtRight = right.Type;

        // The cache is indexed by function, left type and right type. A null slot means this table
        // has no chain yet for that triple.
        DSMethods methods = methodss[(int)dsf,(int)dtLeft,(int)dtRight];

        if( methods == null )
        {
            // tails holds one result-type character per link, in the order the links are tried.
            string tails = dsTails[(int)dsf,(int)dtLeft,(int)dtRight];

            if( tails == null )
            {
                // No tails for this pair. If the function has tails for some other type pair,
                // DomainError is raised; if it has none at all, NonceError is raised.
                for( int il=0; il<nDT; il++ )
                {
                    for( int ir=0; ir<nDT; ir++ )
                    {
                        if( dsTails[(int)dsf,il,ir] != null )
                            throw new DomainError();
                    }
                }
                NonceError.Throw();
            }

            // The chain is built in full before it is stored. A binding failure throws out of here
            // and leaves the slot null, so the next call tries again.
            methods = new();

            // Gen.Type yields only class names for the operands. For each tail character the
            // result DT is kept as well, because it sizes the result array.
            Gen.Type( dtLeft, out string clsLeft, out _, out _ );
            Gen.Type( dtRight, out string clsRight, out _, out _ );

            foreach( char t in tails )
            {
                Gen.Type( t, out string clsRes, out _, out DT dtRes );

                // Kernel names join the function, left, right and result class names. A
                // two-character tails string appends two links in that order.
                BindDSD( ref methods.Dyadic,
                    dtRes,
                    $"Dyadic_{dsf}_{clsLeft}_{clsRight}_{clsRes}",
                    miss );
            }

            methodss[(int)dsf,(int)dtLeft,(int)dtRight] = methods;
        }

        DSMethod dsMethod = methods.Dyadic;

        // For Aval-result kernels an empty operand is returned as the result itself, the same
        // object passed in, before any allocation; right is checked before left.
        if( dsMethod.dtRes == DT.Aval )
        {
            if( right.Nelm == 0 )
            {
                return right;
            }

            if( left.Nelm == 0 )
            {
                return left;
            }
        }

        // The result is allocated with the conformed shape and the current link's type; an empty
        // shape returns it unfilled.
        Aval res = new( dsMethod.dtRes, shape );

        if( res.Nelm == 0 )
        {
            return res;
        }

        // Each pass of this retry loop runs one link into a fresh result array.
        while( true )
        {
            try
            {
                // blowup is reset before each call because kernels report an out-of-range result
                // by setting it instead of throwing. apl is shared state, so the flag is read
                // right after the call.
                apl.blowup = false;
                dsMethod.method( left.Values, right.Values, res.Values, conf, apl );

                if( !apl.blowup )
                {
                    // Only Aval-typed results go through IpDemote before being returned; typed
                    // results are returned as produced.
                    if( res.Type == DT.Aval )
                    {
                        res.IpDemote();
                    }

                    break;
                }
            }
            catch( OverflowException )
            {
            }
            catch
            {
                // Any exception other than OverflowException frees the partial result and
                // propagates without trying later links. OverflowException is swallowed and falls
                // through to the fallback step.
                res.Free();
                throw;
            }

            // After a blowup or overflow, the failed result is freed and the next link is taken.
            // With two links, a blowup in the second ends in LimitError here.
            res.Free();
            dsMethod = dsMethod.next;

            if( dsMethod == null )
            {
                LimitError.Throw();
            }

            // The retry allocates a result of the next link's type with the same shape.
            res = new( dsMethod.dtRes, shape );
        }

        return res;
    }

    internal static Aval Monadic( Apl apl, MSF msf, Aval right )
    {
        DT dtRight = right.Type;

        // Monadic keeps a single cache indexed by function and argument type. Its links are always
        // bound with the fast lookup order, because BindMSD uses BindMethod's defaults.
        MSMethod method = msMethods[(int)msf,(int)dtRight];

        if( method == null )
        {
            string tails = msTails[(int)msf,(int)dtRight];

            // Same error rule as Dyadic: DomainError if the function has tails for another
            // argument type, NonceError if it has none.
            if( tails == null )
            {
                for( int ir=0; ir<nDT; ir++ )
                {
                    if( msTails[(int)msf,ir] != null )
                        throw new DomainError();
                }
                throw new NonceError();
            }

            Gen.Type( dtRight, out string clsRight, out _, out _ );

            foreach( char t in tails )
            {
                Gen.Type( t, out string clsRes, out _, out DT dtRes );

                // Each tail character appends one link named Monadic_{function}_{argument
                // class}_{result class}.
                BindMSD( ref method,
                    dtRes,
                    $"Monadic_{msf.ToString()}_{clsRight}_{clsRes}" );
            }

            // Stored only after every link has been bound.
            msMethods[(int)msf,(int)dtRight] = method;
        }

        Aval res = null;

        // keep going down the chain while fallback signals
        while( method != null )
        {
            // An empty argument with an Aval-result link returns the argument itself.
            if( method.dtRes == DT.Aval && right.Nelm == 0 )
                return right;

            // Frees the result left by a previous failed link before allocating for the next one.
            res?.Free();
            res = new Aval( method.dtRes, right.Shape );

            try
            {
                apl.blowup = false;
                method.method( apl, right.Values, res.Values );

                if( !apl.blowup )
                {
                    if( method.dtRes == DT.Aval )
                    {
                        // Aval results pass through Aval.Demote, which may return a different
                        // object. If the result is still Aval-typed, each element gets AddRef, so
                        // the returned array holds its own reference to every element.
                        res = Aval.Demote( res );

                        if( res.Type == DT.Aval )
                        {
                            foreach( Aval val in res.AvalValues )
                            {
                                val.AddRef();
                            }
                        }
                    }

                    return res;
                }
            }
            catch( OverflowException )
            {
            }

            // A blowup or an OverflowException moves on to the next link, and LimitError is thrown
            // once none remain. Other exceptions propagate from the kernel call.
            method = method.next;
        }

        throw new LimitError();
    }

    internal static T BindMethod<T>( string name,
        bool throwIfNotFound=true,
        bool fast=true ) where T:Delegate
    {
        // Casts the bound delegate to T; when throwIfNotFound is false, a null result stays null.
        return (T) BindMethod( name, typeof(T), throwIfNotFound, fast );
    }

    private static Delegate BindMethod(string name,
        Type delegateType, bool throwIfNotFound, bool fast )
    {
        // One-time load of the optional native assembly with double-checked locking. The flag is
        // tested outside the lock and again inside, so only one thread loads, and it is cleared
        // first so a failed attempt is not repeated.
        if( Apl.X64Check )
        {
            lock( Apl.X64Sync )
            {
                if( Apl.X64Check )
                {
                    Apl.X64Check = false;

                    try
                    {
                        // X64State names each step before it runs, so after a failure it shows
                        // which step failed, and on success it ends as Loaded with the path.
                        Apl.X64State = "Loading typeof(Apl).Assembly";
                        Assembly asm = typeof(Apl).Assembly;

                        string location = asm.Location;
                        string dir = Path.GetDirectoryName( location );

                        // The file is sought in the directory of the assembly containing Apl. If
                        // it does not exist, the state stays FileNotFound and X64Type remains
                        // null.
                        string fullpath = dir+@"\BrideTo.X64.dll";

                        Apl.X64State = "FileNotFound: "+fullpath;

                        if( File.Exists( fullpath ) )
                        {
                            Apl.X64State = "LoadFile "+fullpath;
                            Apl.X64Asm = Assembly.LoadFile( fullpath );
                            Apl.X64State = "GetType";
                            Apl.X64Type = Apl.X64Asm.GetType("BrideToX64.X64");
                            Apl.X64State = "Loaded: "+fullpath;
                        }
                    }
                    catch( Exception x )
                    {
                        // Load errors are recorded and traced but not rethrown, so binding
                        // continues with the methods on Prim.
                        Apl.X64State = "Exception "+Apl.X64State+": "+x.Message;
                        System.Diagnostics.Trace.WriteLine(
                              $"Prim.BindMethod could not load "
                            + $"BrideToX64 assembly: {x}" );
                    }
                }
            }
        }

        string signature = null;
        MethodInfo method = null;

        // With fast set, lookup tries a public static Native_ method on the loaded type, then a
        // non-public static Fast_ method on Prim, then the plain name. Without fast, only the
        // plain name is tried.
        if( fast )
        {
            if( Apl.X64Type != null )
            {
                try
                {
                    // signature is assigned inside the call, so any error message names the exact
                    // method looked up.
                    method = Apl.X64Type.GetMethod(
                        signature="Native_"+name,
                        BindingFlags.Static|BindingFlags.Public );
                }
                catch( AmbiguousMatchException )
                {
                    // Overloads sharing the name make GetMethod ambiguous; this is reported as a
                    // SystemError instead of picking one.
                    throw new SystemError(
                        "Prim.BindMethod multiple occurrences found for "
                        +signature );
                }
            }


            if( method == null )
            {
                try
                {
                    method = typeof(Prim).GetMethod(
                        signature="Fast_"+name,
                        BindingFlags.Static|BindingFlags.NonPublic );
                }
                catch( AmbiguousMatchException )
                {
                    throw new SystemError(
                        "Prim.BindMethod multiple occurrences found for "
                        +signature );
                }
            }
        }

        if( method == null )
        {
            try
            {
                method = typeof(Prim).GetMethod(
                    signature=name,
                    BindingFlags.Static|BindingFlags.NonPublic );
            }
            catch( AmbiguousMatchException )
            {
                throw new SystemError(
                    "Prim.BindMethod multiple occurrences found for "
                    +signature );
            }

            // When nothing is found, the result is a SystemError if throwIfNotFound is set,
            // otherwise null for the caller to handle.
            if( method == null )
            {
                if( throwIfNotFound )
                {
                    throw new SystemError(
                        "Prim.BindMethod could not bind "+signature );
                }

                return null;
            }
        }

        try
        {
            // CreateDelegate fails when the method's parameters do not match the delegate type,
            // and that failure is wrapped with the bound name.
            return method.CreateDelegate( delegateType );
        }
        catch( Exception e )
        {
            throw new SystemError( e,
                "Prim.BindMethod could not bind "+signature );
        }
    }

    private static void BindDSD( ref DSMethod method,
        DT dtRes, string name, bool fast )
    {
        // BindDSD always passes throwIfNotFound, so a kernel name that resolves to nothing stops
        // the chain build with SystemError.
        DSD dsd = BindMethod<DSD>( name, true, fast );

        if( method == null )
        {
            method = new( dtRes, dsd );
        }
        else
        {
            // Appending at the tail keeps link order equal to tails order; the walk from the head
            // costs one step per existing link.
            DSMethod tail = method;

            while( tail.next != null )
            {
                tail = tail.next;
            }

            tail.next = new( dtRes, dsd );
        }
    }

    private static void BindMSD( ref MSMethod method,
        DT dtRes, string name )
    {
        // Binds with BindMethod's defaults: it throws when nothing is found and prefers Native_
        // and Fast_ names.
        MSD msd = BindMethod<MSD>( name );

        if( method == null )
        {
            method = new( dtRes, msd );
        }
        else
        {
            MSMethod tail = method;

            while( tail.next != null )
            {
                tail = tail.next;
            }

            tail.next = new( dtRes, msd );
        }
    }

    // *********************************************************************

    internal static Sigs[] Init_Sigs()
    {
        // Hand-registered signature tables. Each is keyed by its fn, so a later entry with the
        // same fn replaces an earlier one in defs.
        Sigs[] allFuns = new Sigs[]
        {
            Prim.dyadicDIVIDE, Prim.monadicDIVIDE,
            Prim.dyadicEQUAL, Prim.dyadicNEQUAL,
            Prim.dyadicGTHAN, Prim.dyadicLTHAN,
            Prim.dyadicLEQ, Prim.dyadicGEQ, 
            Prim.dyadicAND, Prim.dyadicNAND,
            Prim.dyadicOR, Prim.dyadicNOR,
            Prim.dyadicRESIDUE, Prim.monadicRESIDUE,
            Prim.dyadicPOWER, Prim.monadicPOWER,
            Prim.dyadicCIRCLE, Prim.monadicCIRCLE,
            Prim.dyadicMINUS, Prim.monadicMINUS,
            Prim.dyadicPLUS, Prim.monadicPLUS,
            Prim.dyadicTIMES, Prim.monadicTIMES,
            Prim.monadicQUERY,
            Prim.dyadicFLOOR, Prim.monadicFLOOR,
            Prim.dyadicCEILING, Prim.monadicCEILING,
            Prim.dyadicLOG, Prim.monadicLOG,
            Prim.dyadicSHRIEK, Prim.monadicSHRIEK,
            Prim.monadicTILDE
        };

        Dictionary<object, Sigs> defs = new();

        foreach( Sigs sig in allFuns )
        {
            defs[sig.fn] = sig;
        }

        // The returned list is filled here from the static tables. Functions that appear only
        // through attributes are added to defs and to this list below.
        List<Sigs> sigs = new();

        // sigs starts with one entry per distinct fn from the static tables.
        foreach( KeyValuePair<object,Sigs> kpv in defs )
        {
            sigs.Add( kpv.Value );
        }

        // Attribute loading reports errors through err. Those attributes are printed and the run
        // stops before any attribute is merged.
        List<PrimAttribute> attrs = PrimDefs.LoadAttributes(out bool err );

        if( err )
        {
            Console.WriteLine("[Prim] definition errors:");

            foreach( PrimAttribute at in attrs )
            {
                if( at.HasError )
                {
                    Console.WriteLine($"  {at}");
                }
            }
            throw new SystemError( "Could not load [Prim] definitions" );
        }


        foreach( PrimAttribute at in attrs )
        {
            object fn = at.Fn;

            // A function known only through attributes gets a new Sigs, which is added to both
            // defs and the returned list.
            if( !defs.TryGetValue( fn, out Sigs sig ) )
            {
                defs[fn] = sig = new( fn );
                sigs.Add( sig );
            }

            Dictionary<string,PrimFn> map = sig.GetMap();

            // Within one function, each Sig key maps to one PrimFn. An entry that already has an
            // attribute is a duplicate and is reported; an entry from the static tables only gains
            // this attribute.
            if( map.TryGetValue( at.Sig, out PrimFn old ) )
            {
                if( old.Attr != null )
                {
                    Console.WriteLine($"*ERROR* Duplicate definitions:\r\n"
                        +$"  {at}\r\n  {old.Attr}"  );
                    // Duplicates set err and the loop goes on, so every duplicate pair is printed
                    // before the single SystemError below.
                    err = true;
                }
                else
                {
                    Console.WriteLine("*NOTE* [Prim]"+at.Name+" overlays old style declaration");
                    old.Attr = at;
                }
            }
            else
            {
                map[at.Sig] = new( fn, at );
            }
        }

        if( err )
        {
            throw new SystemError( "Execution stopped due to [Prim] errors" );
        }

        return sigs.ToArray();
    }


    // *********************************************************************
    // convertions as inlined as possible
    // *********************************************************************
    [MethodImpl( MethodImplOptions.AggressiveInlining )]
    public static bool ToBool( int i )
    {
        // Only exactly 1 or 0 converts, so 2 or -1 raises DomainError. The final return only
        // satisfies the compiler.
        if( i==1 ) return true;
        else if( i==0 ) return false;
        else DomainError.Throw();

        return false;
    }

    [MethodImpl( MethodImplOptions.AggressiveInlining )]
    public static bool ToBool( double d )
    {
        // Data.Num.isnearint decides whether d counts as an integer. Values it rejects, or maps to
        // anything other than 1 or 0, raise DomainError.
        if( Data.Num.isnearint( d, out int i ) )
        {
            if( i==1 ) return true;
            if( i==0 ) return false;
        }
        DomainError.Throw();
        return false; // unreachable
    }

    [MethodImpl( MethodImplOptions.AggressiveInlining )]
    public static int ToBoolAsInt( double d )
    {
        // Same test as ToBool(double), but the 0 or 1 comes back as an int.
        if( Data.Num.isnearint( d, out int i ) )
        {
            if( i==1||i==0 ) return i;
        }

        DomainError.Throw();
        return 0; // unreachable
    }

    [MethodImpl( MethodImplOptions.AggressiveInlining )]
    public static byte ToBoolAsByte( int i )
    {
        // Only 0 and 1 fit the byte form; any other int raises DomainError.
        if( i==1||i==0 ) return (byte)i;
        DomainError.Throw();
        return 0; // unreachable
    }

    [MethodImpl( MethodImplOptions.AggressiveInlining )]
    public static byte ToBoolAsByte( double d )
    {
        if( Data.Num.isnearint( d, out int i ) )
        {
            if( i==1||i==0 ) return (byte)i;
        }

        DomainError.Throw();

        return 0; // unreachable
    }

    [MethodImpl( MethodImplOptions.AggressiveInlining )]
    public static int ToInt( bool b )
    {
        return b?1:0;
    }

    [MethodImpl( MethodImplOptions.AggressiveInlining )]
    public static int ToInt( byte b )
    {
        return b;
    }

    [MethodImpl( MethodImplOptions.AggressiveInlining )]
    public static int ToInt( double d )
    {
        // Doubles that isnearint does not accept as integers raise DomainError; otherwise the
        // integer it produced is returned.
        if( !Data.Num.isnearint( d, out int i ) )
            DomainError.Throw();

        return i;
    }

    [MethodImpl( MethodImplOptions.AggressiveInlining )]
    public static double ToDouble( bool b )
    {
        return b?1:0;
    }

    [MethodImpl( MethodImplOptions.AggressiveInlining )]
    public static double ToDouble( int i )
    {
        return i;
    }

    // *********************************************************************
    // forms of C
    //	Z=byte
    //	A=char
    //	U=uint
    // *********************************************************************

    [MethodImpl( MethodImplOptions.AggressiveInlining )]
    public static char ToChar( byte z )
        => Data.Chars.ToChar( z );

    /// <summary>
    /// A byte reaches uint through Data.Chars.ToChar, so the result is the code of the mapped
    /// character, not the raw byte value.
    /// </summary>
    [MethodImpl( MethodImplOptions.AggressiveInlining )]
    public static uint ToUcs( byte z )
        => ToChar( z );

    [MethodImpl( MethodImplOptions.AggressiveInlining )]
    public static uint ToUcs( char c )
        => c;

    /// <summary>
    /// Like ToUcs(byte), this goes through Data.Chars.ToChar, so it returns the mapped character
    /// code rather than z itself.
    /// </summary>
    [MethodImpl( MethodImplOptions.AggressiveInlining )]
    public static int Z2I( byte z )
        => ToChar( z );

    [MethodImpl( MethodImplOptions.AggressiveInlining )]
    public static int C2I( char c )
        => c;

    /// <summary>
    /// In an unchecked context, values above int.MaxValue come out negative, so 4294967295 gives
    /// -1.
    /// </summary>
    [MethodImpl( MethodImplOptions.AggressiveInlining )]
    public static int U2I( uint u )
        => (int)u;

    [MethodImpl( MethodImplOptions.AggressiveInlining )]
    public static byte I2Z( int i )
    {
        throw new NonceError( "Scex.I2Z not implemented" );
    }

    [MethodImpl( MethodImplOptions.AggressiveInlining )]
    public static char I2C( int i )
    {
        throw new NonceError( "Scex.I2C not implemented" );
    }

    [MethodImpl( MethodImplOptions.AggressiveInlining )]
    public static uint I2U( int i )
    {
        // In an unchecked context a negative int wraps, so -1 gives 4294967295.
        return (uint)i;
    }

    // *********************************************************************

    private static void DFUNC( Apl apl,
    LEFTTYPE left,
    RIGHTTYPE right,
    out RESTYPE res )
    {
        res = RESTYPE.res;
    }

    private static void DFUNC( LEFTTYPE left,
        RIGHTTYPE right,
        out RESTYPE res )
    {
        res = RESTYPE.res;
    }

    private static void MFUNC( Apl apl,
        RIGHTTYPE right,
        out RESTYPE res )
    {
        res = RESTYPE.res;
    }

    private static void MFUNC( RIGHTTYPE right,
        out RESTYPE res )
    {
        res = RESTYPE.res;
    }

    // *********************************************************************

    private static RESTYPE[] _RESTYPE( object values )
    {
        // Throws SystemError on every call, as do the two helpers below.
        throw new SystemError();
    }

    private static LEFTTYPE[] _LEFTTYPE( object values )
    {
        throw new SystemError();
    }

    private static RIGHTTYPE[] _RIGHTTYPE( object values )
    {
        throw new SystemError();
    }

    /// <summary>
    /// cast object instance to array
    /// </summary>
    [MethodImpl( MethodImplOptions.AggressiveInlining )]
    private static byte[] _Zc( object values )
    {
        // The cast throws InvalidCastException when values holds any other type, so the caller
        // must pass an array of exactly this element type.
        return (byte[])values;
    }

    /// <summary>
    /// cast object instance to array
    /// </summary>
    [MethodImpl( MethodImplOptions.AggressiveInlining )]
    private static char[] _Char( object values )
    {
        return (char[])values;
    }

    /// <summary>
    /// cast object instance to array
    /// </summary>
    [MethodImpl( MethodImplOptions.AggressiveInlining )]
    private static uint[] _Ucs( object values )
    {
        return (uint[])values;
    }

    /// <summary>
    /// cast object instance to array
    /// </summary>
    [MethodImpl( MethodImplOptions.AggressiveInlining )]
    private static string[] _String( object values )
    {
        return (string[])values;
    }

    /// <summary>
    /// cast object instance to array
    /// </summary>
    [MethodImpl( MethodImplOptions.AggressiveInlining )]
    private static BoolArray _Bool( object values )
    {
        return (BoolArray)values;
    }

    [MethodImpl( MethodImplOptions.AggressiveInlining )]
    private static BrideTo.Data.BoolCs _BoolCs( object values )
    {
        // Unlike the other cast helpers, this one allocates a new BoolCs around the BoolArray on
        // every call.
        return new BrideTo.Data.BoolCs( (BrideTo.Data.BoolArray)values );
    }

    /// <summary>
    /// cast object instance to array
    /// </summary>
    [MethodImpl( MethodImplOptions.AggressiveInlining )]
    private static int[] _Int( object values )
    {
        return (int[])values;
    }

    /// <summary>
    /// cast object instance to array
    /// </summary>
    [MethodImpl( MethodImplOptions.AggressiveInlining )]
    private static double[] _Double( object values )
    {
        return (double[])values;
    }

    /// <summary>
    /// cast object instance to array
    /// </summary>
    [MethodImpl( MethodImplOptions.AggressiveInlining )]
    private static BrideTo.Data.AvalArray _Aval( object values )
    {
        return (BrideTo.Data.AvalArray)values;
    }

    // *********************************************************************
    // * DEV SUPPORT -- No Impact on product
    // *********************************************************************

    /// <summary>
    /// check the width of a string
    /// </summary>
    internal static string UpdateWidth( string s, ref int width )
    {
        // Raises width to the longest string seen and returns s unchanged, so a call can wrap the
        // value being stored.
        width = Math.Max( width, s.Length );
        return s;
    }

    /// <summary>
    /// For monadic only
    /// </summary>
    internal static string DevDetail( MSF msfType )
    {
        string LeftHdr = "Arg Types";
        string RawHdr = "Result Types";

        int msfIndex = (int)msfType;
        bool isMonadic = false;
        // Per-argument-type flags and cells; a row is produced only for types whose tails string
        // is non-empty.
        bool[] any = new bool[nDT];
        string[] L = new string[nDT];
        string[] R = new string[nDT];

        int RawWidth = RawHdr.Length;
        int LeftWidth = LeftHdr.Length;

        for( int il = 0; il < nDT; il++ )
        {
            string raws = msTails[msfIndex,il];

            if( !string.IsNullOrEmpty(raws) )
            {
                isMonadic = true;
                any[il] = true;
                L[il] = UpdateWidth(
                    $"⍵ **{(DT)(byte)il}**", ref LeftWidth );

                // Each tail character becomes a result class name, joined with ", " in tails
                // order, and the column width tracks the joined text.
                foreach( char ir in raws )
                {
                    Prim.Gen.Type( ir, out string rawRaw, out _, out _ );
                    if( R[il] == null )
                    {
                        R[il] = UpdateWidth( rawRaw, ref RawWidth );
                    }
                    else
                    {
                        R[il] = UpdateWidth(
                            R[il]+", "+rawRaw, ref RawWidth );
                    }
                }
            }
        }

        // Returns null when the function has no monadic entries at all.
        if( !isMonadic ) return null;

        StringBuilder sb = new();

        // header
        sb.AppendNL( "   |"
            + LeftHdr.PadRight( LeftWidth )
            + "|"
            + RawHdr.PadRight( RawWidth ) );

        // The separator row is made of dashes sized to each column.
        sb.AppendNL( "   |"
            + "".PadRight( LeftWidth, '-' )
            + "|"
            + "".PadRight( RawWidth, '-' ) );

        // body
        for( int il = 0; il < nDT; il++ )
        {
            // Rows appear in DT order, one for each argument type that has tails.
            if( any[il] )
            {
                sb.AppendNL( "   "
                    + L[il].PadRight( LeftWidth )
                    + "|"
                    + R[il].PadRight( RawWidth ) );
            }
        }
        return sb.ToString();
    }

    // *********************************************************************
}
