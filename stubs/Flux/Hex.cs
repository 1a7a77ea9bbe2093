// Stand-in for the CAM engine's Flux.Hex library: an XML document built through a cursor of open
// elements (XDoc), and a zip document of text files (ZDoc).
using System.IO;
using System.IO.Compression;
using System.Xml.Linq;

namespace Flux.Hex;

/// <summary>
/// An XML document written element by element: Push opens a child of the current element, Pop
/// closes it, Set puts attributes on the open element.
/// </summary>
public class XDoc
{
	readonly Stack<XElement> mOpen = new();
	XDocument mDoc;

	XDoc() { mDoc = new XDocument(); }
	public XDoc(string xml) { mDoc = XDocument.Parse(xml); }
	public static XDoc Make() => new();

	public XElement Root => mDoc.Root;

	/// <summary>Opens a child of the open element (or the root) and makes it the open one.</summary>
	public XDoc Push(string name) => PushElement(new XElement(name));
	public XDoc Push(string ns, string name) => PushElement(new XElement(XName.Get(name, ns)));

	public XDoc PushElement(XElement elem)
	{
		if (mOpen.Count > 0) mOpen.Peek().Add(elem);
		else if (mDoc.Root == null) mDoc.Add(elem);
		else mDoc.Root.Add(elem);
		mOpen.Push(mOpen.Count > 0 ? (XElement)mOpen.Peek().LastNode : elem);
		return this;
	}

	public XDoc Pop() { mOpen.Pop(); return this; }

	public XDoc Set(string key, object value)
	{
		mOpen.Peek().SetAttributeValue(key, Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
		return this;
	}

	public XDoc SetNamespace(string prefix, string ns)
	{
		mOpen.Peek().SetAttributeValue(XNamespace.Xmlns + prefix, ns);
		return this;
	}

	/// <summary>A block that Pops its element when disposed.</summary>
	public XBlock Block(string name) => new(this, name);
	public XBlock Block(string ns, string name) => new(this, ns, name);

	/// <summary>Adds a copy of the element to the open element; null adds nothing.</summary>
	public void Add(XElement elem) { if (elem != null) mOpen.Peek().Add(new XElement(elem)); }

	/// <summary>The first element of that local name anywhere in the document, or null.</summary>
	public XElement Find(string name) => mDoc.Descendants().FirstOrDefault(a => a.Name.LocalName == name);

	public override string ToString() => mDoc.Root?.ToString() ?? "";
}

public sealed class XBlock : IDisposable
{
	readonly XDoc mDoc;
	public XBlock(XDoc doc, string name) { mDoc = doc; doc.Push(name); }
	public XBlock(XDoc doc, string ns, string name) { mDoc = doc; doc.Push(ns, name); }
	public void Dispose() => mDoc.Pop();
}

public static class XExtensions
{
	/// <summary>The first child element of that local name, or null.</summary>
	public static XElement GetXElem(this XElement e, string name) => e?.Elements().FirstOrDefault(a => a.Name.LocalName == name);
	public static void SetValue(this XElement e, string attribute, object value) => e.SetAttributeValue(attribute, Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
}

/// <summary>A zip archive of text files written to a stream; Close finishes it.</summary>
public class ZDoc
{
	readonly ZipArchive mZip;
	public ZDoc(Stream stm) { mZip = new ZipArchive(stm, ZipArchiveMode.Create, true); }
	public void AddFile(string name, string text)
	{
		using var w = new StreamWriter(mZip.CreateEntry(name).Open());
		w.Write(text);
	}
	public void Close() => mZip.Dispose();
}
