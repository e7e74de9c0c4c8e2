/*
 * Validates the arguments of the ⎕SQL, ⎕SQLDB2, ⎕SQLITE, ⎕SQLMY and ⎕ODBC system functions and
 * hands them to one back-end object per function, which does the real work. Each entry point
 * follows the same path. A help request returns the back end's doc summary. A missing left
 * argument falls back to the back end's stored self value. The right argument's type and rank are
 * checked to extract an action and optional bind values, and the trimmed name and upper-cased
 * action then go to the back end's Qd method. The paired SELF getter and setter read and write
 * that stored value, so setting it changes what later monadic calls use.
 */
using System;
using AlbeTix.Common;
using AlbeTix.Core.Interfaces;
using BrideTo.Core;
using BrideTo.Data;
using AlbeTix.SqlTools.Odbc;
using System.Linq;
using AlbeTix.SqlTools.Sql;

namespace AlbeTix.SqlTools;

[RegisterAs]
public class SqlTools : ISqlTools
{
    readonly IServiceLocator _serviceLocator;
    /// <summary>
    /// Holds ⎕SQL's help text, its SqlSelf default and the QdSql call; the four fields below play
    /// the same role for their own functions.
    /// </summary>
    private SqlObject _sqlObject;
    private OdbcObject _odbcObject;
    private SqlDb2Object _sqlDb2Object;
    private SqliteObject _sqliteObject;
    private SqlMyObject _sqlMyObject;

    /// <summary>
    /// Builds a fresh back end for each function, so every SqlTools instance keeps its own self
    /// defaults for as long as it lives.
    /// </summary>
    public SqlTools(IServiceLocator serviceLocator)
    {
        _serviceLocator = serviceLocator;
        _sqlObject = new SqlObject();
        _odbcObject = new OdbcObject();
        _sqlDb2Object = new SqlDb2Object();
        _sqliteObject = new SqliteObject();
        _sqlMyObject = new SqlMyObject();
    }

    /// <summary>
    /// Implements ⎕SQL. oapl must be an Apl instance or the cast throws InvalidCastException;
    /// avLeft is null for a monadic call.
    /// </summary>
    public Aval SQL(object oapl, Aval avLeft, Aval avRight)
    {
        Apl apl = (Apl)oapl;

        // The help check runs before the left argument is looked at, so ? or HELP works even with
        // no left argument and an empty SqlSelf. The text is not trimmed here, so ' HELP' skips
        // this branch and later reaches QdSql as the action HELP.
        if (avRight.Type == DT.Char || avRight.Type == DT.String || avRight.Type == DT.Zc)
        {
            if (avRight.GetString().Equals("?") || avRight.GetString().ToUpper().Equals("HELP"))
            {
                return _sqlObject.GetSqlDocSummary();
            }
        }

        // A monadic call uses the stored SqlSelf. A null or empty value raises a VALENCE ERROR
        // rather than passing an empty name on.
        if (avLeft == null)
        {
            if (string.IsNullOrEmpty(_sqlObject.SqlSelf))
                throw new ValenceError("No ⎕SQL left argument and ⎕SqlSelf is empty");
            avLeft = new Aval(_sqlObject.SqlSelf);
        }

        string namespaceName = avLeft.GetString();
        // The # test uses the untrimmed text, so only an exact # sets isSecure; ' # ' is trimmed
        // to # below but leaves isSecure false.
        bool isSecure = namespaceName.Equals("#");
        string action = "";
        // Stays null unless the right argument is a nested vector.
        Aval? bindValues = null;
        // Accepted shapes: a one- or two-byte character scalar or vector, a string scalar, a nested
        // scalar, or a nested vector whose first item is the action. Anything else is a rank or
        // domain error.
        switch(avRight.Type)
        {
            case DT.Zc:
            case DT.Char:
                // Rank 0 or 1 is allowed here, while a string below must be scalar.
                if (avRight.Rank > 1)
                    throw new RankError("⎕SQL: Right argument");
                action = avRight.GetString();
                break;
            case DT.String:
                if (avRight.Rank != 0)
                    throw new RankError("⎕SQL: Right argument");
                action = avRight.GetString();
                break;
            case DT.Aval:
                switch (avRight.Rank)
                {
                    // A nested scalar yields its action straight from GetString, with no type
                    // check on what it encloses.
                    case 0:
                        action = avRight.GetString();
                        break;
                    case 1:
                        // For a nested vector, bindValues is set from Prim.Take with a left
                        // argument of 1 over the whole vector, and the action must be the first
                        // item, checked by the same rules as a plain argument. For example, a
                        // two-item vector whose first item is a character vector takes its action
                        // from item 0.
                        bindValues = Prim.Take(apl, new Aval(1), avRight, false);
                        switch (avRight.Pick(0).Type)
                        {
                            case DT.Zc:
                            case DT.Char:
                                if (avRight.Pick(0).Rank > 1)
                                    throw new RankError("⎕SQL: Right argument: 1st element: Action");
                                action = avRight.Pick(0).GetString();
                                break;
                            case DT.String:
                                if (avRight.Pick(0).Rank != 0)
                                    throw new RankError("⎕SQL: Right argument: 1st element: Action");
                                action = avRight.Pick(0).GetString();
                                break;
                            // Any other type of first item is a DOMAIN ERROR, even though the
                            // vector itself had a valid rank.
                            default:
                                throw new DomainError("⎕SQL: Right argument: 1st element: Action");
                        }
                        break;
                    // Nested arrays of rank 2 or more end here as a RANK ERROR.
                    default:
                        throw new RankError("⎕SQL: Right argument");
                }
                break;
            // Every other type of right argument fails here.
            default:
                throw new DomainError("⎕SQL: Right argument");
        }

        // Trimming happens only now, after the # test. The action is upper-cased with the
        // invariant culture, so ' select ' reaches the back end as SELECT whatever the current
        // culture is.
        namespaceName = namespaceName.Trim();
        action = action.Trim().ToUpperInvariant();

        // The Apl instance goes to the back end unchanged, together with the normalized values.
        return _sqlObject.QdSql(apl, namespaceName, action, isSecure, bindValues);
    }

