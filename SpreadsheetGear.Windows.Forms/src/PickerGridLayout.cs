internal abstract partial class PickerGridLayout<T0> where T0 : PickerGridCell
{
  private PickerGridLayout<T0>.IRenderContextProvider provider;
  private System.Collections.Generic.List<T0> items;
  private System.Drawing.Size size;

  internal abstract System.Collections.Generic.List<T0> 淖();

  internal abstract int 溈(int index, bool horizontal, bool forward);

  internal abstract System.Drawing.Size 港(舀 metrics);

  /// <summary>
  /// Rebuild runs here, so the derived 淖 is called before the derived constructor body runs. C#
  /// runs derived field initializers earlier, so those fields are already set.
  /// </summary>
  internal PickerGridLayout(PickerGridLayout<T0>.IRenderContextProvider provider)
  {
    this.provider = provider;
    this.Rebuild();
  }

  [System.Runtime.CompilerServices.SpecialName]
  internal bool HasItems() => this.items != null;

  [System.Runtime.CompilerServices.SpecialName]
  internal bool IsDetached() => this.provider == null;

  [System.Runtime.CompilerServices.SpecialName]
  internal int ItemCount() => this.GetItems().Count;

  [System.Runtime.CompilerServices.SpecialName]
  internal System.Collections.Generic.List<T0> GetItems() => this.items;

  [System.Runtime.CompilerServices.SpecialName]
  internal PickerGridLayout<T0>.IRenderContextProvider Provider() => this.provider;

  /// <summary>
  /// Releases the cells first. Once the provider is gone, EnsureSize stops computing a size, and
  /// GetRenderContext has no provider to call.
  /// </summary>
  internal virtual void Detach()
  {
    this.胵();
    this.provider = null;
  }

  internal void ResetSize() => this.size = System.Drawing.Size.Empty;

  /// <summary>
  /// The size is computed once through 港, which also gives the cells their bounds, and stays cached
  /// until ResetSize or Rebuild clears it.
  /// </summary>
  private void EnsureSize(舀 metrics)
  {
    if (this.IsDetached())
      return;
    if (this.size.IsEmpty)
      this.size = this.港(metrics);
  }

  internal virtual 議 浽(System.Drawing.Graphics graphics, 舀 metrics) => null;

  internal System.Drawing.Size GetSize(舀 metrics)
  {
    this.EnsureSize(metrics);
    return this.size;
  }

  internal void Draw(System.Drawing.Graphics graphics, 舀 metrics, bool showFocus)
  {
    this.EnsureSize(metrics);
    this.畼(graphics, metrics, showFocus);
  }

  internal virtual void 畼(System.Drawing.Graphics graphics, 舀 metrics, bool showFocus)
  {
    if (!this.HasItems())
      return;
    // The context from 浽 is disposed after every cell is painted; a null context, as the base
    // returns, is allowed by using and passed on to each cell.
    using (議 context = this.浽(graphics, metrics))
    {
      foreach (T0 item in this.GetItems())
        item.Paint(context, graphics, metrics, showFocus);
    }
  }

  /// <summary>
  /// Calls 産 on each cell before dropping the list; HasItems then reports false until 淖 supplies a
  /// new list.
  /// </summary>
  protected virtual void 胵()
  {
    if (!this.HasItems())
      return;
    foreach (T0 item in this.GetItems())
      item.産();
    this.items = null;
  }

  protected void Rebuild()
  {
    this.胵();
    this.items = this.淖();
    // A new list needs new bounds, so the cached size is cleared for the next GetSize or Draw.
    this.ResetSize();
  }

  [System.Runtime.CompilerServices.SpecialName]
  internal T0 GetSelectedItem()
  {
    // Returns the first selected cell in list order, or null when none is selected or there is no
    // list.
    if (this.HasItems())
    {
      foreach (T0 item in this.GetItems())
      {
        if (item.Selected())
          return item;
      }
    }
    return default (T0);
  }

  internal 舀 GetRenderContext() => this.Provider().CreateContext();

  internal interface IRenderContextProvider
  {
    舀 CreateContext();
  }
}
