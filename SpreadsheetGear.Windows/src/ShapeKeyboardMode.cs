/*
 * Handles keyboard input for selected shapes. A dispatcher routes each key to a handler: Delete
 * and Backspace delete the selection, Tab cycles it, Escape clears it or ends text editing, PageUp
 * and PageDown page the view, and the arrow keys nudge the shapes. Each handler reports whether it
 * used the key, and the dispatcher writes that result back into the key arguments. The overridden
 * handlers call the base class first and act only when it declined. All selection changes go
 * through the SelectionController given at construction.
 */
using System.Threading.Tasks;
using SpreadsheetGear.Commands;
using SpreadsheetGear.Shapes;

internal abstract partial class ShapeKeyboardMode : 忮
{
  private SelectionController shapeState;

  internal ShapeKeyboardMode(憫 owner, SelectionController state)
    : base(owner)
  {
    this.shapeState = state;
  }

  internal override async Task<bool> __na76f8f2885f33adedcfefeee(ᡐ context, 㭭 keyArgs)
  {
    bool handled = await base.__na76f8f2885f33adedcfefeee(context, keyArgs);
    // Stops when the base handled the key, when keyArgs.bwr() is set, or when edit commands are
    // not allowed.
    if (handled || keyArgs.bwr() || !this.dor().AllowEditCommands)
      return handled;
    䛦 key = keyArgs.bwv();
    switch (key)
    {
      case 䛦.Back:
      case 䛦.Delete:
        // The delete command runs only when the awaited check passes, and it targets the shapes
        // selected at that moment.
        if ((await __n6e5d7e7008e69f84254b6691.__nd4fe012e34da90638e4e5613<㞚>(context, this.dor(context))).䂱())
        {
          Command command = new 㥗.dm(this.SelectedShapes);
          await __n6e5d7e7008e69f84254b6691.__nd4fe012e34da90638e4e5613<bool>(context, this.dor(context, command, true));
          handled = true;
        }
        break;
      case 䛦.D:
        // D is marked handled only with bwq() set and bws() clear, after the same check; no
        // command runs for it here.
        if (keyArgs.bwq() && !keyArgs.bws() && (await __n6e5d7e7008e69f84254b6691.__nd4fe012e34da90638e4e5613<㞚>(context, this.dor(context))).䂱())
          handled = true;
        break;
    }
    return handled;
  }

  internal override async Task<bool> 丳(ᡐ context, 㭭 keyArgs)
  {
    bool handled = await base.丳(context, keyArgs);
    // F6 counts as handled only when bws() is set, bwr() and bwq() are clear, the shape explorer
    // is allowed, and the named lookup is not null.
    if (!handled && keyArgs.bwv() == 䛦.F6 && !keyArgs.bwr() && !keyArgs.bwq() && keyArgs.bws() && this.dor().AllowShapeExplorer && this.dor("ShapeExplorer") != null)
      handled = true;
    return handled;
  }

  internal override async Task 二(ᡐ context, 㭭 keyArgs)
  {
    // Marks the key handled first; each case then overwrites that with its handler's result, and
    // unlisted keys reset it to false.
    keyArgs.bwv(true);
    switch (keyArgs.bwv())
    {
      case 䛦.Back:
      case 䛦.Delete:
      case 䛦.C:
      case 䛦.D:
      case 䛦.V:
      case 䛦.X:
      case 䛦.Y:
      case 䛦.Z:
        // C, V, X, Y and Z share this handler, though only Backspace, Delete and D get extra
        // handling beyond the base.
        keyArgs.bwv(await __n6e5d7e7008e69f84254b6691.__nd4fe012e34da90638e4e5613<bool>(context, this.__na76f8f2885f33adedcfefeee(context, keyArgs)));
        break;
      case 䛦.Tab:
      case 䛦.Enter:
        keyArgs.bwv(await __n6e5d7e7008e69f84254b6691.__nd4fe012e34da90638e4e5613<bool>(context, this.HandleTabAsync(context, keyArgs)));
        break;
      case 䛦.Escape:
        keyArgs.bwv(await __n6e5d7e7008e69f84254b6691.__nd4fe012e34da90638e4e5613<bool>(context, this.HandleEscapeAsync(context, keyArgs)));
        break;
      case 䛦.PageUp:
      case 䛦.PageDown:
        keyArgs.bwv(await __n6e5d7e7008e69f84254b6691.__nd4fe012e34da90638e4e5613<bool>(context, this.侗(context, keyArgs)));
        break;
      case 䛦.Left:
      case 䛦.Up:
      case 䛦.Right:
      case 䛦.Down:
        keyArgs.bwv(await __n6e5d7e7008e69f84254b6691.__nd4fe012e34da90638e4e5613<bool>(context, this.MoveSelectionAsync(context, keyArgs)));
        break;
      case 䛦.ProcessKey:
        keyArgs.bwv(await __n6e5d7e7008e69f84254b6691.__nd4fe012e34da90638e4e5613<bool>(context, this.__n31bf2dd0fe11c38dfb1669b9(context, keyArgs)));
        break;
      case 䛦.F2:
      case 䛦.F3:
      case 䛦.F5:
      case 䛦.F6:
      case 䛦.F9:
      case 䛦.F12:
        keyArgs.bwv(await __n6e5d7e7008e69f84254b6691.__nd4fe012e34da90638e4e5613<bool>(context, this.丳(context, keyArgs)));
        break;
      default:
        keyArgs.bwv(false);
        break;
    }
  }

  internal override Task 伾(ᡐ context, 㭭 keyArgs)
  {
    // Every key that comes here is reported handled, with no other work done.
    keyArgs.bwv(true);
    return __n6e5d7e7008e69f84254b6691.__nd3d5aef8d9089b9a45e08a37;
  }

