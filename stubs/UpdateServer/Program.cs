// Stand-in for the program's update server and its three word services, which can't be had
// here. It listens on 127.0.0.1 and is used as the HTTP proxy (http_proxy), so it answers for
// every host the program names:
//   updates.example/qStudyAid/bibles.php   the table of data files, and the zips it lists; over
//                                          https only, with the certificate given as the second
//                                          argument (made by the script tls beside this file)
//   Define?word=                           the Aonaware dictionary service
//   syno.php, defs.php                     the Stands4 services
//   /api/2/<key>/<word>/                   the BigHugeLabs thesaurus
// At start it builds Bibles.db, Concordance.db and Dictionary.db from the SQL in data/ and zips
// each; the word services answer from data/words.txt.
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;

namespace UpdateServer
{
    public static class Program
    {
        private static readonly string[] Files = { "Bibles", "Concordance", "Dictionary" };
        private static string dataFolder;
        private static string servedFolder;
        private static readonly Dictionary<string, string[]> words = new Dictionary<string, string[]>();
        private static string table;
        private static X509Certificate2 certificate;

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8765;
            if (args.Length > 1)
                certificate = new X509Certificate2(args[1], "");
            dataFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");
            servedFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "served");
            Directory.CreateDirectory(servedFolder);

            StringBuilder rows = new StringBuilder("<HTML><BODY><TABLE>\n<TR><TH>File</TH><TH>FileName</TH><TH>HASH</TH><TH>URL</TH></TR>\n");
            int id = 1;
            foreach (string name in Files)
            {
                string db = BuildDatabase(name);
                string zip = Path.Combine(servedFolder, name + ".zip");
                File.Delete(zip);
                using (ZipArchive archive = ZipFile.Open(zip, ZipArchiveMode.Create))
                    archive.CreateEntryFromFile(db, name + ".db");
                string url = "https://updates.example/qStudyAid/" + name + ".zip";
                rows.Append("<TR><TD>" + id++ + "</TD><TD>" + name + ".db</TD><TD>" + Md5(db) + "</TD><TD>" + url + "</TD></TR>\n");
                rows.Append("<TR><TD>" + id++ + "</TD><TD>" + name + ".zip</TD><TD>" + Md5(zip) + "</TD><TD>" + url + "</TD></TR>\n");
            }
            table = rows.Append("</TABLE></BODY></HTML>\n").ToString();

