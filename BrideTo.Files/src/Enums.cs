#pragma warning disable 1591

namespace BrideTo.Files
{
    /// <summary>
    /// The order fixes the values, and CF_RC_OK is 1, not 0. New codes must go at the end of a
    /// group so existing values do not shift. Values from 200 up continue in sequence after the
    /// explicit 200.
    /// </summary>
    public enum CF_RC
    {
        CF_RC_OS_ERROR,
        CF_RC_OK,
        CF_RC_NOT_IMPLEMENTED,
        CF_RC_INCOMPATIBLE_FILE,
        CF_RC_FILE_TIE_ERROR,
        CF_RC_FILE_INDEX_ERROR,
        CF_RC_FILE_NAME_ERROR,
        CF_RC_FILE_TIED,
        CF_RC_INDEX_ERROR,
        CF_RC_INCOMPATIBLE_VERSION,
        CF_RC_NONCE,
        CF_RC_INTERRUPT,
        CF_RC_NOMEMORY,
        CF_RC_MAXDATA,
        CF_RC_FILE_TAINTED,
        CF_RC_DOMAIN,
        CF_RC_FILE_ACCESS_ERROR,
        CF_RC_TIE_TABLE_FULL = 200,
        CF_RC_INTERNAL_ERROR,
        CF_RC_FILE_MAXIMUM_SIZE,
        CF_RC_HOST_READ_INCOMPLETE,
        CF_RC_HOST_WRITE_INCOMPLETE,
        CF_RC_COMPFILE_NOT_FOUND
    }
    enum DosOpenType
    {
        DREAD = 0, DWRITE = 1, DRW = 2,
        /// <summary>
        /// The access mode is in the low bits (0 to 2). Adding 16 makes it exclusive.
        /// </summary>
        DEXC = 16,//add to DREAD, DWRITE, DRW for exclusive file
        //remaining bits specify sharing mode when below 64, or ShareMode & errorMode when above 64
        DNOW = 32, //fail immediately rather than prompt the user
        DNOR = 48, //same as DRW by default
        DNONE = 64, //uses deny_none mode.
    }
    enum DosCreateType { DCRO = 1, DCRW = 0 } //attributeFlag or [only] creationFlag
    enum FLAG00 { Tainted = 1};

    /// <summary>
    /// The numbers set where a soft flush happens and must stay as assigned.
    /// </summary>
    public enum FILESYNC
    {  // Various possibilities where to soft flush
        FILESYNCNONE = 0,	// soft flush at next filesync possibility
        FILESYNCUNTIE = 1,	// soft flush before version mismatch error after UNTIE
        FILESYNCCOMPOP = 2,	// soft flush before component operation  move resize replace
        FILESYNCLOGOP = 3,	// soft flush before logical operation  replace copy separate
        FILESYNCSYSOP = 4	// soft flush just because of a system operation - e.g. grade, reuse
    }
}
