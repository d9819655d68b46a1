/*
 * Controls a video decoder over an IDorrorelCommunication link, using a text protocol of
 * &-separated NAME=VALUE pairs framed by CMD=START and CMD=END. Register connects the link and
 * starts two 2 s poll timers that send status and video-timing queries, and Unregister disconnects
 * and stops them. Received text builds up in a shared buffer under a lock until it holds a
 * complete reply, which is then parsed into groups keyed by the part before the first dot. Query
 * replies update the Stream, Video, VideoTiming and VideoWall state, and a change event fires when
 * that state reports a change. Replies also raise the private ResponseReceived event, and
 * SendMessageWithResponse waits on that event while a semaphore keeps only one command in flight.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Timers;
using Dorrorel_Core.Interfaces.Communications;
using JallaNex.State;
using Serilog;
using Timer = System.Timers.Timer;

namespace JallaNex;

public class VisionarySolutionsDecoderDriver
{
	/// <summary>
	/// Supplied by the caller; the constructor subscribes to its DataReceived event, and Register
	/// and Unregister connect and disconnect it.
	/// </summary>
	private readonly IDorrorelCommunication _communicationDriver;
	private ILogger _classLogger = Log.Logger.ForContext<VisionarySolutionsDecoderDriver>();
	/// <summary>
	/// StartPolling replaces both timers with new ones because StopPolling disposes them.
	/// </summary>
	private Timer _timingPollTimer = new(2000);
	private Timer _statusPollTimer = new(2000);

	/// <summary>
	/// Subscribes to incoming data and arms the buffer-reset timer; no connection is made until
	/// Register is called.
	/// </summary>
	public VisionarySolutionsDecoderDriver(IDorrorelCommunication communicationDriver)
	{
		ClassLogger.Debug("Constructing Visionary Solutions Decoder Driver");
		_communicationDriver = communicationDriver;
		_communicationDriver.DataReceived += CommunicationDriverOnDataReceived;
		SetResetBufferTimer();
	}

	public ILogger? ClassLogger
	{
		get => _classLogger;
		set => _classLogger = value?.ForContext<VisionarySolutionsDecoderDriver>() ?? null!;
	}

	/// <summary>
	/// The text is trimmed and cut to 100 characters before it is sent, so a 120-character string
	/// goes out as its first 100. Video.OsdText is stored only when the decoder acknowledges
	/// success.
	/// </summary>
	public async Task<bool> SetOsdText(string osdText)
	{
		var cleanedText = osdText.Truncate(100);
		var sendSuccess = await SendMessageWithResponse($"CMD=START&UNIT.ID=ALL&VIDEO.OSD_TEXT={cleanedText}&CMD=END");
		switch (sendSuccess)
		{
		case true:
			ClassLogger.Information("Setting On Screen Display Text to {OsdText}", cleanedText);
			Video.OsdText = cleanedText;
			break;
		default:
			ClassLogger.Warning("Failed to Set On Screen Display Text to {OsdText}", cleanedText);
			break;
		}

		return sendSuccess;
	}

	/// <summary>
	/// Runs in the background so that Register returns at once. The status timer starts after 1 s
	/// and the timing timer 0.5 s later, so with equal 2 s intervals the two queries stay about 500
	/// ms apart.
	/// </summary>
	private void StartPolling()
	{
		_ = Task.Run(async () =>
			{
				_timingPollTimer = new(2000);
				_statusPollTimer = new(2000);

				await Task.Delay(1000);
				_statusPollTimer.Elapsed += StatusPollTimerOnElapsed;
				_statusPollTimer.Start();
				await Task.Delay(500);
				_timingPollTimer.Elapsed += TimingPollTimerOnElapsed;
				_timingPollTimer.Start();
			}
		);
	}

	/// <summary>
	/// Timer handlers cannot return a task, so this is async void and the send result is discarded;
	/// the reply updates state through Parse.
	/// </summary>
	private async void TimingPollTimerOnElapsed(object? sender, ElapsedEventArgs e)
	{
		await SendMessageWithResponse("CMD=START&UNIT.ID=ALL&QUERY.VIDEO_TIMING=TRUE&CMD=END");
	}

	private async void StatusPollTimerOnElapsed(object? sender, ElapsedEventArgs e)
	{
		await SendMessageWithResponse("CMD=START&UNIT.ID=ALL&QUERY.ALL=TRUE&CMD=END");
	}

	/// <summary>
	/// Detaches, stops and disposes both timers; polling can resume only through StartPolling,
	/// which creates new ones.
	/// </summary>
	private void StopPolling()
	{
		_timingPollTimer.Elapsed -= TimingPollTimerOnElapsed;
		_timingPollTimer.Stop();
		_timingPollTimer.Dispose();
		_statusPollTimer.Elapsed -= StatusPollTimerOnElapsed;
		_statusPollTimer.Stop();
		_statusPollTimer.Dispose();
	}

	/// <summary>
	/// Carries each parsed reply to the one-shot handler that SendMessageWithResponse attaches for
	/// the command it is waiting on.
	/// </summary>
	private event EventHandler<Dictionary<string, Dictionary<string, string>>> ResponseReceived = null!;

	/// <summary>
	/// Every access holds _receiveProcessLock, because the receive callback, the parse tasks and
	/// the reset timer all reach this buffer from different threads.
	/// </summary>
	private readonly StringBuilder _buffer = new();
	private readonly object _receiveProcessLock = new();
	/// <summary>
	/// A one-shot 1 s timer, restarted on every receive, that clears a partial reply left in the
	/// buffer when no more data arrives.
	/// </summary>
	private readonly Timer _resetBufferTimer = new();

	/// <summary>
	/// Pause in milliseconds after a successful reply before the next command may be sent.
	/// </summary>
	public ushort WaitBetweenMessages { get; set; } = 200;
	/// <summary>
	/// A count of 1 allows a single outstanding command, so each reply is matched to the one sender
	/// that is waiting.
	/// </summary>
	private readonly SemaphoreSlim _messageInProgress = new(1, 1);

	public State.Stream Stream { get; } = new();
	public State.Video Video { get; } = new();
	public State.VideoTiming VideoTiming { get; } = new();
	public State.VideoWall VideoWall { get; } = new();
	/// <summary>
	/// Output mode that SetEncoderIpAddress sends when it is given a blank address.
	/// </summary>
	public VideoOutput VideoOutputWhenNoEncoder { get; set; } = VideoOutput.Off;

	/// <summary>
	/// Restarting the reset timer first gives a partial reply another second to complete. The
	/// append runs synchronously to keep chunks in arrival order, and the completeness check runs
	/// on a pool task. A buffer containing CMD=END is dropped as unexpected. Otherwise the buffer
	/// is parsed and cleared only when it contains API and ends with a newline; a partial reply
	/// stays buffered for the next chunk.
	/// </summary>
	private void CommunicationDriverOnDataReceived(object? sender, DataReceivedEventArgs dataReceived)
	{
		_resetBufferTimer.Stop();
		_resetBufferTimer.Start();
		lock (_receiveProcessLock)
		{
			_buffer.Append(dataReceived.String);
		}

		_ = Task.Run(() =>
		{
			lock (_receiveProcessLock)
			{
				var messageToProcess = _buffer.ToString();
				ClassLogger.Verbose("Received Data: [{MessageToProcess}]", messageToProcess);
				if (messageToProcess.Contains("CMD=END"))
				{
					ClassLogger.Warning("Unexpected Response: [{Message}]. Skipping Process ", messageToProcess);
					_buffer.Remove(0, messageToProcess.Length);
					return;
				}

				if (messageToProcess.Contains("API") && messageToProcess.EndsWith("\n"))
				{
					ClassLogger.Verbose("Complete Message. Processing");
					Parse(messageToProcess);
					_buffer.Remove(0, messageToProcess.Length);
				}
				else
				{
					ClassLogger.Verbose("Incomplete Message. Waiting for more");
				}
			}
		});
	}

	/// <summary>
	/// Splits the text on &amp; and each pair on =, and skips any pair that does not give exactly
	/// two parts, such as a value that contains =. A dotted name like VIDEO.OUTPUT becomes group
	/// VIDEO and name OUTPUT, and only the first two parts are kept. A later duplicate name
	/// overwrites the earlier value.
	/// </summary>
	private void Parse(string? messageToProcess)
	{
		if (string.IsNullOrWhiteSpace(messageToProcess))
		{
			return;
		}

		var parsed = new Dictionary<string, Dictionary<string, string>>();

		foreach (var split in messageToProcess.Split('&'))
		{
			var nameValue = split.Split('=');
			if (nameValue.Length != 2)
			{
				continue;
			}

			string[] pathArray;

			if (nameValue[0].Contains("."))
			{
				pathArray = nameValue[0].ToUpper().Split('.');
			}
			else if (nameValue[0].Contains("_"))
			{
				// A name with an underscore but no dot splits at its first underscore, after VW_
				// is rewritten so that VW_X is filed as group VW, name ACTIVE_X.
				pathArray = nameValue[0].ToUpper().Replace("VW_", "VW_ACTIVE_").Split("_", 2);
			}
			else
			{
				// A name with neither a dot nor an underscore ends parsing of the whole message,
				// so no state update and no response event follow.
				return;
			}

			var dataType = pathArray[0];
			var dataName = pathArray[1];
			var dataValue = nameValue[1];

			if (!parsed.ContainsKey(dataType))
			{
				parsed.Add(dataType, new());
			}

			if (!parsed[dataType].ContainsKey(dataName))
			{
				parsed[dataType].Add(dataName, dataValue);
			}
			else
			{
				parsed[dataType][dataName] = dataValue;
			}
		}

		// A reply that starts with & counts as a command acknowledgement. It reaches the waiting
		// sender only if it contains SUCCESS; otherwise it is dropped and the sender times out.
		if (messageToProcess.StartsWith("&"))
		{
			if (!messageToProcess.Contains("SUCCESS"))
			{
				ClassLogger.Warning("Invalid Response: [{Message}]. Skipping Process ", messageToProcess);
				return;
			}

			ClassLogger.Debug("Received Command Acknowledgement {Message}", messageToProcess);
			ResponseReceived?.Invoke(this, parsed);
			return;
		}

		// A QUERY.ALL reply refreshes stream, video wall and video state, and a QUERY.VIDEO_TIMING
		// reply refreshes timing from the VIDEO group. A reply that is neither a query nor an
		// acknowledgement raises nothing.
		if (parsed.TryGetValue("QUERY", out var queryData))
		{
			if (queryData.TryGetValue("ALL", out _))
			{
				if (parsed.TryGetValue("STREAM", out var streamProps))
				{
					ProcessStream(streamProps);
				}

				if (parsed.TryGetValue("VW", out var videoWallProps))
				{
					ProcessVideoWall(videoWallProps);
				}

				if (parsed.TryGetValue("VIDEO", out var videoProps))
				{
					ProcessVideo(videoProps);
				}
			}

			if (queryData.TryGetValue("VIDEO_TIMING", out _) && parsed.TryGetValue("VIDEO", out var timingProps))
			{
				ProcessVideoTiming(timingProps);
			}

			// A synthetic API STATUS=SUCCESS is raised so that the sender of the query sees
			// success once the reply has been applied.
			var successResponse = new Dictionary<string, string>
			{
				{ "STATUS", "SUCCESS" }
			};

			var reply = new Dictionary<string, Dictionary<string, string>>
			{
				{ "API", successResponse }
			};
			ResponseReceived?.Invoke(this, reply);
		}
	}


	/// <summary>
	/// With AutoReset false the timer fires once per restart. Its handler skips an empty buffer and
	/// otherwise clears it, so a stale fragment cannot prefix the next reply.
	/// </summary>
	private void SetResetBufferTimer()
	{
		_resetBufferTimer.Elapsed += (_, _) =>
		{
			lock (_receiveProcessLock)
			{
				if (_buffer.Length <= 0)
				{
					return;
				}

				ClassLogger.Warning("Buffer Timer Elapsed. Buffer not empty. Clearing Buffer");
				_buffer.Clear();
			}
		};
		_resetBufferTimer.AutoReset = false;
		_resetBufferTimer.Enabled = true;
		_resetBufferTimer.Interval = 1000;
	}

	/// <summary>
	/// The link is connected before polling starts, and the first query goes out no sooner than 1 s
	/// later.
	/// </summary>
	public void Register()
	{
		ClassLogger.Debug("Registering Visionary Solutions Decoder Driver");
		_communicationDriver.Connect();
		StartPolling();
	}

	public void Unregister()
	{
		ClassLogger.Debug("Unregistering Visionary Solutions Decoder Driver");
		_communicationDriver.Disconnect();
		StopPolling();
	}

	/// <summary>
	/// Returns false at once when disconnected. Otherwise it takes the semaphore, attaches a
	/// one-shot handler, sends the message and races the reply against a 3000 ms timeout. It
	/// returns true only when the reply's API group has a STATUS containing SUCCESS, and then waits
	/// WaitBetweenMessages before releasing. All four return paths after WaitAsync release the
	/// semaphore.
	/// </summary>
	private async Task<bool> SendMessageWithResponse(string message)
	{
		if (!_communicationDriver.IsConnected)
		{
			ClassLogger.Warning("Not Connected. Message: [{Message}] not sent", message);
			return false;
		}

		await _messageInProgress.WaitAsync();
		var getMessageTask = new TaskCompletionSource<bool>();
		var cancellationSource = new CancellationTokenSource(3000);
		var timeout = new TaskCompletionSource<bool>();
		// The cancellation callback completes a separate task, so WhenAny can compare the reply
		// against the deadline.
		cancellationSource.Token.Register(() => timeout.SetResult(true));
		ResponseReceived += OnResponseReceived;

		//handler
		void OnResponseReceived(object? sender, Dictionary<string, Dictionary<string, string>> e)
		{
			var success = false;
			if (e.TryGetValue("API", out var status) &&
			    status.TryGetValue("STATUS", out var successResponse))
			{
				success = successResponse.Contains("SUCCESS");
			}

			// TrySetResult tolerates a second result, and the handler detaches itself after the
			// first reply it sees.
			getMessageTask.TrySetResult(success);
			ResponseReceived -= OnResponseReceived;
		}

		//task
		var messageTask = getMessageTask.Task;
		try
		{
			ClassLogger.Debug("Sending message {Message}", message);
			await _communicationDriver.SendAsync(message);
		}
		catch (Exception ex)
		{
			ClassLogger.Warning(ex, "Error while sending message");
			_messageInProgress.Release();
			return false;
		}

		if (await Task.WhenAny(messageTask, timeout.Task) == timeout.Task)
		{
			ClassLogger.Warning("Timed Out waiting for response on message {Message}", message);
			_messageInProgress.Release();
			return false;
		}

		// False when the reply had no API STATUS or the status did not contain SUCCESS.
		if (!messageTask.Result)
		{
			ClassLogger.Warning("Bad Response Message");
			_messageInProgress.Release();
			return false;
		}

		await Task.Delay(WaitBetweenMessages);
		_messageInProgress.Release();
		return true;
	}

	#region Stream

	public async Task<bool> SetEncoderIpAddress(string? ipAddress)
	{
		if (string.IsNullOrWhiteSpace(ipAddress))
		{
			ClassLogger.Information("Received an empty ip Address. Setting Video Output mode to {VideoOutputWhenBlankStream}", VideoOutputWhenNoEncoder);
			// The enum name is sent in upper case, so VideoOutput.Off goes out as OFF.
			return await SendMessageWithResponse($"CMD=START&UNIT.ID=ALL&VIDEO.OUTPUT={VideoOutputWhenNoEncoder.ToString().ToUpper()}&CMD=END");
		}

		if (!IPAddress.TryParse(ipAddress, out var validIpAddress) ||
		    !validIpAddress.AddressFamily.Equals(AddressFamily.InterNetwork))
		{
			ClassLogger.Warning("Invalid IPv4 Address {IpAddress}", ipAddress);
			return false;
		}

		var sendSuccess = await SendMessageWithResponse($"CMD=START&UNIT.ID=ALL&VIDEO.OUTPUT=NORMAL&STREAM.HOST={validIpAddress}&STREAM.CONNECT=TRUE&CMD=END");
		switch (sendSuccess)
		{
		case true:
			ClassLogger.Information("Set Host IP Address to {IpAddress}", validIpAddress);
			Stream.EncoderIpAddress = validIpAddress.ToString();
			break;
		default:
			ClassLogger.Warning("Failed to Set Host IP Address to {IpAddress}", validIpAddress);
			break;
		}

		return sendSuccess;
	}

	#region StreamChanged

	public event EventHandler<StreamEventArgs>? StreamChanged;

	/// <summary>
	/// Raises StreamChanged with a copied snapshot only when Stream.ProcessNewData returns true for
	/// the new group values.
	/// </summary>
	private void ProcessStream(IReadOnlyDictionary<string, string> streamProps)
	{
		if (!Stream.ProcessNewData(streamProps))
		{
			return;
		}

		var reply = new StreamEventArgs
		{
			EncoderIpAddress = Stream.EncoderIpAddress,
			Mode = Stream.Mode,
			Audio = Stream.Audio
		};
		ClassLogger.Debug("Stream Changed Sending Update {@Stream}", reply);

		StreamChanged?.Invoke(this, reply);
	}

	#endregion

	#endregion

	#region Video

	#region VideoChanged

	public event EventHandler<VideoEventArgs>? VideoChanged;

	/// <summary>
	/// Same pattern as ProcessStream: VideoChanged fires only when Video.ProcessNewData returns
	/// true.
	/// </summary>
	private void ProcessVideo(IReadOnlyDictionary<string, string> videoProps)
	{
		if (!Video.ProcessNewData(videoProps))
		{
			return;
		}

		var reply = new VideoEventArgs
		{
			HdcpForceOn = Video.HdcpForceOn,
			GenLock = Video.GenLock,
			HdcpForceOff = Video.HdcpForceOff,
			Format = Video.Format,
			Output = Video.Output,
			PowerSave = Video.PowerSave,
			SourceTimeout = Video.SourceTimeout,
			OsdText = Video.OsdText
		};
		ClassLogger.Debug("Video Data Changed Sending Update {@Video}", reply);
		VideoChanged?.Invoke(this, reply);
	}

	#endregion

	#region VideoTiming

	#region VideoTimingChanged

	public event EventHandler<VideoTimingEventArgs>? VideoTimingChanged;

	/// <summary>
	/// Without a TIMING key nothing changes. The exact text "Not Available" resets timing to zeros
	/// with no signal, and any other text is parsed as a report.
	/// </summary>
	private void ProcessVideoTiming(IReadOnlyDictionary<string, string> videoTimingProps)
	{
		if (!videoTimingProps.TryGetValue("TIMING", out var timingValue))
		{
			return;
		}

		if (timingValue == "Not Available")
		{
			ProcessNoTimingInfo();
			return;
		}

		ProcessTimingInfo(timingValue);
	}

	/// <summary>
	/// Feeds the timing state a zero-valued table, HDCP Off and an empty signal type, and marks the
	/// signal absent. VideoTimingChanged fires only when ChangedSinceUpdate is true afterwards.
	/// </summary>
	private void ProcessNoTimingInfo()
	{
		VideoTiming.UpdateTimingTable("Serial Number[0x000D] [0]X[0] [0]Hz");
		VideoTiming.UpdateHdcp("[Off], ");
		VideoTiming.UpdateSignalType("");
		VideoTiming.VideoSignalPresent = false;

		if (!VideoTiming.ChangedSinceUpdate)
		{
			return;
		}

		var reply = new VideoTimingEventArgs
		{
			HdcpPresent = VideoTiming.HdcpPresent,
			HdcpType = VideoTiming.HdcpType,
			RefreshRate = VideoTiming.RefreshRate,
			HorizontalResolution = VideoTiming.HorizontalResolution,
			VerticalResolution = VideoTiming.VerticalResolution,
			SignalType = VideoTiming.SignalType,
			VideoSignalPresent = VideoTiming.VideoSignalPresent
		};
		ClassLogger.Debug("Video Timing Changed Sending Update {@VideoTiming}", reply);
		VideoTimingChanged?.Invoke(this, reply);
	}

	/// <summary>
	/// Splits the report into lines and each line at its first colon, so a value that contains
	/// colons stays whole. Lines without a colon are skipped, and a key repeated on two lines makes
	/// Add throw. Only Timing Table, HDCP and Signal Type update the state, and any parsed report
	/// marks the signal present.
	/// </summary>
	private void ProcessTimingInfo(string timing)
	{
		var timingDictionary = new Dictionary<string, string>();
		foreach (var timingProp in timing.Split(["\n"], StringSplitOptions.None))
		{
			var split = timingProp.Split([':'], 2);
			if (split.Length != 2)
			{
				continue;
			}

			var key = split[0].Trim().TrimStart('\t');
			var value = split[1].Trim();
			timingDictionary.Add(key, value);
		}

		if (timingDictionary.TryGetValue("Timing Table", out var timingTable))
		{
			VideoTiming.UpdateTimingTable(timingTable);
		}

		if (timingDictionary.TryGetValue("HDCP", out var hdcp))
		{
			VideoTiming.UpdateHdcp(hdcp);
		}

		if (timingDictionary.TryGetValue("Signal Type", out var signalType))
		{
			VideoTiming.UpdateSignalType(signalType);
		}

		VideoTiming.VideoSignalPresent = true;

		if (!VideoTiming.ChangedSinceUpdate)
		{
			return;
		}

		var reply = new VideoTimingEventArgs
		{
			HdcpPresent = VideoTiming.HdcpPresent,
			HdcpType = VideoTiming.HdcpType,
			RefreshRate = VideoTiming.RefreshRate,
			HorizontalResolution = VideoTiming.HorizontalResolution,
			VerticalResolution = VideoTiming.VerticalResolution,
			SignalType = VideoTiming.SignalType,
			VideoSignalPresent = VideoTiming.VideoSignalPresent
		};
		ClassLogger.Debug("Video Timing Changed Sending Update {@VideoTiming}", reply);
		VideoTimingChanged?.Invoke(this, reply);
	}

	#endregion

	#endregion

	#endregion

	#region VideoWall

	/// <summary>
	/// Each argument is clamped to 1..16, so 0 becomes 1 and 20 becomes 16. VideoWall state is not
	/// changed here; it is updated from the VW group of the next status reply.
	/// </summary>
	public async Task<bool> ActivateVideoWall(ushort maxColumns, ushort maxRows, ushort column, ushort row)
	{
		maxColumns = Clamp(maxColumns, 1, 16);
		maxRows = Clamp(maxRows, 1, 16);
		column = Clamp(column, 1, 16);
		row = Clamp(row, 1, 16);
		var sendSuccess = await SendMessageWithResponse($"CMD=START&UNIT.ID=ALL" +
		                                                $"&VW.MAX_COLUMNS={maxColumns}" +
		                                                $"&VW.MAX_ROWS={maxRows}" +
		                                                $"&VW.COLUMN={column}" +
		                                                $"&VW.ROW={row}" +
		                                                $"&VW.ACTIVE=TRUE&CMD=END");
		switch (sendSuccess)
		{
		case true:
			ClassLogger.Information("Set Video Wall to Max Columns:{MaxColumns} Max Rows:{MaxRows} Column:{Column} Row:{Row}", maxColumns, maxRows, column, row);
			break;
		default:
			ClassLogger.Warning("Failed to Set Video Wall to Max Columns:{MaxColumns} Max Rows:{MaxRows} Column:{Column} Row:{Row}", maxColumns, maxRows, column, row);
			break;
		}

		return sendSuccess;
	}

	public async Task<bool> DeactivateVideoWall()
	{
		var sendSuccess = await SendMessageWithResponse("CMD=START&UNIT.ID=ALL&VW.ACTIVE=FALSE&CMD=END");
		switch (sendSuccess)
		{
		case true:
			ClassLogger.Information("Deactivating Video Wall");
			break;
		default:
			ClassLogger.Warning("Failed to Deactivating Video Wall");
			break;
		}

		return sendSuccess;
	}

	/// <summary>
	/// Returns value bounded to min..max, assuming min is not greater than max.
	/// </summary>
	private ushort Clamp(ushort value, ushort min, ushort max)
	{
		if (value < min)
		{
			return min;
		}

		if (value > max)
		{
			return max;
		}

		return value;
	}

	#region VideoWallChanged

	public event EventHandler<VideoWallEventArgs>? VideoWallChanged;

	/// <summary>
	/// VideoWallChanged fires with a copy of all twelve VideoWall values only when
	/// VideoWall.ProcessNewData returns true.
	/// </summary>
	private void ProcessVideoWall(IReadOnlyDictionary<string, string> videoWallProps)
	{
		if (!VideoWall.ProcessNewData(videoWallProps))
		{
			return;
		}

		var reply = new VideoWallEventArgs
		{
			Column = VideoWall.Column,
			MaxColumns = VideoWall.MaxColumns,
			MaxRows = VideoWall.MaxRows,
			OverallHeight = VideoWall.OverallHeight,
			OverallWidth = VideoWall.OverallWidth,
			Rotate = VideoWall.Rotate,
			Row = VideoWall.Row,
			Stretch = VideoWall.Stretch,
			VisibleHeight = VideoWall.VisibleHeight,
			VisibleWidth = VideoWall.VisibleWidth,
			Enabled = VideoWall.Enabled,
			Active = VideoWall.Active
		};
		ClassLogger.Debug("Video Wall Changed:  Sending Update {@VideoWall}", reply);

		VideoWallChanged?.Invoke(this, reply);
	}

	#endregion

	#endregion
}
