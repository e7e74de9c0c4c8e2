/*
 * Loads the embedded cursors and toolbar images once, in a static constructor, from manifest
 * resources of this class's assembly. Resource names are built from the assembly's simple name
 * plus a relative name such as "Cursors.AutoFill.cur". The public LoadPngResource overload adds
 * the "Images." prefix for other callers, for example MessageDialog's alert icons.
 */
using System;
using System.IO.Packaging;
using System.IO;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace SpreadsheetGear.Windows.Controls
{
	class Resources
	{
		internal static readonly System.Windows.Input.Cursor CursorAutoFill;
		internal static readonly System.Windows.Input.Cursor CursorCrossHair;
		internal static readonly System.Windows.Input.Cursor CursorDownArrow;
		internal static readonly System.Windows.Input.Cursor CursorRightArrow;
		internal static readonly System.Windows.Input.Cursor CursorResizeNS;
		internal static readonly System.Windows.Input.Cursor CursorResizeWE;
		internal static readonly System.Windows.Input.Cursor CursorUnhideNS;
		internal static readonly System.Windows.Input.Cursor CursorUnhideWE;
		internal static readonly Image ImageCut;
		internal static readonly Image ImageCopy;
		internal static readonly Image ImagePaste;

		static Resources()
		{
			// The loads run in order and any exception is swallowed, so a failure leaves that
			// field and every later field null, and readers must allow for null.
			try
			{
				Assembly assembly = typeof(Resources).Assembly;
				CursorAutoFill = LoadCursorResource(assembly, "Cursors.AutoFill.cur");
				CursorCrossHair = LoadCursorResource(assembly, "Cursors.CrossHair.cur");
				CursorDownArrow = LoadCursorResource(assembly, "Cursors.DownArrow.cur");
				CursorRightArrow = LoadCursorResource(assembly, "Cursors.RightArrow.cur");
				CursorResizeWE = LoadCursorResource(assembly, "Cursors.ResizeWE.cur");
				CursorResizeNS = LoadCursorResource(assembly, "Cursors.ResizeNS.cur");
				CursorUnhideWE = LoadCursorResource(assembly, "Cursors.UnhideWE.cur");
				CursorUnhideNS = LoadCursorResource(assembly, "Cursors.UnhideNS.cur");
				ImageCut = LoadPngResource(assembly, "Images.editCut_Image.png");
				ImageCopy = LoadPngResource(assembly, "Images.editCopy_Image.png");
				ImagePaste = LoadPngResource(assembly, "Images.editPaste_Image.png");
			}
			catch
			{
			}
		}

		/// <summary>
		/// For example, "alertInfo_Image.png" becomes the relative name
		/// "Images.alertInfo_Image.png" before GetFullName adds the assembly prefix.
		/// </summary>
		internal static Image LoadPngResource(string name) { return LoadPngResource(typeof(Resources).Assembly, "Images." + name); }
		static System.Windows.Input.Cursor LoadCursorResource(Assembly assembly, string name)
		{
			name = GetFullName(assembly, name);
			using (Stream stream = assembly.GetManifestResourceStream(name))
				return new System.Windows.Input.Cursor(stream);
		}

		static Image LoadPngResource(Assembly assembly, string name)
		{
			name = GetFullName(assembly, name);
			using (Stream stream = assembly.GetManifestResourceStream(name))
			{
				Image image = new Image();
				BitmapImage bi = new BitmapImage();
				bi.BeginInit();
				// With OnLoad, the image is decoded at EndInit, so the bitmap stays usable after
				// the using block disposes the stream.
				bi.CacheOption = BitmapCacheOption.OnLoad;
				bi.StreamSource = stream;
				bi.EndInit();
				image.Source = bi;
				return image;
			}
		}

		static string GetFullName(Assembly assembly, string name)
		{
			// A full name of "SpreadsheetGear2023" followed by its version fields becomes
			// "SpreadsheetGear" after the comma split. Adding "Cursors.AutoFill.cur" then gives
			// "SpreadsheetGear.Cursors.AutoFill.cur". An assembly with another name keeps its own
			// simple name.
			return assembly.FullName.Replace("SpreadsheetGear2023", "SpreadsheetGear").Split(',')[0] + "." + name;
		}
	}
}
