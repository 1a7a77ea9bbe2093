/*
 * Drives a Flux.NestJob.AutoRewinder over a job and exposes its progress. StartAsync runs the
 * rewinder on a thread-pool task while a 200 ms timer watches the time since late-stage computing
 * began and stops the rewinder once that time exceeds the given limit.
 */
using System;
using System.Timers;
using System.Threading.Tasks;
using Flux;

namespace Flux.API {
public class QuestNester {

	public readonly NestJob Job;
	public readonly NestSheet Sheet;

	Flux.NestJob.AutoRewinder mAR;
	System.Timers.Timer mTimer;

	public QuestNester(NestJob job, NestSheet sheet) { this.Job = job; this.Sheet = sheet; mAR = new Flux.NestJob.AutoRewinder(job.Q); }
	public bool IsInLateStageComputing => mAR.IsInLateStageComputing;
	public TimeSpan TimeElapsedSinceLateStageComputingCommenced => mAR.TimeSinceLateStageComputingCommenced;
	public double SheetUsage => mAR.SheetUsage;
	public void Start() { mAR.Start(true); }

	public Task StartAsync(TimeSpan timeToRun) {
		mTimer = new System.Timers.Timer { Interval = 200, AutoReset = true };
		// The timer stops itself before awaiting StopAsync, so later ticks do not ask for another
		// stop.
		mTimer.Elapsed += async (a, b) => { if(mAR.TimeSinceLateStageComputingCommenced > timeToRun) { ((System.Timers.Timer)a).Stop(); await mAR.StopAsync(); } };
		return Task.Run(() => {
			mTimer.Start();
			mAR.Start(true);
			// Reached once Start returns; the timer is then stopped, disposed and the field
			// cleared.
			mTimer.Stop();
			mTimer.Dispose();
			mTimer = null;
		});
	}

	public void Stop() => mAR.Stop();
	public async Task StopAsync() => await mAR.StopAsync();
	public void ApplyResult() => mAR.ApplyResult(null);
}


}
