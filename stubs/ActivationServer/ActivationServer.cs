// Stand-in for the activation (licence) server, on 127.0.0.1 at the port given as argument. It always
// refuses: queryActivatedState answers that activation is required ("on"), and GetQRCodeInfo answers
// "no_data" to every code.
using System.Net;
using System.Text;

public static class ActivationServer
{
    public static void Main(string[] args)
    {
        Start(int.Parse(args[0]));
        Console.WriteLine("activation stand-in on http://127.0.0.1:" + args[0] + "/");
        Thread.Sleep(Timeout.Infinite);
    }

    public static HttpListener Start(int port)
    {
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        new Thread(() =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext c;
                try { c = listener.GetContext(); } catch (HttpListenerException) { return; } catch (ObjectDisposedException) { return; }
                string path = c.Request.Url.AbsolutePath;
                string answer = path == "/QRcodeActive/api/qrcode/queryActivatedState" ? "on"
                    : path == "/QRcodeActive/api/qrcode/GetQRCodeInfo" ? "no_data" : null;
                c.Response.StatusCode = answer == null ? 404 : 200;
                byte[] body = Encoding.UTF8.GetBytes(answer ?? "not found");
                c.Response.OutputStream.Write(body, 0, body.Length);
                c.Response.Close();
            }
        }) { IsBackground = true }.Start();
        return listener;
    }
}
