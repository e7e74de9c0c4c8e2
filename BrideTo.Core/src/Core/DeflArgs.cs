using System;
using BrideTo.Data;

namespace BrideTo.Core
{
    /// <summary>
    /// DeflArgs holds the options for one deflate or inflate call, read from an Aval. The Aval is
    /// either one character string such as "deflate complevel=6 nohead" or a nested vector such as
    /// ('deflate' ('complevel' 6) 'nohead').
    /// </summary>
    class DeflArgs
    {
        //left argument for deflate
        //
        //level of compression: integer, -1..9
        internal int level = -1;
        //level of memory used: integer, 1..9
        internal int memLevel = 8;
        //history buffer size: integer, 9..15
        internal int windowSize = 15;
        //size of partition for encoding: 0 ==> default is 16384 input bytes
        internal int blocksize = 0;
        //wrap level for string: 0 = last char overwritten, 1 = append new at end
        internal int wrapl = 1;

    //right argument for deflate
    //
    //header type: one of zlibheader, gzipheader, noheader
    internal DrZip.ZIPHEADER header;
    //used for output buffer default size, to reduce number of reallocations
    internal int result_size_estimate = 0;
    //used by ssel to limit the size of the allocated output buffer
    internal int result_size_limit = 0;
    //compression strategy
    internal int strategy = 0;

        internal enum ZipOp { None, Deflate, Inflate }
        internal ZipOp op = ZipOp.None;

        Aval avArg;
        Chars arg;

        int firstchar;
        int endchar;
        int nextkey;
        int nelm;
        int keylength;

        /// <summary>
        /// This must equal the length of parameterList, abbrevList and paramValList. The three
        /// tables are parallel: index i in each describes the same keyword.
        /// </summary>
        static int ListLen = 19;

        enum PARAMVALUE {
        pcomplevel, pmemlevel, pwindowsize, pblocksize, pwrapl, pno_compression,
        pbest_speed, pbest_compression, pdefault_compression, pfiltered, phuffman_only,
        prle, pfixed, pdefault_strategy, pzlib_header, pgzip_header, pno_header,
        presult_size_estimate, presult_size_limit
    } ;

        PARAMVALUE paramValue;
        int keywordMatchCount;
        static string[] parameterList;

        static string[] abbrevList;

        static PARAMVALUE[] paramValList;
        
        internal DeflArgs(Aval av)
        {
            avArg = av;
            // The tables are static and built on the first construction only. Their order must
            // match PARAMVALUE index by index, or a keyword maps to the wrong setting.
            if (parameterList == null)
                parameterList = new string[19] {
                  "compression_level", "memory_level", "window_size", "block_size", "wrapl",
                  "no_compression", "best_speed", "best_compression", "default_compression",
                  "filtered_strategy", "huffman_only_strategy", "rle_strategy", "fixed_strategy",
                  "default_strategy", "zlib_header", "gzip_header", "no_header",
                  "result_size_estimate", "result_size_limit"
                };
            // Some names appear unchanged in both lists, such as wrapl and zlib_header. KeywordIs
            // checks both lists at one index, so such a name still counts as one match.
            if (abbrevList == null)
                abbrevList = new string[19] {
                  "complevel", "memlevel", "winsize", "blocksize", "wrapl",
                  "nocomp", "bestspeed", "bestcomp", "default_compression",
                  "filtered", "huffman", "rle", "fixed", "default_strategy",
                  "zlib_header", "gziphead", "nohead", "restimate", "rlimit",
                };
            if (paramValList == null)
                paramValList = new PARAMVALUE[19] {
                  PARAMVALUE.pcomplevel, PARAMVALUE.pmemlevel, PARAMVALUE.pwindowsize, PARAMVALUE.pblocksize, PARAMVALUE.pwrapl,
                  PARAMVALUE.pno_compression, PARAMVALUE.pbest_speed, PARAMVALUE.pbest_compression, PARAMVALUE.pdefault_compression,
                  PARAMVALUE.pfiltered, PARAMVALUE.phuffman_only, PARAMVALUE.prle, PARAMVALUE.pfixed, PARAMVALUE.pdefault_strategy,
                  PARAMVALUE.pzlib_header, PARAMVALUE.pgzip_header, PARAMVALUE.pno_header,
                  PARAMVALUE.presult_size_estimate, PARAMVALUE.presult_size_limit
                };
            // Every field is reset here, so a new DeflArgs always starts from the defaults
            // whatever the initializers say.
            level = -1;                 //use the library default
            memLevel = 8;
            windowSize = 15;
            strategy = 0;
            blocksize = 0;
            wrapl = 1;
            header = DrZip.ZIPHEADER.zlibheader;
            result_size_estimate = 0;   //initial guess is the empty string
            result_size_limit = 0;      //0 means no limit
            // SetOpType must set this from the first token or first element, or FetchArgs stops
            // with DomainError.
            op = ZipOp.None;            //set once per call of DeflateConvention
        }
        
