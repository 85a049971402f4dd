/*
 * The business layer's own rules: translations applied by name, the "$1" messages, the event bus,
 * the HTTP transport's failure path and the server ping.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using WELVORIO.ApiServices;
using WELVORIO.ApiServices.Api;
using WELVORIO.ApiServices.Resources;
using WELVORIO.Languages;
using WELVORIO.Logger;
using WELVORIO.Utilities;
using WELVORIO.Utilities.EventManagement;
using Xunit;

namespace WELVORIO.Tests
{
    public class BusinessLayerTests
    {
        [Fact]
        public void SetLanguage_PutsKnownNumbersOnTheirPropertiesAndSkipsUnknownOnes()
        {
            var language = new Language();
            // CommonDI gets null for its first two arguments; SetLanguage only writes to the
            // Language instance passed third.
            var commonDI = new CommonDI(null, null, language);

            // Word 9999 matches no AppWords value and is skipped; the "$1" message becomes a
            // template that PleaseEnterPort fills with the Port label.
            commonDI.SetLanguage(
                new List<TranslateWordResource>
                {
                    new TranslateWordResource { WordNr = (int)AppWords.Login, WordDescr = "Aanmelden" },
                    new TranslateWordResource { WordNr = 9999, WordDescr = "nothing" }
                },
                new List<TranslateMessResource>
                {
                    new TranslateMessResource { MessNr = (int)Messages.PleaseEnterData, Descr = "Vul $1 in" }
                });

            Assert.Equal("Aanmelden", language.Login);
            Assert.Equal("Vul Port in", language.PleaseEnterPort);
            // Password was not in the list, so it keeps its English default.
            Assert.Equal("Password", language.Password);
        }

        [Fact]
        public void Language_TemplatedMessagesFollowTheirLabels()
        {
            var language = new Language();
            // Templated messages join a template with a label: "Please enter" with the IP address
            // label, "Unable to connect" with the server label.
            Assert.Equal("Please enter IP address", language.PleaseEnterIPAddress);
            Assert.Equal("Please select Type", language.PleaseSelectLeaveType);
            Assert.Equal("Unable to connect to Server", language.ServerIsNotReachable);

            // Changing Server and UnableToConnect after construction changes ServerIsNotReachable
            // at once, so the message is built on each read; ConnectionIsNotAvailable uses the
            // same UnableToConnect template with "Internet".
            language.Server = "de server";
            language.UnableToConnect = "Geen verbinding met $1";
            Assert.Equal("Geen verbinding met de server", language.ServerIsNotReachable);
            Assert.Equal("Geen verbinding met Internet", language.ConnectionIsNotAvailable);
        }

        [Fact]
        public void EventBus_DeliversToTheExactTypeUntilUnsubscribed()
        {
            // Delivery happens off the test thread, so the semaphore counts deliveries and each
            // wait bounds how long the test blocks.
            var bus = new SystemEventBus(new Log());
            var received = new List<object>();
            var delivered = new SemaphoreSlim(0);
            Action<string> onText = s => { lock (received) received.Add(s); delivered.Release(); };
            Action<object> onObject = o => { lock (received) received.Add(o); delivered.Release(); };
            // Both handlers subscribe, but a string reaches only the Action<string>; the
            // Action<object> handler gets nothing because delivery goes to the exact type.
            bus.Subscribe(onText);
            bus.Subscribe(onObject);

            bus.Publish("first");
            // The first delivery is awaited before unsubscribing, so "first" cannot race the
            // unsubscribe.
            Assert.True(delivered.Wait(5000));
            bus.Unsubscribe(onText);
            bus.Publish("second");

            // No release within 300 ms means "second" reached no handler, and the list holds only
            // "first".
            Assert.False(delivered.Wait(300));
            Assert.Equal(new object[] { "first" }, received);
        }

        [Fact]
        public async Task Api_ClosedPortGivesFailureWithMessage()
        {
            var api = new WELVORIOApi(null);

            // Nothing listens on a freshly freed port, so the request fails at connect and the
            // response carries no result but an error text.
            var response = await api.ExecuteAsync<CheckApiResource>(new CustomRequest("/BelraRa/rest/_oeping", HttpMethod.Get), "127.0.0.1", AppSession.FreePort().ToString());

            Assert.False(response.IsSuccess);
            Assert.Null(response.Response);
            Assert.False(string.IsNullOrEmpty(response.ErrorMessage));
        }

        [Fact]
        public async Task CheckApi_FallsBackToTheSecondPathAndPingsTheCachedPathAgain()
        {
            using (var server = new PingListener("/BelraRa/rest/BelraRaService/_oeping"))
            {
                // CheckAPICurrent is static and shared by the process, so it is reset to make the
                // first call try the paths from the beginning.
                ServiceConstants.CheckAPICurrent = null;
                var service = new WELVORIOApiService(new WELVORIOApi(null), null, null);

                // The listener answers only the second path; the first call falls back to it and
                // caches it in CheckAPICurrent.
                Assert.True(await service.CheckApi("127.0.0.1", server.Port));
                Assert.Equal("/BelraRa/rest/BelraRaService/_oeping", ServiceConstants.CheckAPICurrent);
                Assert.True(await service.CheckApi("127.0.0.1", server.Port));
                // Pings counts only hits on the answered path, one per call, so the second call
                // went straight to the cached path.
                Assert.Equal(2, server.Pings);
                // A port with no listener gives false even with a path cached.
                Assert.False(await service.CheckApi("127.0.0.1", AppSession.FreePort().ToString()));
            }
        }

        /// <summary>
        /// Answers a ping on one path only; every other path gets 404.
        /// </summary>
        private class PingListener : IDisposable
        {
            /// <summary>
            /// The listener serves the loopback prefix built from a free port, with the trailing
            /// slash HttpListener prefixes need.
            /// </summary>
            private readonly HttpListener _listener = new HttpListener();
            private readonly string _path;

            public string Port { get; }
            public int Pings { get; private set; }

            public PingListener(string path)
            {
                _path = path;
                Port = AppSession.FreePort().ToString();
                _listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
                _listener.Start();
                // Serve runs on the thread pool and loops while the listener is open; Dispose
                // closes it.
                Task.Run(Serve);
            }

            private async Task Serve()
            {
                while (_listener.IsListening)
                {
                    var context = await _listener.GetContextAsync();
                    // Only the path is compared, so the host and any query string play no part.
                    if (context.Request.Url.AbsolutePath == _path)
                    {
                        Pings++;
                        // The body is the JSON shape the ping check reads, with PingStatus set to
                        // true.
                        var body = Encoding.UTF8.GetBytes("{\"response\":{\"AppServerStatus\":{\"PingStatus\":true}}}");
                        context.Response.OutputStream.Write(body, 0, body.Length);
                    }
                    else
                    {
                        context.Response.StatusCode = 404;
                    }
                    // Closing sends the response, whether it carries the body or only the 404
                    // status.
                    context.Response.Close();
                }
            }

            public void Dispose()
            {
                // Closing stops listening, which ends the Serve loop.
                _listener.Close();
            }
        }
    }
}
