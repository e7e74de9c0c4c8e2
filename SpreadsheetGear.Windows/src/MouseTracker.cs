/*
 * Routes mouse press, move, release, wheel and key events from the site held in esn to a current
 * handler of type 攥, which may hand control to a follow-on handler during a press or release. The
 * Task-returning entry points pass their async bodies to the site's 㡙 or 㠀 with a numeric code.
 * Each body first resolves the handler for the position through etr, then records the press,
 * current and previous coordinates. BeginPress and NotifyMove bump pressCount and moveCount, and
 * MarkPressHandled and MarkMoveHandled copy them to the handled counts; the scheduled repeat and
 * hover callbacks run only while each pair still matches. etw(positionInfo) tears the state down
 * and zeroes the coordinates.
 */
using SpreadsheetGear;
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

internal abstract partial class MouseTracker
{
  /// <summary>
  /// Set by handler resolution and by the handover steps in press and release, and cleared by
  /// etw(positionInfo); ⴹ() is true exactly while it is non-null.
  /// </summary>
  private 攥 currentHandler;
  /// <summary>
  /// Zero means no press is in progress; it is set from targets.byn() when a press starts and
  /// cleared by etu().
  /// </summary>
  private 䢣 pressedButton;
  private int pressX;
  private int pressY;
  private int currentX;
  private int currentY;
  private int previousX;
  private int previousY;
  /// <summary>
  /// Running wheel delta for zooming; it is replaced when the direction flips and reduced modulo
  /// 120 after each zoom step.
  /// </summary>
  private int wheelAccumulator;
  private bool extendedDrag;
  private bool handlerOption;
  /// <summary>
  /// These counters act as generations: the repeat and hover callbacks go ahead only when the
  /// handled value equals the current one, so any later BeginPress or NotifyMove(true) stops them.
  /// </summary>
  private int pressCount;
  private int handledPressCount;
  private int repeatCount;
  private int moveCount;
  private int handledMoveCount;

  [SpecialName]
  internal abstract void 艙(䈈 action);

  internal abstract void 荤();

  internal abstract void 莽();

  internal abstract void 茋();

  internal abstract void 萖();

  internal MouseTracker(廣 uiSite) => this.esn = uiSite;

  [SpecialName]
  internal 䢣 ete() => this.pressedButton;

  [SpecialName]
  internal bool etf() => this.ⴹ() && this.pressedButton != 0;

  [SpecialName]
  internal bool etg() => this.extendedDrag;

  /// <summary>
  /// Horizontal distance since the press, e.g. pressX 10 and currentX 25 give 15; eti is the
  /// vertical counterpart.
  /// </summary>
  [SpecialName]
  internal int eth() => this.currentX - this.pressX;

  [SpecialName]
  internal int eti() => this.currentY - this.pressY;

  [SpecialName]
  internal 劸 ⶒ() => this.etp().fzk();

  [SpecialName]
  internal bool ⴹ() => this.etk() != null;

  [SpecialName]
  internal bool Ⳡ() => this.handlerOption;

  [SpecialName]
  internal bool ⲇ() => this.etq().get_IsMouseCaptured();

  [SpecialName]
  internal 憫 Ⱞ() => this.etq().埼();

  [SpecialName]
  internal bool etj() => this.pressedButton == (䢣) 1048576;

  [SpecialName]
  internal 攥 etk() => this.currentHandler;

  [SpecialName]
  internal bool etl() => this.pressedButton == (䢣) 2097152;

  [SpecialName]
  internal 浽 etm() => this.etq().奠();

  [SpecialName]
  internal PaneViewBase etn() => this.eto().ⲇ();

  [SpecialName]
  internal 澓 eto() => this.etq().娒();

  [SpecialName]
  internal 爂 etp() => this.etq().寏();

  [SpecialName]
  internal 廣 etq() => this.esn;

  internal virtual void 芲()
  {
  }

  internal void etr(㭭 ke)
  {
    // Raises kind 0 with no button or coordinates, carrying the three key flags, only when bwq or
    // bws is set and a handler exists.
    if (!ke.bwq() && !ke.bws() || !this.ⴹ())
      return;
    this.RaiseStateChange(new 㰟((䢣) 0, 0, 0, 0, 0, ke.bwq(), ke.bwr(), ke.bws()), (䳏) 0);
  }