    /// <summary>
    /// Returns the same SqlSelf value that monadic ⎕SQL falls back on, as characters.
    /// </summary>
    public Aval SQLSELF()
    {
        return Aval.MakeChars(_sqlObject.SqlSelf, true);
    }

    /// <summary>
    /// Any exception while reading or storing the value is turned into a DOMAIN ERROR with an empty
    /// message, and the original exception is dropped.
    /// </summary>
    public void SQLSELF(Aval av)
    {
        try
        {
            _sqlObject.SqlSelf = av.GetString();
        }
        catch
        {
            throw new DomainError("");
        }
    }

    /// <summary>
    /// Same validation as SQL, routed to the DB2 back end; only the error texts, the help summary
    /// and the SqlDb2Self default differ.
    /// </summary>
    public Aval SQLDB2(object oapl, Aval avLeft, Aval avRight)
    {
        Apl apl = (Apl)oapl;

        if (avRight.Type == DT.Char || avRight.Type == DT.String || avRight.Type == DT.Zc)
        {
            if (avRight.GetString().Equals("?") || avRight.GetString().ToUpper().Equals("HELP"))
            {
                return _sqlDb2Object.GetSqlDb2DocSummary();
            }
        }

        // A monadic call falls back to SqlDb2Self, which the SQLDB2SELF setter writes.
        if (avLeft == null)
        {
            if (string.IsNullOrEmpty(_sqlDb2Object.SqlDb2Self))
                throw new ValenceError("No ⎕SQLDB2 left argument and ⎕SQLDB2Self is empty");
            avLeft = new Aval(_sqlDb2Object.SqlDb2Self);
        }

        string namespaceName = avLeft.GetString();
        // As in SQL, only an exact, untrimmed # makes the call secure.
        bool isSecure = namespaceName.Equals("#");
        string action = "";
        Aval? bindValues = null;
        switch(avRight.Type)
        {
            case DT.Zc:
            case DT.Char:
                if (avRight.Rank > 1)
                    throw new RankError("⎕SQLDB2: Right argument");
                action = avRight.GetString();
                break;
            case DT.String:
                if (avRight.Rank != 0)
                    throw new RankError("⎕SQLDB2: Right argument");
                action = avRight.GetString();
                break;
            case DT.Aval:
                switch (avRight.Rank)
                {
                    case 0:
                        action = avRight.GetString();
                        break;
                    case 1:
                        // Only a nested vector produces bind values, and its first item must be a
                        // character scalar or vector, or a string scalar.
                        bindValues = Prim.Take(apl, new Aval(1), avRight, false);
                        switch (avRight.Pick(0).Type)
                        {
                            case DT.Zc:
                            case DT.Char:
                                if (avRight.Pick(0).Rank > 1)
                                    throw new RankError("⎕SQLDB2: Right argument: 1st element: Action");
                                action = avRight.Pick(0).GetString();
                                break;
                            case DT.String:
                                if (avRight.Pick(0).Rank != 0)
                                    throw new RankError("⎕SQLDB2: Right argument: 1st element: Action");
                                action = avRight.Pick(0).GetString();
                                break;
                            default:
                                throw new DomainError("⎕SQLDB2: Right argument: 1st element: Action");
                        }
                        break;
                    default:
                        throw new RankError("⎕SQLDB2: Right argument");
                }
                break;
            default:
                throw new DomainError("⎕SQLDB2: Right argument");
        }

        // Both values are normalized only after all shape checks pass, so a rank or domain error
        // leaves the back end untouched.
        namespaceName = namespaceName.Trim();
        action = action.Trim().ToUpperInvariant();

        return _sqlDb2Object.QdSqlDb2(apl, namespaceName, action, isSecure, bindValues);
    }

