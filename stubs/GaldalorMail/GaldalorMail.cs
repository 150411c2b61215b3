// Stand-in for the mail server that takes the GALDALOR plug-in's log mails (SendLogsByEmail, the
// MailServerName/MailServerPort settings); the real one is outside the product. A plain SMTP peer
// on loopback that keeps each message it receives as an .eml file in a folder.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GaldalorMail
{
    public class MailStandIn : IDisposable
    {
        readonly TcpListener m_listener;
        int m_count;

        public MailStandIn(int port, string folder)
        {
            Folder = folder;
            Directory.CreateDirectory(folder);
            m_listener = new TcpListener(IPAddress.Loopback, port);
            m_listener.Start();
            new Thread(Listen) { IsBackground = true, Name = "Mail stand-in" }.Start();
        }

        public string Folder { get; private set; }

        public void Dispose() { m_listener.Stop(); }

        void Listen()
        {
            while (true)
            {
                TcpClient client;
                try { client = m_listener.AcceptTcpClient(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ => Converse(client));
            }
        }

        void Converse(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            using (StreamReader reader = new StreamReader(stream, Encoding.ASCII))
            using (StreamWriter writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true })
            {
                writer.WriteLine("220 localhost GALDALOR mail stand-in");
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    string command = line.Length < 4 ? line.ToUpperInvariant() : line.Substring(0, 4).ToUpperInvariant();
                    if (command == "QUIT") { writer.WriteLine("221 Bye"); return; }
                    if (command == "DATA")
                    {
                        writer.WriteLine("354 End data with <CR><LF>.<CR><LF>");
                        StringBuilder message = new StringBuilder();
                        while ((line = reader.ReadLine()) != null && line != ".")
                            message.Append(line.StartsWith("..") ? line.Substring(1) : line).Append("\r\n");
                        string name = string.Format("{0:yyyyMMdd_HHmmss}_{1}.eml", DateTime.UtcNow, Interlocked.Increment(ref m_count));
                        File.WriteAllText(Path.Combine(Folder, name), message.ToString());
                        Console.WriteLine("Received {0}", name);
                        writer.WriteLine("250 OK");
                    }
                    else if (command == "EHLO" || command == "HELO") writer.WriteLine("250 localhost");
                    else if (command == "MAIL" || command == "RCPT" || command == "RSET" || command == "NOOP") writer.WriteLine("250 OK");
                    else writer.WriteLine("502 Command not implemented");
                }
            }
        }
    }

    static class Program
    {
        /// <summary>GaldalorMail [port [folder]]: serves until Enter is pressed or the process ends.</summary>
        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 2525;
            string folder = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Mail");
            using (new MailStandIn(port, folder))
            {
                Console.WriteLine("GALDALOR mail stand-in on 127.0.0.1:{0}, messages in {1}", port, folder);
                if (Console.In.ReadLine() == null) Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
