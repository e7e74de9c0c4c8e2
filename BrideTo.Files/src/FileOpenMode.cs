namespace BrideTo.Files
{
    /// <summary>
    /// Open modes for AplFile.Open, made of OPENBITS: access in the low bits, sharing above.
    /// The N modes share the file with every opener (networked use); the LOCK modes open it
    /// exclusively.
    /// </summary>
    internal enum FileOpenMode
    {
        OPEN_RD = OPENBITS.DREAD,
        OPEN_RW = OPENBITS.DRW,
        OPEN_RN = OPENBITS.DREAD | OPENBITS.DNONE,
        OPEN_RWDN = OPENBITS.DRW | OPENBITS.DNONE,
        OPEN_RDLOCK = OPENBITS.DREAD | OPENBITS.DEXC,
        OPEN_LOCK = OPENBITS.DRW | OPENBITS.DEXC,
    }
}
