/*
 * The catalog's fake for the Sql component, registered as a singleton. It covers all five
 * providers in ISqlTools (SQL, SQLDB2, SQLITE, SQLMY, ODBC), each with a call method and a SELF
 * getter and setter. Every member calls NonceError.Throw and ignores its arguments.
 */
using BrideTo.Data;
using AlbeTix.Common;

namespace AlbeTix.Core.Interfaces.Fakes
{
    [RegisterAs(Lifespan.Singleton)]
    public class SqlToolsFake : ISqlTools
    {
        public Aval SQL(object oapl, Aval avLeft, Aval avRight)
        {
            NonceError.Throw();
            return null;
        }

        /// <summary>
        /// The void SELF setters have nothing to return, so they end straight after the
        /// NonceError.Throw call.
        /// </summary>
        public void SQLSELF(Aval av)
        {
            NonceError.Throw();
        }

        /// <summary>
        /// The parameterless SELF overloads return null after the call, only so the compiler has a
        /// value on every path.
        /// </summary>
        public Aval SQLSELF()
        {
            NonceError.Throw();
            return null;
        }

        public Aval SQLDB2(object oapl, Aval avLeft, Aval avRight)
        {
            NonceError.Throw();
            return null;
        }

        public Aval SQLDB2SELF()
        {
            NonceError.Throw();
            return null;
        }

        public void SQLDB2SELF(Aval av)
        {
            NonceError.Throw();
        }

        public Aval SQLITE(object oapl, Aval avLeft, Aval avRight)
        {
            NonceError.Throw();
            return null;
        }

        public Aval SQLITESELF()
        {
            NonceError.Throw();
            return null;
        }

        public void SQLITESELF(Aval av)
        {
            NonceError.Throw();
        }

        public Aval SQLMY(object oapl, Aval avLeft, Aval avRight)
        {
            NonceError.Throw();
            return null;
        }

        public Aval SQLMYSELF()
        {
            NonceError.Throw();
            return null;
        }

        public void SQLMYSELF(Aval av)
        {
            NonceError.Throw();
        }

        /// <summary>
        /// ODBC follows the same three-member pattern as the four SQL providers above.
        /// </summary>
        public Aval ODBC(object oapl, Aval avLeft, Aval avRight)
        {
            NonceError.Throw();
            return null;
        }

        public Aval ODBCSELF()
        {
            NonceError.Throw();
            return null;
        }

        public void ODBCSELF(Aval av)
        {
            NonceError.Throw();
        }
    }
}
