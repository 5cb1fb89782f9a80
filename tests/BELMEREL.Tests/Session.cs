using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Xunit;

namespace BELMEREL.Tests
{
    /// <summary>
    /// Runs the program's own dll as a user does: command lines on its standard input, then the
    /// end of input, and its screen read back as the answers between the prompts.
    /// </summary>
    public static class Session
    {
        public const string Prompt = "(base)  dj|:apitools mac$ ";
        public const string Wrong = "参数错误,请重新输入";

        public static Process Start(string dll, string args, IDictionary<string, string> env)
        {
            var psi = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet",
                "\"" + Path.Combine(AppContext.BaseDirectory, dll) + "\" " + args)
            {
                RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
                StandardInputEncoding = new UTF8Encoding(false), StandardOutputEncoding = Encoding.UTF8
            };
            foreach (var e in env ?? new Dictionary<string, string>()) psi.Environment[e.Key] = e.Value;
            return Process.Start(psi);
        }

        /// <summary>One answer for each line typed, then the last prompt's empty one.</summary>
        public static string[] Run(string lines, IDictionary<string, string> env = null)
        {
            using var p = Start("BELMEREL.dll", "", env);
            p.StandardInput.Write(lines);
            p.StandardInput.Close();
            var stderr = p.StandardError.ReadToEndAsync();
            string output = p.StandardOutput.ReadToEnd();
            Assert.True(p.WaitForExit(60000));
            Assert.Equal("", stderr.Result);
            Assert.Equal(0, p.ExitCode);
            return output.Split(Prompt).Skip(1).Select(a => a.TrimEnd('\n', ' ')).ToArray();
        }
    }

    /// <summary>The stand-in server on a free loopback port, and the three settings at it.</summary>
    public class StubFixture : IDisposable
    {
        public Dictionary<string, string> Env;
        readonly Process stub;

        public StubFixture()
        {
            int port = FreePort();
            stub = Session.Start("ApiStub.dll", port.ToString(), null);
            Assert.StartsWith("listening", stub.StandardOutput.ReadLine());
            string host = "http://127.0.0.1:" + port;
            Env = new Dictionary<string, string>
            {
                ["HB_URL"] = host + "/api/General/PostSDW",
                ["NK_URL"] = host + "/api/v2",
                ["YJ_URL"] = host + "/api/ds/v1/receive/subscribe"
            };
        }

        public static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        public void Dispose()
        {
            stub.Kill();
            stub.Dispose();
        }
    }

    [CollectionDefinition("stub")]
    public class StubCollection : ICollectionFixture<StubFixture> { }
}
