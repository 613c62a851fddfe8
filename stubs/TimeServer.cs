// Stand-in for the time server zaixianjl asks for the day (time.asp): a loopback HTTP server that answers any GET
// with "nyear=YYYY;nmonth=M;nday=D" from this machine's clock. Point WWW at it with the http_proxy setting.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public static class TimeServer
{
	// Starts the server on a free loopback port and returns its address
	public static string Start()
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		Task.Run(() => Serve(listener));
		return "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
	}

	static async Task Serve(TcpListener listener)
	{
		while (true)
		{
			using (TcpClient client = await listener.AcceptTcpClientAsync())
			using (NetworkStream stream = client.GetStream())
			{
				StreamReader reader = new StreamReader(stream, Encoding.ASCII);
				while (!string.IsNullOrEmpty(await reader.ReadLineAsync()))
				{
				}
				DateTime now = DateTime.Now;
				string body = "nyear=" + now.Year + ";nmonth=" + now.Month + ";nday=" + now.Day;
				byte[] answer = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/plain\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n" + body);
				await stream.WriteAsync(answer, 0, answer.Length);
			}
		}
	}
}
