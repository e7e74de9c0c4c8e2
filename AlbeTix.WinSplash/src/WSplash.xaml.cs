/*
 * Shows a splash window with either the embedded GIF or a user image file, sized to the image,
 * kept within the screen and centred. ShowWinSplash stores the Apl instance and options, then
 * shows the window on its dispatcher, but only if the file exists or, with no path, Apl is not at
 * run time. The first Activated event does all layout: it subscribes to Apl's show and hide events
 * so Apl can toggle visibility later, loads the image and applies Topmost. Any exception during
 * that setup detaches from Apl and closes the window.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Media.Imaging;
using AlbeTix.MaintWinState;
using BrideTo.Core;

namespace AlbeTix.WinSplash
{
    /// <summary>
    /// interaction logic for WSplash.xaml
    /// </summary>
    public partial class WSplash : INotifyPropertyChanged
    {
        #region Private fields

        /// <summary>
        /// Set by ShowWinSplash before Show, so it is assigned by the time the Activated handler
        /// dereferences it.
        /// </summary>
        internal Apl? apl;
        private string? _SplashImagePath;
        private bool _SplashImageCenter;
        private bool _SplashImageTop;
        #endregion Private fields

        public WSplash()
        {
            InitializeComponent();
        }

        private void winSplash_Activated(object? sender, EventArgs e)
        {
            // Detaching first makes setup run once; otherwise every reactivation would reload the
            // image and add duplicate Apl handlers.
            winSplash.Activated -= winSplash_Activated;
            DataContext = this;
            // Kept hidden while loading and sizing, and made visible only at the end of setup.
            Visibility = Visibility.Hidden;
            try
            {
                BitmapImage bmi = new BitmapImage();

                // event handlers should be registered in thread "DispatcherThread"
                // else they are not invoked
                apl!.WinSplashHideEvent += Apl_WinSplashHideEvent;
                apl.WinSplashShowEvent += Apl_WinSplashShowEvent;

                if (string.IsNullOrEmpty(SplashImagePath))
                {
                    if (apl.IsRunTime)
                    {
                        return;
                    }

                    imgUserSplash.Visibility = Visibility.Hidden;

                    bmi.BeginInit();
                    // OnLoad reads the whole stream during EndInit, so the stream can be disposed
                    // when the using block ends.
                    bmi.CacheOption = BitmapCacheOption.OnLoad;
                    using (var imgStrm = System.Reflection.Assembly.GetExecutingAssembly()
                        .GetManifestResourceStream("AlbeTix.WinSplash.APL64Splash.gif"))
                    {
                        bmi.StreamSource = imgStrm;
                        bmi.EndInit();
                        imgApl64Splash.Source = bmi;
                    }
                }
                else
                {
                    // Here bmi is used only to read the image dimensions for sizing the window.
                    imgApl64Splash.Visibility = Visibility.Hidden;

                    bmi.BeginInit();
                    bmi.UriSource = new Uri(SplashImagePath!);
                    bmi.EndInit();
                }

                // set dimensions of window according to source image
                winSplash.Height = bmi.Height;
                // Bitmap Height and Width are in device-independent units, so the window matches
                // the image's DPI-adjusted size.
                winSplash.Width = bmi.Width;

                if (SplashImageCenter)
                {
                    var positioner = new WindowPositioner();
                    var ssProvider = new ScreenSizeProvider();

                    winSplash.Width = Math.Min(winSplash.Width, ssProvider.Width);
                    winSplash.Height = Math.Min(winSplash.Height, ssProvider.Height);

                    // Example: screen width 1920 and window width 800 give mw = 560, passed as
                    // both the left and right margin.
                    double mw = 0.5 * (ssProvider.Width - winSplash.Width);
                    double mh = 0.5 * (ssProvider.Height - winSplash.Height);

                    positioner.PlaceWindow(winSplash, mw, mw, mh, mh, winSplash.Width, winSplash.Height, false, false);
                }
                else
                {
                    double width = SystemParameters.PrimaryScreenWidth;
                    double height = SystemParameters.PrimaryScreenHeight;

                    // size of window should not exceed screen
                    winSplash.Width = Math.Min(winSplash.Width, width);
                    winSplash.Height = Math.Min(winSplash.Height, height);

                    // Example: a 1920x1080 primary screen and a 2000x600 image clamp the width to
                    // 1920, so Left = 0 and Top = 240.
                    Left = 0.5 * (width - winSplash.Width);
                    Top = 0.5 * (height - winSplash.Height);
                }

                Topmost = SplashImageTop;
                winSplash.Visibility = Visibility.Visible;
            }
            catch
            {
                // The exception may have come from apl itself being null, so it is checked before
                // detaching.
                if (apl != null)
                {
                    apl.WinSplashHideEvent -= Apl_WinSplashHideEvent;
                    apl.WinSplashShowEvent -= Apl_WinSplashShowEvent;
                }
                winSplash.Close();
            }
        }

        /// <summary>
        /// display WinSplash using BrideTo
        /// </summary>
        /// <param name="apl"> Apl instance</param>
        /// <param name="SplashImagePath">path of splash image</param>
        /// <param name="_SplashImageTop">set property Topmost of Window:<br />
        /// <c>true</c>: always on top<br />
        /// <c>false</c>: the window is occluded by other windows
        /// </param>
        public void ShowWinSplash(object? apl, string SplashImagePath = "", bool _SplashImageTop = false, bool _SplashImageCenter = false)
        {
            this.apl = (Apl)apl!;

            // && binds tighter than ||, so this reads (no path and not run time) or file exists;
            // an empty path at run time shows nothing.
            if (string.IsNullOrEmpty(SplashImagePath) && !this.apl.IsRunTime ||
                File.Exists(SplashImagePath))
            {
                this.SplashImagePath = SplashImagePath;

                SplashImageTop = _SplashImageTop;
                SplashImageCenter = _SplashImageCenter;
                // Invoke runs Show synchronously on the window's UI thread, which raises Activated
                // and thus the setup.
                winSplash.Dispatcher.Invoke(new Action(() =>
                {
                    winSplash.Show();
                }));
            }
        }

        private void Apl_WinSplashShowEvent(object? sender, EventArgs e)
        {
            // Apl may raise these events from another thread, so visibility changes are marshalled
            // to the UI thread.
            Dispatcher.Invoke(new Action(() =>
            {
                Visibility = Visibility.Visible;
            }));
        }

        private void Apl_WinSplashHideEvent(object? sender, EventArgs e)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                Visibility = Visibility.Hidden;
            }));
        }

        #region Public properties

        public string? SplashImagePath
        {
            get => _SplashImagePath;

            set
            {
                _SplashImagePath = value;
                // CallerMemberName fills in "SplashImagePath" here, and likewise for the other two
                // setters.
                OnPropertyChanged();
            }
        }

        public bool SplashImageCenter
        {
            get => _SplashImageCenter;

            set
            {
                _SplashImageCenter = value;
                OnPropertyChanged();
            }
        }

        public bool SplashImageTop
        {
            get => _SplashImageTop;

            set
            {
                _SplashImageTop = value;
                OnPropertyChanged();
            }
        }
        #endregion Public properties

        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// The name defaults to the calling member, so property setters call this with no argument.
        /// </summary>
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string name = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
