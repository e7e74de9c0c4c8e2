using System;

#pragma warning disable 1591

namespace BrideTo.Files
{
    public enum CONSTS
    {
        MAX_PATH = 260,
        MAX_PATH_PLUS1 = (MAX_PATH + 1),
        CFEXCLUSIVE = 0,
        CFSHARED = (CFEXCLUSIVE + 1),

        /// <summary>
        /// 24 bytes, three 64-bit words.
        /// </summary>
        MINMENTRY = (sizeof(UInt64) * 3),	/* 3 words64         8+16+16 */
        MINHOLESIZE = 72,
        FILEVERSION = 6,
        MINDIRSIZE = sizeof(Int32),			/* 4 = at least a Struct DirectoryEntry */
        DEFDIRSIZE = 4096,			/* 4k = at least 32 dir entries */
        MINHOLEDIRSIZE = 0,			/* 0 = minimum size of HD arr on file */
        /// <summary>
        /// 3 * 4096 / 16 = 768.
        /// </summary>
        DEFHOLEDIRSIZE = (3 * (Int32)CONSTS.DEFDIRSIZE / 16),		/* 768 = 3/16ths of the 32 total directory entries */

        LOCKINGAREASTRUCTSIZE = 8,			/* 4 + 4 bytes for lock owner and count */
        HEADERMAPIMAGESTRUCTSIZE = 240,		/* fixed portion, less the user profile */
        HOLEENTRYSTRUCTSIZE = 16,			/* 8 + 4 + 4 Address + Length + IO */
        DIRECTORYENTRYSTRUCTSIZE = 24,     /* SIZEOFADDRESS +4 +4 +8 is generous (Address + Length + Owner + TimeStamp) */
        PREFIXSTRUCTSIZE = 48,             /* 40 in Prefix code initial plus 8 spare */
        HEADERMAPRESERVEDSIZE = 56,        /* 48 in Prefix code initial plus 8 spare */

        WSMGROH = 12,
    }
}
