using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

public class AdTests
{
	/// <summary>
	/// Only files under this path are served; any other path gets a 404 with an empty body.
	/// </summary>
	const string AdPath = "/nihilumbra_ad/computer/";

	// The ad server on this machine: a small HTTP server on 127.0.0.1 (a free port) reached as http_proxy, serving files
	// by name. (HttpListener answers a proxy's request for another host only when it listens on every interface.)
	sealed class AdServer : IDisposable
	{
		readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();
		public readonly List<string> Requested = new List<string>();

		public AdServer(string info, byte[] idle = null, byte[] push = null)
		{
			files["info.xml"] = Encoding.UTF8.GetBytes("<ad>" + info + "</ad>");
			if (idle != null) files["texture_idle.png"] = idle;
			if (push != null) files["texture_push.png"] = push;
			listener.Start();
			Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
			Serve();
		}

		// A request a connection: "GET http://<ad server>/<path> HTTP/1.1" and its headers, then the answer
		async void Serve()
		{
			try
			{
				while (true)
				{
					using TcpClient client = await listener.AcceptTcpClientAsync();
					NetworkStream stream = client.GetStream();
					StreamReader reader = new StreamReader(stream, Encoding.ASCII);
					// A proxy request line carries the absolute URI; only its path is kept,
					// whatever the host.
					string path = new Uri((await reader.ReadLineAsync()).Split(' ')[1]).AbsolutePath;
					while (!string.IsNullOrEmpty(await reader.ReadLineAsync())) { }
					// Locked: the list is filled by the serving loop while the test reads it.
					lock (Requested) Requested.Add(path);
					byte[] body = null;
					bool found = path.StartsWith(AdPath) && files.TryGetValue(path.Substring(AdPath.Length), out body);
					body = found ? body : new byte[0];
					await stream.WriteAsync(Encoding.ASCII.GetBytes((found ? "HTTP/1.1 200 OK" : "HTTP/1.1 404 Not Found")
						+ "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n"));
					await stream.WriteAsync(body);
				}
			}
			catch (Exception) { } // stopped
		}

		public void Dispose()
		{
			Environment.SetEnvironmentVariable("http_proxy", null);
			listener.Stop();
		}
	}

