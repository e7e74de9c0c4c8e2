// Stand-in for the third-party WPF docking library (no package registry serves it), not the library itself:
// only the members the theme parts and the session (AlbeTix.APL64WpfSession) call, written from those callers. The docking manager
// is a plain control that shows its layout model: panels side by side, each pane as tabs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using Xceed.Wpf.AvalonDock.Layout;

[assembly: XmlnsDefinition( "http://schemas.xceed.com/wpf/xaml/avalondock", "Xceed.Wpf.AvalonDock" )]
[assembly: XmlnsDefinition( "http://schemas.xceed.com/wpf/xaml/avalondock", "Xceed.Wpf.AvalonDock.Layout" )]

namespace Xceed.Wpf.AvalonDock.Themes
{
  /// <summary>
  /// A docking theme names the resource dictionary that holds its styles.
  /// </summary>
  public abstract class Theme
  {
    public abstract Uri GetResourceUri();
  }
}

namespace Xceed.Wpf.AvalonDock
{
  /// <summary>
  /// Shows its Layout and is the logical parent of every content the layout holds. Focus inside a content
  /// makes that content active; Ctrl+Tab calls ShowNavigatorWindow, which here activates the next content.
  /// </summary>
  [ContentProperty( "Layout" )]
  public class DockingManager : Control
  {
    private readonly Border _host = new Border();
    private readonly Dictionary<LayoutAnchorable, TabItem> _tabs = new Dictionary<LayoutAnchorable, TabItem>();
    private readonly List<object> _contents = new List<object>();
    private LayoutRoot _layout;
    private bool _building;

    public DockingManager()
    {
      this.AddVisualChild( _host );
      this.Layout = new LayoutRoot();
    }

    public LayoutRoot Layout
    {
      get { return _layout; }
      set
      {
        if( _layout != null )
          _layout.Updated -= this.OnLayoutUpdated;
        _layout = value;
        if( _layout != null )
          _layout.Updated += this.OnLayoutUpdated;
        this.Build();
      }
    }

    /// <summary>
    /// The active layout content; setting it selects that content's tab.
    /// </summary>
    public object ActiveContent
    {
      get { return this.Layout?.ActiveContent; }
      set { this.Layout.ActiveContent = ( LayoutAnchorable )value; }
    }

    protected virtual void ShowNavigatorWindow()
    {
      List<LayoutAnchorable> all = this.Layout.Descendents().OfType<LayoutAnchorable>().ToList();
      if( all.Count > 0 )
        this.Layout.ActiveContent = all[ ( all.IndexOf( this.Layout.ActiveContent ) + 1 ) % all.Count ];
    }

    protected override void OnPreviewKeyDown( KeyEventArgs e )
    {
      base.OnPreviewKeyDown( e );
      if( e.Key == Key.Tab && Keyboard.Modifiers.HasFlag( ModifierKeys.Control ) )
      {
        this.ShowNavigatorWindow();
        e.Handled = true;
      }
    }

    protected override void OnPreviewGotKeyboardFocus( KeyboardFocusChangedEventArgs e )
    {
      base.OnPreviewGotKeyboardFocus( e );
      DependencyObject focused = e.NewFocus as DependencyObject;
      foreach( KeyValuePair<LayoutAnchorable, TabItem> tab in _tabs )
      {
        if( focused != null && ( tab.Value == focused || ( tab.Key.Content as Visual )?.IsAncestorOf( focused ) == true ) )
          this.Layout.Activate( tab.Key );
      }
    }

    protected override IEnumerator LogicalChildren => _contents.GetEnumerator();

    protected override int VisualChildrenCount => 1;

    protected override Visual GetVisualChild( int index ) => _host;

    protected override Size MeasureOverride( Size constraint )
    {
      _host.Measure( constraint );
      return _host.DesiredSize;
    }

    protected override Size ArrangeOverride( Size arrangeBounds )
    {
      _host.Arrange( new Rect( arrangeBounds ) );
      return arrangeBounds;
    }

