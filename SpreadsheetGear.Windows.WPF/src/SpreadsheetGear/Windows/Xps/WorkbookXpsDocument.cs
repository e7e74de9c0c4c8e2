/*
 * Serializes a WorkbookPrintDocument's pages as XPS: to a file, to a caller's stream, to a rewound
 * memory stream, to a byte array, or to an in-memory XpsDocument registered in PackageStore. Every
 * path first resets the print job's page counter, so output starts at the first page.
 */
using System;
using System.IO;
using System.IO.Packaging;
using System.Windows.Documents.Serialization;
using System.Windows.Xps.Serialization;
using System.Windows.Xps.Packaging;
using System.Printing;
using System.Windows.Xps;
using SpreadsheetGear.Windows.Printing;

namespace SpreadsheetGear.Windows.Xps
{
	public class WorkbookXpsDocument
	{
		private WorkbookPrintDocument _workbookPrintDocument;
		public WorkbookXpsDocument(WorkbookPrintDocument workbookPrintDocument)
		{
			_workbookPrintDocument = workbookPrintDocument;
		}

		public void SaveToFile(string fileName)
		{
			using (FileStream stream = new FileStream(fileName, FileMode.Create))
				SaveToStream(stream);
		}

		public Stream SaveToStream()
		{
			MemoryStream stream = SaveToMemoryStream();
			stream.Position = 0;
			return stream;
		}

		/// <summary>
		/// The package is completed when the using blocks end, before the method returns.
		/// </summary>
		public void SaveToStream(Stream stream)
		{
			_workbookPrintDocument.ResetPageNumber();
			using (Package package = Package.Open(stream, FileMode.Create))
			using (XpsDocument document = new XpsDocument(package, CompressionOption.Normal))
			{
				XpsSerializationManager xps = new XpsSerializationManager(new XpsPackagingPolicy(document), false);
				xps.SaveAsXaml(_workbookPrintDocument);
				xps.Commit();
			}
		}

		public byte[] SaveToMemory()
		{
			return SaveToMemoryStream().ToArray();
		}

		/// <summary>
		/// Any package already registered under packageUri is replaced, so the returned document
		/// reads from this new in-memory package. The stream and package are not disposed here,
		/// because the document relies on them.
		/// </summary>
		public XpsDocument CreateXpsDocument(Uri packageUri)
		{
			_workbookPrintDocument.ResetPageNumber();
			MemoryStream stream = new MemoryStream();
			Package package = Package.Open(stream, FileMode.Create, FileAccess.ReadWrite);
			if (PackageStore.GetPackage(packageUri) != null)
				PackageStore.RemovePackage(packageUri);
			PackageStore.AddPackage(packageUri, package);
			XpsDocument doc = new XpsDocument(package, CompressionOption.Normal, packageUri.ToString());
			XpsDocumentWriter documentWriter = XpsDocument.CreateXpsDocumentWriter(doc);
			documentWriter.Write(_workbookPrintDocument);
			return doc;
		}

		private MemoryStream SaveToMemoryStream()
		{
			MemoryStream stream = new MemoryStream();
			SaveToStream(stream);
			return stream;
		}
	}
}
