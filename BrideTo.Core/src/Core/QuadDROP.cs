/*
 * Implements ⎕DROP. It takes a workspace name from a text right argument and normalizes it through
 * the interpreter. It then checks that the file exists and is not a .W3 file, deletes it, and
 * returns the UTC time of the drop formatted by apl.FormatTs.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using BrideTo.Data;
using System.IO;

namespace BrideTo.Core
{
    partial class Quad
    {
        [DevStatus(Q.DROP, "CodeBy: Kim", "CodeBy: Sam", "Done", "TestBy: Kim")]
        [SuppressMessage("CodeSmell", "S3776: Cognitive Complexity", Justification = "<Pending>")]
        internal static Aval DROP(Apl apl, Aval left, Aval right)
        {
            var name = "";
            // Char and Zc may be a scalar or a vector. A String must be a scalar, and its single
            // item is the name.
            switch (right.Type)
            {
                case DT.Char:
                case DT.Zc:
                    if (right.Rank > 1)
                        throw new RankError();
                    name = right.GetString();
                    break;
                case DT.String:
                    if (right.Rank > 0)
                        throw new RankError();
                    name = right.StringValues[0];
                    break;
                default:
                    throw new DomainError();
            }

            name = apl.NormalizeWsName(name, forRead: true, forCreate: true);

            // The check comes after normalization, so it is the normalized name that must be
            // non-empty.
            if (string.IsNullOrEmpty(name))
                throw new WsNameError("Name not specified");

            if (!File.Exists(name))
                throw new WsNotFound(name);

            // The extension is upper-cased first, so ".w3" is refused too.
            if (Path.GetExtension(name).ToUpper() == ".W3")
                throw new DomainError("Drop of an APL+Win workspace is not supported");

            var saveDate = DateTime.UtcNow;
            // Any exception from the delete is rethrown as WsFileError, carrying the name and the
            // system message.
            try
            {
                File.Delete(name);
                return Aval.MakeChars($"{apl.FormatTs(saveDate)}");
            }
            catch (Exception ex)
            {
                throw new WsFileError("Could not drop workspace " + name + "\n" + ex.Message);
            }
        }
    }
}
