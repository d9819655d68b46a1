/*
 * xUnit tests that run the driver against DecoderStandIn. xUnit builds a new instance for each
 * test, so each test gets a fresh decoder, and Dispose unregisters the driver. Next subscribes to
 * an event and returns a task for the first matching event. Each test calls it before the action
 * that should raise the event.
 */
using Stubs;
using Xunit;

namespace JallaNex.Tests;

public class DecoderDriverTests : IDisposable
{
	private const string Signal = "Timing Table: Serial Number[0x000D] [1920]X[1080] [60]Hz\nHDCP: [On], HDCP 2.2\nSignal Type: HDMI";
	private readonly DecoderStandIn _decoder = new();
	private readonly VisionarySolutionsDecoderDriver _driver;

	public DecoderDriverTests()
	{
		_driver = new VisionarySolutionsDecoderDriver(_decoder);
	}

	public void Dispose()
	{
		_driver.Unregister();
	}

	/// <summary>
	/// The handler stays subscribed after it fires; TrySetResult ignores later events.
	/// RunContinuationsAsynchronously keeps the awaiting test off the thread that raises the event.
	/// WaitAsync throws TimeoutException after the given seconds.
	/// </summary>
	private static Task<T> Next<T>(Action<EventHandler<T>> subscribe, Func<T, bool>? match = null, double seconds = 10)
	{
		var received = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
		subscribe((_, e) =>
		{
			if (match?.Invoke(e) ?? true)
			{
				received.TrySetResult(e);
			}
		});
		return received.Task.WaitAsync(TimeSpan.FromSeconds(seconds));
	}

	#region Register

	[Fact]
	public async Task RegisterReportsTheDecoderStateAndUnregisterDisconnects()
	{
		var stream = Next<StreamEventArgs>(h => _driver.StreamChanged += h);
		var video = Next<VideoEventArgs>(h => _driver.VideoChanged += h);
		var wall = Next<VideoWallEventArgs>(h => _driver.VideoWallChanged += h);
		_driver.Register();

		// All three tasks are already running, so the order of the awaits does not matter.
		var (streamState, videoState, wallState) = (await stream, await video, await wall);
		Assert.Equal(("0.0.0.0", StreamMode.Multicast, StreamAudio.Hdmi), (streamState.EncoderIpAddress, streamState.Mode, streamState.Audio));
		Assert.Equal((VideoOutput.Normal, true, ""), (videoState.Output, videoState.SourceTimeout, videoState.OsdText));
		Assert.Equal(((ushort)1, (ushort)1920, true, false), (wallState.MaxColumns, wallState.VisibleWidth, wallState.Enabled, wallState.Active));

		var audio = Next<StreamEventArgs>(h => _driver.StreamChanged += h);
		// "BROADCAST" is not a StreamMode member, so Mode is expected to stay Multicast, while
		// lowercase "dante" is expected to parse as Dante. The driver must notice the change
		// without any call from the test.
		_decoder.Settings["STREAM.MODE"] = "BROADCAST";
		_decoder.Settings["STREAM.AUDIO"] = "dante";
		streamState = await audio;
		Assert.Equal((StreamMode.Multicast, StreamAudio.Dante), (streamState.Mode, streamState.Audio));

		_driver.Unregister();
		// Unregister is expected to disconnect the transport.
		Assert.False(_decoder.IsConnected);
	}

	[Fact]
	public async Task SignalTimingIsReportedOncePerChange()
	{
		// Set before Register so that the first report already carries the signal.
		_decoder.VideoTiming = Signal;
		var signal = Next<VideoTimingEventArgs>(h => _driver.VideoTimingChanged += h);
		_driver.Register();

		var timing = await signal;
		Assert.Equal((1920, 1080, 60, true, true, "HDCP 2.2", "HDMI"),
			(timing.HorizontalResolution, timing.VerticalResolution, timing.RefreshRate, timing.VideoSignalPresent, timing.HdcpPresent, timing.HdcpType, timing.SignalType));

		// With nothing changed, no further timing event may arrive within 3 seconds.
		await Assert.ThrowsAsync<TimeoutException>(() => Next<VideoTimingEventArgs>(h => _driver.VideoTimingChanged += h, seconds: 3));

		var lost = Next<VideoTimingEventArgs>(h => _driver.VideoTimingChanged += h);
		// Losing the signal is expected to reset every field to zero, false or empty.
		_decoder.VideoTiming = "Not Available";
		timing = await lost;
		Assert.Equal((0, 0, 0, false, false, "", ""),
			(timing.HorizontalResolution, timing.VerticalResolution, timing.RefreshRate, timing.VideoSignalPresent, timing.HdcpPresent, timing.HdcpType, timing.SignalType));
	}