    /// <summary>
    /// Exposes SqlDb2Self, the default used when ⎕SQLDB2 has no left argument.
    /// </summary>
    public Aval SQLDB2SELF()
    {
        return Aval.MakeChars(_sqlDb2Object.SqlDb2Self, true);
    }

    /// <summary>
    /// Wraps any failure into a DOMAIN ERROR with an empty message, as the other setters do.
    /// </summary>
    public void SQLDB2SELF(Aval av)
    {
        try
        {
            _sqlDb2Object.SqlDb2Self = av.GetString();
        }
        catch
        {
            throw new DomainError("");
        }
    }

    /// <summary>
    /// Same validation as SQL, routed to the SQLite back end and its SqliteSelf default.
    /// </summary>
    public Aval SQLITE(object oapl, Aval avLeft, Aval avRight)
    {
        Apl apl = (Apl)oapl;

        if (avRight.Type == DT.Char || avRight.Type == DT.String || avRight.Type == DT.Zc)
        {
            if (avRight.GetString().Equals("?") || avRight.GetString().ToUpper().Equals("HELP"))
            {
                return _sqliteObject.GetSqliteDocSummary();
            }
        }

        // With no left argument the stored SqliteSelf is used; an empty one is a VALENCE ERROR.
        if (avLeft == null)
        {
            if (string.IsNullOrEmpty(_sqliteObject.SqliteSelf))
                throw new ValenceError("No ⎕SQLITE left argument and ⎕SqliteSelf is empty");
            avLeft = new Aval(_sqliteObject.SqliteSelf);
        }

        string namespaceName = avLeft.GetString();
        bool isSecure = namespaceName.Equals("#");
        string action = "";
        Aval? bindValues = null;
        switch(avRight.Type)
        {
            case DT.Zc:
            case DT.Char:
                if (avRight.Rank > 1)
                    throw new RankError("⎕SQLITE: Right argument");
                action = avRight.GetString();
                break;
            case DT.String:
                if (avRight.Rank != 0)
                    throw new RankError("⎕SQLITE: Right argument");
                action = avRight.GetString();
                break;
            case DT.Aval:
                switch (avRight.Rank)
                {
                    case 0:
                        action = avRight.GetString();
                        break;
                    case 1:
                        // The first item of a nested vector supplies the action; bindValues is set
                        // from Prim.Take with a left argument of 1.
                        bindValues = Prim.Take(apl, new Aval(1), avRight, false);
                        switch (avRight.Pick(0).Type)
                        {
                            case DT.Zc:
                            case DT.Char:
                                if (avRight.Pick(0).Rank > 1)
                                    throw new RankError("⎕SQLITE: Right argument: 1st element: Action");
                                action = avRight.Pick(0).GetString();
                                break;
                            case DT.String:
                                if (avRight.Pick(0).Rank != 0)
                                    throw new RankError("⎕SQLITE: Right argument: 1st element: Action");
                                action = avRight.Pick(0).GetString();
                                break;
                            default:
                                throw new DomainError("⎕SQLITE: Right argument: 1st element: Action");
                        }
                        break;
                    default:
                        throw new RankError("⎕SQLITE: Right argument");
                }
                break;
            default:
                throw new DomainError("⎕SQLITE: Right argument");
        }

        // Trimming after the # check keeps isSecure tied to the exact text given.
        namespaceName = namespaceName.Trim();
        action = action.Trim().ToUpperInvariant();

        return _sqliteObject.QdSqlite(apl, namespaceName, action, isSecure, bindValues);
    }

