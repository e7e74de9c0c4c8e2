/*
 * Overrides 牛's factory methods, passing values taken from its base, itself, or both, to each
 * object it creates. 뀽 returns a new command object for each of the five window commands
 * NewWindow, ArrangeWindows, HideWindow, UnhideWindow and SwitchWindow, and null for any other 以
 * value. 琘 and 냯 create an ImageCachingRenderer and a ViewFactory.
 */
#nullable disable

internal class WorkbookWindowFactory : 牛
{
  internal WorkbookWindowFactory(澓 parentWorkbookDesigner)
    : base(parentWorkbookDesigner)
  {
  }

  internal override 忮 꿤() => (忮) new 銰(base.__n40a026786c1a62c84ba842b8(), this);

  internal override 攥 뀽(以 commandIdEnum)
  {
    switch (commandIdEnum)
    {
      case 以.NewWindow:
        return (攥) new 阪(base.ⶒ(), this);
      case 以.ArrangeWindows:
        return (攥) new 隃(base.ⶒ(), this);
      case 以.HideWindow:
        return (攥) new 雜(base.ⶒ(), this);
      case 以.UnhideWindow:
        return (攥) new 霵(base.ⶒ(), this);
      case 以.SwitchWindow:
        return (攥) new 鞎(base.ⶒ(), this);
      default:
        return (攥) null;
    }
  }

  internal override 毀 낖() => (毀) new 鰓(this);

  internal override 汲 琘() => (汲) new ImageCachingRenderer(base.Ⳡ());

  internal override SelectionController 냯() => (SelectionController) new ViewFactory(base.Ⱞ(), this);
}
#nullable restore