	/// <summary>
	/// The port is released at once, so a connection to it is refused.
	/// </summary>
	static int FreePort()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return port;
	}

	// The engine stand-in reads a PNG's size from its header
	static byte[] Png(int width, int height)
	{
		byte[] png = { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10, 0, 0, 0, 13, (byte)'I', (byte)'H', (byte)'D', (byte)'R', 0, 0, 0, 0, 0, 0, 0, 0, 8, 6, 0, 0, 0 };
		// Sizes are big-endian ints at bytes 16 and 20; only the low byte is set, so each must be
		// under 256.
		png[19] = (byte)width;
		png[23] = (byte)height;
		return png;
	}

	// Frames until the condition holds, for at most 10 seconds
	static void FramesUntil(Func<bool> condition)
	{
		Stopwatch clock = Stopwatch.StartNew();
		// The sleep gives the background downloads time between frames; the final assert fails the
		// test on timeout.
		while (!condition() && clock.Elapsed.TotalSeconds < 10)
		{
			Host.Frame();
			Thread.Sleep(5);
		}
		Assert.True(condition());
	}

	const string Ad = "<currentversion>1</currentversion><showad>true</showad><sizex>100</sizex><sizey>40</sizey>"
		+ "<positionx>20</positionx><positiony>10</positiony><alignment>BottomRight</alignment><adurl>http://ads.example/game</adurl>";

	[Fact]
	public void TheHouseAdShowsWhereItsInfoSaysAndTheSecondTapOpensIt()
	{
		using AdServer server = new AdServer(Ad, Png(64, 32), Png(64, 33));
		GameHost.Boot(GameHost.NewDataFolder());
		VD_HudButtonInternetAd ad = (VD_HudButtonInternetAd)VD_HudManager.Instance.GetHudElement("InternetAdButton");
		Renderer renderer = ad.GetComponent<Renderer>();
		FramesUntil(() => renderer.enabled);

		// Downloads finish in any order; sorted, the three paths compare in this order.
		server.Requested.Sort();
		Assert.Equal(new[] { AdPath + "info.xml", AdPath + "texture_idle.png", AdPath + "texture_push.png" }, server.Requested);
		Assert.Equal(HudAlignment.BottomRight, ad.alignment);
		// the quad, in HUD coordinates from the bottom left: 20 from the right edge, 10 above the bottom
		Assert.Equal(VD_HudManager.Instance.halfHudSize.x * 2f - 50f - 20f, ad.quad.center.x, 3);
		Assert.Equal(20f + 10f, ad.quad.center.y, 3);
		Assert.Equal((100f, 40f), (ad.quad.width, ad.quad.height));
		Assert.Equal(32, renderer.sharedMaterial.mainTexture.height);
		// The first tap only swaps to the pressed texture (height 33); the second opens the ad's
		// URL.
		PurchaseTests.Tap("InternetAdButton");
		Assert.Equal(33, renderer.sharedMaterial.mainTexture.height);
		Assert.Empty(Host.OpenedUrls);
		PurchaseTests.Tap("InternetAdButton");
		Assert.Equal(new[] { "http://ads.example/game" }, Host.OpenedUrls);
		Assert.Empty(Host.LoggedErrors);
	}

	[Fact]
	public void NoAdWhenItsInfoTurnsItOffOrThereIsNoServer()
	{
		using (AdServer server = new AdServer(Ad.Replace("<showad>true", "<showad>false"), Png(64, 32), Png(64, 33)))
		{
			GameHost.Boot(GameHost.NewDataFolder());
			FramesUntil(() => !VD_GameWorldManager.Instance.internetAdLoader.IsLoading());
			GameHost.Frames(2);
			Assert.False(VD_HudManager.Instance.GetHudElement("InternetAdButton").GetComponent<Renderer>().enabled);
		}
		// nothing listens on the proxy's port
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + FreePort());
		try
		{
			GameHost.Boot(GameHost.NewDataFolder());
			FramesUntil(() => !VD_GameWorldManager.Instance.internetAdLoader.IsLoading());
			GameHost.Frames(2);
			Assert.False(VD_HudManager.Instance.GetHudElement("InternetAdButton").GetComponent<Renderer>().enabled);
			Assert.Empty(Host.LoggedErrors);
		}
		finally
		{
			// Cleared so later tests do not go to the dead port.
			Environment.SetEnvironmentVariable("http_proxy", null);
		}
	}

	// A loader of its own, pumped until its downloads are over
	static InternetAdInfo Load()
	{
		VD_InternetAdLoader loader = new VD_InternetAdLoader();
		loader.Initialize(null, null);
		FramesUntil(() => { loader.Update(); return !loader.IsLoading(); });
		return loader.adInfo;
	}

	[Fact]
	public void AdInfoIsReadTagByTagAndStopsAtAnAdTurnedOffOrABadTag()
	{
		Host.Reset();
		GameHost.Frames(4);
		// the server's 2.5, read on a device whose numbers take a decimal comma
		CultureInfo culture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("es-ES");
		try
		{
			using AdServer server = new AdServer(Ad.Replace("BottomRight", "TopRight").Replace(">20<", ">2.5<"), Png(8, 8), Png(8, 9));
			InternetAdInfo info = Load();
			Assert.Equal((1, true, 100, 40, 2.5f, 10f, HudAlignment.TopRight, "http://ads.example/game", 8, 9),
				(info.currentVersion, info.showAd, info.sizeX, info.sizeY, info.positionX, info.positionY, info.hudAlignment, info.adURL, info.textureIdle.height, info.texturePush.height));
		}
		finally
		{
			CultureInfo.CurrentCulture = culture;
		}
		// turned off first: the rest is not read, no texture is fetched
		using (AdServer server = new AdServer("<showad>false</showad>" + Ad))
		{
			InternetAdInfo info = Load();
			// Version -1 and size 0 show reading stopped at showad; the one request is info.xml.
			Assert.Equal((false, -1, 0), (info.showAd, info.currentVersion, info.sizeX));
			Assert.Single(server.Requested);
		}
		// a tag without its value: the info is not taken, no texture is fetched
		using (AdServer server = new AdServer("<currentversion>2</currentversion><sizex></sizex><sizey>40</sizey>"))
		{
			InternetAdInfo info = Load();
			// sizey 40 stays 0: reading stopped at the empty sizex.
			Assert.Equal(0, info.sizeY);
			Assert.Single(server.Requested);
		}
	}
}
