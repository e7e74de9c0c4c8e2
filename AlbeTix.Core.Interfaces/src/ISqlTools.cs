/*
 * Groups five providers: SQL, SQLDB2, SQLITE, SQLMY and ODBC. Each one has a call that takes an
 * engine object plus left and right values, and a SELF getter and setter overload pair.
 */
using BrideTo.Data;

namespace AlbeTix.Core.Interfaces
{
    public interface ISqlTools
    {
        Aval SQL(object oapl, Aval avLeft, Aval avRight);
        void SQLSELF(Aval av);
        Aval SQLSELF();

        Aval SQLDB2(object oapl, Aval avLeft, Aval avRight);
        Aval SQLDB2SELF();
        void SQLDB2SELF(Aval av);

        Aval SQLITE(object oapl, Aval avLeft, Aval avRight);
        Aval SQLITESELF();
        void SQLITESELF(Aval av);

        Aval SQLMY(object oapl, Aval avLeft, Aval avRight);
        Aval SQLMYSELF();
        void SQLMYSELF(Aval av);

        Aval ODBC(object oapl, Aval avLeft, Aval avRight);
        Aval ODBCSELF();
        void ODBCSELF(Aval av);
    }
}
