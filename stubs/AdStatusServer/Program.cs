// Replacement for the maker's ad-status endpoint that GDK_SplashScreen posts to. It listens on
// 127.0.0.1 and takes the splash screen's form POST (signature, bundleId, version, platform) as the
// game's HTTP_PROXY, so any URL is answered: {"showAds":N,"showCrossPromoAds":N} from the records file
// by bundleId, or "Invalid bundle id" where there is no record.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using System.Web;

public static class AdStatusServer
{
	public record AdStatus(int showAds, int showCrossPromoAds);

	public static void Main(string[] args)
	{
		Serve(int.Parse(args[0]), Path.Combine(AppContext.BaseDirectory, "records.json"));
		Console.WriteLine("Ad-status server on 127.0.0.1:" + args[0]);
		Thread.Sleep(Timeout.Infinite);
	}

	/// <summary>Serves in the background until the returned listener is stopped.</summary>
	public static TcpListener Serve(int port, string recordsPath)
	{
		var records = JsonSerializer.Deserialize<Dictionary<string, AdStatus>>(File.ReadAllText(recordsPath));
		var listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Task.Run(async () =>
		{
			while (true)
			{
				TcpClient client;
				try { client = await listener.AcceptTcpClientAsync(); }
				catch (Exception) { return; }
				_ = Task.Run(() => Answer(client, records));
			}
		});
		return listener;
	}

	static void Answer(TcpClient client, Dictionary<string, AdStatus> records)
	{
		using (client)
		{
			try
			{
				var stream = client.GetStream();
				var reader = new StreamReader(stream, Encoding.Latin1);
				string requestLine = reader.ReadLine();
				int length = 0;
				for (string line = reader.ReadLine(); !string.IsNullOrEmpty(line); line = reader.ReadLine())
				{
					if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
						length = int.Parse(line.Substring(15).Trim());
				}
				var body = new char[length];
				reader.ReadBlock(body, 0, length);
				string bundleId = HttpUtility.ParseQueryString(new string(body))["bundleId"];
				string answer = bundleId != null && records.TryGetValue(bundleId, out AdStatus status)
					? JsonSerializer.Serialize(status) : "Invalid bundle id";
				Console.WriteLine(requestLine + " bundleId=" + bundleId + " -> " + answer);
				byte[] content = Encoding.UTF8.GetBytes(answer);
				byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/plain\r\nContent-Length: "
					+ content.Length + "\r\nConnection: close\r\n\r\n");
				stream.Write(head);
				stream.Write(content);
			}
			catch (Exception e)
			{
				Console.WriteLine("Bad request: " + e.Message);
			}
		}
	}
}
