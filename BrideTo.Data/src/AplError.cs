/*
 * Defines error exceptions for file ties, host files, libraries, workspaces, UCMDS files and other
 * runtime faults. Each is an AplError subclass that passes the base an E code, its display text
 * and optional detail as a more string with format arguments. Every class also offers a static
 * Throw that raises a fresh instance; its Aval return type lets a call stand where a value is
 * expected, as in a return statement, though it never returns normally. DiskError.Throw(Exception)
 * turns caught .NET I/O exceptions into the matching error from this set.
 */
using System;
using System.IO;
using System.Numerics;
using System.Reflection.Metadata;

namespace BrideTo.Data;

/// <summary>
/// Every class but CseError uses this primary-constructor form: the parameters go straight to the
/// AplError base and the class adds no state of its own, so callers may pass a detail string with
/// format arguments, or nothing.
/// </summary>
public class FileTieQuotaExceededError( string more = "" , params object[] args ) : AplError( E.FTQE_ERROR , "FTQE ERROR" , more , args )
{
	/// <summary>
	/// Marked new so it hides any same-named Throw inherited through AplError; calling it on this
	/// class raises this type with no extra detail. The other parameterless Throw methods below
	/// follow the same pattern.
	/// </summary>
	public new static Aval Throw()
	{
		throw new FileTieQuotaExceededError();
	}
}

public class FileTieError( string more = "" , params object[] args ) : AplError( E.FTIE_ERROR , "FILE TIE ERROR" , more , args )
{
	public new static Aval Throw()
	{
		throw new FileTieError();
	}
}


public class FilenameError( string more = "" , params object[] args ) : AplError( E.FNAME_ERROR , "FILE NAME ERROR" , more , args )
{
	public new static Aval Throw()
	{
		throw new FilenameError();
	}
}
public class FileTiedError( string more = "" , params object[] args ) : AplError( E.FTIED_ERROR , "FILE TIED" , more , args )
{
	public new static Aval Throw()
	{
		throw new FileTiedError();
	}
}
public class FileAccessError( string more = "" , params object[] args ) : AplError( E.FACC_ERROR , "FILE ACCESS ERROR" , more , args )
{
	public new static Aval Throw()
	{
		throw new FileAccessError();
	}
}
public class DamagedFile( string more = "" , params object[] args ) : AplError( E.DAMAGED_FILE , "INVALID OR DAMAGED COMPONENT FILE" , more , args )
{
	public new static Aval Throw()
	{
		throw new DamagedFile();
	}
}
public class LibraryNotFoundError( string more = "" , params object[] args ) : AplError( E.LNF_ERROR , "LIBRARY NOT FOUND" , more , args )
{
	public new static Aval Throw()
	{
		throw new LibraryNotFoundError();
	}
}
public class DiskError( string more = "" , params object[] args ) : AplError( E.DISK_ERROR , "DISK ERROR" , more , args )
{
	public new static Aval Throw()
	{
		throw new DiskError();
	}
	/// <summary>
	/// Translates a caught .NET exception into the closest interpreter error, testing the more
	/// specific types first. Example: File.OpenRead on a missing file raises FileNotFoundException,
	/// which becomes FileNotFoundError.
	/// </summary>
	public new static Aval Throw( Exception ex )
	{
		// UnauthorizedAccessException does not derive from IOException, so permission failures
		// need their own test to become HOST ACCESS ERROR.
		if( ex is UnauthorizedAccessException )
			throw new HostAccessError();
		// Must stay before the IOException test: FileNotFoundException derives from IOException,
		// so testing the base first would report a missing file as FILE NAME ERROR.
		if( ex is FileNotFoundException )
			throw new FileNotFoundError();
		// Any other IOException, such as DirectoryNotFoundException or PathTooLongException, is
		// reported as FILE NAME ERROR.
		if( ex is IOException )
			throw new FilenameError();
		// Exceptions outside the I/O family, and a null ex, which matches none of the tests, end
		// up as DISK ERROR.
		throw new DiskError();
	}
}
public class HostAccessError( string more = "" , params object[] args ) : AplError( E.HACC_ERROR , "HOST ACCESS ERROR" , more , args )
{
	public new static Aval Throw()
	{
		throw new HostAccessError();
	}
}
public class LibraryNameError( string more = "" , params object[] args ) : AplError( E.LNAME_ERROR , "LIBRARY NAME ERROR" , more , args )
{
	public new static Aval Throw()
	{
		throw new LibraryNameError();
	}
}
public class LibraryNumberError( string more = "" , params object[] args ) : AplError( E.LNUM_ERROR , "LIBRARY NUMBER ERROR" , more , args )
{
	public new static Aval Throw()
	{
		throw new LibraryNumberError();
	}
}
public class FileNotFoundError( string more = "" , params object[] args ) : AplError( E.FNFND_ERROR , "FILE NOT FOUND" , more , args )
{
	public new static Aval Throw()
	{
		throw new FileNotFoundError();
	}
}

public class WsNameError( string more = "" , params object[] args ) : AplError( E.WS_NAME_ERROR , "WS NAME ERROR" , more , args )
{
	public new static Aval Throw()
	{
		throw new WsNameError();
	}
}

public class WsFileError( string more = "" , params object[] args ) : AplError( E.WS_FILE_ERROR , "WS FILE ERROR" , more , args )
{
	public new static Aval Throw()
	{
		throw new WsFileError();
	}
}



public class WsNotFound( string more = "" , params object[] args ) : AplError( E.WS_NOT_FOUND , "WS NOT FOUND" , more , args )
{
	public new static Aval Throw()
	{
		throw new WsNotFound();
	}
}