    private void OnLayoutUpdated( LayoutAnchorable changed )
    {
      if( changed == null )
      {
        this.Build();
        return;
      }

      _building = true;
      foreach( KeyValuePair<LayoutAnchorable, TabItem> tab in _tabs )
      {
        tab.Value.Header = tab.Key.Title;
        tab.Value.IsSelected = tab.Key.IsSelected;
      }
      _building = false;
    }

    // Rebuilds the shown tree; each content is released from its old host before it is shown again.
    private void Build()
    {
      _building = true;
      foreach( TabItem tab in _tabs.Values )
        ( ( ContentHost )tab.Content ).Release();
      foreach( object content in _contents )
        this.RemoveLogicalChild( content );
      _tabs.Clear();
      _contents.Clear();
      _host.Child = this.Render( _layout?.RootPanel );
      _building = false;
    }

    private UIElement Render( LayoutElement element )
    {
      if( element is LayoutAnchorablePane pane )
      {
        TabControl tabs = new TabControl();
        foreach( LayoutAnchorable anchorable in pane.Children.OfType<LayoutAnchorable>() )
        {
          TabItem tab = new TabItem { Header = anchorable.Title, Content = new ContentHost( anchorable.Content ), Tag = anchorable };
          _tabs[ anchorable ] = tab;
          tabs.Items.Add( tab );
          tab.IsSelected = anchorable.IsSelected;
          if( anchorable.Content != null )
          {
            _contents.Add( anchorable.Content );
            this.AddLogicalChild( anchorable.Content );
          }
        }
        tabs.SelectionChanged += ( s, e ) =>
        {
          if( !_building && e.OriginalSource == tabs && tabs.SelectedItem is TabItem selected )
            ( ( LayoutAnchorable )selected.Tag ).Select( true );
        };
        return tabs;
      }

      if( element is LayoutGroup group )
      {
        Grid grid = new Grid();
        bool vertical = ( group as LayoutPanel )?.Orientation == Orientation.Vertical;
        foreach( LayoutElement child in group.Children )
        {
          UIElement shown = this.Render( child );
          if( shown == null )
            continue;
          if( vertical )
          {
            Grid.SetRow( shown, grid.RowDefinitions.Count );
            grid.RowDefinitions.Add( new RowDefinition() );
          }
          else
          {
            Grid.SetColumn( shown, grid.ColumnDefinitions.Count );
            grid.ColumnDefinitions.Add( new ColumnDefinition() );
          }
          grid.Children.Add( shown );
        }
        return grid;
      }

      return null;
    }

    /// <summary>
    /// Shows a content as its only visual child, so that the content's logical parent stays the docking manager.
    /// </summary>
    private sealed class ContentHost : FrameworkElement
    {
      private UIElement _child;

      public ContentHost( object content )
      {
        _child = content as UIElement ?? new ContentPresenter { Content = content };
        this.AddVisualChild( _child );
      }

      public void Release()
      {
        this.RemoveVisualChild( _child );
        _child = null;
      }

      protected override int VisualChildrenCount => _child == null ? 0 : 1;

      protected override Visual GetVisualChild( int index ) => _child;

      protected override Size MeasureOverride( Size constraint )
      {
        _child?.Measure( constraint );
        return _child?.DesiredSize ?? new Size();
      }

      protected override Size ArrangeOverride( Size arrangeBounds )
      {
        _child?.Arrange( new Rect( arrangeBounds ) );
        return arrangeBounds;
      }
    }
  }
}

namespace Xceed.Wpf.AvalonDock.Layout
{
  /// <summary>
  /// An element of the docking layout model, held by its Parent group.
  /// </summary>
  public abstract class LayoutElement
  {
    internal LayoutElement Parent { get; set; }

    internal LayoutRoot Root => this as LayoutRoot ?? this.Parent?.Root;

    internal virtual IEnumerable<LayoutElement> ChildElements => Enumerable.Empty<LayoutElement>();

    /// <summary>
    /// Every element below this one, each followed by its own descendents.
    /// </summary>
    public IEnumerable<LayoutElement> Descendents()
    {
      foreach( LayoutElement child in this.ChildElements )
      {
        yield return child;
        foreach( LayoutElement descendent in child.Descendents() )
          yield return descendent;
      }
    }
  }

