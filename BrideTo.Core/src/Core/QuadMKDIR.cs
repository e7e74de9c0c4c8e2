/// <summary>                            
/// ⎕MKDIR        Make Directory
/// </summary>                           

using System;
using System.IO;
using BrideTo.Base;
using BrideTo.Data;

namespace BrideTo.Core;

internal partial class Quad {

    [DevStatus(Q.MKDIR, "CodeBy: Alex", "Done", "TestBy: Sam")]
    internal static Aval MKDIR(Apl apl, Aval avLeft, Aval avRight) {
        // Right has to be a vector
        if (avRight.Rank > 1) {
            throw new RankError();
        }

        if (avRight.Type != DT.Zc &&
            avRight.Type != DT.Char && 
            avRight.Type != DT.String) {
            throw new DomainError(); 
        }

        // This parses as (not String and more than 1040 elements) or a string over 1040
        // characters, so a 1041-character Char vector fails here.
        if ( avRight.Type != DT.String &&
             avRight.Nelm > 1040 ||
             avRight.GetString().Length > 1040) {
            throw new LengthError();
        }
        
        // Dltb replaces avRight through ref using the session's PathCase, so the path is read only
        // after this call.
        Dltb(ref avRight, apl.aplSysState.PathCase);

        var path = avRight.GetString();
        // An existing directory is a DomainError rather than a silent success.
        if (Directory.Exists(path)) {
            throw new DomainError(); // Directory already exists
        }
        else {
            try {
                Directory.CreateDirectory(path);
            }
            catch (Exception exception) {
                // Any failure from CreateDirectory becomes a HostError that carries the original
                // exception.
                throw new HostError("Directory.CreateDirectory", HostErrorNo.QMkdirErr1, exception,
                    "HOST ERROR");
            }
        }
        return null;
    }
}
