// Drives the decoder stand-in from stubs/: dotnet run --project examples/DecoderExample -- [encoder ip] [osd text] [max columns] [max rows] [column] [row]
using System.Text.Json;
using System.Text.Json.Serialization;
using JallaNex;
using Serilog;
using Stubs;

// Runs the decoder driver against the in-memory decoder with settings taken from the command line.
// It subscribes to the four change events and prints each one as JSON, then registers. Next it
// simulates a source signal and sets the encoder address, the OSD text and a video wall, then
// turns the wall off and unregisters. The pauses let the change events, which arrive
// asynchronously, print before the next step.
Log.Logger = new LoggerConfiguration().WriteTo.Console().CreateLogger();
// Prints enum values by name, e.g. "Multicast" rather than 1.
var json = new JsonSerializerOptions { Converters = { new JsonStringEnumConverter() } };
var encoderIpAddress = args.ElementAtOrDefault(0) ?? "192.168.1.50";
var osdText = args.ElementAtOrDefault(1) ?? "Lobby";
// Defaults in order: max columns 2, max rows 2, column 1, row 1.
ushort[] wall = [2, 2, 1, 1];
// Arguments 2 to 5 overwrite the wall entries in order; fewer keep the defaults and extras are
// ignored, so "ip text 3" changes only max columns to 3. ushort.Parse throws on text that is not a
// number from 0 to 65535.
for (var i = 2; i < Math.Min(args.Length, 6); i++)
{
	wall[i - 2] = ushort.Parse(args[i]);
}

var decoder = new DecoderStandIn();
var driver = new VisionarySolutionsDecoderDriver(decoder);
driver.StreamChanged += (_, e) => Console.WriteLine($"StreamChanged {JsonSerializer.Serialize(e, json)}");
driver.VideoChanged += (_, e) => Console.WriteLine($"VideoChanged {JsonSerializer.Serialize(e, json)}");
driver.VideoWallChanged += (_, e) => Console.WriteLine($"VideoWallChanged {JsonSerializer.Serialize(e, json)}");
driver.VideoTimingChanged += (_, e) => Console.WriteLine($"VideoTimingChanged {JsonSerializer.Serialize(e, json)}");

driver.Register();
await Task.Delay(4000);
// a source signal reaches the decoder, as when a source is plugged into the encoder
decoder.VideoTiming = "Timing Table: Serial Number[0x000D] [1920]X[1080] [60]Hz\nHDCP: [On], HDCP 2.2\nSignal Type: HDMI";
Console.WriteLine($"SetEncoderIpAddress({encoderIpAddress}): {await driver.SetEncoderIpAddress(encoderIpAddress)}");
Console.WriteLine($"SetOsdText({osdText}): {await driver.SetOsdText(osdText)}");
Console.WriteLine($"ActivateVideoWall({string.Join(", ", wall)}): {await driver.ActivateVideoWall(wall[0], wall[1], wall[2], wall[3])}");
await Task.Delay(3000);
Console.WriteLine($"DeactivateVideoWall(): {await driver.DeactivateVideoWall()}");
await Task.Delay(3000);
driver.Unregister();
Log.CloseAndFlush();