	#endregion

	#region Set

	[Fact]
	public async Task SetEncoderIpAddressSwitchesStreamOrOutput()
	{
		_driver.Register();

		Assert.True(await _driver.SetEncoderIpAddress("10.0.0.7"));
		// A valid address is expected to set the host and leave the output NORMAL.
		Assert.Equal(("10.0.0.7", "NORMAL"), (_decoder.Settings["STREAM.HOST"], _decoder.Settings["VIDEO.OUTPUT"]));

		_driver.VideoOutputWhenNoEncoder = VideoOutput.Logo;
		// A blank address is expected to switch the output to VideoOutputWhenNoEncoder and leave
		// the host unchanged.
		Assert.True(await _driver.SetEncoderIpAddress(" "));
		Assert.Equal("LOGO", _decoder.Settings["VIDEO.OUTPUT"]);

		// An IPv6 address is expected to be refused, with nothing changed on the decoder.
		Assert.False(await _driver.SetEncoderIpAddress("fe80::1"));
		Assert.Equal(("10.0.0.7", "LOGO"), (_decoder.Settings["STREAM.HOST"], _decoder.Settings["VIDEO.OUTPUT"]));
	}

	[Fact]
	public async Task SetOsdTextSendsTrimmedTextOfAtMost100Characters()
	{
		_driver.Register();
		// "Lobby " twenty times is 120 characters. After trimming and cutting to 100 characters,
		// the text is 16 full repeats plus "Lobb".
		var text = string.Concat(Enumerable.Repeat("Lobby ", 20));

		Assert.True(await _driver.SetOsdText($"  {text}  "));
		Assert.Equal(text[..100], _decoder.Settings["VIDEO.OSD_TEXT"]);
		// The driver's own state is expected to hold the new text as soon as SetOsdText returns.
		Assert.Equal(text[..100], _driver.Video.OsdText);
	}

	[Fact]
	public async Task VideoWallIsActivatedClampedAndDeactivated()
	{
		_driver.Register();
		// The filter skips wall reports sent before activation and waits for one with Active set.
		var active = Next<VideoWallEventArgs>(h => _driver.VideoWallChanged += h, e => e.Active);

		// Max columns of 20 is expected to be clamped to 16, and row 0 raised to 1. Max rows 2 and
		// column 3 are already in range and stay as given.
		Assert.True(await _driver.ActivateVideoWall(20, 2, 3, 0));
		Assert.Equal(("16", "2", "3", "1", "TRUE"),
			(_decoder.Settings["VW.MAX_COLUMNS"], _decoder.Settings["VW.MAX_ROWS"], _decoder.Settings["VW.COLUMN"], _decoder.Settings["VW.ROW"], _decoder.Settings["VW.ACTIVE"]));
		var wall = await active;
		Assert.Equal(((ushort)16, (ushort)2, (ushort)3, (ushort)1), (wall.MaxColumns, wall.MaxRows, wall.Column, wall.Row));

		Assert.True(await _driver.DeactivateVideoWall());
		Assert.Equal("FALSE", _decoder.Settings["VW.ACTIVE"]);
	}

	[Fact]
	public async Task SetCallBeforeRegisterFails()
	{
		// Before Register, a set is expected to fail and send nothing to the decoder.
		Assert.False(await _driver.SetOsdText("Lobby"));
		Assert.Equal("", _decoder.Settings["VIDEO.OSD_TEXT"]);
	}

	#endregion
}
