/*
 * Exposes workbook pages as a WPF DocumentPaginator for printing and XPS output. A PrintableJob
 * gathers pages from a sheet or from separate printables. Setting PageSize runs a single
 * begin-print pass that lays out each print setup. Each GetPage call then draws the next page into
 * the print area's UIElement through a fresh Graphics. The job calls back through IPrintCallback
 * for graphics and page bounds, and the sheets stay locked during layout and drawing.
 */
using Size = System.Windows.Size;
using System;
using System.Runtime.CompilerServices;
using System.IO.Packaging;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using System.Windows.Xps.Serialization;
using System.Printing;
using SpreadsheetGear.Drawing;
using SpreadsheetGear.Printing;
using System.Collections.Generic;
using System.Windows.Media;
using System.Windows.Documents.Serialization;

namespace SpreadsheetGear.Windows.Printing
{
	public class WorkbookPrintDocument : DocumentPaginator, IPrintCallback
	{
		#region Instance Fields

		private PrintableJob		_printJob;
		private Graphics			_graphics;
		private Size				_pageSize;
		private bool				_doBeginPrint;
		public PrintTicket			PrintTicket;
		private Thickness			_PageMargins;

		#endregion

		#region Constructors

		/// <summary>
		/// With no ticket or size, the begin-print pass waits until PageSize is set. The other
		/// constructors collect printables first, because setting the page size starts that pass.
		/// </summary>
		public WorkbookPrintDocument(ICollection<IPrintable> printables)
		{
			Init();
			this.PrintJob.CollectScatteredPrintables(printables);
		}

		public WorkbookPrintDocument(ISheet sheet, PrintWhat printWhat)
		{
			Init();
			this.PrintJob.CollectSheetPages(sheet, printWhat);
		}

		public WorkbookPrintDocument(ICollection<IPrintable> printables, PrintTicket printTicket)
		{
			Init();
			this.PrintJob.CollectScatteredPrintables(printables);
			this.CopyPageSetupToPrintTicket(printTicket);
		}

		public WorkbookPrintDocument(ISheet sheet, PrintWhat printWhat, PrintTicket printTicket)
		{
			Init();
			this.PrintJob.CollectSheetPages(sheet, printWhat);
			this.CopyPageSetupToPrintTicket(printTicket);
		}
		
		public WorkbookPrintDocument(ICollection<IPrintable> printables, Size pageSize)
		{
			Init();
			this.PrintJob.CollectScatteredPrintables(printables);
			this.InitializePageSize(pageSize.Width, pageSize.Height);
		}