    /// <summary>
    /// Reads the default that monadic ⎕SQLITE uses.
    /// </summary>
    public Aval SQLITESELF()
    {
        return Aval.MakeChars(_sqliteObject.SqliteSelf, true);
    }

    /// <summary>
    /// Stores a new default for monadic ⎕SQLITE; a failure becomes a DOMAIN ERROR.
    /// </summary>
    public void SQLITESELF(Aval av)
    {
        try
        {
            _sqliteObject.SqliteSelf = av.GetString();
        }
        catch
        {
            throw new DomainError("");
        }
    }

    /// <summary>
    /// Same validation as SQL, routed to the SqlMy back end and its SqlMySelf default.
    /// </summary>
    public Aval SQLMY(object oapl, Aval avLeft, Aval avRight)
    {
        Apl apl = (Apl)oapl;

        if (avRight.Type == DT.Char || avRight.Type == DT.String || avRight.Type == DT.Zc)
        {
            if (avRight.GetString().Equals("?") || avRight.GetString().ToUpper().Equals("HELP"))
            {
                return _sqlMyObject.GetSqlMyDocSummary();
            }
        }

        // A null left argument is replaced by SqlMySelf, or rejected as a VALENCE ERROR when that
        // value is empty.
        if (avLeft == null)
        {
            if (string.IsNullOrEmpty(_sqlMyObject.SqlMySelf))
                throw new ValenceError("No ⎕SQLMY left argument and ⎕SqlMySelf is empty");
            avLeft = new Aval(_sqlMyObject.SqlMySelf);
        }

        string namespaceName = avLeft.GetString();
        bool isSecure = namespaceName.Equals("#");
        string action = "";
        Aval? bindValues = null;
        switch(avRight.Type)
        {
            case DT.Zc:
            case DT.Char:
                if (avRight.Rank > 1)
                    throw new RankError("⎕SQLMY: Right argument");
                action = avRight.GetString();
                break;
            case DT.String:
                if (avRight.Rank != 0)
                    throw new RankError("⎕SQLMY: Right argument");
                action = avRight.GetString();
                break;
            case DT.Aval:
                switch (avRight.Rank)
                {
                    case 0:
                        action = avRight.GetString();
                        break;
                    case 1:
                        // As in the other functions, bind values come only from a rank-1 nested
                        // right argument.
                        bindValues = Prim.Take(apl, new Aval(1), avRight, false);
                        switch (avRight.Pick(0).Type)
                        {
                            case DT.Zc:
                            case DT.Char:
                                if (avRight.Pick(0).Rank > 1)
                                    throw new RankError("⎕SQLMy: Right argument: 1st element: Action");
                                action = avRight.Pick(0).GetString();
                                break;
                            case DT.String:
                                if (avRight.Pick(0).Rank != 0)
                                    throw new RankError("⎕SQLMY: Right argument: 1st element: Action");
                                action = avRight.Pick(0).GetString();
                                break;
                            default:
                                throw new DomainError("⎕SQLMY: Right argument: 1st element: Action");
                        }
                        break;
                    default:
                        throw new RankError("⎕SQLMY: Right argument");
                }
                break;
            default:
                throw new DomainError("⎕SQLMY: Right argument");
        }

        // The action is upper-cased with the invariant culture before QdSqlMy sees it.
        namespaceName = namespaceName.Trim();
        action = action.Trim().ToUpperInvariant();

        return _sqlMyObject.QdSqlMy(apl, namespaceName, action, isSecure, bindValues);
    }

