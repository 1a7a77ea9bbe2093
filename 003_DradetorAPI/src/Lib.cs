/*
 * Entry point that prepares the library. The static constructor records this assembly's directory,
 * hooks assembly resolution and initialises BA. Init(), or Init(true), sets up the core libraries,
 * validates the database schema and can also initialise Flux. Init(IntPtr) stores a host window
 * handle and builds a hidden off-screen window, which then goes through Init(Window). That
 * overload wires the WPF Application and makes dialogs owned by the host process's main window.
 * Assembly resolution loads a matching DLL beside this assembly through a reused load context, and
 * falls back to Resolvers.LibResolve.
 */
using Dradetor.API.CAD;
using Dradetor.API.Internal;
using Dradetor.API.WPF;
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Threading;

namespace Dradetor.API;

//
// Lib
//
// NB: Dradetor.API intended primarily for 3rd party, 
//
public class Lib
{
    static Application? sApp;

    static Lib()
    {
        RootDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)!;
        Resolvers.NameSpace = "Dradetor.API";

        AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(OnAssemblyResolve);

        BA.Init();
    }

    public static string PraxisBuild => TrimZeroParts(BA.PraxisBuild);

    static string TrimZeroParts(string v)
    {
        while( v.EndsWith(".0", StringComparison.Ordinal) )
            v = v.Substring(0, v.Length - 2);
        return v;
    }

    public static string CurrentSchema => BA.SchemaVersion;

    public static string DatabaseSchema => Praxis.DatabaseSchema;

    public static void Init() => Init(false);
    public static void Init(bool initflux)
    {
        Environment.SetEnvironmentVariable("PRAXISSDKACTIVE", "YES"); // Must be this exact value...
        InitLibs();
        ValidateSchema();
        if( initflux )
            InitFlux();
    }

    static void ValidateSchema()
    {
        var res = Praxis.CheckSchemaOK();
        // A result of -1 or 1 is rejected; any other value passes.
        if( res == -1 || res == 1 )
            throw new APIException((Str)562);
    }

    public static void InitFlux() => FX.Init();

    public static void Init(IntPtr hWndMain)
    {
        mhWin = hWndMain;
        InitUI();
    }

    public static void Init(Window? win)
    {
        Hub.TerminateApp = OnFatalError;
        Hook.ConnectionRestored += OnConnectionRestored;

        InitLibs(win);

        // Prepare WPFs...
        var app = App;
        UI.App = app;
        // An existing MainWindow is kept; the given window is used only when none is set.
        if( win != null && app.MainWindow == null )
            app.MainWindow = win;
       
        // Use this so that WPFs can close w/o affecting addin state...
        app.ShutdownMode = ShutdownMode.OnExplicitShutdown;
    }

    static void InitLibs(Window? win=null)
    {
        PX.Init();
        UI.Init(win);

        if(BA.IsSDK)
            BA.AppName = nameof(API);
        // For any application name other than "Dradetor" (ignoring case), the replace-or-skip
        // prompt is answered with Replace automatically.
        if( !StringExtensions.EqualsIC(BA.AppName, "Dradetor") )
        {
            // Prevent Supervisor Dialog when login
            Hook.AskPartReplaceOrSkipFunc = x => EReplace.Replace;
        }

        Dradetor.API.Internal.ACallbacks.Register();
    }

    static void OnFatalError(string? obj)
    {
    }

    static void OnConnectionRestored()
    {
    }

    static nint mhWin;
    static void InitUI()
    {
        // Runs only once, because PX.MainWin is set below.
        if( PX.MainWin != null ) return;
        var rcMain = new Rect(0.0, 0.0, PX.ScreenWidth, PX.ScreenHeight); // No negative values allowed

        // Fake Window
        var win = new Window
        {
            Title = "DradetorAddin",
            ShowInTaskbar = false,
            ShowActivated = false,

            Width  = 300.0,
            Height = 200.0,
            Top    = 0.0,
            Left = -25000.0, // Just out of View in Windows Screen
            
            Focusable = false,
            WindowStyle = WindowStyle.ToolWindow,
            ResizeMode  = ResizeMode.NoResize
        };

        PX.MainWin = win;
        PX.RCMain = rcMain;

        // The window is registered and wired up before Show, so the UI setup sees it as the main
        // window.
        Init(win);
        win.Show();

        // Provide Console output...
        BA.OutPrinter = MConsole.Print;

        // Attempt to catch any leftover app exceptions...        
        App.DispatcherUnhandledException += App_DispatcherUnhandledException;

        // Ensure Dialogs are owned by host process (Inventor / ACAD...)
        SetRootWindow();
    }

    private static void App_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
    {
        // Marking the exception handled keeps the dispatcher running; ownership setup is retried
        // in case it failed earlier.
        e.Handled = true;
        SetRootWindow();

        // Show what you can...
        BA.Out(EOut.Err, e.Exception.Message);
    }

    internal static void SetRootWindow()
    {
        // Ensure Dialogs are owned by host process (Inventor / ACAD...)
        var win = PX.MainWin;
        // A non-null Tag marks ownership as done; while the process handle is still zero the Tag
        // stays null, so later calls retry.
        if( win != null && win.Tag == null )
        {
           var h = System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle;
           if( h == nint.Zero ) // Can happen at SDK Startup - Inventor
            return;

           // Also overwrites mhWin with the process's main window handle.
           win.Tag = new WindowInteropHelper(win) { Owner = mhWin = h };
        }
    }

    // NB:  This Cached Assembly Loader doesn't appear to work...
    class AssemblyLoader : AssemblyLoadContext
    {
        public AssemblyLoader(string pluginPath) : base()
        {
            mResolver = new AssemblyDependencyResolver(pluginPath);
        }

        AssemblyDependencyResolver mResolver;
        protected override Assembly? Load(AssemblyName assemblyName)
        {
           var assemblyPath = mResolver.ResolveAssemblyToPath(assemblyName);
           if (assemblyPath != null)
           {
               return LoadFromAssemblyPath(assemblyPath);
           }

           return null;
        }

        protected override IntPtr LoadUnmanagedDll(string unmanagedDllName)
        {
           var libraryPath = mResolver.ResolveUnmanagedDllToPath(unmanagedDllName);
           if (libraryPath != null)
           {
               return LoadUnmanagedDllFromPath(libraryPath);
           }

           return IntPtr.Zero;
        }
    }
    static AssemblyLoader? ASMLoader;

    static readonly string RootDir;
    static Assembly? OnAssemblyResolve(object? sender, ResolveEventArgs args)
    {
        // The assembly name is reduced to its simple name: "Foo.Bar, Version=..." looks for
        // "Foo.Bar.dll" in RootDir.
        string dll = Path.Combine(RootDir, args.Name.Split(',').FirstOrDefault() + ".dll");
        if( !File.Exists(dll) )
        {
            try
            {
                return Resolvers.LibResolve(sender, args);
            }
            catch
            {
                return null;
            }
        }

        try
        {
            // Reuse AssemblyLoader...
            ASMLoader ??= new AssemblyLoader(dll);
            return ASMLoader.LoadFromAssemblyName(new AssemblyName(args.Name));
        }
        catch // Can happen the first time...
        {
            try
            {
                // The handler is detached during the default-context load so a nested resolve
                // cannot re-enter it; finally re-attaches it.
                AppDomain.CurrentDomain.AssemblyResolve -= OnAssemblyResolve;
                return AssemblyLoadContext.Default.LoadFromAssemblyPath(dll);
            }
            catch
            {
                return null;
            }
            finally
            {
                // Put it back
                AppDomain.CurrentDomain.AssemblyResolve += OnAssemblyResolve;
            }
        }
    }

    public static bool SuppressHoops
    {
       set => FX.SuppressHoops = value;
    }

    /// <summary>
    /// Reuses the running Application if there is one, otherwise creates one that shuts down only
    /// explicitly; the result is cached.
    /// </summary>
    static Application App => sApp ??= Application.Current ?? new Application { ShutdownMode = ShutdownMode.OnExplicitShutdown };
}
