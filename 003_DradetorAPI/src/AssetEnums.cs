/*
 * Declares process kinds and short-backed profile codes grouped in numbered blocks.
 */
namespace Dradetor.API;

public enum EProcess { Custom, Cutting, Bending, Welding, Painting, Deburring, Nesting, }
public enum EProfile : short {
	Any = 0, Vars, Folder,
	// data source tables
	Document = 1_000, Part, Job, Layout, Assy, Component, Settings,
	/// <summary>
	/// Unset values count up from each anchor: BendTooling is 5001, Garnish 5007.
	/// </summary>
	Tooling = 5_000, BendTooling, CutTooling, JobItem, AssyItem, BOMItem, LytPart, Garnish,
	Content = 10_000, Blob, DocRev, Checkout, ContentHash, MiscQ, FallbackQ,
	UsedTool = 10_100, BendMount, User, Sheet, Customer, Work, WorkLog, Remnant,
}
