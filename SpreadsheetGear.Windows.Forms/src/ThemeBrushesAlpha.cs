/// <summary>
/// Adds nothing, so it behaves exactly like ProfessionalThemeBrushes.
/// </summary>
internal class ThemeBrushesAlpha : ProfessionalThemeBrushes
{
}