            foreach (string line in File.ReadAllLines(Path.Combine(dataFolder, "words.txt")))
            {
                string[] fields = line.Split('|');
                if (fields.Length == 5)
                    words[fields[0].ToLowerInvariant()] = fields;
            }

            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("Listening on 127.0.0.1:" + port);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        private static string BuildDatabase(string name)
        {
            string db = Path.Combine(servedFolder, name + ".db");
            File.Delete(db);
            SQLiteConnection.CreateFile(db);
            using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + db))
            {
                connection.Open();
                foreach (string script in Directory.GetFiles(dataFolder, name + "*.sql").OrderBy(f => f.Length))
                {
                    using (SQLiteCommand command = new SQLiteCommand(File.ReadAllText(script), connection))
                        command.ExecuteNonQuery();
                }
            }
            return db;
        }

        private static string Md5(string file)
        {
            using (MD5 md5 = MD5.Create())
                return string.Concat(md5.ComputeHash(File.ReadAllBytes(file)).Select(b => b.ToString("x2")));
        }

        /// <summary>Answers the requests of one connection until the client closes it.</summary>
        private static void Serve(TcpClient client)
        {
            using (client)
            {
                Stream stream = client.GetStream();
                StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                bool secure = false;
                string request;
                while (!string.IsNullOrEmpty(request = reader.ReadLine()))
                {
                    while (!string.IsNullOrEmpty(reader.ReadLine())) { }

                    // An https request comes as CONNECT; the rest of the connection is TLS, with
                    // the stand-in's certificate for the host.
                    if (request.StartsWith("CONNECT "))
                    {
                        byte[] established = Encoding.ASCII.GetBytes("HTTP/1.1 200 Connection established\r\n\r\n");
                        stream.Write(established, 0, established.Length);
                        SslStream tls = new SslStream(stream);
                        try
                        {
                            tls.AuthenticateAsServer(certificate);
                        }
                        catch (Exception)
                        {
                            return;
                        }
                        stream = tls;
                        secure = true;
                        reader = new StreamReader(stream, Encoding.ASCII);
                        continue;
                    }

                    string[] parts = request.Split(' ');
                    string target = parts.Length > 1 ? parts[1] : "/";
                    Uri uri = new Uri(target.StartsWith("http") ? target : "http://localhost" + target);
                    Console.WriteLine(uri);
                    byte[] body = Answer(uri, secure, out string type, out int status);
                    byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + (status == 200 ? " OK" : " Not Found") +
                        "\r\nContent-Type: " + type + "\r\nContent-Length: " + body.Length + "\r\n\r\n");
                    stream.Write(head, 0, head.Length);
                    stream.Write(body, 0, body.Length);
                }
            }
        }

        private static byte[] Answer(Uri uri, bool secure, out string type, out int status)
        {
            string path = uri.AbsolutePath;
            // Only the word parameter is read here, so the uid and tokenid that the Stands4
            // services require are ignored and any values pass.
            string word = Query(uri, "word");
            type = "text/xml; charset=utf-8";
            status = 200;
            if (path.EndsWith("/bibles.php") && secure)
            {
                type = "text/html";
                return Encoding.ASCII.GetBytes(table);
            }
            if (path.EndsWith(".zip") && Files.Contains(Path.GetFileNameWithoutExtension(path)) && secure)
            {
                type = "application/zip";
                return File.ReadAllBytes(Path.Combine(servedFolder, Path.GetFileName(path)));
            }
            if (path.StartsWith("/api/2/"))
            {
                // The key, the path segment before the word, is skipped and never checked, whereas
                // the BigHugeLabs API answers an error status for a key it does not accept.
                word = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Skip(3).Select(Uri.UnescapeDataString).FirstOrDefault();
                type = "text/plain";
            }
            else if (!path.EndsWith("/Define") && !path.EndsWith("/syno.php") && !path.EndsWith("/defs.php"))
            {
                status = 404;
                return new byte[0];
            }

            // For an /api/2/ path, a word missing from words.txt gets status 200 with an empty
            // body here, while the BigHugeLabs thesaurus answers 404 Not Found for a word it has
            // no data for.
            if (word == null || !words.TryGetValue(word.ToLowerInvariant(), out string[] entry))
                return new byte[0];
            string term = XmlText(word), definition = XmlText(entry[1]), part = entry[2];
            string[] synonyms = entry[3].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            string[] antonyms = entry[4].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            string answer;
            if (path.StartsWith("/api/2/"))
            {
                answer = string.Concat(synonyms.Select(s => part + "|syn|" + s + "\n")) + string.Concat(antonyms.Select(s => part + "|ant|" + s + "\n"));
            }
            else if (path.EndsWith("/Define"))
            {
                answer = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<WordDefinition xmlns=\"http://services.aonaware.com/webservices/\">\n" +
                    "<Word>" + term + "</Word>\n<Definitions>\n<Definition>\n<Word>" + term + "</Word>\n" +
                    "<Dictionary>\n<Id>sample</Id>\n<Name>Sample Dictionary</Name>\n</Dictionary>\n" +
                    "<WordDefinition>" + definition + "</WordDefinition>\n</Definition>\n</Definitions>\n</WordDefinition>\n";
            }
            else
            {
                answer = "<?xml version=\"1.0\" encoding=\"ISO-8859-1\"?>\n<results><result><term>" + term + "</term><definition>" + definition + "</definition>" +
                    (path.EndsWith("/syno.php") ? "<partofspeech>" + part + "</partofspeech><synonyms>" + string.Join(",", synonyms) +
                    "</synonyms><antonyms>" + string.Join(",", antonyms) + "</antonyms>" : "") + "</result></results>\n";
            }
            return Encoding.UTF8.GetBytes(answer);
        }

        /// <summary>Escapes only what XML text needs: ampersands and angle brackets.</summary>
        private static string XmlText(string text)
        {
            return text.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;");
        }

        private static string Query(Uri uri, string name)
        {
            foreach (string pair in uri.Query.TrimStart('?').Split('&'))
            {
                string[] parts = pair.Split(new[] { '=' }, 2);
                if (parts.Length == 2 && parts[0] == name)
                    return Uri.UnescapeDataString(parts[1]);
            }
            return null;
        }
    }
}
