/*
 * Public entry that installs the WPF font metrics provider.
 */
namespace SpreadsheetGear.Windows.Forms.Integration
{
	public class Factory
	{
		public static void InitFontMetrics()
		{
			global::RENNOTIA.Windows.Forms.Integration.FactoryImpl.InitFontMetrics();
		}
	}
}
