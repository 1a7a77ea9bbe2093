/*
 * Base borderless WPF window whose Init builds all of its chrome from a combination of EFlag bits.
 * Init picks an owner (explicit, the global top window, or a native handle from the process or the
 * ParentWindow environment variable), then sets transparency, focus and key handling. It assembles
 * a border holding a dock panel with an optional caption row (close button, caption, menu), an
 * optional bottom OK/Cancel row and the Panel that subclasses fill. Construct, then call Init
 * before showing; Panel, Menu and OKCancelPanel stay null until then. Esc and Enter reach KeyWatch
 * through KeyDown for modal windows and through KeyNotify otherwise.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace Dradetor.API.WPF;

//Default platform window for interacting with a CAD application primarily "owned" by this app.
public class PXWindow : Window {

   /// <summary>
   /// Starts false; the close button, the Cancel button and Esc set it, Enter clears it, and the OK
   /// button leaves it as it is.
   /// </summary>
   protected bool Cancelled;

   //Main ctor. Init() is usually called right after
   public PXWindow() { Lib.SetRootWindow(); }

   /// <summary>
   /// Backed by mCaption.Tag; setting it does nothing when Init built no caption, that is when the
   /// caption passed to Init was blank or the window is Transparent or NoCloseBtn.
   /// </summary>
   protected string Caption {
      get => mCaption?.Tag as string;
      set {
         if(mCaption != null) {
            mCaption.Child = Markdown.Render(value,Theme.EFont.Big);
            mCaption.Tag = value;
         }
      }
   }
   Border mCaption;

   protected Menu      Menu { get; private set; }
   protected DockPanel Panel { get; private set; }
   protected DockPanel OKCancelPanel { get; private set; }

   /// <summary>
   /// Bits combine freely. DefaultWin is 2063, DefaultDlg is 10247 (Modal 8192 plus 1, 2, 4 and
   /// 2048) and All is 539783. POS_MOUSE_CENTER is the same bit as PositionToMouse, so both behave
   /// identically.
   /// </summary>
   protected enum EFlag {
      PosMemo           = 1 << 0,
      SizeMemo          = 1 << 1,
      Resizeable        = 1 << 2,
      Translucent       = 1 << 3, //Window type
      Menu              = 1 << 4,
      NoMargin          = 1 << 5,
      PositionToMouse   = 1 << 6,
      SizeToContent     = 1 << 7,
      DropShadow        = 1 << 8,
      Transparent       = 1 << 9, //Window type
      OKButton          = 1 << 10, 
      CloseOnEsc        = 1 << 11,
      CloseOnEnter      = 1 << 12,
      Modal             = 1 << 13, //Window type
      Floating          = 1 << 14, //Window type
      CancelButton      = 1 << 15,
      CmdPanel          = 1 << 16,
      NoCloseBtn        = 1 << 17,
      OKDefault         = 1 << 18,
      Print             = 1 << 19,
      INIT_WIDTH        = 1 << 20,
      INIT_HEIGHT       = 1 << 21,
      NO_MINIMIZE       = 1 << 22,
      NO_MAXIMIZE       = 1 << 23,
      POS_MOUSE_CENTER  = PositionToMouse,
      DefaultWin        = Resizeable | PosMemo | SizeMemo | Translucent | CloseOnEsc,
      DefaultDlg        = Modal | PosMemo | SizeMemo | Resizeable | CloseOnEsc,
      All               = DefaultDlg | SizeToContent | OKButton | CloseOnEnter | Print,
   };
   protected enum WidthType { FIXED, AUTO }
   /// <summary>
   /// Kept after Init so that KeyWatch can check CloseOnEsc and CloseOnEnter and the OK button can
   /// check OKDefault.
   /// </summary>
   EFlag mFlags;
   IntPtr mParentWindow;

   /// <summary>
   /// Call before showing, because WPF throws if AllowsTransparency changes after the window is
   /// shown. An Owner already set keeps precedence over the owner argument.
   /// </summary>
   protected void Init(string caption, EFlag flags, Window owner = null) {
      mFlags = flags;

      var noMargin  = flags.HasFlag(EFlag.NoMargin);
      var transp    = flags.HasFlag(EFlag.Transparent);
      var transl    = flags.HasFlag(EFlag.Translucent);
      var sizeToCon = flags.HasFlag(EFlag.SizeToContent);
      var posMemo   = flags.HasFlag(EFlag.PosMemo);
      var sizeMemo  = flags.HasFlag(EFlag.SizeMemo);
      var mousePos  = flags.HasFlag(EFlag.PositionToMouse);
      var dropShdw  = flags.HasFlag(EFlag.DropShadow);
      var resize    = flags.HasFlag(EFlag.Resizeable);
      var closeOnEsc= flags.HasFlag(EFlag.CloseOnEsc);
      var menu      = flags.HasFlag(EFlag.Menu);
      var okButton  = flags.HasFlag(EFlag.OKButton);
      var cancelBtn = flags.HasFlag(EFlag.CancelButton);
      var closeOnEnt= flags.HasFlag(EFlag.CloseOnEnter);
      var modal     = flags.HasFlag(EFlag.Modal);
      var floating  = flags.HasFlag(EFlag.Floating);
      var cmdpanel  = flags.HasFlag(EFlag.CmdPanel);
      var noCloseBtn= flags.HasFlag(EFlag.NoCloseBtn);

      //Don't have an owner => try to grab from global
      if(Owner == null) {
         // An explicit owner wins; the global top window is used only when its title is not
         // "DradetorAddin".
         if(owner != null) Owner = owner;
         else if(PX.TopWindow?.Title != "DradetorAddin")Owner = PX.TopWindow;

         //Don't have an owner, but a window handle from environment => do an hwnd host
         if(Owner == null) {
            // Native fallback: the process main window handle, or else ParentWindow parsed as a
            // positive integer, e.g. ParentWindow=132456 gives handle 132456; zero, negative or
            // non-numeric values leave no parent.
            mParentWindow = System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle;
            if(mParentWindow == IntPtr.Zero
            && long.TryParse(Environment.GetEnvironmentVariable("ParentWindow"),out var ptrAsLong)
            && ptrAsLong > 0) {
               mParentWindow = new IntPtr(ptrAsLong);
            }

            if(mParentWindow != IntPtr.Zero) {
               ShowInTaskbar = false;
               WindowStartupLocation = WindowStartupLocation.CenterOwner;
               // Assigning Owner on a WindowInteropHelper parents this window to the native
               // handle; the helper is kept in Tag.
               Tag = new WindowInteropHelper(this) { Owner = mParentWindow };
            }
         }
      }

      // The system frame is removed, so when Resizeable is set, Resizer8Way provides resizing
      // instead of ResizeMode.
      ResizeMode = ResizeMode.NoResize;
      ShowInTaskbar = false;
      // Floating windows are neither focusable nor enabled, and only modal windows activate when
      // shown.
      Focusable = !floating;
      SnapsToDevicePixels = true;
      WindowStyle = WindowStyle.None;
      ShowActivated = modal;
      IsEnabled = !floating;

      //Don't constantly switch tooltip source to whatever that has focus
      if(modal) Glob.ToolTipSrc = null;

      //Send it to background
      if(transl) {
         // Translucent takes priority when both Translucent and Transparent are set; both need
         // AllowsTransparency.
         AllowsTransparency = true;
         Background = FBrush.TranslucentBgrd;
      } else if(transp) {
         AllowsTransparency = true;
         Background = Brushes.Transparent;
      } else Background = FBrush.DlgBgrd;

      if(dropShdw)
         Effect = new DropShadowEffect {
            BlurRadius  = 2,
            ShadowDepth = 4,
            Opacity     = 0.40
         };

      this.SetFont(Theme.EFont.Normal); // Now use Theme font

      if(cmdpanel) {
         // OnCommand is registered only while the window is loaded and is removed on Unloaded.
         Loaded   += (s,e) => { PX.AddCmdHandler(this.OnCommand); };
         Unloaded +=(s,e) => PX.RemoveHandler(OnCommand);
      }
                    
      if(sizeToCon) SizeToContent = SizeToContent.WidthAndHeight;
      if(resize) new Resizer8Way(this);

      if(mousePos) {
         // The offset keeps the window off the pointer: a pointer at (300, 200) puts the top-left
         // at (302, 202), and after loading UI.NudgeIntoView adjusts it.
         var pos = UI.GetMousePos() + new Vector(2, 2);
         Left = pos.X; Top = pos.Y;
         Loaded += (s,e) => UI.NudgeIntoView(this);
      }

      // SizeMemo only takes effect together with PosMemo, since it is passed to WindowPosMemo only
      // when PosMemo is set.
      if(posMemo) new WindowPosMemo(this,GetType().Name,sizeMemo);
      UI.UIPost(() => Focus());

      //Need Esc/CR detector window
      if(closeOnEnt || closeOnEsc) {
         // Modal windows handle Esc and Enter through their own KeyDown; others register KeyWatch
         // with KeyNotify and stop on Unloaded. OnClosed undoes both unconditionally.
         if(modal) KeyDown += OnKeyDown;
         else {
            KeyNotify.Listen(KeyNotify.EClient.Local,KeyWatch);
            Unloaded += (s,e) => KeyNotify.StopListening(KeyWatch);
         }
      }

      // Ordinary non-modal windows pass each key to KeyNotify.Inject first and mark it handled
      // when Inject returns true.
      if(!modal && !floating) PreviewKeyDown += OnPreviewKeydown;

      //"Content" of official window contents == passed "window border"
      var border = new Border {
         BorderBrush     = FBrush.DlgBorder,
         BorderThickness = Geo.Thk(transp ? 0 : 1)
      };

      //"Content" of border == main/containing dockpanel
      var dockpanel = new DockPanel { Margin = noMargin ? Geo.Thk(0,4,0,0) : Geo.Thk(transp ? 0 : 4) };
      // The window Content is this border, whose dock panel holds the caption row on top, the
      // OK/Cancel row at the bottom and Panel last.
      border.Child = dockpanel;

      // Without this row the Menu flag has no effect, Menu stays null and Caption cannot be set.
      if(!transp && !noCloseBtn) {
         //Content of main dockpanel == caption panel
         var captionPanel = new DockPanel { LastChildFill = false };
         dockpanel.Add(captionPanel, Dock.Top);

         //Close button
         var close = new Border { VerticalAlignment = VerticalAlignment.Top }.SetMargin(0,-4,-2,0);
         if(closeOnEsc) close.SetTooltip(175);
         if(noMargin) close.Margin = Geo.Thk(0,-4,0,0);

         // A mouse press on the icon closes the window as cancelled, the same as Esc.
         close.MouseDown += (s,e) => {
            Cancelled = true;
            Close();
         };

         close.Child = UI.Icon("cancel").SetMargin(0, 6, 6, 0);
         captionPanel.Add(close, Dock.Right);

         if(!string.IsNullOrWhiteSpace(caption)) { //Didn't have one if could be Empty
            mCaption = new Border().SetMargin(12, 6, 0, 8);
            mCaption.Child = Markdown.Render(caption,Theme.EFont.Big);
            mCaption.SetWeight(FontWeights.SemiBold);
            mCaption.Tag = caption;
            captionPanel.Children.Add(mCaption);
         }

         if(menu) {
            Menu = new() {
               Background = Brushes.Transparent,
               HorizontalAlignment = HorizontalAlignment.Left,
               Margin = Geo.Thk(4,0,0,0)
            };
            captionPanel.Children.Add(Menu);
            Menu.SetFont(Theme.EFont.Normal);
         }
      }

      // Docked at the bottom before Panel is added, so the buttons stay below the content.
      if(okButton || cancelBtn) {
         OKCancelPanel = new DockPanel { LastChildFill = false, Margin = Geo.Thk(4) };
         dockpanel.Add(OKCancelPanel, Dock.Bottom);

         if(okButton) {
            // The OK button is bound to OKCommand and then closes without touching Cancelled; with
            // OKDefault it also responds to Enter as the default button.
            var btn = MakeButton(XLator.XL(129)).SetMinWidth(80);
            btn.DataBind(ButtonBase.CommandProperty,"OKCommand");
            btn.Click += (s,e) => this.Close();
            OKCancelPanel.Add(btn,Dock.Left);
            if(mFlags.HasFlag(EFlag.OKDefault)) btn.IsDefault = true;
         }

         if(cancelBtn) {
            var btn = MakeButton(XLator.XL(75)).SetMargin(6,0,0,0).SetMinWidth(80);
            // Cancel runs the bound CancelCommand and closes with Cancelled set.
            btn.DataBind(ButtonBase.CommandProperty,"CancelCommand");
            btn.Click += (s, e) => {
               Cancelled = true;
               Close();
            };
            OKCancelPanel.Add(btn,Dock.Left);
         }
      }

      //Content of main dockpanel == main/child container panel
      Panel = new DockPanel { Margin = noMargin ? Geo.Thk(0) : Geo.Thk(transp ? 4 : 0) };
      // With OK or Cancel present, this 8-unit margin replaces the one chosen above, whatever
      // NoMargin or Transparent say.
      if(okButton || cancelBtn) Panel.Margin = Geo.Thk(8,8,8,8);
      // Last child of a DockPanel whose LastChildFill stays at its default of true, so Panel takes
      // the remaining space.
      dockpanel.Children.Add(Panel);

      Content = border;
   }

   //Dialog with OK and Cancel; a FIXED width does not follow the content
   protected void Init(string caption, WidthType width, Window owner) =>
      Init(caption, EFlag.DefaultDlg | EFlag.OKButton | EFlag.CancelButton | (width == WidthType.FIXED ? 0 : EFlag.SizeToContent), owner);

   void OnPreviewKeydown(object sender,KeyEventArgs e) {
      if(KeyNotify.Inject(e.Key)) e.Handled = true; //Do not allow this if it started local KBD watch
   }

   /// <summary>
   /// A new pair of brushes is made per call and frozen, which makes them read-only; the background
   /// is white at alpha 0x80, about half opaque.
   /// </summary>
   protected static Button MakeButton(object content) {
      var brush = new SolidColorBrush(Color.FromArgb(0x80,0xFF,0xFF,0xFF));
      brush.Freeze();

      var border = new SolidColorBrush(Color.FromRgb(0xB4,0xB4,0xBD));
      border.Freeze();

      return new() { Content = content,
                     Background = brush,
                     BorderBrush = border,
                     Padding = Geo.Thk(4,2,4,2)
                   };
   }

   protected static Label MakeLabel(int n) => new() { Content = XLator.XL(n),
                                                      Padding = Geo.Thk(0,0,4,0),
                                                      VerticalAlignment = VerticalAlignment.Center
                                                    };
   /// <summary>
   /// Like MakeLabel, but it takes literal text and right-aligns it.
   /// </summary>
   protected static Label MakeRLabel(string text) => new() { Content = text,
                                                             Padding = Geo.Thk(0,0,4,0),
                                                             VerticalAlignment = VerticalAlignment.Center,
                                                             HorizontalAlignment = HorizontalAlignment.Right
                                                           };

   protected static TreeView MakeTreeView() => new() { Background = Brushes.Transparent,
                                                       BorderThickness = Geo.Thk(0)
                                                     };
   
   //Client method
   protected void PumpMessages()
      => Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background,
                           new Action(() => { } ));

   /// <summary>
   /// Stops key listening and removes the KeyDown handler whichever path Init set up, then returns
   /// focus to the global top window.
   /// </summary>
   protected override void OnClosed(EventArgs e) {
      KeyNotify.StopListening(KeyWatch);
      KeyDown -= OnKeyDown;
      PX.TopWindow?.Focus();
      base.OnClosed(e);
   }

   void OnKeyDown(object sender,KeyEventArgs e) { KeyWatch(e.Key); }

   /// <summary>
   /// Returns true when the key was consumed. Esc with CloseOnEsc closes as cancelled, Return with
   /// CloseOnEnter closes as accepted, and other keys are consumed only when KeyNotify.CanHandleKey
   /// says so. Subclasses override this to add keys, and both key paths from Init end here.
   /// </summary>
   protected virtual bool KeyWatch(Key key) {
      if(key == Key.Escape && mFlags.HasFlag(EFlag.CloseOnEsc)) {
         Cancelled = true;
         Close();
         return true;
      }

      if((key == Key.Return || key == Key.Return) && mFlags.HasFlag(EFlag.CloseOnEnter)) {
         Cancelled = false;
         Close();
         return true;
      }
      
      if(KeyNotify.CanHandleKey(key)) return true;

      return false;
   }

   /// <summary>
   /// Receives commands only when CmdPanel was set; the default implementation returns false.
   /// </summary>
   protected virtual bool OnCommand(ECmd cmd,object[] args) { return false; }

} //eoc PXWindow