        /// <summary>
        /// Returns 1 on success and 0 when the nested form is malformed. Other faults raise errors
        /// through the throw helpers. Keywords are applied in order, so later ones win: "deflate
        /// bestspeed bestcomp" leaves level 9.
        /// </summary>
        internal int FetchArgs()
        {
            if (avArg.IsChar())
            {
                //operator first, then keywords, values given as name=value
                SetStart();
                while (NextKeyword())
                {
                    // CompareKeywords sets paramValue only on a match. With zero matches,
                    // paramValue keeps its previous value.
                    CompareKeywords();
                    //error may be due to mixing full and abbreviated names
                    if (keywordMatchCount != 1)
                        if (keywordMatchCount > 1)
                        {
                            DrZip.ZipError((int)DrZip.ZLOCAL_ERRORS.ZL_KEYWORD_NOT_UNIQUE);
                        }
                        else
                        {
                            DrZip.ZipError((int)DrZip.ZLOCAL_ERRORS.ZL_KEYWORD_NOT_RECOGNIZED);
                        }
                    // GetValue accepts no sign, so -1 means bad syntax. A negative level cannot be
                    // written as complevel=-1; use default_compression instead.
                    int ival;   //value of left argument integer, or -1
                    switch (paramValue)
                    {
                        case PARAMVALUE.pcomplevel:
                            ival = GetValue();
                            if (ival != -1)
                                level = ival;
                            else
                                DrZip.ZipError((int)DrZip.ZLOCAL_ERRORS.ZL_VALUE_ERROR);
                            break;
                        case PARAMVALUE.pmemlevel:
                            ival = GetValue();
                            if (ival != -1)
                                memLevel = ival;
                            else
                                DrZip.ZipError((int)DrZip.ZLOCAL_ERRORS.ZL_VALUE_ERROR);
                            break;
                        case PARAMVALUE.pwindowsize:
                            ival = GetValue();
                            if (ival != -1)
                                windowSize = ival;
                            else
                                DrZip.ZipError((int)DrZip.ZLOCAL_ERRORS.ZL_VALUE_ERROR);
                            break;
                        case PARAMVALUE.pblocksize:
                            ival = GetValue();
                            if (ival != -1)
                                blocksize = ival;
                            else
                                DrZip.ZipError((int)DrZip.ZLOCAL_ERRORS.ZL_VALUE_ERROR);
                            break;
                        case PARAMVALUE.pwrapl:
                            ival = GetValue();
                            // In the string form, wrapl is range-checked here, before CheckArgs
                            // runs.
                            if (ival == 0 || ival == 1)
                                wrapl = ival;
                            else
                                DrZip.ZipError((int)DrZip.ZLOCAL_ERRORS.ZL_VALUE_ERROR);
                            break;
                        case PARAMVALUE.pno_compression:
                            level = 0;
                            break;
                        case PARAMVALUE.pbest_speed:
                            level = 1;
                            break;
                        case PARAMVALUE.pbest_compression:
                            level = 9;
                            break;
                        case PARAMVALUE.pdefault_compression:
                            level = -1;
                            break;
                        case PARAMVALUE.pfiltered:
                            strategy = 1;
                            break;
                        case PARAMVALUE.phuffman_only:
                            strategy = 2;
                            break;
                        case PARAMVALUE.prle:
                            strategy = 0;//not implemented in .Net DeflateStream
                            break;
                        case PARAMVALUE.pfixed:
                            strategy = 0;//not implemented in .Net DeflateStream
                            break;
                        case PARAMVALUE.pdefault_strategy:
                            strategy = 0;
                            break;
                        case PARAMVALUE.pzlib_header:
                            header = DrZip.ZIPHEADER.zlibheader;
                            break;
                        // The string form rejects a gzip header. The nested form below accepts it.
                        case PARAMVALUE.pgzip_header:    //not supported yet
                            NonceError.Throw();
                            break;
                        case PARAMVALUE.pno_header:
                            header = DrZip.ZIPHEADER.noheader;
                            break;
                        case PARAMVALUE.presult_size_estimate:
                            ival = GetValue();
                            if (ival != -1)
                                result_size_estimate = ival;
                            else
                                DrZip.ZipError((int)DrZip.ZLOCAL_ERRORS.ZL_VALUE_ERROR);
                            break;
                        case PARAMVALUE.presult_size_limit:
                            ival = GetValue();
                            if (ival != -1)
                                result_size_limit = ival;
                            else
                                DrZip.ZipError((int)DrZip.ZLOCAL_ERRORS.ZL_VALUE_ERROR);
                            break;
                        default:
                            DrZip.ZipError((int)DrZip.ZLOCAL_ERRORS.ZL_KEYWORD_NOT_RECOGNIZED);  //internal error: received an impossible keyword
                            break;
                    }//switch
                }//while
            }//characters
            else
            {   //a nested array (normal case)
                //like (op type)(param1 param2 ...)
                string opstring = "";
                // retCode is 1 when an integer came with the keyword, 0 when none was given, and
                // -1 on error.
                int retCode = 0;//1 if a value came with the keyword
                int keyi32 = 0;
                if (avArg.Type != DT.Aval)
                    DomainError.Throw();
                if (avArg.Rank != 1)
                    RankError.Throw();
                if (avArg.Nelm < 1)
                    LengthError.Throw();
                int n = avArg.Nelm;
                for (int i = 0; i < n; i++)
                {
                    retCode = 0;
                    int resultcode = DrZip.NewFetchString(avArg, i, out opstring);//opstring is the key
                    // A result of -1 ends parsing with 0, and the settings read so far stay in the
                    // fields.
                    if (resultcode == -1)//not char case
                    {
                        return 0;
                    }
                    // Element 0 names the operation. Only elements from index 1 on are keywords.
                    if (i == 0)//first arg is operator type
                    {
                        if (resultcode == 0)
                            DomainError.Throw();    //first element must be a character
                        SetOpType(opstring);
                        continue;
                    }
                    //else i != 0 means paramter is specified
                    if (resultcode == 0)//not char; should be a (keyword value) pair
                    {
                        Aval valarg = null;
                        valarg = Prim.ipick(avArg, i);
                        // Only a two-item vector, key then value, is accepted here.
                        if (valarg == null || valarg.Type != DT.Aval || valarg.Rank != 1 || valarg.Nelm != 2)
                        {
                            //error arg must be a keyword and value pair
                            return 0;//error code
                        }

                        resultcode = DrZip.NewFetchString(valarg, 0, out opstring);//get the key from valarg
                        if (resultcode == -1)//not char case
                        {
                            return 0;
                        }
                        if (resultcode == 0)
                            DomainError.Throw();    //should be keyword

                        // An empty or missing value yields retCode 0 and keyi32 0, rather than an
                        // error at this point.
                        keyi32 = FetchInt(valarg, 1, 0, out retCode);//get the integer value
                        if (retCode == -1)//error
                        {
                            return 0;
                        }
                        //0 means no value given, let it default
                    }
                    //keyword sets the fixed keyword address, and the length
                    arg = new Chars(opstring, 0, -1);
                    FixedKeyword(0, resultcode);
                    CompareKeywords();
                    // Zero matches gives error 1004 and more than one gives 1003. Either way the
                    // call returns 0 without touching the settings.
                    if (keywordMatchCount != 1)
                    {
                        if (keywordMatchCount > 1)
                            DrZip.ZipError((int)DrZip.ZLOCAL_ERRORS.ZL_KEYWORD_NOT_UNIQUE);
                        else
                            DrZip.ZipError((int)DrZip.ZLOCAL_ERRORS.ZL_KEYWORD_NOT_RECOGNIZED);
                        return 0;
                    }
                    switch (paramValue)
                    {
                        case PARAMVALUE.pcomplevel:
                            if (retCode == 0) DrZip.ZipError((int)DrZip.ZLOCAL_ERRORS.ZL_VALUE_ERROR);
                            level = keyi32;
                            break;
                        case PARAMVALUE.pmemlevel:
                            if (retCode == 0) DrZip.ZipError((int)DrZip.ZLOCAL_ERRORS.ZL_VALUE_ERROR);
                            memLevel = keyi32;
                            break;
                        case PARAMVALUE.pwindowsize:
                            if (retCode == 0) DrZip.ZipError((int)DrZip.ZLOCAL_ERRORS.ZL_VALUE_ERROR);
                            windowSize = keyi32;
                            break;
                        case PARAMVALUE.pblocksize:
                            if (retCode == 0) DrZip.ZipError((int)DrZip.ZLOCAL_ERRORS.ZL_VALUE_ERROR);
                            blocksize = keyi32;
                            break;
                        case PARAMVALUE.pwrapl:
                            if (retCode == 0) DrZip.ZipError((int)DrZip.ZLOCAL_ERRORS.ZL_VALUE_ERROR);
                            wrapl = keyi32;
                            // wrapl is stored first and only then range-checked, so only 0 or 1
                            // passes.
                            if (wrapl != 0 && wrapl != 1)
                                DrZip.ZipError((int)DrZip.ZLOCAL_ERRORS.ZL_VALUE_ERROR);
                            break;
                        case PARAMVALUE.pno_compression:
                            level = 0;
                            break;
                        case PARAMVALUE.pbest_speed:
                            level = 1;
                            break;
                        case PARAMVALUE.pbest_compression:
                            level = 9;
                            break;
                        case PARAMVALUE.pdefault_compression:
                            level = -1;
                            break;
                        case PARAMVALUE.pfiltered:
                            strategy = 1;
                            break;
                        case PARAMVALUE.phuffman_only:
                            strategy = 2;
                            break;
                        case PARAMVALUE.prle:
                            strategy = 0;//not implemented in .Net DeflateStream
                            break;
                        case PARAMVALUE.pfixed:
                            strategy = 0;//not implemented in .Net DeflateStream
                            break;
                        case PARAMVALUE.pdefault_strategy:
                            strategy = 0;
                            break;
                        case PARAMVALUE.pzlib_header:
                            header = DrZip.ZIPHEADER.zlibheader;
                            break;
                        case PARAMVALUE.pgzip_header: //In dyadic only gzip_header implementation supported
                            header = DrZip.ZIPHEADER.gzipheader;
                            break;
                        case PARAMVALUE.pno_header:
                            header = DrZip.ZIPHEADER.noheader;
                            break;
                        case PARAMVALUE.presult_size_estimate:
                            if (retCode == 0) { DrZip.ZipError((int)DrZip.ZLOCAL_ERRORS.ZL_VALUE_ERROR); return 0; }
                            result_size_estimate = keyi32;
                            break;
                        case PARAMVALUE.presult_size_limit:
                            if (retCode == 0) { DrZip.ZipError((int)DrZip.ZLOCAL_ERRORS.ZL_VALUE_ERROR); return 0; }
                            result_size_limit = keyi32;
                            break;
                        default:
                            DrZip.ZipError((int)DrZip.ZLOCAL_ERRORS.ZL_KEYWORD_NOT_RECOGNIZED);
                            return 0;
                    }//switch
                }//for (can get I1 I2 ...)
            }
            return 1;   //success
        }//FetchArgs

