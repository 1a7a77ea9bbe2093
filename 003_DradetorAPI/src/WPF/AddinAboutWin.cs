using System;
using System.Windows;
using Dradetor.API.CAD;

namespace Dradetor.API.WPF;
//
// AddinAboutWin
//
public class AddinAboutWin : PXWindow
{
    AddinAboutWin() 
    {
        var installedApps = BA.GetInstalledApps();
        Init(XLator.XL((Str)620) + " " + Lib.PraxisBuild, EFlag.All & ~EFlag.Print, null);

        var CR  = XLator.XL((Str)45, DateTime.Now.Year);
        var txt = XLator.XL((Str)484);
        // 0 and 1 have fixed texts, 2 to 9999 and negative values format the number, and values
        // above 9999 choose the developer or standard text.
        switch( Lic.Expiry )
        {
            case 0:
                txt = XLator.XL((Str)48);
                break;
            case 1:
                txt = XLator.XL((Str)49);
                break;

            default:
                if( Lic.Expiry <= 9999 )
                    txt = XLator.XL((Str)50, Lic.Expiry);
                else if( Lic.Expiry > 0 )
                    txt = XLator.XL(Lic.Developer ? (Str)46 : (Str)47);
                break;
        }
        CR += "\n\n" + txt;
        if( Lic.Demo )
            CR += "\n\n" + XLator.XL((Str)44);
        CR += "\n";
                
        var appname = Addin.AppName;
        if( !appname.IsBlank() )
        {
            FX.Init();

            var bit = Environment.Is64BitOperatingSystem ? "64 bit" : "32 bit";
            var nf  = System.Runtime.InteropServices.RuntimeInformation.FrameworkDescription;

            var key = appname + "=";
            // Entries look like "appname=value"; the first one that matches, ignoring case,
            // contributes " value" to the line.
            var app = installedApps.SplitCSV().FirstOrDefault(x => x.StartsWithIC(key));
            if( app != null )
                app = " " + app.Replace(key,"");

            CR += $"\n{appname.XL()}{app} • Flux {Flux.API.Sys.FluxBuild} • {bit} • {nf}";
        }
        
        CR += $"\n{XLator.XL((Str)263)}: {DB.User.FullName} • {XLator.XL(DB.User.Roles)}";
        Panel.Children.Add(MakeRLabel(CR));
    }

    public static void Run() => PX.RunDialog(new AddinAboutWin());
}
