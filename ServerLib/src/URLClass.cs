/*
 * Wraps a URL string so it can fail over between the server prefixes in UrlRouter.serverList. The
 * server is the list entry the URL starts with. switchServer swaps that prefix for the next entry,
 * wrapping to the first after the last, and keeps the rest of the URL. Implicit conversions let it
 * stand in for a string.
 */
using System;
using System.Collections.Generic;

public class URLClass
{
	private string string_url;

	private List<string> serverList
	{
		get
		{
			return UrlRouter.serverList;
		}
	}

	public URLClass(string value)
	{
		this.string_url = value;
	}

	public void switchServer()
	{
		int serverIdx = this.getNumberOfServer();
		// A URL on no listed server is kept as it is.
		if (serverIdx == -1)
		{
			return;
		}
		serverIdx++;
		if (serverIdx >= this.serverList.Count)
		{
			serverIdx = 0;
		}
		// Example with servers A and B: a URL on B becomes A followed by the same path.
		this.string_url = this.serverList[serverIdx] + this.urlWithoutServer;
	}

	public int getNumberOfServer()
	{
		int result = -1;
		for (int i = 0; i < this.serverList.Count; i++)
		{
			// The first matching prefix wins, so an entry listed earlier that is a prefix of a
			// later one is picked for both.
			if (this.string_url.IndexOf(this.serverList[i]) == 0)
			{
				result = i;
				break;
			}
		}
		if (result == -1)
		{
			Dbg.logErr("URLClass.getNumberOfServer()   Server in Url not found");
		}
		return result;
	}

	public string urlWithoutServer
	{
		get
		{
			int numberOfServer = this.getNumberOfServer();
			if (numberOfServer == -1)
			{
				return this.string_url;
			}
			return this.string_url.Substring(this.serverList[numberOfServer].Length);
		}
	}

	public override string ToString()
	{
		return this.string_url;
	}

	public static implicit operator string(URLClass url)
	{
		return url.string_url;
	}

	public static implicit operator URLClass(string s)
	{
		return new URLClass(s);
	}
}
