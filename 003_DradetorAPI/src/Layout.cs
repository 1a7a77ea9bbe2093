/*
 * Wraps a stored layout record, or the layout of a nest, as a Document and exposes its figures
 * read-only through Q. ByID and ByName return null when no record matches. The PkgName setter
 * loads the full record once before editing it, and Save writes Q back. GenerateReport writes a
 * report and a CSV next to the NC file or into given directories, using a temporary LTT page and
 * machine that are reset on Q afterwards.
 */
using System.Runtime.InteropServices.ComTypes;
using PX.Data;

namespace Dradetor.API
{
    public class Layout : Document
    {
        public static Layout ByID(Id id)
        {
            var lyt = DB.FetchOne<Dradetor.Layout>(id);
            return lyt is null ? null : new Layout(lyt);
        }
        public static Layout ByName(string name)
        {
            var lyt = DB.FetchOne<Dradetor.Layout>(name);
            return lyt is null ? null : new Layout(lyt);
        }

        readonly Nesting.Nest N;
        private Sheet mSheet;
        internal Dradetor.Layout Q;
        private bool mLoaded = false;
        internal Layout(Dradetor.Layout lyt) : base(lyt)
        {
            Q = lyt;
        }
        internal Layout(Nesting.Nest nest) : base(nest.L)
        {
            // Q and the Document base both take the nest's layout, and N is kept so that renaming
            // can reach the nest.
            Q = (N = nest).L;
        }
        public override string Name
        {
            get => base.Name;
            set
            {
                // An unchanged or blank name is ignored; a layout built from a stored record has
                // no nest, so the setter changes nothing for it.
                if (value == Name) return;
                if (value.IsBlank()) return;
                if (N is not null)
                {
                    N.Name = value;
                    // SetLytName is cleared after a name is given to the nest.
                    N.SetLytName = false;
                }
            }
        }
        public int MachineID => Q.MachineID;
        public string Material => Q.Material;
        public float Thickness => Q.Thickness;
        public int Copies => Q.Copies;
        public float CutLength => Q.CutLength;
        public (float, float) Size => (Q.Width, Q.Height);
        public EGrain Grain => Q.Grain;
        public int Hits => Q.Hits;
        public string LTTPage => Q.LTTPage;
        public float Packing => Q.Packing;
        public float PartsArea => Q.PartsArea;
        public int RunTime => Q.RunTime;
        public int TotalParts => Q.TotalParts;

        /// <summary>
        /// The Sheet this layout will be cut from.
        /// </summary>
        public Sheet Sheet => mSheet ??= Sheet.Wrap(Dradetor.Sheet.GetAll().FirstOrDefault(x => x.ID == Q.SheetID));
        public string RM => Q.RM;

        public string PkgName { 
            get => Q.PkgName;
            set
            {
                // The first set reloads the full record by ID; mLoaded stops later sets from
                // reloading, so they keep editing the same loaded record.
                if (mLoaded is false)
                {
                    mLoaded = true;
                    Q = DB.Load<Dradetor.Layout>(Q.ID);
                }
                Q.PkgName = value;
            }
        }

        /// <summary>
        /// Write both a report and a .csv file into the directory indicated by the ncFile.
        /// </summary>
        /// <param name="ncFile">Full path of the .nc file this layout refers to.</param>
        /// <param name="macId">Use this ID for the machine. Overrides any setting for this layout.</param>
        /// <param name="lttPage">OPTIONAL; use this as the LTTPage</param>
        /// <param name="reportDirectory">OPTIONAL; write report to this directory, default use the directory of the <paramref name="ncFile"/>.</param>
        /// <param name="csvDirectory">OPTIONAL; write the .csv file in this directory, default use the directory of the <paramref name="ncFile"/>.</param>
        public void GenerateReport(string ncFile
            , int macId = 0
            , string lttPage = null
            , string reportDirectory = null
            , string csvDirectory = null
            )
        {
            var vm = new LytVM(Q);
            vm.Refresh();
            vm.NCFile = ncFile;
            // The original values are captured before any override, so the finally block can put
            // them back on Q even when no report maker exists or writing fails.
            var lttSave = Q.LTTPage;
            var macSave = Q.MachineID;
            if (lttPage != null)
                vm.Item.LTTPage = lttPage;
            if (macId > 0)
            {
                vm.Machine = Dradetor.Machine.Get(macId);
                vm.Item.MachineID = macId;
            }
            try
            {
                var rptmkr = Hub.GetReportMakers(Q, false).FirstOrDefault();
                // Returning here still runs the finally block.
                if (rptmkr is null) return;
                vm.NoReload = true;
                var ba = rptmkr.MakeReport(vm);
                // The file name is the item name passed through GetNameWOExtn, followed by the
                // report maker's ReportType as the extension.
                var fil = vm.Item.Name.GetNameWOExtn() + "." + rptmkr.ReportType;
                if (reportDirectory.IsBlank())
                    fil = Path.Combine(Path.GetDirectoryName(ncFile), fil);
                else
                    fil = Path.Combine(reportDirectory, fil);
                File.WriteAllBytes(fil, ba);
                fil = vm.Item.Name.GetNameWOExtn() + ".csv";
                // A null or blank csvDirectory falls back to the directory of ncFile, the same
                // rule that reportDirectory follows.
                if (csvDirectory is not null && csvDirectory.IsNotBlank())
                    fil = Path.Combine(csvDirectory, fil);
                else
                    fil = Path.Combine(Path.GetDirectoryName(ncFile), fil);
                new[] { vm }.ExportCSV(fil);
            } finally {
                //Repair any changes
                if (lttPage is not null)
                    Q.LTTPage = lttSave;
                if (macId > 0)
                    Q.MachineID = macSave;
            }
        }

        /// <summary>
        /// Renders Q at the requested pixel size, 192 by 192 by default, and encodes it as PNG.
        /// </summary>
        public byte[] GetThumbnail(int width=192, int height=192)
            => Hub.RenderToImage(Q, new NPoint2(width, height)).ToPNG();

        public override void Save()
        {
            // Writes Q, including any PkgName change made through the setter.
            DB.Save(Q);
        }
        internal static Layout Wrap(Dradetor.Layout obj)
            => obj is null ? null : new Layout(obj);
    }
}
