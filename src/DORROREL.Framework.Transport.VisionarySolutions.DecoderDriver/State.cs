/*
 * Holds the driver's copy of the decoder's state. Stream, Video and VideoWall each take a
 * key/value dictionary and refresh every property through Read or ReadEnum, passing the current
 * value as the fallback. Each returns whether anything changed by comparing itself with a copy
 * taken before the update. VideoTiming is a class instead: separate methods parse the pieces of
 * the timing text, and ChangedSinceUpdate compares the parsed values with a snapshot taken at its
 * last read.
 */
using System.Text.RegularExpressions;

namespace JallaNex.State;

#region Stream

public record Stream
{
	public string EncoderIpAddress { get; set; } = "";
	public StreamMode Mode { get; private set; }
	public StreamAudio Audio { get; private set; }

	public bool ProcessNewData(IReadOnlyDictionary<string, string> data)
	{
		// `with { }` copies every property, and record equality compares them by value, strings
		// included, so the result is true only if at least one property differs from before.
		var before = this with { };
		EncoderIpAddress = data.Read("HOST", EncoderIpAddress);
		Mode = data.ReadEnum("MODE", Mode);
		Audio = data.ReadEnum("AUDIO", Audio);
		return this != before;
	}
}

#endregion

#region Video

public record Video
{
	public VideoOutput Output { get; private set; }
	public VideoFormat Format { get; private set; }
	public bool GenLock { get; private set; }
	public bool HdcpForceOn { get; private set; }
	public bool HdcpForceOff { get; private set; }
	public bool PowerSave { get; private set; }
	public bool SourceTimeout { get; private set; }
	/// <summary>
	/// Starts as null despite its type; `null!` only silences the nullable warning. It stays null
	/// until data is read into it.
	/// </summary>
	public string OsdText { get; set; } = null!;

	public bool ProcessNewData(IReadOnlyDictionary<string, string> data)
	{
		// Same copy-then-compare change check as Stream.
		var before = this with { };
		Output = data.ReadEnum("OUTPUT", Output);
		Format = data.ReadEnum("FORMAT", Format);
		GenLock = data.Read("GENLOCK", GenLock);
		HdcpForceOn = data.Read("HDCP_FORCE_ON", HdcpForceOn);
		HdcpForceOff = data.Read("HDCP_FORCE_OFF", HdcpForceOff);
		PowerSave = data.Read("POWER_SAVE", PowerSave);
		SourceTimeout = data.Read("SOURCE_TIMEOUT", SourceTimeout);
		OsdText = data.Read("OSD_TEXT", OsdText);
		return this != before;
	}
}

#endregion

#region VideoWall

public record VideoWall
{
	public ushort MaxColumns { get; private set; }
	public ushort MaxRows { get; private set; }
	public ushort Column { get; private set; }
	public ushort Row { get; private set; }
	public ushort OverallWidth { get; private set; }
	public ushort OverallHeight { get; private set; }
	public ushort VisibleWidth { get; private set; }
	public ushort VisibleHeight { get; private set; }
	public VideoWallRotation Rotate { get; private set; }
	public VideoWallStretch Stretch { get; private set; }
	public bool Enabled { get; private set; }
	public bool Active { get; private set; }

	public bool ProcessNewData(IReadOnlyDictionary<string, string> data)
	{
		var before = this with { };
		MaxColumns = data.Read("MAX_COLUMNS", MaxColumns);
		MaxRows = data.Read("MAX_ROWS", MaxRows);
		Column = data.Read("COLUMN", Column);
		Row = data.Read("ROW", Row);
		OverallWidth = data.Read("OVERALL_WIDTH", OverallWidth);
		OverallHeight = data.Read("OVERALL_HEIGHT", OverallHeight);
		VisibleWidth = data.Read("VISIBLE_WIDTH", VisibleWidth);
		VisibleHeight = data.Read("VISIBLE_HEIGHT", VisibleHeight);
		Rotate = data.ReadEnum("ROTATE", Rotate);
		Stretch = data.ReadEnum("STRETCH", Stretch);
		Enabled = data.Read("ENABLE", Enabled);
		Active = data.Read("ACTIVE", Active);
		return this != before;
	}
}

#endregion

#region VideoTiming

/// <summary>
/// A plain class, so `with` is not available; change tracking uses the tuple snapshot below.
/// </summary>
public class VideoTiming
{
	/// <summary>
	/// The starting snapshot equals a new instance's values, so the first read of
	/// ChangedSinceUpdate on an untouched instance returns false.
	/// </summary>
	private (int, int, int, bool, bool, string, string) _lastRead = (0, 0, 0, false, false, "", "");

	public int HorizontalResolution { get; private set; }
	public int VerticalResolution { get; private set; }
	public int RefreshRate { get; private set; }
	public bool VideoSignalPresent { get; set; }
	public bool HdcpPresent { get; private set; }
	public string HdcpType { get; private set; } = "";
	public string SignalType { get; private set; } = "";

	/// <summary>
	/// Reading this has a side effect: it stores the current values as the new snapshot. A second
	/// read with no update in between returns false, so read it once per update round.
	/// </summary>
	public bool ChangedSinceUpdate
	{
		get
		{
			var current = (HorizontalResolution, VerticalResolution, RefreshRate, VideoSignalPresent, HdcpPresent, HdcpType, SignalType);
			var changed = current != _lastRead;
			_lastRead = current;
			return changed;
		}
	}

	public void UpdateTimingTable(string timingTable)
	{
		// For "Serial Number[0x000D] [1920]X[1080] [60]Hz" the groups give 1920, 1080 and 60; the
		// serial bracket's content is skipped.
		var match = Regex.Match(timingTable, @"Serial Number\[[^\]]*\]\s*\[(\d+)\]X\[(\d+)\]\s*\[(\d+)\]Hz");
		if (!match.Success)
		{
			// With no match, such as "Not Available", the previous resolution and rate stay as
			// they were.
			return;
		}

		HorizontalResolution = int.Parse(match.Groups[1].Value);
		VerticalResolution = int.Parse(match.Groups[2].Value);
		RefreshRate = int.Parse(match.Groups[3].Value);
	}

	public void UpdateHdcp(string hdcp)
	{
		// Splits at the first comma only. "[On], HDCP 2.2" gives present true and type "HDCP 2.2",
		// while "[Off]" gives false and "". Any first part other than "[Off]", in any case, counts
		// as present.
		var split = hdcp.Split(',', 2);
		HdcpPresent = !split[0].Trim().Equals("[Off]", StringComparison.OrdinalIgnoreCase);
		HdcpType = split.Length == 2 ? split[1].Trim() : "";
	}

	public void UpdateSignalType(string signalType)
	{
		// Stored exactly as given, without trimming.
		SignalType = signalType;
	}
}

#endregion