        /// <summary>
        /// Returns false at the first option out of range. A value range-checked while being read
        /// is checked again here.
        /// </summary>
        internal bool CheckArgs()
        {
            //check limits
            if (!CheckValue(level, -1, 9))//valid compression level range
            {
                return false;
            }
            if (!CheckValue(memLevel, 1, 9))//valid memory level range
            {
                return false;
            }
            if (!CheckValue(windowSize, 8, 15))//valid window range
            {
                return false;
            }
            // blocksize has only a lower bound, 0. A value of 0 stands for the default block size.
            if (!CheckValue(blocksize, 0))//valid block size range; only checked on input, not indirectly by stream initialization
            {
                return false;
            }
            if (!CheckValue(wrapl, 0, 1))//not checked by stream initialization
            {
                return false;
            }
            // result_size_estimate and result_size_limit are only kept non-negative. A limit of 0
            // means no limit.
            if (!CheckValue(result_size_estimate, 0, int.MaxValue))//not checked by stream initialization
            {
                return false;
            }
            if (!CheckValue(result_size_limit, 0, int.MaxValue))//not checked by stream initialization
            {
                return false;
            }
            
            return true;
        }

        //DeflateConvention subfunctions
        void SetStart()
        {
            //The first token must be the operator type, with no blanks
            //Cannot say " deflate..." or "inflate..."
            arg = avArg.GetChars(false, false);
            // The operator runs up to the first blank. A leading blank gives an empty operator,
            // which SetOpType rejects.
            int endOfOperator = 0;
            while (endOfOperator < arg.Length)
            {
                if (arg[endOfOperator] == ' ')
                    break;
                endOfOperator++;
            }
            string operatorString = arg.Substring(0, endOfOperator);
            SetOpType(operatorString);
            firstchar = 0;
            nelm = arg.Length;
            endchar = nelm;
            // A non-zero length makes NextKeyword step over the operator token. It is reset to 0
            // afterwards so the first real keyword is not skipped.
            keylength = 1;//non zero just so NextKeyword will work
            nextkey = firstchar;
            NextKeyword();//set nextkey to start of first keyword
            keylength = 0;
        }

