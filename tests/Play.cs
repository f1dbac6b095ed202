using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game through the player. Begin starts at the splash scene, with no activation server
/// answering, and then loads the scene under test itself, behind the activation check.
/// </summary>
public abstract class Play : IDisposable
{
    static HttpListener server;

    protected Play()
    {
        Host.Reset();
        Host.exceptions.Clear();
        PlayerPrefs.DeleteAll();
        NoServer();
    }

    public void Dispose()
    {
        Assert.Empty(Host.exceptions);
    }

    protected static void Begin(string scene, Action prefs = null)
    {
        prefs?.Invoke();
        Game.Load("Start");
        Game.Do("wait 5.1");
        Game.Load(scene);
    }

    protected static void Do(params string[] commands)
    {
        foreach (string c in commands) Game.Do(c);
    }

    protected static string Show() { return Game.Do("show"); }

    protected static void NoServer()
    {
        Environment.SetEnvironmentVariable("ARGARBAGE_SERVICE_IP", "http://127.0.0.1:" + FreePort() + "/");
    }

    /// <summary>Points the game at the activation stand-in, started once.</summary>
    protected static void StandIn()
    {
        if (server == null) server = ActivationServer.Start(FreePort());
        Environment.SetEnvironmentVariable("ARGARBAGE_SERVICE_IP", server.Prefixes.First());
    }

    static int FreePort()
    {
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    protected static GameObject Obj(string name) { return Host.Objects.First(o => o.name == name); }
    protected static T Get<T>(string name) { return Obj(name).GetComponent<T>(); }
    protected static bool Open(string name) { return Obj(name).activeInHierarchy && Obj(name).transform.localScale.x == 1; }
}
