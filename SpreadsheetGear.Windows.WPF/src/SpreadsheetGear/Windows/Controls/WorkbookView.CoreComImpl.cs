/*
 * Implements the Loki.ICore and Loki.IControl interfaces explicitly, mostly by forwarding each
 * member to the matching property or method of the control, so the interface views share the
 * control's state. The one member with its own logic turns integer pixel coordinates into a range:
 * it runs the asynchronous hit test synchronously under a default-lock UI job. Two debug-only
 * assertion methods are declared with empty bodies.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using Microsoft.Win32;
using SpreadsheetGear.Commands;
using SpreadsheetGear.Controls;
using SpreadsheetGear.Shapes;

namespace SpreadsheetGear.Windows.Controls
{
	public partial class WorkbookView : Loki.Core
	{
		IRange Loki.ICore.ActiveCell { get { return ActiveCell; } }
		CommandManager Loki.ICore.ActiveCommandManager { get { return ActiveCommandManager; } }
		CommandManager Loki.ICore.ActiveCommandManagerVerified { get { return ActiveCommandManagerVerified; } }
		ISheet Loki.ICore.ActiveSheet
		{
			get { return ActiveSheet; }
			set { ActiveSheet = value; }
		}
		int Loki.ICore.ActiveTabIndex
		{
			get { return ActiveTabIndex; }
			set { ActiveTabIndex = value; }
		}
		Task Loki.ICore.SetActiveTabIndex(UIJob uiJob, int activeTabIndex)
		{
			return SetActiveTabIndexAsync(uiJob, activeTabIndex);
		}
		IWorkbook Loki.ICore.ActiveWorkbook
		{
			get { return ActiveWorkbook; }
			set { ActiveWorkbook = value; }
		}
		IWorkbookWindowInfo Loki.ICore.ActiveWorkbookWindowInfo { get { return ActiveWorkbookWindowInfo; } }
		IWorksheet Loki.ICore.ActiveWorksheet
		{
			get { return ActiveWorksheet; }
			set { ActiveWorksheet = value; }
		}
		IWorksheetWindowInfo Loki.ICore.ActiveWorksheetWindowInfo { get { return ActiveWorksheetWindowInfo; } }
		IRange Loki.ICore.RangeSelection
		{
			get { return RangeSelection; }
			set { RangeSelection = value; }
		}

		/// <summary>
		/// With Conditional("DEBUG"), the compiler drops calls to this method unless the DEBUG
		/// symbol is defined where the call is made.
		/// </summary>
		[Conditional("DEBUG")]
		private void AssertValidAndLocked(UIJob uiJob)
		{
		}

		[Conditional("DEBUG")]
		private void AssertValidFire(UIJob uiJob, Type eventArgsType)
		{
		}

		bool Loki.IControl.IsLayoutActiveInvalid { get { return IsLayoutActiveInvalid; } }
		void Loki.IControl.CheckLayoutActive()
		{
			CheckLayoutActive();
		}
		Task Loki.IControl.CheckLayoutActiveAsync(UIJob uiJob)
		{
			return CheckLayoutActiveAsync(uiJob);
		}

		IShapeRange Loki.ICore.ShapeSelection
		{
			get { return ShapeSelection; }
			set { ShapeSelection = value; }
		}

		void Loki.ICore.BeginUpdate()
		{
			BeginUpdate();
		}
		void Loki.ICore.EndUpdate()
		{
			EndUpdate();
		}

		/// <summary>
		/// Because x and y are int, overload resolution picks the int overload of
		/// LocationToRangeAsync. That overload returns the IRange that was hit rather than a row
		/// and column pair. The task runs to completion while the UI job and its lock are held.
		/// </summary>
		IRange Loki.ICore.LocationToRange(int x, int y)
		{
			CheckDisposedAndUIThread();
			return WithUIJobAndLock(UIJob.USAGE.DEFAULT_LOCK, (uiJob) => AsyncHelper.RunSync(LocationToRangeAsync((SpreadsheetGear.UIJob)uiJob, x, y)));
		}

		/// <summary>
		/// Double coordinates go to the overloads that return a row and column pair as a tuple.
		/// </summary>
		Task<Tuple<double, double>> Loki.ICore.LocationToRangeAsync(UIJob uiJob, double x, double y)
		{
			return LocationToRangeAsync(uiJob, x, y);
		}

		Task<Tuple<double, double>> Loki.ICore.LocationToRangeAsync(UIJob uiJob, double x, double y, RangeLocationFlags flags)
		{
			return LocationToRangeAsync(uiJob, x, y, flags);
		}

		Task<Tuple<double, double>> Loki.ICore.RangeToLocationAsync(UIJob uiJob, double x, double y)
		{
			return RangeToLocationAsync(uiJob, x, y);
		}

		Task<Tuple<double, double>> Loki.ICore.RangeToLocationAsync(UIJob uiJob, double x, double y, RangeLocationFlags flags)
		{
			return RangeToLocationAsync(uiJob, x, y, flags);
		}

		/// <summary>
		/// Only the getter has any effect: a value assigned through the interface is thrown away
		/// and _uiJob stays as it was.
		/// </summary>
		UIJob Loki.IControl.UIJob
		{
			get { return _uiJob; }
			set { }
		}
	}
}