        void FixedKeyword(int idx, int count)
        {
            nextkey = idx;
            keylength = count;//fetch areas in data
        }

        /// <summary>
        /// This skips blanks. If keylength is non-zero, it also skips the current token and the
        /// blanks after it. It then measures the next keyword. For "deflate nohead" from position
        /// 0, the keyword starts at 8 with length 6.
        /// </summary>
        bool NextKeyword()
        {
            //return false if no more keywords
            //otherwise, use nextkey as fetch address for a keyword
            //and keylength as fetch length
            if (nextkey >= endchar)
            {
                return false;
            }
            while (' ' == arg[nextkey])
            {
                nextkey++;
                if (nextkey >= endchar)
                {
                    return false;
                }
            }

            // Only the string form reaches here with keylength > 0. GetNum sets it to 0 so a
            // parsed value is not skipped twice.
            if (keylength > 0)
            {
                while (' ' != arg[nextkey])
                {
                    nextkey++;
                    if (nextkey >= endchar)
                    {
                        return false;
                    }
                }
            }

            while (' ' == arg[nextkey])
            {
                nextkey++;
                //we know next char is not blank, but is a terminator for the string in any case
                if (nextkey >= endchar)
                {
                    return false;
                }
            }
            //nextkey should now point to a keyword start
            int kc = nextkey;
            //Until blank, terminator, or '='
            //= symbol terminates a parameter
            while (' ' != arg[kc] && '=' != arg[kc])
            {
                kc++;
                if (kc >= endchar)
                {
                    break;
                }
            }
            //kc is an index one past the end of the keyword
            //character following the keyword should be blank, terminator, or '='
            keylength = kc - nextkey;
            return true;
        }