  internal async Task ets(ᡐ positionInfo, 㰟 targets)
  {
    // Passes the targets mapped by the handler's 俰 to 劸; bya(true) is called on targets whether or
    // not a handler exists.
    if (this.ⴹ())
      await __n6e5d7e7008e69f84254b6691.__nbc987b8a2ef6c371173c3c4c(positionInfo, this.etk().劸(positionInfo, this.etk().俰(targets)));
    targets.bya(true);
  }

  internal async Task ett(ᡐ positionInfo, 㰟 targets)
  {
    if (this.ⴹ())
      await __n6e5d7e7008e69f84254b6691.__nbc987b8a2ef6c371173c3c4c(positionInfo, this.etk().匑(positionInfo, this.etk().俰(targets)));
    targets.bya(true);
  }

  internal Task etu(㰟 targets) => this.etq().㡙((ᡐ.__nd3d5aef8d9089b9a45e08a37) 6, (Func<ᡐ, Task>) (positionInfo => this.etu(positionInfo, targets)));

  internal async Task etu(ᡐ positionInfo, 㰟 targets)
  {
    // Press body. A byo() of 2 clears the recorded button first, so the check below treats the
    // event as a new press.
    if (targets.byo() == 2)
      this.etu();
    this.NotifyMove(true);
    await __n6e5d7e7008e69f84254b6691.__nbc987b8a2ef6c371173c3c4c(positionInfo, this.etr(positionInfo, targets));
    if (this.ⴹ())
    {
      if (targets.byb())
      {
        if (!this.etf())
        {
          this.pressedButton = targets.byn();
          㰟 mapped = this.etk().俰(targets);
          this.pressX = this.currentX = this.previousX = mapped.bym();
          this.pressY = this.currentY = this.previousY = mapped.bya();
          // 冭 may return a follow-on handler; the loop below repeats the handover until none is
          // returned or the handler is gone.
          攥 next = await __n6e5d7e7008e69f84254b6691.__nd4fe012e34da90638e4e5613<攥>(positionInfo, this.etk().冭(positionInfo, mapped));
          // Decided once from the first handler's 傢, before any handover.
          this.extendedDrag = (this.etl() || targets.Ⳡ()) && this.ⴹ() && this.etk().傢();
          while (this.ⴹ() && next != null)
          {
            // Each handover calls 剟(true) on the outgoing handler, switches, raises kind 3 and
            // restarts the press coordinates from targets re-mapped by the new handler.
            await __n6e5d7e7008e69f84254b6691.__nbc987b8a2ef6c371173c3c4c(positionInfo, this.etk().剟(positionInfo, true));
            this.currentHandler = next;
            mapped = this.etk().俰(targets);
            this.RaiseStateChange(mapped, (䳏) 3);
            this.pressX = this.currentX = this.previousX = mapped.bym();
            this.pressY = this.currentY = this.previousY = mapped.bya();
            next = await __n6e5d7e7008e69f84254b6691.__nd4fe012e34da90638e4e5613<攥>(positionInfo, this.etk().冭(positionInfo, mapped));
          }
          this.handlerOption = this.ⴹ() && this.etk().參();
          // Syncs handledPressCount so a repeat callback scheduled after this press may run.
          this.MarkPressHandled();
        }
      }
      else
      {
        if (this.ⴹ())
        {
          // eci() is read before 剟(false) so handlerOption can come from it; when it is null the
          // current handler's 參 is used.
          攥 previous = this.etk().eci();
          await __n6e5d7e7008e69f84254b6691.__nbc987b8a2ef6c371173c3c4c(positionInfo, this.etk().剟(positionInfo, false));
          this.handlerOption = previous != null ? previous.參() : this.etk().參();
        }
        // A byb()-false press ends with the full reset.
        await __n6e5d7e7008e69f84254b6691.__nbc987b8a2ef6c371173c3c4c(positionInfo, this.etw(positionInfo));
      }
    }
    targets.bya(true);
  }

  internal async Task etr(ᡐ positionInfo, EventArgs eventArgs)
  {
    if (this.ⴹ())
      this.etk().唧(eventArgs);
    if (this.etf())
      return;
    await __n6e5d7e7008e69f84254b6691.__nbc987b8a2ef6c371173c3c4c(positionInfo, this.etw(positionInfo));
  }

  internal Task etv(㰟 targets) => this.etq().㠀((ᡐ.__nd3d5aef8d9089b9a45e08a37) 5, (Func<ᡐ, Task>) (positionInfo => this.etv(positionInfo, targets)));

