// Stand-in: the Drawing part names a nested type of 딨 where the shared layer calls a method of the same name; C#
// holds no member beside a nested type of one name, so the call goes through this extension (it returns default).
public static class 딨Clashes
{
	public static dynamic __nbc987b8a2ef6c371173c3c4c(this global::딨 self, object p0, object p1) => default;
}

// Stand-in: SpreadsheetGear.Windows casts its formula entries to 鈋, SpreadsheetGear.Windows.WPF its text measurer and SpreadsheetGear.Drawing its picture and button shapes; these
// stand-in types have no common base, so 鈋 is an interface whose members do nothing or return default.
internal interface 鈋
{
	dynamic __n3dbd8a0ced0f8fcadc81d608() => default;
	void __nbc987b8a2ef6c371173c3c4c(int p0) { }
	void __n21c46a61a5a1bff62d72788a(int p0) { }

	public class __nd3d5aef8d9089b9a45e08a37
	{
	}
}
