using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using Xunit;

// Every listener takes a Development address, so that no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Melsatix.Tests
{
    /// <summary>
    /// Headers is a copy, filled before the context's response is closed.
    /// </summary>
    public record ReceivedRequest(string Method, string Path, WebHeaderCollection Headers, string Body);

    /// <summary>
    /// A small server of the tests' own on one of the Development addresses: it records what arrives and answers with <see cref="Respond"/>.
    /// </summary>
    public sealed class TestListener : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();

        public TestListener(int port)
        {
            // The connection constants read OnlineServices once, in their static constructors.
            Environment.SetEnvironmentVariable("OnlineServices", "Development");
            listener.Prefixes.Add($"http://localhost:{port}/");
            listener.Start();
            // Start has already bound the port, so a request sent right after the constructor
            // returns is queued and not refused.
            Task.Run(Listen);
        }

        public List<ReceivedRequest> Requests { get; } = new List<ReceivedRequest>();

        /// <summary>
        /// The default leaves the answer at 200 with an empty body.
        /// </summary>
        public Action<HttpListenerResponse> Respond { get; set; } = response => { };

        private async Task Listen()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }

                using (var reader = new StreamReader(context.Request.InputStream))
                {
                    var headers = new WebHeaderCollection { context.Request.Headers };
                    // The request is recorded before Respond runs, so a Respond can read the
                    // request it is answering as the last entry.
                    Requests.Add(new ReceivedRequest(context.Request.HttpMethod, context.Request.Url.AbsolutePath, headers, reader.ReadToEnd()));
                }

                Respond(context.Response);
                // Close sends the answer. Because the request was recorded first, a client that
                // has its answer will always find its request in Requests.
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
