/*
 * Prints a workbook through the standard PrintDocument events, driving a print job object created
 * with this document. The constructors load the job from printables or from a sheet, then copy its
 * page setup into DefaultPageSettings. OnBeginPrint measures every item on a measurement Graphics,
 * OnQueryPageSettings syncs page settings with the page setup, OnPrintPage draws one page and
 * reports whether more follow, and OnEndPrint closes the job. Each event does its work under the
 * lock from the print area, and the explicit 㲅 members expose the current renderer, cancel flag,
 * page counts and printer geometry while that work runs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;

using SpreadsheetGearPrinting = SpreadsheetGear.Printing;

namespace SpreadsheetGear.Drawing.Printing
{
	/// <summary>
	/// WorkbookPrintDocument derives from the .NET Framework's 
	/// <a href="http://msdn2.microsoft.com/en-us/library/system.drawing.printing.printdocument.aspx" target="_blank">
	/// PrintDocument</a> class to provide
	/// workbook specific printing capabilities.
	/// </summary>
	/// <include file='doc\include.xml' path='SpreadsheetGearDocs/Drawing/Printing/WorkbookPrintDocument/Class/*' />
	/// <seealso href="http://msdn2.microsoft.com/en-us/library/system.drawing.printing.printdocument.aspx" target="_blank">
	/// PrintDocument Class</seealso> 
	public class WorkbookPrintDocument : PrintDocument, 㲅
	{
		/// <summary>
		/// Init creates this with the document itself; PrintJob, PrintArea, PageSetupInitialized
		/// and the lock helpers all read it, so it must exist before any other member runs.
		/// </summary>
		private 㴷 _printJob;
		/// <summary>
		/// Together with _copiedPageSetup, this holds the last pair written by
		/// CopyPageSetupToPageSettings; a call with the same two objects does nothing.
		/// </summary>
		private PageSettings _copiedPageSettings2;
		/// <summary>
		/// Holds the settings of the page being measured or printed and is set just before each job
		/// call; GetPrintTargetInfo reads its bounds and margins.
		/// </summary>
		private PageSettings _pageSettings;
		/// <summary>
		/// Set only while an event handler runs under the lock (a page's in _printPageEventArgs), so
		/// 㲅.Cancel can read the current event's Cancel flag; it is cleared again on normal exit.
		/// </summary>
		private PrintEventArgs _printEventArgs;
		private PrintPageEventArgs _printPageEventArgs;
		private IPageSetup _copiedPageSetup;
		/// <summary>
		/// Holds the renderer for the current measurement or page. The using block that created it
		/// disposes it, but the field keeps the reference, so the Graphics members are meaningful
		/// only inside an event.
		/// </summary>
		private GdiRenderer2 _graphics;
		/// <summary>
		/// Stays false until the first OnQueryPageSettings, which copies printer settings into the
		/// page setup; every later call copies the other way.
		/// </summary>
		private bool _copiedPageSettings;

		#region Constructors

		/// <summary>
		/// Initializes a new instance of <b>WorkbookPrintDocument</b> from
		/// the specified <i>printables</i> list.
		/// </summary>
		/// <param name="printables">The printables list.</param>
		/// <include file='doc\include.xml' path='SpreadsheetGearDocs/Drawing/Printing/WorkbookPrintDocument/Constructor/PrintablesList/*' />
		public WorkbookPrintDocument(ICollection<IPrintable> printables)
		{
			// Init must come first, because PrintJob returns _printJob, which is null until then.
			this.Init();
			this.PrintJob.__nd3d5aef8d9089b9a45e08a37(printables);
			// Runs after the job is loaded, because it reads the page setup from the job.
			this.SetDefaultPageSettings();
		}

		/// <summary>
		/// Initializes a new instance of <b>WorkbookPrintDocument</b> from
		/// the specified <i>sheet</i> and <i>printWhat</i> parameters.
		/// </summary>
		/// <param name="sheet">The sheet.</param>
		/// <param name="printWhat">What to print.</param>
		/// <include file='doc\include.xml' path='SpreadsheetGearDocs/Drawing/Printing/WorkbookPrintDocument/Constructor/SheetAndWhat/*' />
		public WorkbookPrintDocument(ISheet sheet, SpreadsheetGearPrinting.PrintWhat printWhat)
		{
			this.Init();
			this.PrintJob.__nd4fe012e34da90638e4e5613(sheet, printWhat);
			this.SetDefaultPageSettings();
		}
		#endregion

		/// <summary>
		/// Overridden: Raises the <see cref="PrintDocument.BeginPrint">BeginPrint</see> event.
		/// </summary>
		protected override void OnBeginPrint(PrintEventArgs e)
		{
			base.OnBeginPrint(e);

			// Handlers of the base event can cancel; in that case no lock is taken and nothing is
			// measured.
			if (!e.Cancel)
			{
				this.GetLock();
				try
				{
					_printEventArgs = e;

					// This call and the one after the loop bracket the per-item measurement.
					_printJob.__nbc987b8a2ef6c371173c3c4c();

					// Create a graphics object for each page and use it to determine how many pages 
					// will be printed. 
					PageSettings pageSettings = base.DefaultPageSettings;
					for (int i = 0; i < _printJob.__n3dbd8a0ced0f8fcadc81d608(); i++)
					{
						// Selects item i before measuring it; the item count is read again on each
						// pass.
						this._printJob.__nd3d5aef8d9089b9a45e08a37(i);

						// Get the page settings for the graphics object.
						if (i > 0)
						{
							// Without the clone, printing ignores or uses third paging variations
							// at random.
							if (i == 1)
								pageSettings = (PageSettings)pageSettings.Clone();
							// Item 0 uses DefaultPageSettings as it is. From item 1 on, one clone
							// is made and reused, so DefaultPageSettings is never changed here,
							// and each later item overwrites the clone with the page setup the job
							// reports after selecting that item.
							this.CopyPageSetupToPageSettings(this.PageSetupInitialized, pageSettings);
						}
						using (Graphics graphics = base.PrinterSettings.CreateMeasurementGraphics(pageSettings))
						{
							// GDI+ printing defaults to units of 1/100th inch, so we switch to 
							// device pixels.
							graphics.PageUnit = GraphicsUnit.Pixel;
							using (GdiRenderer2 sGraphics = _graphics = this.CreateGraphics(graphics))
							{
								// Set before the job call so that GetPrintTargetInfo sees this
								// item's settings and the Graphics property returns the renderer
								// just created.
								_pageSettings = pageSettings;
								this._printJob.__nd4fe012e34da90638e4e5613(this.Graphics);
							}
						}
					}
					_printJob.__nc2d5df78c1455fd4954029ed();
					_printEventArgs = null;
				}
				finally
				{
					this.ReleaseLock();
				}
			}
		}

		/// <summary>
		/// Overridden: Raises the <see cref="PrintDocument.EndPrint">EndPrint</see> event.
		/// </summary>
		protected override void OnEndPrint(PrintEventArgs e)
		{
			base.OnEndPrint(e);
			if (!e.Cancel)
			{
				this.GetLock();
				try
				{
					_printEventArgs = e;
					// The job's closing call runs while the end event's args are the Cancel
					// source.
					_printJob.__na51d692a2a39900fb89d01f7();
					_printEventArgs = null;
				}
				finally
				{
					this.ReleaseLock();
				}
			}
		}

		/// <summary>
		/// Overridden: Raises the <see cref="PrintDocument.PrintPage">PrintPage</see> event.
		/// </summary>
		protected override void OnPrintPage(PrintPageEventArgs e)
		{
			base.OnPrintPage(e);

			Graphics graphics = e.Graphics;
			// The caller's page unit is saved and the Graphics is switched to device pixels for
			// rendering. The saved unit is put back only on the error path, before the message is
			// drawn in page units.
			GraphicsUnit savePageUnit = graphics.PageUnit;
			graphics.PageUnit = GraphicsUnit.Pixel;
			this.GetLock();
			try
			{
				// Unlike the other events, this one takes the lock even when a handler cancelled;
				// the page is then left undrawn and HasMorePages keeps the value it already had.
				if (!e.Cancel)
				{
					using (GdiRenderer2 sGraphics = _graphics = this.CreateGraphics(graphics))
					{
						_printPageEventArgs = e;
						_pageSettings = e.PageSettings;
						// The job draws the current page, and its result decides whether the
						// document asks for another page.
						e.HasMorePages = _printJob.__nd3d5aef8d9089b9a45e08a37(this.Graphics);
						_printPageEventArgs = null;
					}
				}
			}
			catch (Exception ex)
			{
				// Any exception ends the document: the page is whitened, the message is drawn
				// inside the margins in 10 point Arial, and nothing is rethrown.
				e.HasMorePages = false;
				graphics.PageUnit = savePageUnit;
				graphics.FillRectangle(Brushes.White, e.PageBounds);
				System.Drawing.RectangleF rect = new System.Drawing.RectangleF(e.MarginBounds.X, e.MarginBounds.Y, e.MarginBounds.Width, e.MarginBounds.Height);
				e.Graphics.DrawString(
					"An error occured while printing:\n\n    " + ex.Message, 
					new Font("Arial", 10), 
					Brushes.Black, 
					rect, 
					GeometryHelper.DefaultStringFormat);
			}
			finally
			{
				this.ReleaseLock();
			}
		}

		/// <summary>
		/// Overridden: Raises the <see cref="PrintDocument.QueryPageSettings">QueryPageSettings</see> event.
		/// </summary>
		protected override void OnQueryPageSettings(QueryPageSettingsEventArgs e)
		{
			base.OnQueryPageSettings(e);

			if (!e.Cancel)
			{
				this.GetLock();
				try
				{
					_printEventArgs = e;

					// If this is the first page, we need to copy the page setup values into
					// the page settings object.
					if (!_copiedPageSettings)
					{
						// The first page copies the printer's choices into the workbook's page
						// setup; later pages push the page setup back into the settings the
						// printer will use.
						this.CopyPageSettings(e.PageSettings);
						_copiedPageSettings = true;
					}
					else
						this.CopyPageSetupToPageSettings(this.PageSetupInitialized, e.PageSettings);

					_printEventArgs = null;
				}
				finally
				{
					this.ReleaseLock();
				}
			}
		}

		#region Private Methods and Properties

		private 議 Graphics
		{
			get {return _graphics;}
		}

		private IPageSetup PageSetupInitialized
		{
			get
			{
				return this._printJob.__n8ef59e451053c3625cb5d1c4();
			}
		}

		private 㳞 PrintArea
		{
			get {return _printJob.__n9139585261fde91a8abefa0e();}
		}

		private 㴷 PrintJob {get {return _printJob;}}

		/// <summary>
		/// Maps printer orientation, colour and paper kind onto the page setup. Orientation and
		/// black-and-white are set before the try, so they stay even if the paper step throws; any
		/// exception there is swallowed.
		/// </summary>
		private void CopyPageSettings(PageSettings pageSettings)
		{
			IPageSetup pageSetup = this.PageSetupInitialized;
			pageSetup.Orientation = pageSettings.Landscape ? PageOrientation.Landscape : PageOrientation.Portrait;
			pageSetup.BlackAndWhite = !pageSettings.Color;

			// Upon reflection, I think we only need to support "well-defined" paper sizes.
			try
			{
				PaperSize paperSize = default(PaperSize);
				// Each listed kind maps to the page-setup size of the same name; a kind outside
				// the list leaves paperSize at default(PaperSize), which is still assigned.
				switch (pageSettings.PaperSize.Kind)
				{
					case PaperKind.Letter          : paperSize = PaperSize.Letter; break;
					case PaperKind.LetterSmall     : paperSize = PaperSize.LetterSmall; break;
					case PaperKind.Tabloid         : paperSize = PaperSize.Tabloid; break;
					case PaperKind.Ledger          : paperSize = PaperSize.Ledger; break;
					case PaperKind.Legal           : paperSize = PaperSize.Legal; break;
					case PaperKind.Statement       : paperSize = PaperSize.Statement; break;
					case PaperKind.Executive       : paperSize = PaperSize.Executive; break;
					case PaperKind.A3              : paperSize = PaperSize.A3; break;
					case PaperKind.A4              : paperSize = PaperSize.A4; break;
					case PaperKind.A4Small         : paperSize = PaperSize.A4Small; break;
					case PaperKind.A5              : paperSize = PaperSize.A5; break;
					case PaperKind.B4              : paperSize = PaperSize.B4; break;
					case PaperKind.B5              : paperSize = PaperSize.B5; break;
					case PaperKind.Folio           : paperSize = PaperSize.Folio; break;
					case PaperKind.Quarto          : paperSize = PaperSize.Quarto; break;
					case PaperKind.Standard10x14   : paperSize = PaperSize.Standard10x14; break;
					case PaperKind.Standard11x17   : paperSize = PaperSize.Standard11x17; break;
					case PaperKind.Note            : paperSize = PaperSize.Note; break;
					case PaperKind.Number9Envelope : paperSize = PaperSize.Number9Envelope; break;
					case PaperKind.Number10Envelope: paperSize = PaperSize.Number10Envelope; break;
					case PaperKind.Number11Envelope: paperSize = PaperSize.Number11Envelope; break;
					case PaperKind.Number12Envelope: paperSize = PaperSize.Number12Envelope; break;
					case PaperKind.Number14Envelope: paperSize = PaperSize.Number14Envelope; break;
					case PaperKind.CSheet          : paperSize = PaperSize.CSheet; break;
					case PaperKind.DSheet          : paperSize = PaperSize.DSheet; break;
					case PaperKind.ESheet          : paperSize = PaperSize.ESheet; break;
					case PaperKind.DLEnvelope      : paperSize = PaperSize.DLEnvelope; break;
					case PaperKind.C5Envelope      : paperSize = PaperSize.C5Envelope; break;
					case PaperKind.C3Envelope      : paperSize = PaperSize.C3Envelope; break;
					case PaperKind.C4Envelope      : paperSize = PaperSize.C4Envelope; break;
					case PaperKind.C6Envelope      : paperSize = PaperSize.C6Envelope; break;
					case PaperKind.C65Envelope     : paperSize = PaperSize.C65Envelope; break;
					case PaperKind.B4Envelope      : paperSize = PaperSize.B4Envelope; break;
					case PaperKind.B5Envelope      : paperSize = PaperSize.B5Envelope; break;
					case PaperKind.B6Envelope      : paperSize = PaperSize.B6Envelope; break;
					case PaperKind.ItalyEnvelope   : paperSize = PaperSize.ItalyEnvelope; break;
					case PaperKind.MonarchEnvelope : paperSize = PaperSize.MonarchEnvelope; break;
					case PaperKind.PersonalEnvelope: paperSize = PaperSize.PersonalEnvelope; break;
					case PaperKind.USStandardFanfold    : paperSize = PaperSize.USStandardFanfold; break;
					case PaperKind.GermanStandardFanfold: paperSize = PaperSize.GermanStandardFanfold; break;
					case PaperKind.GermanLegalFanfold   : paperSize = PaperSize.GermanLegalFanfold; break;
				}
				pageSetup.PaperSize = paperSize;
			}
			catch {}
		}

		/// <summary>
		/// Does the reverse of CopyPageSettings, and is skipped when both objects are the ones last
		/// handled. The cache fields are updated before the try, so if the paper step throws, a
		/// repeat call with the same pair is still skipped.
		/// </summary>
		private void CopyPageSetupToPageSettings(IPageSetup pageSetup, PageSettings pageSettings)
		{
			if (_copiedPageSetup != pageSetup || _copiedPageSettings2 != pageSettings)
			{
				_copiedPageSetup = pageSetup;
				_copiedPageSettings2 = pageSettings;

				pageSettings.Landscape = pageSetup.Orientation == PageOrientation.Landscape;
				pageSettings.Color = !pageSetup.BlackAndWhite;

				// Upon reflection, I think we only need to support "well-defined" paper sizes.
				try
				{
					System.Drawing.Printing.PaperSize existingPaperSize = pageSettings.PaperSize;
					// Starting from the printer's current kind means a page-setup size outside the
					// switch leaves the kind unchanged, and the search below is skipped.
					PaperKind paperSize = existingPaperSize.Kind;
					switch (pageSetup.PaperSize)
					{
						case PaperSize.Letter           : paperSize = PaperKind.Letter; break;
						case PaperSize.LetterSmall      : paperSize = PaperKind.LetterSmall; break;
						case PaperSize.Tabloid          : paperSize = PaperKind.Tabloid; break;
						case PaperSize.Ledger           : paperSize = PaperKind.Ledger; break;
						case PaperSize.Legal            : paperSize = PaperKind.Legal; break;
						case PaperSize.Statement        : paperSize = PaperKind.Statement; break;
						case PaperSize.Executive        : paperSize = PaperKind.Executive; break;
						case PaperSize.A3               : paperSize = PaperKind.A3; break;
						case PaperSize.A4               : paperSize = PaperKind.A4; break;
						case PaperSize.A4Small          : paperSize = PaperKind.A4Small; break;
						case PaperSize.A5               : paperSize = PaperKind.A5; break;
						case PaperSize.B4               : paperSize = PaperKind.B4; break;
						case PaperSize.B5               : paperSize = PaperKind.B5; break;
						case PaperSize.Folio            : paperSize = PaperKind.Folio; break;
						case PaperSize.Quarto           : paperSize = PaperKind.Quarto; break;
						case PaperSize.Standard10x14    : paperSize = PaperKind.Standard10x14; break;
						case PaperSize.Standard11x17    : paperSize = PaperKind.Standard11x17; break;
						case PaperSize.Note             : paperSize = PaperKind.Note; break;
						case PaperSize.Number9Envelope  : paperSize = PaperKind.Number9Envelope; break;
						case PaperSize.Number10Envelope : paperSize = PaperKind.Number10Envelope; break;
						case PaperSize.Number11Envelope : paperSize = PaperKind.Number11Envelope; break;
						case PaperSize.Number12Envelope : paperSize = PaperKind.Number12Envelope; break;
						case PaperSize.Number14Envelope : paperSize = PaperKind.Number14Envelope; break;
						case PaperSize.CSheet           : paperSize = PaperKind.CSheet; break;
						case PaperSize.DSheet           : paperSize = PaperKind.DSheet; break;
						case PaperSize.ESheet           : paperSize = PaperKind.ESheet; break;
						case PaperSize.DLEnvelope       : paperSize = PaperKind.DLEnvelope; break;
						case PaperSize.C5Envelope       : paperSize = PaperKind.C5Envelope; break;
						case PaperSize.C3Envelope       : paperSize = PaperKind.C3Envelope; break;
						case PaperSize.C4Envelope       : paperSize = PaperKind.C4Envelope; break;
						case PaperSize.C6Envelope       : paperSize = PaperKind.C6Envelope; break;
						case PaperSize.C65Envelope      : paperSize = PaperKind.C65Envelope; break;
						case PaperSize.B4Envelope       : paperSize = PaperKind.B4Envelope; break;
						case PaperSize.B5Envelope       : paperSize = PaperKind.B5Envelope; break;
						case PaperSize.B6Envelope       : paperSize = PaperKind.B6Envelope; break;
						case PaperSize.ItalyEnvelope    : paperSize = PaperKind.ItalyEnvelope; break;
						case PaperSize.MonarchEnvelope  : paperSize = PaperKind.MonarchEnvelope; break;
						case PaperSize.PersonalEnvelope : paperSize = PaperKind.PersonalEnvelope; break;
						case PaperSize.USStandardFanfold     : paperSize = PaperKind.USStandardFanfold; break;
						case PaperSize.GermanStandardFanfold : paperSize = PaperKind.GermanStandardFanfold; break;
						case PaperSize.GermanLegalFanfold    : paperSize = PaperKind.GermanLegalFanfold; break;
					}
					if (existingPaperSize.Kind != paperSize)
					{
						// Without this search, printing to the C:\Temp folder with the default printer
						// fails with an error.
						System.Drawing.Printing.PrinterSettings.PaperSizeCollection paperSizes = this.PrinterSettings.PaperSizes;
						// The loop does not stop at the first hit, so the last entry of the
						// matching kind is used; with no match, PaperSize stays as it was.
						for (int i = 0; i < paperSizes.Count; i++)
						{
							System.Drawing.Printing.PaperSize ps = paperSizes[i];
							if (ps.Kind == paperSize)
								pageSettings.PaperSize = ps;
						}
					}
				}
				catch {}
			}
		}

		/// <summary>
		/// Builds a renderer over the given Graphics from the print area and page setup; the caller
		/// owns the result and disposes it.
		/// </summary>
		private GdiRenderer2 CreateGraphics(Graphics systemGraphics)
		{
			㳞 printArea = this.PrintArea;
			IPageSetup pageSetup = this.PageSetupInitialized;
			GdiRenderer2 ret = new GdiRenderer2();
			// Pass in flag indicating that this is a print graphics object.
			詥 dc = GeometryHelper.aw(systemGraphics, printArea.ⴹ(), false, printArea.ⲇ());
			ret.BeginRender(systemGraphics, dc, true
				, pageSetup.BlackAndWhite 
				, false);
			return ret;
		}
		private void GetLock()
		{
			// Every event pairs this with ReleaseLock in a finally block, on the same print-area
			// object.
			this.PrintArea.ⶒ().GetLock();
		}
		private void ReleaseLock()
		{
			this.PrintArea.ⶒ().ReleaseLock();
		}
		private void Init()
		{
			_printJob = new 㴷(this);
		}
		private void SetDefaultPageSettings()
		{
			// Copies into DefaultPageSettings, using the page setup reached through the job's
			// __n3acd49dc108b274cd968b1cf() rather than PageSetupInitialized.
			IPageSetup pageSetup = _printJob.__n3acd49dc108b274cd968b1cf().__n796d19cfee394d00c0e2d24e();
			this.CopyPageSetupToPageSettings(pageSetup, base.DefaultPageSettings);
		}
		#endregion

		#region 㲅

		議 㲅.Graphics
		{
			get {return _graphics;}
		}

		bool 㲅.Cancel
		{
			// Valid only inside an event, while _printEventArgs or _printPageEventArgs is set.
			get {return _printPageEventArgs != null ? _printPageEventArgs.Cancel : _printEventArgs.Cancel;}
		}

		bool 㲅.IsPreview
		{
			get 
			{
				return this.PrintController.IsPreview;
			}
		}

		int 㲅.PageCount
		{
			get {return this.PrintJob.__nbc0b6466571a030ee443aeda();}
		}
		int 㲅.CurrentPage
		{
			get {return this.PrintJob.__nf948e5fa7573f70eb0bf311f();}
		}

		void 㲅.GetPrintTargetInfo(out 鄀 bounds, out int hardMarginX, out int hardMarginY)
		{
			double dpiX = Graphics.__nf948e5fa7573f70eb0bf311f();
			double dpiY = Graphics.__nc7445d8d9791d5c6b618d16d();
			// PageSettings bounds and hard margins are in hundredths of an inch, so scaling by
			// dpi/100 converts them to device pixels: at 300 dpi a page 850 wide becomes 2550, and
			// a hard margin of 25 becomes 75.
			double scaleX = dpiX / 100.0;
			double scaleY = dpiY / 100.0;
			Rectangle pageRect = _pageSettings.Bounds;
			bounds = new 鄀(
				(int)Math.Round(pageRect.X * scaleX),
				(int)Math.Round(pageRect.Y * scaleY),
				(int)Math.Round(pageRect.Width * scaleX),
				(int)Math.Round(pageRect.Height * scaleY));
			hardMarginX = (int)Math.Round(_pageSettings.HardMarginX * scaleX);
			hardMarginY = (int)Math.Round(_pageSettings.HardMarginY * scaleY);
		}

		void 㲅.SetPageGraphicsClipAndTransform()
		{
			㳞 printArea = this.PrintArea;
			IPageSetup pageSetup = this.PageSetupInitialized;
			// Repeats the BeginRender setup of CreateGraphics on the current renderer's canvas
			// instead of making a new renderer, and recomputes the dc from the print area.
			System.Drawing.Graphics systemGraphics = _graphics.Canvas();
			詥 dc = GeometryHelper.aw(systemGraphics, printArea.ⴹ(), false, printArea.ⲇ());
			_graphics.BeginRender(systemGraphics, dc, true
				, pageSetup.BlackAndWhite
				, false);
		}
		#endregion
	}
}