  internal async Task etv(ᡐ positionInfo, 㰟 targets)
  {
    // Move body. A button mismatch or lost capture drops the recorded press before the handler is
    // resolved.
    this.etx(targets);
    if (!((コ) this.etq()).㰬())
      return;
    // The 孶 flag goes to each awaited call and back to 㦽 at the end; the early return above comes
    // before 孶 is called.
    bool suspended = this.etq().孶();
    await __n6e5d7e7008e69f84254b6691.__nd3d5aef8d9089b9a45e08a37(this.etr(positionInfo, targets), suspended);
    if (this.ⴹ())
    {
      targets = this.etk().俰(targets);
      // Coordinates shift only while a handler exists, so a move with none leaves them as they
      // were.
      this.previousX = this.currentX;
      this.previousY = this.currentY;
      this.currentX = targets.bym();
      this.currentY = targets.bya();
      if (this.etk().哎(targets))
      {
        await __n6e5d7e7008e69f84254b6691.__nd3d5aef8d9089b9a45e08a37(this.etk().喀(positionInfo, targets), suspended);
        if (this.etf())
        {
          if (this.ⴹ())
          {
            await __n6e5d7e7008e69f84254b6691.__nd3d5aef8d9089b9a45e08a37(this.etk().呵(positionInfo, targets), suspended);
            this.RaiseStateChange(targets, (䳏) 1);
          }
        }
        else
        {
          // Without a press, kind 2 is raised and the hover generation is synced only if the
          // position changed, which lets RefreshHoverAsync run later.
          this.RaiseStateChange(targets, (䳏) 2);
          if (this.previousX != this.currentX || this.previousY != this.currentY)
            this.MarkMoveHandled();
        }
      }
      else
      {
        // When 哎 rejects the mapped targets, the tracker resets completely.
        await __n6e5d7e7008e69f84254b6691.__nd3d5aef8d9089b9a45e08a37(this.etw(positionInfo), suspended);
      }
    }
    targets.bya(true);
    this.etq().㦽(suspended);
  }

  internal Task etw(㰟 targets) => this.etq().㡙((ᡐ.__nd3d5aef8d9089b9a45e08a37) 4, (Func<ᡐ, Task>) (positionInfo => this.etw(positionInfo, targets)));

  internal async Task etw(ᡐ positionInfo, 㰟 targets)
  {
    // Release body. BeginPress bumps pressCount, so a pending repeat callback sees a mismatch and
    // stops.
    this.BeginPress();
    await __n6e5d7e7008e69f84254b6691.__nbc987b8a2ef6c371173c3c4c(positionInfo, this.etr(positionInfo, targets));
    if (!this.ⴹ())
      return;
    㰟 mapped = this.etk().俰(targets);
    if (!this.etk().卪(mapped))
    {
      await __n6e5d7e7008e69f84254b6691.__nbc987b8a2ef6c371173c3c4c(positionInfo, this.etw(positionInfo));
    }
    else
    {
      // Only a release of the button that began the press reaches 分; at most one handover happens,
      // and the second 分 result is discarded.
      if (this.etf() && this.ete() == targets.byn())
      {
        攥 next = await __n6e5d7e7008e69f84254b6691.__nd4fe012e34da90638e4e5613<攥>(positionInfo, this.etk().分(positionInfo, mapped));
        if (this.ⴹ() && next != null)
        {
          await __n6e5d7e7008e69f84254b6691.__nbc987b8a2ef6c371173c3c4c(positionInfo, this.etk().剟(positionInfo, true));
          this.currentHandler = next;
          mapped = this.etk().俰(targets);
          this.RaiseStateChange(mapped, (䳏) 3);
          await __n6e5d7e7008e69f84254b6691.__nd4fe012e34da90638e4e5613<攥>(positionInfo, this.etk().分(positionInfo, mapped));
        }
      }
      // The button is cleared on every path where 卪 accepted the targets.
      this.etu();
    }
  }