        bool KeywordIs(int i)
        {
            // Matching is exact and case-sensitive. A prefix of a name is not accepted.
            if (DeflArgs.parameterList[i] == arg.Substring(nextkey, keylength))
                return true;
            if (DeflArgs.abbrevList[i] == arg.Substring(nextkey, keylength))
                return true;
            return false;
        }

        void CompareKeywords()
        {
            //compares next obtained keyword to all possible keywords
            //from here next keyword read from input string!
            //assume not terminated neatly by a space
            int i = 0;
            // Every table entry is scanned. paramValue holds the last match, and keywordMatchCount
            // lets the caller reject ambiguous keywords.
            keywordMatchCount = 0;
            while (i < ListLen)
            {
                if (KeywordIs(i))
                {
                    ++keywordMatchCount;
                    this.paramValue = paramValList[i];
                }
                ++i;
            }
        }

        /// <summary>
        /// Blanks are allowed on both sides of '=', so "complevel = 6" reads the same as
        /// "complevel=6".
        /// </summary>
        int GetValue()
        {
            //arg is a string, = next non blank at current position (applicable to left arg)
            nextkey += keylength;
            while (' ' == arg[nextkey])
            {
                nextkey++;
                if (nextkey >= endchar)
                {
                    return -1;
                }
            }
            if ('=' != arg[nextkey])
            {
                return -1;//bad syntax after parameter name (no end of string, no = sign)
            }
            ++nextkey;
            while (' ' == arg[nextkey])
            {
                nextkey++;
                if (nextkey >= endchar)
                {
                    return -1;
                }
            }
            return GetNum();
        }

