/*
 * Deletes the older CSV archives of a log file and keeps only the newest ones by last write time.
 * Any failure, whether in listing the directory or in deleting a single file, is caught and
 * ignored, so the caller never sees an exception from the cleanup.
 */
#define TRAP_ARGS
#define TRAP_BADDATA
#define TRAP_BADTYPE
#define TRAP_EMPTY
#define TRAP_NOTNUM
#define TRAP_NULLCHARS
#define TRAP_INT
#define TRAP_NULLS
#define TRAP_ARGS
#define TRAP_BADDATA
#define TRAP_EMPTY
#define TRAP_NOTNUM
#define TRAP_INT
#define TRAP_NULLS
using BrideTo.Data;
using BrideTo.WreTools;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace BrideTo.Core  // File: Quad.HTLS.CleanupOldArchives.cs
{
using A64Func = Func<Apl, Aval, Aval, Aval>;

partial class Quad
{
	private static async Task HTLS_CleanupOldArchives(string directory, string fileNameWithoutExt)
	{
		try
		{
			// The pattern matches the base name, then an underscore, then anything, then .csv. For
			// example, the base "trace" matches "trace_01.csv".
			string archivePattern = fileNameWithoutExt + "_*.csv";
			List<FileInfo> archiveFiles = Directory.GetFiles(directory, archivePattern)
				.Select(f => new FileInfo(f))
				.OrderByDescending(f => f.LastWriteTime)
				.ToList();
			// The list is sorted newest first, so starting at HTLS_logMaxFiles deletes everything
			// after the newest that many files. With a limit of 3 and 5 files, indices 3 and 4 are
			// removed.
			for (int i = HTLS_logMaxFiles; i < archiveFiles.Count; i++)
			{
				// A file that can't be deleted is skipped, so the remaining files are still tried.
				try
				{
					archiveFiles[i].Delete();
				}
				catch
				{
				}
			}
			await Task.CompletedTask;
		}
		catch
		{
		}
	}
}
}