  internal async Task etx(ᡐ positionInfo, 㰟 targets)
  {
    // Wheel body; nothing more happens when 㰬 is false or a press is in progress.
    await ((コ) this.etq()).㤋(positionInfo);
    if (!((コ) this.etq()).㰬() || this.etf())
      return;
    if (targets.byh() && targets.byl())
    {
      this.wheelAccumulator = 0;
      // The amount is the delta divided by 40 with truncation, e.g. -120 gives -3 with direction
      // 2, and 35 gives 0.
      if (await __n6e5d7e7008e69f84254b6691.__nd4fe012e34da90638e4e5613<bool>(positionInfo, this.etm().fdq(positionInfo, false, targets.byc() < 0 ? (ㄌ) 2 : (ㄌ) 1, false, 䚚.__nd3d5aef8d9089b9a45e08a37(targets.byc() / 40))))
        targets.bya(true);
      return;
    }
    if (targets.byh())
    {
      if (this.ⶒ().㡌())
        return;
      IWorksheetWindowInfo worksheetWindowInfo = ((コ) this.etq()).㾦();
      IChartSheetWindowInfo chartSheetWindowInfo = ((コ) this.etq()).㺛();
      if (worksheetWindowInfo == null && chartSheetWindowInfo == null)
        return;
      int threshold = 120;
      int delta = targets.byc();
      int zoom = worksheetWindowInfo != null ? worksheetWindowInfo.Zoom : chartSheetWindowInfo.Zoom;
      int minZoom = 10;
      int maxZoom = 400;
      int zoomStep = 15;
      // A direction change discards the opposite build-up, e.g. accumulator 90 then delta -120
      // leaves -120, not -30.
      if (this.wheelAccumulator > 0 && delta < 0 || this.wheelAccumulator < 0 && delta > 0)
        this.wheelAccumulator = delta;
      else
        this.wheelAccumulator += delta;
      if (global::Ⱞ.__n3acd49dc108b274cd968b1cf(this.wheelAccumulator) < threshold)
        return;
      // Worked: 130 gives 130/8 = 16, 16/15 = 1, times 15 = 15, so zoom rises by 15; -250 gives
      // -31, then -2, then -30.
      int change = this.wheelAccumulator / 8 / zoomStep * zoomStep;
      int newZoom = zoom + change;
      // Skips a step that pushes further past a bound, e.g. zoom already 10 with a negative
      // change; targets stay unmarked, but the accumulator is still reduced.
      if ((newZoom > zoom || zoom != minZoom) && (newZoom < zoom || zoom != maxZoom))
      {
        targets.bya(true);
        newZoom = 伾.cjs(minZoom, newZoom, maxZoom);
        if (zoom != newZoom)
        {
          if (worksheetWindowInfo != null)
            worksheetWindowInfo.Zoom = newZoom;
          else
            chartSheetWindowInfo.Zoom = newZoom;
        }
      }
      // Keeps the remainder toward the next step, e.g. 130 leaves 10; the sign follows the
      // accumulator, so -250 leaves -10.
      this.wheelAccumulator %= threshold;
      return;
    }
    // Other wheel events go to fdq with true as the second argument and the same delta scaling.
    if (await __n6e5d7e7008e69f84254b6691.__nd4fe012e34da90638e4e5613<bool>(positionInfo, this.etm().fdq(positionInfo, true, targets.byc() < 0 ? (ㄌ) 2 : (ㄌ) 1, false, 䚚.__nd3d5aef8d9089b9a45e08a37(targets.byc() / 40))))
      targets.bya(true);
  }

  protected void ets()
  {
    // Schedules RepeatPressAsync under code 13 without waiting for it.
    __n6e5d7e7008e69f84254b6691.__nd3d5aef8d9089b9a45e08a37(false, (Task) this.etq().㡙<Task>((ᡐ.__nd3d5aef8d9089b9a45e08a37) 13, new Func<ᡐ, Task<Task>>(this.RepeatPressAsync)));
  }

  protected void ett()
  {
    // Calls 萖 without bumping moveCount, so a hover that was already synced stays eligible.
    this.NotifyMove(false);
    __n6e5d7e7008e69f84254b6691.__nd3d5aef8d9089b9a45e08a37(false, this.etq().㡙((ᡐ.__nd3d5aef8d9089b9a45e08a37) 14, new Func<ᡐ, Task>(this.RefreshHoverAsync)));
  }

  internal void etx(㰟 targets)
  {
    // Keeps the press only while the same button is reported and the site still has mouse capture.
    if (targets.byn() == this.ete() && this.ⲇ())
      return;
    this.etu();
  }

  internal Task etr(㰟 targets) => this.etq().㠀((ᡐ.__nd3d5aef8d9089b9a45e08a37) 19, (Func<ᡐ, Task>) (positionInfo => this.etr(positionInfo, targets)));