    /// <summary>
    /// Returns the SqlMySelf default that monadic ⎕SQLMY uses.
    /// </summary>
    public Aval SQLMYSELF()
    {
        return Aval.MakeChars(_sqlMyObject.SqlMySelf, true);
    }

    /// <summary>
    /// Sets the SqlMySelf default; any failure becomes a DOMAIN ERROR with no message.
    /// </summary>
    public void SQLMYSELF(Aval av)
    {
        try
        {
            _sqlMyObject.SqlMySelf = av.GetString();
        }
        catch
        {
            throw new DomainError("");
        }
    }

    /// <summary>
    /// Here the left argument is held as dsn, but the flow matches SQL: help check, fallback to
    /// OdbcSelf, shape checks, then QdOdbc.
    /// </summary>
    public Aval ODBC(object oapl, Aval avLeft, Aval avRight)
    {
        Apl apl = (Apl)oapl;

        if (avRight.Type == DT.Char || avRight.Type == DT.String || avRight.Type == DT.Zc)
        {
            if (avRight.GetString().Equals("?") || avRight.GetString().ToUpper().Equals("HELP"))
            {
                return _odbcObject.GetOdbcDocSummary();
            }
        }

        if (avLeft == null)
        {
            if (string.IsNullOrEmpty(_odbcObject.OdbcSelf))
                throw new ValenceError("No ⎕ODBC left argument and ⎕OdbcSelf is empty");
            avLeft = new Aval(_odbcObject.OdbcSelf);
        }

        string dsn = avLeft.GetString();
        // secure is true only for an exact #, tested before dsn is trimmed.
        bool secure = dsn.Equals("#");
        string action = "";
        Aval? bindValues = null;
        switch(avRight.Type)
        {
            case DT.Zc:
            case DT.Char:
                if (avRight.Rank > 1)
                    throw new RankError("⎕ODBC: Right argument");
                action = avRight.GetString();
                break;
            case DT.String:
                if (avRight.Rank != 0)
                    throw new RankError("⎕ODBC: Right argument");
                action = avRight.GetString();
                break;
            case DT.Aval:
                switch (avRight.Rank)
                {
                    case 0:
                        action = avRight.GetString();
                        break;
                    case 1:
                        // A rank-1 nested right argument sets bindValues; the action then comes
                        // from its first item.
                        bindValues = Prim.Take(apl, new Aval(1), avRight, false);
                        switch (avRight.Pick(0).Type)
                        {
                            case DT.Zc:
                            case DT.Char:
                                if (avRight.Pick(0).Rank > 1)
                                    throw new RankError("⎕ODBC: Right argument: 1st element: Action");
                                action = avRight.Pick(0).GetString();
                                break;
                            case DT.String:
                                if (avRight.Pick(0).Rank != 0)
                                    throw new RankError("⎕ODBC: Right argument: 1st element: Action");
                                action = avRight.Pick(0).GetString();
                                break;
                            default:
                                throw new DomainError("⎕ODBC: Right argument: 1st element: Action");
                        }
                        break;
                    default:
                        throw new RankError("⎕ODBC: Right argument");
                }
                break;
            default:
                throw new DomainError("⎕ODBC: Right argument");
        }

        // The dsn is trimmed and the action upper-cased just before both go to the ODBC back end.
        dsn = dsn.Trim();
        action = action.Trim().ToUpperInvariant();

        return _odbcObject.QdOdbc(apl, dsn, action, secure, bindValues);
    }

    /// <summary>
    /// Exposes OdbcSelf, the default that monadic ⎕ODBC uses.
    /// </summary>
    public Aval ODBCSELF()
    {
        return Aval.MakeChars(_odbcObject.OdbcSelf, true);
    }

    /// <summary>
    /// Stores a new OdbcSelf; any exception becomes a DOMAIN ERROR with an empty message.
    /// </summary>
    public void ODBCSELF(Aval av)
    {
        try
        {
            _odbcObject.OdbcSelf = av.GetString();
        }
        catch
        {
            throw new DomainError("");
        }
    }
}
