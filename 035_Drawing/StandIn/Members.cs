// Stand-in members of engine types whose uses the generated stand-in cannot give one shape: one name is used both
// statically and on an instance, or its result is passed to a base call (which cannot be dispatched dynamically).
internal partial class 詥
{
	internal static void __nd3d5aef8d9089b9a45e08a37(豻 imageServices) { }
	internal virtual object __nd3d5aef8d9089b9a45e08a37(我 font) => default;
	internal virtual object __n3dbd8a0ced0f8fcadc81d608() => default;
	internal virtual object __n31bf2dd0fe11c38dfb1669b9() => default;
}

public partial class 邧 : 阷
{
	internal virtual object __nd3d5aef8d9089b9a45e08a37() => default;
}

// The engine's page (匞): DrawingWrappers.cs and GeometryHelper.cs use it as a type, while other parts import a
// namespace of that name; declared here, this part's own type is the one its files see.
internal partial class 匞 { }
