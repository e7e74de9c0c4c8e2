/*
 * Starts the interpreter's HTTP listener on a free loopback port and fetches a workspace variable
 * through the client function. A raw XML post pauses the listener, after which it drops its URL
 * and refuses posts. It is then resumed and the variable fetched again, and the listener is
 * stopped whatever happens.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using AlbeTix.Common;
using AlbeTix.Common.Session;
using BrideTo.Data;

namespace BrideTo.Core.Tests;

/// <summary>⎕HTLS: the interpreter's HTTP listener on 127.0.0.1, asked through ⎕HTLC and by a plain HTTP post.</summary>
public class HtlsTests
{
    private static Aval V(params object[] items) => new(items.Select(o => o as Aval ?? Aval.MakeChars((string)o)).ToArray());

    [Fact]
    public void ListenerAnswersRequestsAndAClientPausesIt()
    {
        var apl = new Apl((IServiceLocator)null) { aplSysState = new PortableAplSysState() };
        apl.PutVar("X", new Aval(new[] { 3, 1, 4 }), Who.Session);
        // Port 0 lets the system pick a free port; the probe listener stops at once so the
        // interpreter can take that port.
        var free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        string url = $"http://127.0.0.1:{((IPEndPoint)free.LocalEndpoint).Port}/";
        free.Stop();

        Assert.Contains(url, Quad.HTLS(apl, null, V("Listen", url)).GetString());
        try
        {
            // The server starts on a task of its own: a request after a start waits until it answers.
            int[] GetX()
            {
                Aval got = null;
                // Polls up to 100 times, 50 ms apart, while the reply has fewer than three items;
                // its second item holds the variable's values.
                for (int i = 0; i < 100 && (got = Quad.HTLC(apl, Aval.MakeChars(url), V("GetVar", "X"))).Nelm < 3; i++) Thread.Sleep(50);
                return got.Pick(2).IntValues;
            }
            Assert.Equal([3, 1, 4], GetX());

            string pause = Quad.HtlInputData.SerializeToXML(new() { htlClientId = "", htlAction = "Pause", htlActionArgs = new Aval(0) });
            using var http = new HttpClient();
            var answer = http.PostAsync(url, new StringContent(pause, Encoding.UTF8, "application/xml")).Result;
            Assert.False(Quad.HtlOutputData.DeSerializeFromXML(answer.Content.ReadAsStringAsync().Result).htlHasError);
            // Waits until the first item of UrlInfo is empty, which shows that the pause took
            // effect.
            for (int i = 0; i < 100 && Quad.HTLS(apl, null, Aval.MakeChars("UrlInfo")).Pick(1).Shape[0] > 0; i++) Thread.Sleep(50);
            Assert.Equal(0, Quad.HTLS(apl, null, Aval.MakeChars("UrlInfo")).Pick(1).Shape[0]);
            // While the listener is paused, the same post fails and the client raises an
            // exception.
            Assert.ThrowsAny<Exception>(() => http.PostAsync(url, new StringContent(pause, Encoding.UTF8, "application/xml")).Result);

            Assert.Contains("Resumed", Quad.HTLS(apl, null, Aval.MakeChars("Resume")).GetString());
            Assert.Equal([3, 1, 4], GetX());
        }
        finally
        {
            Quad.HTLS(apl, null, Aval.MakeChars("Stop"));
        }
    }
}
