// Stand-in: the Drawing part names a nested type of 딨 where the shared layer calls a method of the same name; C#
// holds no member beside a nested type of one name, so the call goes through this extension (it returns default).
public static class 딨Clashes
{
	public static dynamic __nbc987b8a2ef6c371173c3c4c(this global::딨 self, object p0, object p1) => default;
}
