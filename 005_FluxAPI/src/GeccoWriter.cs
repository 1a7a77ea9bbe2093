/*
 * Builds a BNCX package as an in-memory zip from a Part and returns its bytes. The package gets a
 * content-types entry and then Bend/MetaData.xml, whose text is filled from XML templates loaded
 * by name and kept in a static cache. Generate must add every entry before closing the zip,
 * because the bytes are read from the backing stream only after Close. GeccoWriter only keeps the
 * part and a fixed sequence description.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using Flux.UI;

namespace Flux.API
{
    //--------------------------------------------------------------------------

    internal partial class GeccoWriter
    {
        private readonly Part                      mPart;

        /// <summary>
        /// Describes one sequence, number 0, with two steps whose ids are 000 and 100; it is
        /// written with single quotes, not standard JSON double quotes.
        /// </summary>
        private readonly string sSeq =
        "{ 'sequences':" +
          "[ { 'number' : '0', 'name': 'First Part'," +
              " 'steps': [ {'id':'000', 'name':'@.bnc'}," +
                       " {'id':'100', 'name':'@.jupidu'} ] } ] }";

        //----------------------------------------------------------------------

        public GeccoWriter(Part part)
        {
            mPart = part;
        }
    }

    //--------------------------------------------------------------------------

    internal class BNCXWriter
    {
        private readonly Part               mPart;      
        private readonly BendTech           mTech;     
        private readonly BCellTech          mCell;     
        private readonly PartInfo            mInfo;
        private readonly Hex.ZDoc        mZip;        
        /// <summary>
        /// Backing store for mZip; Generate reads its bytes only after the zip is closed.
        /// </summary>
        private readonly MemoryStream       mStm = new ();

        /// <summary>
        /// Passed by ref so that the nConfig increments in AddConfig persist across calls; cfgXml
        /// is the per-entry template that each entry is formatted with.
        /// </summary>
        private struct ConfigList { public int nConfig; public StringBuilder cfgs; public string cfgXml; };
        /// <summary>
        /// Static, so once a template is read, every later writer reuses it without reading it
        /// again.
        /// </summary>
        private static Dictionary<string, string> sCache = new ();

        //----------------------------------------------------------------------

        public BNCXWriter(Part part)
        {
            // Walks part, then its BendTech, then that tech's CellTech, storing each level in a
            // field.
            mCell = (mTech = (mPart = part).BendTech).CellTech;
            mInfo = mPart.Info;
            mZip = new Hex.ZDoc(mStm);
        }

        //----------------------------------------------------------------------

        public byte[] Generate()
        {
            mZip.AddFile("[Content_Types].xml", Fetch("content"));
            WriteMetadata();
            WriteMasterdata();

            // Closing lets the package finish writing into mStm before ToArray copies it.
            mZip.Close();
            return mStm.ToArray();
        }

        //----------------------------------------------------------------------

        private void WriteMetadata()
        {   const string j = "Bend/MetaData.xml";   
            var cfg = new ConfigList
            {   cfgXml = Fetch("configuration")
            ,   cfgs = new StringBuilder()
            ,   nConfig = 0
            };

            // The seven calls produce entries with the ids Config001 to Config007, in this order.
            AddConfig("FileFormatVersion", "BNCX", "1.0", ref cfg);
            AddConfig("TruBend", "7036 6-Achs", "1.0", ref cfg);
            AddConfig("CNC_Biegemaschine", "TASC6000", "1.0", ref cfg);
            AddConfig("BendMaster", "Valdano", "1.0", ref cfg);
            AddConfig("CNC_BendMaster", "TASC BendCell 7000", "2.0", ref cfg);
            AddConfig("MCS", "B&R", "0", ref cfg);
            AddConfig("Programmiersystem", "Flux", FX.BuildNo.ToString(), ref cfg);

            var k = mPart.Model.Size;
            var p = mPart.Dwg.Size;

            // Fifteen arguments fill placeholders {0} to {14} of the metadata template by
            // position, so their order must match it; k gives the model's X, Y and Z and p the
            // drawing's X and Y.
            var s = string.Format(Fetch("metadata")
                ,   cfg.cfgs
                ,   mInfo.Guid
                ,   mInfo.Name
                ,   DateTime.Now
                ,   mInfo.FileName ?? ""
                ,   mInfo.NCMaterial
                ,   mInfo.Thickness.ToS(2)
                ,   mInfo.Weight.ToS(3)
                ,   mTech.BendCount
                ,   mInfo.EModulus
                ,   k.X.ToS(2)
                ,   k.Y.ToS(2)
                ,   k.Z.ToS(2)
                ,   p.X.ToS(2)
                ,   p.Y.ToS(2));
            
            mZip.AddFile(j, s);
        }

        //----------------------------------------------------------------------

        private void WriteMasterdata()
        {
            Fetch("coordinatesystem");
        }

        //----------------------------------------------------------------------

        private string Fetch(string file)
        {
            string s;
            // On a miss, the text is read from wad:cell/bncx/{file}.xml and stored under the bare
            // name.
            if (!sCache.TryGetValue(file, out s))
            {   s = $"wad:cell/bncx/{file}.xml".OpenRead().ReadAllText();
                sCache[file] = s;
            }
            return s;
        }

        //----------------------------------------------------------------------

        static void AddConfig( string key, string value, [Optional, DefaultParameterValue("1.0")]string version
                      , ref ConfigList a) 
        {
            // The counter is incremented first, so the first id is Config001; D3 sets a minimum of
            // three digits, so a 1000th entry becomes Config1000. The entry template receives the
            // id, key, value and version as {0} to {3}.
            var s = $"Config{++a.nConfig:D3}";
            a.cfgs.Append(string.Format(a.cfgXml, s, key, value, version));
        }
    }
}
