/*
 * Checks the report fields that RepField.Of collects from the API wrapper types: ids, names,
 * widths, auto-include flags and semantics. It also reads values through GetValue from a job and a
 * part, and renders a part picture at the asked size.
 */
using Flux;
using Flux.API;
using Xunit;

namespace Program.Tests.FluxAPI;

public class ReportTests
{
	[Fact]
	public void ReportFieldsAreCollectedFromTheWrappers()
	{
		var part = RepField.Of(typeof(Flux.API.NestPart));
		// Only the auto-included fields appear here, in this order; LayoutNumbers and Picture
		// exist but are not auto-included.
		Assert.Equal([(6271, "SerialNo", 20), (650, "Name", 150), (6274, "Nested", 60), (6273, "RequiredQty", 90), (608, "Weight", 90)],
			part.Where(a => a.AutoInclude).Select(a => (a.Id, a.Name, a.Width)));
		Assert.Contains(part, a => (a.Id, a.Name, a.Width, a.AutoInclude) == (6284, "LayoutNumbers", 90, false));
		Assert.Contains(part, a => (a.Id, a.Name) == (666, "Picture"));
		Assert.Equal(ESemantics.Read, RepField.Of(typeof(Flux.API.NestSheet)).Single(a => a.Id == 6265).Semantics);
		Assert.Equal([4316, 4318, 4320, 4315, 4317, 4319, 3049, 3050, 3051, 4305, 4306, 4303, 4304, 4550, 4313],
			RepField.Of(typeof(Flux.API.BCellTech)).Select(a => a.Id));

		// A job with a null machine still reports its values: SheetCount reads 0 and UsedSheets an
		// empty array.
		var job = new Flux.API.NestJob("J7", "S355", 3, null, EFilm.None, ETreatment.None);
		var fields = RepField.Of(typeof(Flux.API.NestJob)).ToDictionary(a => a.Name);
		Assert.Equal(("J7", "S355", 3.0, 0), (fields["Name"].GetValue(job), fields["MatlName"].GetValue(job), fields["Thickness"].GetValue(job), fields["SheetCount"].GetValue(job)));
		Assert.Empty((Array)fields["UsedSheets"].GetValue(job));
		Assert.Equal([(28, 150), (6278, 60)], RepField.Of(typeof(Flux.API.NestJob.SheetUsage)).Select(a => (a.Id, a.Width)));

		// A part's row: its values, and its picture made by the renderer (blank here) at the asked size.
		var (nestPart, _) = job.AddPart(Path.Combine(Path.GetTempPath(), "no such part.fx"), 1, 4, false);
		object Value(string name) => part.Single(a => a.Name == name).GetValue(nestPart);
		Assert.Equal(("no such part", 1, Flux.API.NestPart.EStatus.FileNotFound), (Value("Name"), Value("SerialNo"), Value("Status")));
		var png = ((IPictureSource)Value("Picture")).GetPicture(40, 30);
		// A PNG stores the IHDR width and height as big-endian 32-bit values at bytes 16 to 19 and
		// 20 to 23, so the low bytes 19 and 23 hold 40 and 30.
		Assert.Equal((40, 30), (png[19], png[23]));
	}
}
