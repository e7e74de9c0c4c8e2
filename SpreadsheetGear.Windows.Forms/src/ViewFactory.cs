/*
 * Selection controller that builds its helper objects from base-class values, passing itself to
 * each. CreateStyled picks one of three types according to the style.
 */
using 䨇 = SpreadsheetGear.Commands.䨇;
using 屴 = SpreadsheetGear.Commands.屴;
internal partial class ViewFactory : SelectionController
{
    internal ViewFactory(澓 painter, 屴 host)
        : base(painter, host)
    {
    }

    internal override 㚏 CreateContext()
    {
        return new 稁(base.__n31bf2dd0fe11c38dfb1669b9(), this);
    }

    internal override 忮 CreateSecondaryContext()
    {
        return new 鉗(base.__nb41abe4c845720c436dd2e2b(), this);
    }

    internal override 攥 CreateStyled(䨇 style)
    {
        switch (style)
        {
            case 䨇.Standard:
                return new 铆(base.__nddb00664ff8c7c4d4cb34d6e(), this);
            case 䨇.Compact:
                return new 锟(base.__nddb00664ff8c7c4d4cb34d6e(), this);
            case 䨇.Expanded:
                return new 镸(base.__nddb00664ff8c7c4d4cb34d6e(), this);
            // Reserved, Custom and any unlisted value all yield null, so callers must handle a
            // null result.
            case 䨇.Reserved:
            case 䨇.Custom:
                return null;
            default:
                return null;
        }
    }
}
