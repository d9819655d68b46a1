// Stands in for Dorrorel_Core.Interfaces.Communications of the maker's core library: only the members the decoder driver calls.
namespace Dorrorel_Core.Interfaces.Communications;

public interface IDorrorelCommunication
{
	event EventHandler<DataReceivedEventArgs>? DataReceived;
	bool IsConnected { get; }
	void Connect();
	void Disconnect();
	Task SendAsync(string message);
}

public class DataReceivedEventArgs : EventArgs
{
	public string String { get; init; } = "";
}