		public WorkbookPrintDocument(ISheet sheet, PrintWhat printWhat, Size pageSize)
		{
			Init();
			this.PrintJob.CollectSheetPages(sheet, printWhat);
			this.InitializePageSize(pageSize.Width, pageSize.Height);
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Prints to the local default queue, using its default ticket adjusted to the workbook's
		/// orientation and paper size.
		/// </summary>
		public void Print()
		{
			LocalPrintServer lps = new LocalPrintServer();
			PrintQueue pq = LocalPrintServer.GetDefaultPrintQueue();
			PrintTicket pt = pq.DefaultPrintTicket;
			this.CopyPageSetupToPrintTicket(pt);

			this.Print(pq, pt);
		}

		/// <summary>
		/// Writes all pages in one batch, choosing the orientation page by page: a page visual
		/// wider than the media prints landscape. For example, a page 1056 wide on media 816 wide
		/// turns landscape. A visual that is not a FrameworkElement leaves the ticket's orientation
		/// as it was.
		/// </summary>
		internal void Print(PrintQueue printQueue, PrintTicket printTicket)
		{
			SerializerWriterCollator batchWriter = System.Printing.PrintQueue.CreateXpsDocumentWriter(printQueue).CreateVisualsCollator();
			batchWriter.BeginBatchWrite();

			for (int pageNum = 0; pageNum < this.PageCount; pageNum++)
			{
				Visual visual = this.GetPage(pageNum).Visual;
				if (visual is FrameworkElement)
				{
					if (((FrameworkElement)visual).Width > printTicket.PageMediaSize.Width)
						printTicket.PageOrientation = System.Printing.PageOrientation.Landscape;
					else
						printTicket.PageOrientation = System.Printing.PageOrientation.Portrait;
				}

				batchWriter.Write(visual, printTicket);
			}

			batchWriter.EndBatchWrite();
		}

		/// <summary>
		/// The ticket is also stored in the public PrintTicket field. Its orientation follows the
		/// workbook's page setup, and its media size then becomes PageSize, which starts the
		/// begin-print pass.
		/// </summary>
		private void CopyPageSetupToPrintTicket(PrintTicket printTicket)
		{
			this.PrintTicket = printTicket;

			this.PrintJob.GetFirstPrintSetup().GetPageSetup();
			if (this.PrintJob.GetPageSetupInitialized().Orientation == SpreadsheetGear.PageOrientation.Landscape)
				printTicket.PageOrientation = System.Printing.PageOrientation.Landscape;
			else
				printTicket.PageOrientation = System.Printing.PageOrientation.Portrait;
			this.InitializePageSize(printTicket.PageMediaSize.Width.Value, printTicket.PageMediaSize.Height.Value);
		}

		/// <summary>
		/// Orders the two sides by the print area's orientation, with landscape putting the longer
		/// side across. For example, 816 by 1056 becomes 1056 by 816 in landscape and stays 816 by
		/// 1056 in portrait.
		/// </summary>
		private void InitializePageSize(double pageWidth, double pageHeight)
		{
			double width, height;
			if (this.PrintArea.GetPageSetup().Orientation == SpreadsheetGear.PageOrientation.Landscape)
			{
				width = Math.Max(pageWidth, pageHeight);
				height = Math.Min(pageWidth, pageHeight);
			}
			else
			{
				width = Math.Min(pageWidth, pageHeight);
				height = Math.Max(pageWidth, pageHeight);
			}

			this.PageSize = new Size(width, height);
		}

		/// <summary>
		/// These properties re-derive the bounds from PageSize with the same orientation rule, so
		/// the bounds match even if PageSize was set with its sides swapped.
		/// </summary>
		private double PageBoundsWidth
		{
			get
			{
				if (this.PrintArea.GetPageSetup().Orientation == SpreadsheetGear.PageOrientation.Landscape)
					return Math.Max(this.PageSize.Width, this.PageSize.Height);
				else
					return Math.Min(this.PageSize.Width, this.PageSize.Height);
			}
		}
		private double PageBoundsHeight 
		{
			get
			{
				if (this.PrintArea.GetPageSetup().Orientation == SpreadsheetGear.PageOrientation.Landscape)
					return Math.Min(this.PageSize.Width, this.PageSize.Height);
				else
					return Math.Max(this.PageSize.Width, this.PageSize.Height);
			}
		}

		public override bool IsPageCountValid { get { return true; } }
		public override int  PageCount { get { return this.PrintJob.GetPageCount(); } }
		#endregion

        internal void ResetPageNumber()
        {
            if(this._printJob!=null)
            this._printJob.ResetPageNumber();
        }

		/// <summary>
		/// The setter calls OnBeginPrint, but the layout pass inside it runs only once; later sizes
		/// are stored without running it again.
		/// </summary>
		public override Size PageSize
		{
			set 
			{
				this._pageSize = value; 
				this.OnBeginPrint();
			}
			get { return this._pageSize; }
		}

		public override IDocumentPaginatorSource Source { get { return null; } }

		/// <summary>
		/// Every call renders afresh from PrintArea. The print job's own page counter chooses the
		/// page; a request for the first page resets it, so each pass from page 0 starts again.
		/// </summary>
		public override DocumentPage GetPage(int pageNumber)
		{
			if (pageNumber == 0)
				this.ResetPageNumber();
			// The reported page size is the print area's printable size, not PageSize.
			double PageWidth = this.PrintArea.GetPrintableSize().Width;
			double PageHeight = this.PrintArea.GetPrintableSize().Height;
			return new DocumentPage(this.OnPrintPage(),
				new Size(PageWidth, PageHeight), new Rect(0, 0, PageWidth, PageHeight),
				new Rect(0, 0, PageWidth, PageHeight));
		}
		
		#region IPrintCallback Members

		IGraphics IPrintCallback.Graphics { get { return this.Graphics; } }

		bool IPrintCallback.ProvidesPageRect { get { return false; } }
		bool IPrintCallback.ProvidesPageNumber { get { return false; } }
		int IPrintCallback.ScatteredPrintablesCount { get { return this.PrintJob.GetScatteredPrintablesCount(); } }
		int IPrintCallback.SheetPrintablesCount { get { return this.PrintJob.GetPageCount(); } }

		private IGraphics Graphics { get { return this._graphics; } }
		private Rect PageBounds { get { return WpfUtils.Rect(0, 0, this.PageBoundsWidth, this.PageBoundsHeight); } }
		private Thickness PageMargins { get { return this._PageMargins; } }
		private IPageSetup PageSetupInitialized { get { return this.PrintJob.GetPageSetupInitialized(); } }
		private PrintArea PrintArea { get { return this.PrintJob.GetFirstPrintArea(); } }
		private PrintableJob PrintJob { get {return this._printJob;} }
		private Graphics CreateGraphics()
		{
			PrintArea printArea = this.PrintArea;
			IPageSetup ps = this.PageSetupInitialized;
			Graphics graphics = new Graphics();
			GraphicsSettings gs = WpfUtils.Convert(printArea.Settings(), false, printArea.IsPrinting());
			graphics.Reset(gs, true, ps.BlackAndWhite);
			return graphics;
		}		
		/// <summary>
		/// Bounds come from PageBounds, and the hard margins are the stored margins truncated to
		/// whole units.
		/// </summary>
		void IPrintCallback.GetPageInfo(out RectF bounds, out int hardMarginX, out int hardMarginY)
		{
			bounds = WpfUtils.Convert(this.PageBounds);
			hardMarginX = (int)this.PageMargins.Left;
			hardMarginY = (int)this.PageMargins.Top;
		}

		/// <summary>
		/// Resets the current graphics in place with the same settings CreateGraphics uses, instead
		/// of creating a new object.
		/// </summary>
		void IPrintCallback.ResetGraphics()
		{
			PrintArea printArea = this.PrintArea;
			IPageSetup ps = this.PageSetupInitialized;
			GraphicsSettings gs = WpfUtils.Convert(printArea.Settings(), false, printArea.IsPrinting());
			this._graphics.Reset(gs, true, ps.BlackAndWhite);
		}

		private void Init()
		{ 
			this._printJob = new PrintableJob(this);
			this._doBeginPrint = true;
		}
		
		/// <summary>
		/// Lays out every print setup once while the sheets are locked. Worksheets refresh their
		/// chart data function values first, and each setup gets its own Graphics that is disposed
		/// right after. _doBeginPrint is cleared only after EndPrint, so a pass that throws runs
		/// again the next time PageSize is set.
		/// </summary>
		private void OnBeginPrint()
		{
			GetLock();
			try
			{
				if (this._doBeginPrint)
				{
					this.PrintJob.BeginPrint();
					for (int i = 0; i < this.PrintJob.GetPrintSetupCount(); ++i)
					{
						IWorksheetReadOnly worksheet = ((IPrintableSource)this.PrintJob.GetPrintSetup(i)).GetObject() as IWorksheetReadOnly;
						if (worksheet != null)
							worksheet.RefreshChartDataFunctionValues();
						using (this._graphics = this.CreateGraphics())
							this.PrintJob.BeginPrintPrintSetup(this.Graphics);
					}
					this.PrintJob.EndPrint();
					this._doBeginPrint = false;
				}
			}
			finally { this.ReleaseLock(); }
		}

		/// <summary>
		/// Each page gets a fresh Graphics for PrintPrintSetup. The print area's UIElement is then
		/// measured, arranged to PageBounds and laid out, so its visual is ready to be serialized.
		/// </summary>
		private UIElement OnPrintPage()
		{
			GetLock();
			try
			{
				using (this._graphics = this.CreateGraphics())
				{
					UIElement ui = ((IPrintableSource)this.PrintArea).GetObject() as UIElement;
					this.PrintJob.PrintPrintSetup(this.Graphics);

					ui.Measure(this.PageSize);
					ui.Arrange(this.PageBounds);
					ui.UpdateLayout();
					return ui;
				}
			}
			finally { this.ReleaseLock(); }
		}

		/// <summary>
		/// Callers pair GetLock with ReleaseLock through try/finally.
		/// </summary>
		private void GetLock()
		{
			this.PrintArea.Sheets().GetLock();
		}

		private void ReleaseLock()
		{
			this.PrintArea.Sheets().ReleaseLock();
		}
		#endregion
	}
}