  internal async Task etr(ᡐ positionInfo, 㰟 targets)
  {
    // During a press, a handler that accepts the targets through 偉 is kept without a lookup.
    if (this.ⴹ() && this.etf() && this.etk().偉(targets))
      return;
    // Lookup tries 婫().fva first, then the pane view from etn(); a null from both still replaces
    // the current handler.
    攥 handler = await __n6e5d7e7008e69f84254b6691.__nd4fe012e34da90638e4e5613<攥>(positionInfo, this.etq().婫().fva(positionInfo, targets));
    if (handler == null)
      handler = await __n6e5d7e7008e69f84254b6691.__nd4fe012e34da90638e4e5613<攥>(positionInfo, this.etn().__na6bc8b73adba120563242f72(positionInfo, targets));
    // Reference comparison; the same handler changes nothing and bumps no counters.
    if ((object) this.currentHandler == (object) handler)
      return;
    // Switching bumps both generations, stopping pending repeat and hover callbacks, and the
    // outgoing handler gets 剟(false).
    this.BeginInteraction();
    if (this.ⴹ())
      await __n6e5d7e7008e69f84254b6691.__nbc987b8a2ef6c371173c3c4c(positionInfo, this.currentHandler.剟(positionInfo, false));
    this.currentHandler = handler;
  }

  internal async Task etw(ᡐ positionInfo)
  {
    // Stops the callbacks, dismisses the handler with 剟(false), notifies 艙 with 2, then clears the
    // button and all six coordinates.
    this.BeginInteraction();
    if (this.ⴹ())
    {
      await __n6e5d7e7008e69f84254b6691.__nbc987b8a2ef6c371173c3c4c(positionInfo, this.etk().剟(positionInfo, false));
      this.currentHandler = (攥) null;
      this.艙((䈈) 2);
    }
    this.etu();
    this.pressX = this.pressY = this.currentX = this.currentY = this.previousX = this.previousY = 0;
  }

  internal void etu() => this.pressedButton = (䢣) 0;

  private void MarkPressHandled()
  {
    this.repeatCount = 0;
    this.handledPressCount = this.pressCount;
    this.荤();
  }

  private void BeginPress()
  {
    this.pressCount++;
    this.莽();
    this.repeatCount = 0;
  }

  private void MarkMoveHandled()
  {
    this.handledMoveCount = this.moveCount;
    this.茋();
  }

  private void NotifyMove(bool increment)
  {
    if (increment)
      this.moveCount++;
    this.萖();
  }

  private void BeginInteraction()
  {
    this.BeginPress();
    this.NotifyMove(true);
  }

  /// <summary>
  /// Needs a current handler, since the state is built by etk().嗙 before going to 艙.
  /// </summary>
  private void RaiseStateChange(㰟 targets, 䳏 kind) => this.艙(this.etk().嗙(targets, kind));

  private async Task<Task> RepeatPressAsync(ᡐ positionInfo)
  {
    // A press started or released since the last handled press ends repeating without calling the
    // handler.
    if (this.handledPressCount != this.pressCount)
      return __n6e5d7e7008e69f84254b6691.__nd3d5aef8d9089b9a45e08a37;
    await __n6e5d7e7008e69f84254b6691.__nbc987b8a2ef6c371173c3c4c(positionInfo, ((コ) this.etq()).㤋(positionInfo));
    // A synthetic event at the last known position with the held button is re-resolved, so the
    // handler can change under a still pointer.
    㰟 targets = new 㰟(this.ete(), 1, this.currentX, this.currentY, 0, false, false, false);
    await __n6e5d7e7008e69f84254b6691.__nbc987b8a2ef6c371173c3c4c(positionInfo, this.etr(positionInfo, targets));
    if (this.ⴹ() && this.etf())
    {
      targets = this.etk().俰(targets);
      攥 handler = this.etk();
      // The first repeat passes 1; BeginPress and MarkPressHandled reset the count.
      int count = this.repeatCount + 1;
      this.repeatCount = count;
      return handler.吜(positionInfo, targets, count);
    }
    return __n6e5d7e7008e69f84254b6691.__nd3d5aef8d9089b9a45e08a37;
  }

  private async Task RefreshHoverAsync(ᡐ positionInfo)
  {
    // A move not yet synced by MarkMoveHandled skips the hover refresh.
    if (this.handledMoveCount != this.moveCount)
      return;
    await __n6e5d7e7008e69f84254b6691.__nbc987b8a2ef6c371173c3c4c(positionInfo, ((コ) this.etq()).㤋(positionInfo));
    // Same re-resolution as the repeat path but with no button, then 嘲 on the mapped targets.
    㰟 targets = new 㰟((䢣) 0, 0, this.currentX, this.currentY, 0, false, false, false);
    await __n6e5d7e7008e69f84254b6691.__nbc987b8a2ef6c371173c3c4c(positionInfo, this.etr(positionInfo, targets));
    if (!this.ⴹ())
      return;
    targets = this.etk().俰(targets);
    await this.etk().嘲(positionInfo, targets);
  }
}
