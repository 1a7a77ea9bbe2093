namespace Dradetor.API;

using static Dradetor.Document;

/// <summary>Base class for other document objects</summary>
public class Document : IEquatable<Document>
{
	/// <summary>The wrapped document</summary>
	protected Dradetor.Document I;

	/// <summary>
	/// Exposes the internal id type for internal callers; ID is the public form.
	/// </summary>
	internal Dradetor.Id IID => I.ID;

	/// <summary>Creates an instance.</summary>
	/// <param name="doc">The wrapped document</param>
	internal Document (Dradetor.Document doc) => I = doc!;

	/// <summary>Document Id</summary>
	public Id ID => (Id)(I is not null ? (int)I.ID : 0);

	/// <summary>Document State Id</summary>
	public EState StateID => (EState)I.StateID;

	/// <summary>Document's name</summary>
	public virtual string Name
	{
		get => I.Name;
		set => I.Name = value;
	}

	/// <summary>Equality implementation</summary>
	/// <param name="other"></param>
	/// <returns></returns>
	public bool Equals (Document ? other) => (ID == other?.ID);
	/// <summary>Base implementation based on the value of <see cref="ID"/></summary>
	/// <returns>Hash code value.</returns>
	public override int GetHashCode () => ID.GetHashCode ();
	/// <summary>Base implementation based on the value of <see cref="ID"/></summary>
	/// <param name="obj">Object to compare to</param>
	/// <returns>True if they are equal.</returns>
	public override bool Equals (object? obj) => Equals (obj as Document);

	/// <summary>Saves this instance directly to DB</summary>
	public virtual void Save () => DB.Save (I);
	/// <summary>ToString() override</summary>
	/// <returns>Id followed by name, separated by ':'</returns>
	public override string ToString () => I.ToString ();
}