        /// <summary>
        /// Reads decimal digits only, with no sign, and stops at a blank or the end of the string.
        /// Any other character makes the result -1.
        /// </summary>
        int GetNum()
        {
            //arg at first char of a positive integer number
            int i = nextkey;
            int num = 0;

            while (' ' != arg[i])//ends on first blank
            {
                if (i == endchar) { break; }
                char c = arg[i];
                if ('0' <= c && c <= '9')
                {
                    num = 10 * num + (c - '0');
                    // Growth past int.MaxValue is caught when the product wraps to a negative
                    // number, for example 2147483648.
                    if (num < 0)
                    {
                        //dumb way to detect > int32 limit,
                        //since -1 can also be a valid return value
                        return -1;
                    }
                }
                else
                {
                    //invalid char found
                    return -1;
                }
                ++i;
            }
            // nextkey is left on the blank after the number and keylength on 0. The next
            // NextKeyword then starts at the following keyword.
            nextkey = i;
            keylength = 0;
            return num;
        }

        bool CheckValue(int value, int minimum, int maximum)
        {
            if (value < minimum || value > maximum)
            {
                //error return
                return false;
            }
            return true;
        }

        /// <summary>
        /// This overload has no upper bound. It is used for blocksize.
        /// </summary>
        bool CheckValue(int value, int minimum)
        { 
            if (value < minimum)
            {
                //error return
                return false;
            }
            return true;
        }


        /// <summary>
        /// retCode is 1 when an INT or BOOL scalar (or a one-item vector) was read. It is 0 when
        /// the value is absent or empty, and defaultVal is returned. It is -1 on error.
        /// </summary>
        int FetchInt(Aval av, int index, int defaultVal, out int retCode)
        {
            //returns 1 if from an INT or BOOL scalar in a nested array
            //returns 0 if the array given is default to 0
            //returns -1 if an error

            if (av.Type != DT.Aval)
            {
                //expects a nested array
                retCode = 0;
                return defaultVal;
            }
            // An index past the end counts as "no value", not as an error, since -1 could be a
            // real value.
            if (index >= av.Nelm)
            {
                //-1 could actually be a valid value, defaulting to 0
                retCode = 0;
                return defaultVal;
            }

            //basic scalar INT case
            Aval a = Prim.ipick(av, index);
            if (a == null)
            {
                retCode = -1;
                return 0;
            }
            if (a.Rank > 1)
            {
                retCode = -1;
                RankError.Throw();
            }
            // An empty value, such as an empty numeric vector, counts as no value given.
            if (a.Nelm == 0)
            {
                retCode = 0;
                return defaultVal;//not an error, leaves 0 as the default
            }
            if (a.Nelm != 1)
            {
                retCode = -1;
                LengthError.Throw();
            }
            int val = 0;
            DT adt = a.Type;
            if (adt == DT.Int)
            {
                val = a.IntValues[0];
            }
            else if (adt == DT.Bool)
            {
                // A boolean value becomes 0 or 1.
                val = a.BoolValues.GetInt(0);
            }
            else
            {
                retCode = -1;
                DomainError.Throw();
            }
            retCode = 1;
            return val;
        }

        void SetOpType(string name)
        {
            // Only these exact spellings are accepted, all upper or all lower case. Mixed case
            // such as "Deflate" raises DomainError.
            if (name == "DFLT" || name == "DEFLATE" || name == "dflt" || name == "deflate")
            {
                op = ZipOp.Deflate;
            }
            else if (name == "IFLT" || name == "INFLATE" || name == "iflt" || name == "inflate")
            {
                op = ZipOp.Inflate;
            }
            else
            {
                DomainError.Throw();
            }
        }//SetOpType
    }
}
