/*
 * Provides a per-application settings store through a nested subclass of Dradetor.Config, and the
 * public members only pass calls on to that inner instance. Construction resolves a Roaming
 * directory under PX.DataDir/Apps/{appname}, creating it if absent, and a matching Local
 * directory. The base sync is given every file under Roaming except those removed through Remove.
 * Those removals are kept in a set that is cleared only after a successful non-local Sync. The
 * first Sync on an instance may trigger a login.
 */
using Dradetor.API.WPF;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Dradetor.API;

//
// Config
//
// NB:  Config.Roaming actually maps to Siam/Data/{zid}/Apps/{appname}/Roaming
// If not avialable at startup a blank dir will be installed instead...
//  
public class Config
{
    readonly ConfigImp mImp;

    //
    // ConfigImp
    //
    class ConfigImp:Dradetor.Config
    {
       readonly string mName;

       /// <summary>
       /// Full paths passed to Remove, compared case-insensitively against enumerated files so they
       /// stay hidden from GetFiles until a full sync clears the set.
       /// </summary>
       HashSet<string> mDeleted = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

       private ConfigImp(string name, string baseDir, string dataDir):base(baseDir, dataDir)
       {
          mName   = name;
          Local   = Config.GetLocal(name);
       }

       public readonly string Local;
       public    string Roaming => mDataDir;
       public override string Name => mName;

       /// <summary>
       /// The subpath is relative to Roaming with forward slashes: for dir ".../Roaming" and file
       /// ".../Roaming\a\b.cfg", Replace leaves "\a\b.cfg", which becomes "/a/b.cfg" and then
       /// "a/b.cfg".
       /// </summary>
       protected override IEnumerable<(string fullpath, string subpath, int ts)> GetFiles(params string[] targets)
       {
           var dir = Roaming;
           if( !dir.IsDir() ) 
               yield break; 

           foreach( var file in base.GetFiles(dir, "*") )
           {
               if( mDeleted.Contains(file) )
                   continue;
               var ts = GetTimestamp(file);

               yield return (file, file.Replace(dir, "").Replace('\\', '/').TrimStart('/'), ts);
            }
       }

        public bool Remove(string path)
        {
            if( path.IsBlank() ) return false;
            var fullpath = Path.GetFullPath(path.Trim());
            // A blank path, a path not under Roaming, or the Roaming root itself is refused, so
            // nothing outside the store is deleted.
            if( !fullpath.StartsWithIC(Roaming) ) return false;
            if( fullpath.EqualsIC(Roaming) ) return false;

            // A path already recorded returns false without being deleted again.
            if( mDeleted.Add(fullpath) )
            {
                fullpath.DeletePath();
                return true;
            }
            return false;
        }

        public bool Sync(bool onlylocal)
        {
            CheckAndLogin();

            var ret = base.Sync(onlylocal);
            // The deletion record is kept after a local-only or failed sync, so removed files
            // remain hidden for the next full sync.
            if( ret && !onlylocal )
                mDeleted.Clear();
            return ret;
        }

        bool mLoginChecked;
        void CheckAndLogin()
        {
            if( mLoginChecked ) return;
            // The flag is set before the login attempt, so each instance tries at most once, even
            // if the login fails.
            mLoginChecked = true;

            if( DB.UserName.IsBlank() && Environment.GetEnvironmentVariable("pxuserkey").IsBlank() )
               PEngine.Login();
        }

        public static ConfigImp Get(string appname)
        {
           var roaming = Path.Combine(PX.DataDir, "Apps", appname, "Roaming");
           if( !roaming.IsDir() )
               Directory.CreateDirectory(roaming);
           // The base directory is the fixed "/Etc/Config/{appname}", and the data directory is
           // the Roaming folder built above.
           return new ConfigImp(appname, "/Etc/Config/" + appname, roaming);
        }
    }

    public Config(string appname) => mImp = ConfigImp.Get(appname);

    public string Name => mImp.Name;

    public bool Remove(string path) => mImp.Remove(path);
    public bool Sync(bool onlyworking = false) => mImp.Sync(onlyworking);

    public string Local => mImp.Local;
    public string Roaming => mImp.Roaming;

    public static Config Get(string appname) => new(appname);

    /// <summary>
    /// Any error while creating the folder is swallowed, so the returned path may not exist.
    /// </summary>
    public static string GetLocal(string appname)
    {
        // %PRAXIS_SIAMDIR%\Data\{zid}\Apps\<appname>\Local
        var local = Path.Combine(PX.DataDir, "Apps", appname, "Local");
        if( !Directory.Exists(local) )
        {
            try
            {
                Directory.CreateDirectory(local);
            }
            catch
            {
            }
        }
        return local;
    }
}
