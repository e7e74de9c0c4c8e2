#define NOTDN35

using System;
using System.Threading.Tasks;
using System.Diagnostics;

namespace SpreadsheetGear
{
	/// <summary>
	/// Turns a completed Task into its result or an exception, synchronously.
	/// </summary>
	internal static class AwaitHelper
	{
		/// <summary>
		/// The Conditional attribute keeps these calls only while NOTDN35 is defined; without it,
		/// the non-generic GetResult would not throw.
		/// </summary>
		[Conditional("NOTDN35")]
		[DebuggerStepThrough]
		static void ThrowOnFaulted(Task task)
		{
			var aggExc = task.Exception;
			if (aggExc != null)
				throw aggExc;
		}

		// Get the result of the Task/Task<T> or throw exception on faulted tasks
		[DebuggerStepThrough]
		internal static void GetResult(Task task)
		{
			ThrowOnFaulted(task);
		}
		[DebuggerStepThrough]
		internal static T GetResult<T>(Task<T> task)
		{
			// Result throws an AggregateException for a faulted task and blocks if the task has
			// not finished.
			return task.Result;	// throws on fault
		}

		[DebuggerStepThrough]
		internal static void GetResult(T.UIJob uiJob, Task task)
		{
			ThrowOnFaulted(task);
		}
		[DebuggerStepThrough]
		internal static TResult GetResult<TResult>(T.UIJob uiJob, Task<TResult> task)
		{
			return task.Result;	// throws on fault
		}
	}
}
