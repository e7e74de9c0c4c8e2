namespace BrideTo.Core.PDist;

internal partial class PDistObject
{
    // ReSharper disable once UnusedMember.Local
    private PDistInstance? PDistInstance;
}
