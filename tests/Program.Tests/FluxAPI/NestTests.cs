/*
 * Exercises nesting of a job built by one helper: three 100 x 50 plates and five 210 x 60 sheets.
 * The tests nest it, vary the part gap and sheet margins, and mix in parts of another material.
 * They also save, reload and write NC output, and run the quest nester, whose result stays apart
 * from the job until applied. All tests share the LaserShop fixture. The "Flux engine" collection
 * keeps them from running alongside the other engine tests.
 */
using Flux.API;
using Xunit;

namespace Program.Tests.FluxAPI;

[Collection("Flux engine")]
public class NestTests
{
	/// <summary>
	/// Supplies the machine, the plate part and the data folder that the saved job is written into.
	/// </summary>
	readonly LaserShop Shop = new();

	/// <summary>A job of three plates (100 x 50, 4900 mm²), tooled on adding, with sheets that take two plates each.</summary>
	NestJob ThreePlates(out NestPart part)
	{
		var job = new NestJob("plates", "S235", 2, Shop.Machine, EFilm.None, ETreatment.None);
		(part, _) = job.AddPart(Shop.Plate(), 3, 3, 0, NestPart.ERotationConstraint.Free, NestJob.EAddNestPart.CheckForDuplicates);
		// The sheets have no margin, so 100 + 100 = 200 fits the 210 width and 50 fits the 60
		// height once: two plates a sheet, three plates on two sheets.
		job.AddSheetSize(new Size2(210, 60), Margin2.Zero, 5);
		return job;
	}

	[Fact]
	public void NestingFillsTheSheetsInRows()
	{
		var job = ThreePlates(out var part);
		var progress = new List<double>();
		job.DoNesting(p => progress.Add(p));

		Assert.Equal(1, progress.Last());
		Assert.Equal(3, part.Nested);
		Assert.Equal("1, 2", part.LayoutNumbers);
		Assert.Equal((3, 2), (job.PartCount, job.SheetCount));
		Assert.Equal(2, job.UsedSheets.Single().UsedCount);
		// Usage is nested plate area over used sheet area: 3 x 4900 / (2 x 210 x 60) = 14700 /
		// 25200, about 58.33 percent.
		Assert.Equal(100.0 * 3 * 4900 / (2 * 210 * 60), job.Usage, 6);
		// Each layout cuts its plates (340 mm each) at the page's 50 mm/s.
		Assert.Equal([680.0, 340.0], job.Layouts.Select(a => a.CutLength));
		Assert.Equal([1, 2], job.Layouts.Select(a => a.SerialNo));
		// Run time adds up every plate's cut: 3 x 340 mm / 50 mm/s = 3 x 6.8 s = 20.4 s.
		Assert.Equal(TimeSpan.FromSeconds(3 * 6.8), job.RunTime);
	}

	[Fact]
	public void PartGapAndSheetMarginsDecideWhatFits()
	{
		var job = ThreePlates(out var part);
		job.SettingsNesting.PartGap = 20;
		job.DoNesting(p => { });
		// 100 + 20 + 100 no longer fits in 210: one plate a sheet.
		Assert.Equal(3, job.SheetCount);

		// A sheet added without a margin takes the layout settings' one: 5 mm leave no room for a plate on 105 x 60.
		job.RemoveSheet(job.Sheets.Single());
		job.SettingsLayout.Sheet.SheetMargin = new Margin2(5);
		Assert.Equal(5, job.AddSheetSize(new Size2(105, 60), 1).Margin.Left);
		job.DoNesting(p => { });
		// With 5 mm on each side the usable area is 95 x 50, shorter than the 100 mm plate either
		// way round, so nothing nests and usage drops to zero.
		Assert.Equal((0, 0, 0.0), (job.PartCount, part.Nested, job.Usage));
	}

	[Fact]
	public void MaterialMismatchIsNestedOnlyWhenIgnored()
	{
		var job = ThreePlates(out _);
		var (kept, _) = job.AddPart(Shop.Plate("AlMg3"), 1, 1, 0, NestPart.ERotationConstraint.Free, NestJob.EAddNestPart.CheckForDuplicates);
		var (ignored, _) = job.AddPart(Shop.Plate("AlMg3"), 1, 1, 0, NestPart.ERotationConstraint.Free, NestJob.EAddNestPart.IgnoreMaterialMismatch);
		job.DoNesting(p => { });

		Assert.Equal(NestPart.EStatus.MaterialMismatch, kept.Status);
		Assert.Equal(NestPart.EStatus.MaterialMismatch, ignored.Status);
		// Both parts keep the MaterialMismatch status, but only the one added with
		// IgnoreMaterialMismatch is nested, raising PartCount from 3 to 4.
		Assert.Equal((0, 1), (kept.Nested, ignored.Nested));
		Assert.Equal(4, job.PartCount);
	}

	[Fact]
	public void SavedJobRaisesNestJobSavedAndLoadsBack()
	{
		var job = ThreePlates(out _);
		var file = Path.Combine(Shop.Data, "plates.nest");
		object saved = null;
		// NestJobSaved is subscribed on the type, so the handler keeps only the save of this job
		// to this file.
		EventHandler handler = (sender, e) => { if (sender is NestJob j && j.FileName == file) saved = sender; };
		NestJob.NestJobSaved += handler;
		try { job.SaveFX(file, ESaveFX.Default); }
		finally { NestJob.NestJobSaved -= handler; }
		// The event fired during SaveFX, since the handler is removed in the finally before this
		// check.
		Assert.Equal(job, saved);

		var loaded = NestJob.LoadFX(file);
		Assert.Equal(("plates", "Laser 3015", "S235", 2.0), (loaded.Name, loaded.MachineName, loaded.MatlName, loaded.Thickness));
		Assert.Equal(3, loaded.Parts.Single().MaxQty);
		Assert.Equal(5, loaded.Sheets.Single().Qty);
		loaded.DoNesting(p => { });
		loaded.GenAllOutputs();
		var nc = File.ReadAllLines(loaded.NCFilePath);
		// Plates are placed along X at 0 and 100, one plate width apart; the second layout starts
		// back at the origin.
		Assert.Equal(["LAYOUT 1 SHEET 210 x 60 QTY 1", "PART plate X 0 Y 0", "PART plate X 100 Y 0", "LAYOUT 2 SHEET 210 x 60 QTY 1", "PART plate X 0 Y 0"], nc);
	}

	[Fact]
	public async Task QuestNesterKeepsItsResultUntilApplied()
	{
		var job = ThreePlates(out _);
		var quest = new QuestNester(job, job.Sheets[0]);
		await quest.StartAsync(TimeSpan.FromSeconds(5));

		// The quest nester reaches the same usage as the plain nester, yet the job has no layouts
		// until ApplyResult hands them over.
		Assert.True(quest.IsInLateStageComputing);
		Assert.Equal(100.0 * 3 * 4900 / (2 * 210 * 60), quest.SheetUsage, 6);
		Assert.Empty(job.Layouts);
		quest.ApplyResult();
		Assert.Equal(2, job.SheetCount);
	}
}
