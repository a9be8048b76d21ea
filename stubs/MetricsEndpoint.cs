// Stand-in for the metrics service: listens on the loopback address given, prints each posted JSON body, answers 204.
using System.Net;

HttpListener listener = new HttpListener();
listener.Prefixes.Add(args[0]);
listener.Start();
while (true)
{
    HttpListenerContext context = await listener.GetContextAsync();
    Console.WriteLine(await new StreamReader(context.Request.InputStream).ReadToEndAsync());
    context.Response.StatusCode = 204;
    context.Response.Close();
}
