// Stand-in for the small XML tag reader: Read steps through the opening and closing tags in document
// order; an opening tag's content is the element's text. The parsing is System.Xml's.
using System.Collections.Generic;
using System.Xml.Linq;

public class myXmlReader
{
	public bool isOpeningTag;
	public string tagName;
	public string content;
	List<XElement> tags = new List<XElement> ();
	List<bool> opening = new List<bool> ();
	int index = -1;

	public myXmlReader (string xml)
	{
		Walk (XElement.Parse (xml));
	}

	void Walk (XElement element)
	{
		tags.Add (element);
		opening.Add (true);
		foreach (XElement child in element.Elements ())
			Walk (child);
		tags.Add (element);
		opening.Add (false);
	}

	public bool Read ()
	{
		if (++index >= tags.Count)
			return false;
		isOpeningTag = opening [index];
		tagName = tags [index].Name.LocalName;
		content = isOpeningTag ? tags [index].Value : null;
		return true;
	}
}
