// Stand-in members of engine types whose uses the generated stand-in cannot give one shape: one name is used both
// statically and on an instance, or its result is passed to a base call (which cannot be dispatched dynamically).
public partial class 邧 : 阷
{
	internal virtual object __nd3d5aef8d9089b9a45e08a37() => default;
}

// The engine's page (匞): DrawingWrappers.cs and GeometryHelper.cs use it as a type, while other parts import a
// namespace of that name; declared here, this part's own type is the one its files see.
internal partial class 匞 { }
