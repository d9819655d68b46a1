// Stands in for a Visionary Solutions decoder and the transport to it: keeps the decoder's settings and answers its key=value text API from them.
using System.Collections.Concurrent;
using Dorrorel_Core.Interfaces.Communications;

namespace Stubs;

public class DecoderStandIn : IDorrorelCommunication
{
	public event EventHandler<DataReceivedEventArgs>? DataReceived;

	public bool IsConnected { get; private set; }

	// the decoder's settings as it reports them after power-up; change them as its front panel or web page would
	public ConcurrentDictionary<string, string> Settings { get; } = new()
	{
		["STREAM.HOST"] = "0.0.0.0",
		["STREAM.MODE"] = "MULTICAST",
		["STREAM.AUDIO"] = "HDMI",
		["VIDEO.OUTPUT"] = "NORMAL",
		["VIDEO.FORMAT"] = "AUTO",
		["VIDEO.GENLOCK"] = "FALSE",
		["VIDEO.HDCP_FORCE_ON"] = "FALSE",
		["VIDEO.HDCP_FORCE_OFF"] = "FALSE",
		["VIDEO.POWER_SAVE"] = "FALSE",
		["VIDEO.SOURCE_TIMEOUT"] = "TRUE",
		["VIDEO.OSD_TEXT"] = "",
		["VW.MAX_COLUMNS"] = "1",
		["VW.MAX_ROWS"] = "1",
		["VW.COLUMN"] = "1",
		["VW.ROW"] = "1",
		["VW.OVERALL_WIDTH"] = "1920",
		["VW.OVERALL_HEIGHT"] = "1080",
		["VW.VISIBLE_WIDTH"] = "1920",
		["VW.VISIBLE_HEIGHT"] = "1080",
		["VW.ROTATE"] = "NONE",
		["VW.STRETCH"] = "FIT",
		["VW.ENABLE"] = "TRUE",
		["VW.ACTIVE"] = "FALSE"
	};

	// the source signal: "Not Available", or lines such as "Timing Table: ...", "HDCP: ..." and "Signal Type: ..." joined by \n
	public string VideoTiming { get; set; } = "Not Available";

	public void Connect()
	{
		IsConnected = true;
	}

	public void Disconnect()
	{
		IsConnected = false;
	}

	public Task SendAsync(string message)
	{
		var reply = "&API.STATUS=SUCCESS\n";
		foreach (var keyValue in message.Split('&').Select(pair => pair.Split('=', 2)).Where(pair => pair.Length == 2))
		{
			var key = keyValue[0];
			if (key == "QUERY.ALL")
			{
				var reported = Settings.Where(setting => setting.Key.StartsWith("STREAM.") || setting.Key.StartsWith("VIDEO.") || setting.Key.StartsWith("VW."));
				reply = $"QUERY.ALL=TRUE&{string.Join("&", reported.Select(setting => $"{setting.Key}={setting.Value}"))}&API.STATUS=SUCCESS\n";
			}
			else if (key == "QUERY.VIDEO_TIMING")
			{
				reply = $"QUERY.VIDEO_TIMING=TRUE&VIDEO.TIMING={VideoTiming}&API.STATUS=SUCCESS\n";
			}
			else if (key != "CMD" && key != "UNIT.ID" && !key.StartsWith("QUERY."))
			{
				Settings[key] = keyValue[1];
			}
		}

		_ = Task.Run(() => DataReceived?.Invoke(this, new DataReceivedEventArgs { String = reply }));
		return Task.CompletedTask;
	}
}
