/*
 * Holds the snapshot classes that the decoder driver fills from its stream, video, video timing
 * and video wall state and passes to its change events. The setters are internal, so only code in
 * this assembly fills them, and event handlers can only read them.
 */
namespace JallaNex;

public class StreamEventArgs : EventArgs
{
	public StreamMode Mode { get; internal set; }
	public StreamAudio Audio { get; internal set; }
	/// <summary>
	/// Defaults to an empty string, so a snapshot made before any address is known holds no null.
	/// </summary>
	public string EncoderIpAddress { get; internal set; } = "";
}

public class VideoEventArgs
{
	public VideoFormat Format { get; internal set; }
	public bool GenLock { get; internal set; }
	public bool HdcpForceOff { get; internal set; }
	public bool HdcpForceOn { get; internal set; }
	public bool PowerSave { get; internal set; }
	public bool SourceTimeout { get; internal set; }
	public VideoOutput Output { get; internal set; }

	public string OsdText { get; internal set; } = null!;
}

public class VideoTimingEventArgs : EventArgs
{
	/// <summary>
	/// When the decoder reports no timing, the driver feeds the timing state a zero-valued table
	/// and sets VideoSignalPresent to false before it copies these values.
	/// </summary>
	public int HorizontalResolution { get; internal set; }
	public int VerticalResolution { get; internal set; }
	public int RefreshRate { get; internal set; }
	public bool VideoSignalPresent { get; internal set; }
	public bool HdcpPresent { get; internal set; }
	public string HdcpType { get; internal set; } = "";
	public string SignalType { get; internal set; } = "";
}

public class VideoWallEventArgs : EventArgs
{
	/// <summary>
	/// Copied from the VW group of a status reply; the Column and Row values that ActivateVideoWall
	/// sends are clamped to 1..16.
	/// </summary>
	public ushort Column { get; internal set; }
	public ushort MaxColumns { get; internal set; }
	public ushort MaxRows { get; internal set; }
	public ushort OverallHeight { get; internal set; }
	public ushort OverallWidth { get; internal set; }
	public VideoWallRotation Rotate { get; internal set; }
	public ushort Row { get; internal set; }
	public VideoWallStretch Stretch { get; internal set; }
	public ushort VisibleHeight { get; internal set; }
	public ushort VisibleWidth { get; internal set; }
	public bool Enabled { get; internal set; }
	public bool Active { get; internal set; }
}
