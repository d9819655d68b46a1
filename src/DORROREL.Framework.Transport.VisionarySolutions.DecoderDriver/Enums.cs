/*
 * Value sets for the decoder's stream, video and wall settings, read by name from the decoder's
 * replies without regard to case.
 */
namespace JallaNex;

public enum StreamMode
{
	Unicast,
	Multicast
}

public enum StreamAudio
{
	Hdmi,
	Dante,
	Analog,
	Stream
}

public enum VideoFormat
{
	Auto,
	Hdmi,
	Dvi
}

public enum VideoOutput
{
	Normal,
	Off,
	Standby,
	Logo
}

public enum VideoWallRotation
{
	None,
	Left,
	Right,
	Invert
}

public enum VideoWallStretch
{
	Fit,
	Stretch
}
