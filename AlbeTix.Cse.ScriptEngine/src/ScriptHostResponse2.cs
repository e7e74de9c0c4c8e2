using System;
using System.Reflection;


namespace AlbeTix.Cse.ScriptEngine
{
    /// <summary>
    /// Class handles formatting, error handling, etc.
    /// </summary>
    public class ScriptHostResponse2 : IScriptHostResponse3
    {
        private int _responseCode;
        private object _responseData;
        private object _errorData;
        
        /// <summary>
        /// This is the response code of a call to the ScriptHost.
        /// The idea is that a certain ranges of values will indicate
        /// a certain type of response or error. This will be helpful 
        /// to clients calling into the ScriptHost library.
        /// </summary>
        public int responseCode { get { return _responseCode; } }
        /// <summary>
        /// This field will hold the result from a ScriptHost call
        /// that has been successfully executed (i.e. no errors)
        /// </summary>
        public object responseData { get { return _responseData; } }
        /// <summary>
        /// This is the error message (if any) if an error occurred on
        /// a call to the ScriptHost.
        /// </summary>
        public object errorData { get { return _errorData; } }
        
        /// <summary>
        /// Returns the result as an object array if the responseData is an array
        /// </summary>
        /// <returns>array of objects or empty object array if result not an array</returns>
        public object responseDataObjectArray
        {
            get
            {
                try
                {
                    // A null or non-array _responseData makes the cast throw, and the catch below
                    // turns that into an empty array, so callers never get null back.
                    Array a = (Array)_responseData;
                    object[] d = new object[a.Length];
                    // Array.Copy works on any rank and element type, so a two-dimensional result
                    // comes back flattened in row-major order, e.g. a 2x3 array gives six
                    // elements.
                    Array.Copy(a, d, a.Length);
                    return d;
                }
                catch
                {
                    return new object[0];
                }
            }
        }
        
        /// <summary>
        /// Returns the result as an int array if the responseData is an int array
        /// </summary>
        /// <returns>array of ints or empty int array if result not an array</returns>
        public int[] responseDataIntArray
        {
            get
            {
                try
                {
                    Array a = (Array)_responseData;
                    int[] d = new int[a.Length];
                    // Array.Copy throws if the elements cannot be converted to int (strings, or a
                    // long that would not fit), and that lands in the catch too, so an empty
                    // result does not prove the data was not an array.
                    Array.Copy(a, d, a.Length);
                    return d;
                }
                catch
                {
                    return new int[0];
                }
            }
        }
        
        
        /// <summary>
        /// Returns the result as an string array if the responseData is an string array
        /// </summary>
        /// <returns>array of strings or empty string array if result not an array</returns>
        public string[] responseDataStringArray
        {
            get
            {
                try
                {
                    Array a = (Array)_responseData;
                    string[] d = new string[a.Length];
                    // A string[] copies directly, but an object[] holding a non-string element
                    // throws during the copy and yields an empty array instead of a partial one.
                    Array.Copy(a, d, a.Length);
                    return d;
                }
                catch
                {
                    return new string[0];
                }
            }
        }
        
        /// <summary>
        /// Returns a flag indicating whether or not the response is an array
        /// Use this to determine whether or not to read one of the array properties
        /// rather than simply to retrieve object _responseData.
        /// </summary>
        public bool IsArray
        {
            get 
            {
                try
                {
                    // The cast is only a type test; null and every non-array value fall to the
                    // catch and report false.
                    Array a = (Array)_responseData;
                    return true;
                }
                catch
                {
                    return false;
                };
            }
        }

        /// <summary>
        /// Returns the current host version
        /// </summary>
        public string Version
        {
            // This reads the version of whichever assembly holds this class, so it reports the
            // library version rather than the calling program's.
            get { return Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
        }
        
        /// <summary>
        /// Returns the current host version
        /// </summary>
        public string GetVersionNumber()
        {
            return Version;
        }
        
        
        /// <summary>
        /// Default constructor
        /// </summary>
        public ScriptHostResponse2()
        {
            // -99 marks a response that was never filled in; being negative it falls in the error
            // range the two-argument constructor uses.
            _responseCode = -99;
            _responseData = string.Empty;
            _errorData = string.Empty;
        }
        
        /// <summary>
        /// Constructor with initializers
        /// </summary>
        public ScriptHostResponse2(int responseCode, object responseData)
        {
            _responseCode = responseCode;
            // A negative code means the payload is an error, so it goes to _errorData and
            // _responseData holds an empty string; zero and above count as success.
            if (responseCode < 0)
            {
                _responseData = string.Empty;
                _errorData = responseData;
            }
            else
            {
                _responseData = responseData;
                _errorData = string.Empty;
            }
        }

        /// <summary>
        /// Getter/Setter methods for response field
        /// </summary>

        public int ResponseCode
        {
            // The setters do not repeat the constructor's split on the sign of the code, so
            // changing ResponseCode later leaves the data and error fields as they were.
            get => _responseCode;
            set => _responseCode = value;
        }
        
        public object ResponseData
        {
            get => _responseData;
            set => _responseData = value;
        }
        
        /// <summary>
        /// Getter/Setter methods for errorData field
        /// </summary>
        public object ErrorData
        {
            get => _errorData;
            set => _errorData = value;
        }
    }
}