public class ArgumentError( string more = "" , params object[] args ) : AplError( E.ARGUMENT_ERROR , "ARGUMENT ERROR" , more , args )
{
	public new static Aval Throw()
	{
		throw new ArgumentError();
	}
}


/// <summary>
/// The message depends on a required pattern argument, placed between guillemets: pattern a*b gives
/// the text PATTERN «a*b» ERROR.
/// </summary>
public class PatternError( string pattern , string more = "" , params object[] args ) : AplError( E.PATTERN_ERROR , $"PATTERN «{pattern}» ERROR" , more , args )
{
	/// <summary>
	/// Takes the pattern and optional detail, so its signature differs from the parameterless Throw
	/// methods; it forwards no format arguments.
	/// </summary>
	public static Aval Throw( string pattern , string more = "" )
	{
		throw new PatternError( pattern , more );
	}
}

public class FplimitError( string more = "" , params object[] args ) : AplError( E.FP_LIMIT , "FP LIMIT ERROR" , more , args )
{
	public new static Aval Throw()
	{
		throw new FplimitError();
	}
}

public class AssertionFailure( string more = "" , params object[] args ) : AplError( E.ASSERTION_FAILURE , "ASSERTION FAILURE" , more , args )
{
	public new static Aval Throw()
	{
		throw new AssertionFailure();
	}
}

/// <summary>
/// Written with explicit constructors rather than a primary constructor because it needs two
/// overloads that share the same E code and text.
/// </summary>
public class CseError : AplError
{
	public CseError( string more = "" , params object[] args ) : base( E.CSE_ERROR , "CSE ERROR" , more , args ) { }
	/// <summary>
	/// Passes a caught exception to the AplError base constructor that accepts one, alongside the
	/// same code and text.
	/// </summary>
	public CseError( Exception innerException , string more = "" , params object[] args ) : base( E.CSE_ERROR , innerException , "CSE ERROR" , more , args ) { }
	public new static Aval Throw()
	{
		throw new CseError();
	}
}

public class UnableToReadUcmdFile( string more = "" , params object[] args ) : AplError( E.UCMD_UTR , "UNABLE TO READ UCMDS FILE" , more , args )
{
	public new static Aval Throw()
	{
		throw new UnableToReadUcmdFile();
	}
}

public class UnableToDefineUcmdFunction( string more = "" , params object[] args ) : AplError( E.UCMD_UTD , "UNABLE TO DEFINE UCMDS FUNCTION" , more , args )
{
	public new static Aval Throw()
	{
		throw new UnableToDefineUcmdFunction();
	}
}

public class ZlibError( string more = "" , params object[] args ) : AplError( E.ZLIB_ERROR , "Zlib Error" , more , args )
{
	public new static Aval Throw()
	{
		throw new ZlibError();
	}
}

public class InterruptError( string more = "" , params object[] args ) : AplError( E.INTERRUPT , "INTERRUPT" , more , args )
{
	public new static Aval Throw()
	{
		throw new InterruptError();
	}
}

public class RuntimeError( string more = "" , params object[] args ) : AplError( E.RUNTIME_ERROR , "RUNTIME ERROR" , more , args )
{
	public new static Aval Throw()
	{
		throw new RuntimeError();
	}
}

public class ImplicitOutputError( string more = "" , params object[] args ) : AplError( E.IMPLICIT_OUTPUT , "IMPLICIT OUTPUT ERROR" , more , args )
{
	public new static Aval Throw()
	{
		throw new ImplicitOutputError();
	}
}
public class LockedFunctionError( string more = "" , params object[] args ) : AplError( E.LOCKED_FUNCTION_ERROR , "LOCKED FUNCTION ERROR" , more , args )
{
	public new static Aval Throw()
	{
		throw new LockedFunctionError();
	}
}
public class CurDirKeyNotFound( string more = "" , params object[] args ) : AplError( E.CURDIRKEY_NOT_FOUND , "CURDIR KEY NOT FOUND" , more , args )
{
	public new static Aval Throw()
	{
		throw new CurDirKeyNotFound();
	}
}

public class WatchpointError( string more = "" , params object[] args ) : AplError( E.WATCH_POINT , "WATCHPOINT TRIGGERED" , more , args )
{
	public new static Aval Throw()
	{
		throw new WatchpointError();
	}
}

public class StackFull( string more = "" , params object[] args ) : AplError( E.STACK_FULL , "STACK FULL" , more , args )
{
	public new static Aval Throw()
	{
		throw new StackFull();
	}
}

public class FsysReadFailure( string more = "" , params object[] args ) : AplError( E.FSYS_READ_FAILURE , "HOST I/O FAILURE, READ OPERATION INCOMPLETE" , more , args )
{
	public new static Aval Throw()
	{
		throw new FsysReadFailure();
	}
}

public class FsysInconsistent( string more = "" , params object[] args ) : AplError( E.FSYS_INCONSISTENT , "FILE SYSTEM INTERNAL INCONSISTENCY" , more , args )
{
	public new static Aval Throw()
	{
		throw new FsysInconsistent();
	}
}

public class FsysMaxData( string more = "" , params object[] args ) : AplError( E.FSYS_MAXDATA , "MAXIMUM DATA LENGTH EXCEEDED" , more , args )
{
	public new static Aval Throw()
	{
		throw new FsysMaxData();
	}
}

public class FsysTainted( string more = "" , params object[] args ) : AplError( E.FSYS_TAINTED , "FILE IN PROCESS OF CFERASE, CFRENAME, OR CFDUP" , more , args )
{
	public new static Aval Throw()
	{
		throw new FsysTainted();
	}
}

public class SerError( string more = "" , params object[] args ) : AplError( E.SER_ERROR , "SERIALIZATION ERROR" , more , args )
{
	public new static Aval Throw()
	{
		throw new SerError();
	}
}
