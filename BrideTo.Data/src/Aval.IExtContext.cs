/*
 * Declares callback contracts: IAplCaller calls named methods on Aval arguments and shuts down;
 * IExtContext exposes QuadIO, QuadCT, comparison, execution and waiting.
 */
using System;

namespace BrideTo.Data {
    public interface IAplCaller {
        Aval CallMethod ( string name, Aval arg );
        void Shutdown();
    }

    public interface IExtContext {
        // calls back into APL expressions
        int QuadIO { get; }
        double QuadCT { get; }
        int Compare ( double x, double y );
        Aval Exec ( string expression, string siCallback, string siCallout = null );
        void Wait ( Action waitAction, Action cancelAction, string siCallout );
    }


}
