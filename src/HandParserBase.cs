/*
 * Defines an abstract base for parsers that turn a file path into a list of HandData. It stores an
 * optional cancel callback and exposes a public progress delegate field.
 */
using System.Collections.Generic;

public abstract class HandParserBase
{
	public delegate void ProgressHandler(string text, long number, string detail);

	public delegate bool CancelCheck();

	private bool deleted;

	private CancelCheck cancelCheck;

	public ProgressHandler Progress;

	public abstract List<HandData> ParseFile(string path);

	/// <summary>
	/// With no callback supplied, this returns false, so a null callback means the parse is never
	/// cancelled.
	/// </summary>
	public bool IsCancelled()
	{
		if (cancelCheck != null)
		{
			return cancelCheck();
		}
		return false;
	}

	public HandParserBase(CancelCheck cancelCheck)
	{
		this.cancelCheck = cancelCheck;
		deleted = false;
	}

	public bool _Deleted
	{
		get
		{
			return deleted;
		}
		set
		{
			deleted = value;
		}
	}
}