  internal override async Task<bool> 侗(ᡐ context, 㭭 keyArgs)
  {
    bool handled = await base.侗(context, keyArgs);
    if (!handled)
    {
      // Without bwr() the move is vertical; PageDown maps to Next and PageUp to Previous.
      bool vertical = !keyArgs.bwr();
      bool forward = keyArgs.bwv() == 䛦.PageDown;
      await __n6e5d7e7008e69f84254b6691.__nd4fe012e34da90638e4e5613<bool>(context, this.dox().fdq(context, vertical, forward ? ㄌ.Next : ㄌ.Previous, true, 1));
      handled = true;
    }
    return handled;
  }

  private 馱 ShapeView => this.ShapeState.ㅥ();

  private SelectionController ShapeState => this.shapeState;

  private 屴 Drawing => this.ShapeState.fnf();

  private IShapes Shapes => this.ShapeState.fng();

  private IShapeRange SelectedShapes => this.ShapeState.fni();

  private Task ClearSelection(ᡐ context)
  {
    return __n6e5d7e7008e69f84254b6691.__nbc987b8a2ef6c371173c3c4c(context, this.SelectShapeAsync(context, (IShape) null, 䪹.Clear, 䩠.NoScroll));
  }

  private async Task FinishTextEditAsync(ᡐ context)
  {
    await __n6e5d7e7008e69f84254b6691.__nd4fe012e34da90638e4e5613<bool>(context, this.dou().cwc(context));
    // Clears the selection only if the first selected shape passes the check; indexing [0]
    // requires at least one selected shape.
    if (韴.__nc7445d8d9791d5c6b618d16d(this.SelectedShapes[0]))
      await __n6e5d7e7008e69f84254b6691.__nbc987b8a2ef6c371173c3c4c(context, this.ClearSelection(context));
  }

  private async Task<bool> MoveSelectionAsync(ᡐ context, 㭭 keyArgs)
  {
    // Declines arrows when bwr() or bws() is set, so other handling can see them.
    if (keyArgs.bwr() || keyArgs.bws())
      return false;
    // For example, Left gives dx = -1 and dy = 0, a one-unit step; the same pair is passed twice
    // to fne.
    int dx = 0;
    int dy = 0;
    switch (keyArgs.bwv())
    {
      case 䛦.Left:
        dx = -1;
        break;
      case 䛦.Right:
        dx = 1;
        break;
      case 䛦.Up:
        dy = -1;
        break;
      case 䛦.Down:
        dy = 1;
        break;
    }
    // The move sits between fns() and the awaited fns(context); keep that order when changing it.
    this.ShapeState.fns();
    this.ShapeState.fne(dx, dy, dx, dy, 錖.__n21c46a61a5a1bff62d72788a);
    await __n6e5d7e7008e69f84254b6691.__nbc987b8a2ef6c371173c3c4c(context, this.ShapeState.fns(context));
    return true;
  }

  private async Task<bool> HandleTabAsync(ᡐ context, 㭭 keyArgs)
  {
    // Enter reaches this handler but is declined here.
    if (keyArgs.bwv() == 䛦.Enter)
      return false;
    if (this.dou().㡌())
    {
      await __n6e5d7e7008e69f84254b6691.__nbc987b8a2ef6c371173c3c4c(context, this.FinishTextEditAsync(context));
    }
    else
    {
      IShapes shapes = this.Shapes;
      int count = shapes.Count;
      // With zero or one shape nothing is cycled, yet Tab is still reported handled.
      if (count > 1)
      {
        IShape activeShape = this.ShapeView.__nb1fc52e581a17bb45e0b942f();
        int startIndex = 韴.__nd4fe012e34da90638e4e5613(shapes, activeShape);
        int index = startIndex;
        // Steps from the active shape's index and wraps at both ends. With 4 shapes and index 3,
        // forward goes to 0; backward (bws() set) from 0 goes to 3. Hidden shapes are skipped, and
        // on a full circle the start shape is checked last and reselected if visible.
        do
        {
          if (keyArgs.bws())
          {
            --index;
            if (index < 0)
              index = count - 1;
          }
          else
          {
            ++index;
            if (index > count - 1)
              index = 0;
          }
          IShape shape = shapes[index];
          if (shape.Visible)
          {
            await __n6e5d7e7008e69f84254b6691.__nbc987b8a2ef6c371173c3c4c(context, this.SelectShapeAsync(context, shape, 䪹.Replace, 䩠.ScrollIntoView));
            break;
          }
        }
        while (index != startIndex);
      }
    }
    return true;
  }

  private async Task<bool> HandleEscapeAsync(ᡐ context, 㭭 keyArgs)
  {
    if (this.dou().㡌())
      await __n6e5d7e7008e69f84254b6691.__nbc987b8a2ef6c371173c3c4c(context, this.FinishTextEditAsync(context));
    else
      await __n6e5d7e7008e69f84254b6691.__nbc987b8a2ef6c371173c3c4c(context, this.ClearSelection(context));
    return true;
  }

  private async Task SelectShapeAsync(ᡐ context, IShape shape, 䪹 selectMode, 䩠 scrollMode)
  {
    // The selection changes first, then fnq runs.
    await __n6e5d7e7008e69f84254b6691.__nd4fe012e34da90638e4e5613<bool>(context, this.ShapeState.fne(context, shape, selectMode, scrollMode, __nd7c2d6609dfc1f24263e80b6.All));
    await __n6e5d7e7008e69f84254b6691.__nd4fe012e34da90638e4e5613<bool>(context, this.ShapeState.fnq(context));
  }
}