  [ContentProperty( "Children" )]
  public abstract class LayoutGroup : LayoutElement
  {
    protected LayoutGroup()
    {
      this.Children.CollectionChanged += ( s, e ) =>
      {
        foreach( LayoutElement removed in e.OldItems?.OfType<LayoutElement>() ?? Enumerable.Empty<LayoutElement>() )
          removed.Parent = null;
        foreach( LayoutElement added in e.NewItems?.OfType<LayoutElement>() ?? Enumerable.Empty<LayoutElement>() )
          added.Parent = this;
        this.Root?.OnUpdated( null );
      };
    }

    public ObservableCollection<LayoutElement> Children { get; } = new ObservableCollection<LayoutElement>();

    internal override IEnumerable<LayoutElement> ChildElements => this.Children;
  }

  /// <summary>
  /// Lays its children side by side, or one above the other when Orientation is Vertical.
  /// </summary>
  public class LayoutPanel : LayoutGroup
  {
    public Orientation Orientation { get; set; }
  }

  /// <summary>
  /// Shows its anchorables as tabs, one selected at a time.
  /// </summary>
  public class LayoutAnchorablePane : LayoutGroup { }

  /// <summary>
  /// The top of the layout: the root panel, and the content that is active.
  /// </summary>
  [ContentProperty( "RootPanel" )]
  public class LayoutRoot : LayoutElement
  {
    private LayoutPanel _rootPanel;
    private LayoutAnchorable _activeContent;

    /// <summary>
    /// Raised with the anchorable whose title or selection changed, or with null when the tree changed.
    /// </summary>
    internal event Action<LayoutAnchorable> Updated;

    public LayoutPanel RootPanel
    {
      get { return _rootPanel; }
      set
      {
        if( _rootPanel != null )
          _rootPanel.Parent = null;
        _rootPanel = value;
        if( _rootPanel != null )
          _rootPanel.Parent = this;
        this.OnUpdated( null );
      }
    }

    /// <summary>
    /// The active content; setting one also selects it in its pane.
    /// </summary>
    public LayoutAnchorable ActiveContent
    {
      get { return _activeContent; }
      set
      {
        _activeContent = value;
        if( value != null )
          value.IsSelected = true;
      }
    }

    internal override IEnumerable<LayoutElement> ChildElements => _rootPanel == null ? Enumerable.Empty<LayoutElement>() : new LayoutElement[] { _rootPanel };

    // Makes the content active as the user reached it, without redrawing.
    internal void Activate( LayoutAnchorable anchorable )
    {
      _activeContent = anchorable;
      anchorable.Select( true );
    }

    internal void OnUpdated( LayoutAnchorable changed )
    {
      this.Updated?.Invoke( changed );
    }
  }

  /// <summary>
  /// A titled content of the layout; selecting it deselects the other anchorables of its pane.
  /// </summary>
  [ContentProperty( "Content" )]
  public class LayoutAnchorable : LayoutElement
  {
    private string _title;
    private object _content;
    private bool _isSelected;

    public string Title
    {
      get { return _title; }
      set
      {
        _title = value;
        this.Root?.OnUpdated( this );
      }
    }

    public object Content
    {
      get { return _content; }
      set
      {
        _content = value;
        this.Root?.OnUpdated( null );
      }
    }

    public bool IsSelected
    {
      get { return _isSelected; }
      set
      {
        this.Select( value );
        this.Root?.OnUpdated( this );
      }
    }

    /// <summary>
    /// Raised when the anchorable has been closed.
    /// </summary>
    public event EventHandler Closed;

    /// <summary>
    /// Removes the anchorable from the layout; it is no longer the active content.
    /// </summary>
    public void Close()
    {
      LayoutRoot root = this.Root;
      if( root != null && root.ActiveContent == this )
        root.ActiveContent = null;
      ( this.Parent as LayoutGroup )?.Children.Remove( this );
      this.Closed?.Invoke( this, EventArgs.Empty );
    }

    internal void Select( bool selected )
    {
      if( selected && this.Parent is LayoutGroup group )
      {
        foreach( LayoutAnchorable sibling in group.Children.OfType<LayoutAnchorable>() )
          sibling._isSelected = false;
      }
      _isSelected = selected;
    }
  }
}
