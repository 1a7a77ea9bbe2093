/*
 * Wraps a nesting activity: sheets can be added, nesting run synchronously or asynchronously (the
 * async run passes the Price flag), nests read back as Layouts, and results saved. NestSheet
 * exposes one sheet's priority, quantity and settings.
 */
using Dradetor.Nesting;
using Dradetor.UI;
using System.Threading.Tasks;

namespace Dradetor.API
{
    public class NestJob
    {
        private NestActivity Q;
        internal NestJob(NestActivity nesting)
            => Q = nesting;

        public NestSheet AddSheet(Sheet sheet)
        {
            var s = new Dradetor.Nesting.NestSheet(sheet.Q, 0);
            Q.AddNestSheets(new[] { s });
            return new NestSheet(s);
        }

        public async Task<bool> DoAsync()
        {
            return await Q.DoAsync(ENestFlag.Price);
        }
        public bool Do()
            => Q.Do();

        /// <summary>
        /// Each enumeration builds new Layout wrappers over the current nests.
        /// </summary>
        public IEnumerable<Layout> Layouts => Q.Nests.Select(x => new Layout(x));

        public void SaveResults()
            => Q.SaveResults();
    }

    public class NestSheet
    {
        private Nesting.NestSheet Q;
        internal NestSheet(Nesting.NestSheet nestSheet)
            => Q = nestSheet;
        public int Priority { get => Q.Priority; set => Q.Priority = value; }
        public int Qty { get => Q.Quantity; }
        /// <summary>
        /// A new CAMSettings wrapper is made on each read.
        /// </summary>
        public CAMSettings Settings => new(Q.Settings);
    }
}
