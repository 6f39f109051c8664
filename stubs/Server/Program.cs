// Stand-in for the company back end, which can't be had here: the JSON API under /App/api/ that the
// repositories of melnetra.xamarin.DataAccesses call, and the SOAP ServiceLanguage.asmx that
// ControlAccess downloads its language tables from. Bound to 127.0.0.1 only; state lives while it runs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using System.Xml.Serialization;
using melnetra.xamarin.Domains;
using melnetra.xamarin.Domains.Models;
using Newtonsoft.Json;

namespace Server
{
    public class Program
    {
        // Usage: Server PORT [SEED]; port 0 takes a free one. Ends on stdin EOF or Ctrl-C.
        public static int Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 0;
            string seedPath = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "seed.json");
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            var backEnd = new BackEnd(JsonConvert.DeserializeObject<Seed>(File.ReadAllText(seedPath)));
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            Console.WriteLine($"http://127.0.0.1:{port}/");
            var done = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; done.Set(); };
            new Thread(() => { while (Console.In.ReadLine() != null) { } done.Set(); }) { IsBackground = true }.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = listener.GetContext(); } catch (Exception) { return; }
                    Task.Run(() => Serve(backEnd, context));
                }
            }) { IsBackground = true }.Start();
            done.WaitOne();
            listener.Close();
            return 0;
        }

        static void Serve(BackEnd backEnd, HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath;
            string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
            string reply, type = "application/json; charset=utf-8", note;
            int status = 200;
            try
            {
                if (path.EndsWith("/ServiceLanguage.asmx", StringComparison.OrdinalIgnoreCase))
                {
                    type = "text/xml; charset=utf-8";
                    reply = backEnd.Soap(body, out note);
                }
                else if (path.StartsWith("/App/api/", StringComparison.OrdinalIgnoreCase))
                {
                    reply = backEnd.Api(path.Substring("/App/api/".Length).ToLowerInvariant(), body, out note);
                }
                else
                {
                    status = 404; reply = ""; note = "not found";
                }
            }
            catch (UnauthorizedAccessException)
            {
                status = 401; reply = ""; note = "refused token";
            }
            catch (Exception ex)
            {
                // Any other failure, SOAP calls included, answers 500 with an empty body; an
                // ASP.NET .asmx service answers a failed call with a soap:Fault envelope.
                status = 500; reply = ""; note = ex.Message;
            }
            Console.WriteLine($"{context.Request.HttpMethod} {path} {status} {note}");
            byte[] bytes = Encoding.UTF8.GetBytes(reply);
            context.Response.StatusCode = status;
            context.Response.ContentType = type;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }

    public class Seed
    {
        public string AppVersion;
        public string[] LanguageVersion;
        public List<User> Users;
        public List<Form> Forms;
        public Dictionary<string, string> Systems;
        public List<Notification> Notifications;
        public List<string[]> Languages;
        public List<string[]> LangLogin;
        public List<string[]> LangMenu;
    }

    public class User
    {
        public string Account, Password, Name, Department;
        public List<string> Powers;
    }

    public class Form
    {
        public string Approver, Uuid, MessageName, SenderName, SendDatetime, Priority, Proxy;
        public string IsApprove, Opration, Command, Xml;
        public List<SignoffItem> Decided = new List<SignoffItem>();
    }

    public class Notification
    {
        public string Account, SystemID, IsRead;
        public DateTime UpdateDateTime;
    }

    /// <summary>
    /// The back end's rules over the seed: sign-in, tokens, forms, notifications, languages.
    /// </summary>
    public class BackEnd
    {
        readonly Seed seed;
        readonly Dictionary<string, string> tokens = new Dictionary<string, string>();
        readonly object gate = new object();
        static readonly Random random = new Random();

        public BackEnd(Seed seed)
        {
            this.seed = seed;
        }

        public string Api(string route, string body, out string note)
        {
            lock (gate)
            {
                object reply = Route(route, body, out note);
                return JsonConvert.SerializeObject(reply);
            }
        }

        object Route(string route, string body, out string note)
        {
            switch (route)
            {
                case "auth/validateuser":
                    {
                        var model = Read<LoginModel>(body);
                        var user = seed.Users.FirstOrDefault(u => u.Account == model.Account);
                        string code = user == null ? "1" : user.Password != model.Pwd ? "2"
                            : !IsNewest(model.AppVersion) ? "7" : "0";
                        note = $"{model.Account} -> {code}";
                        if (code != "0")
                            return new Response<UserInfo> { MessageCode = code };
                        tokens[user.Account] = Guid.NewGuid().ToString("N");
                        return new Response<UserInfo>
                        {
                            IsSuccess = true, MessageCode = code, AuthToken = tokens[user.Account],
                            Data = new UserInfo { Name = user.Name, Department = user.Department }
                        };
                    }
                case "auth/registrydevice":
                    {
                        var model = Read<DeviceInfo>(body);
                        note = $"device {model.Account} token={model.DeviceToken} {model.CurrentDevice} {model.DeviceModel} {model.Vender} app={model.AppVersion}";
                        return Checked<string>(model.Account, model.AuthToken, () => "OK");
                    }
                case "auth/insertuserlog":
                    {
                        var model = Read<ActionInfo>(body);
                        note = $"log {model.Account} {model.PlatForm} {model.Action}";
                        return new Response<string> { IsSuccess = true, Data = "OK" };
                    }
                case "auth/getnotificationsreadbyaccount":
                    {
                        var model = Read<NotificationReadModel>(body);
                        var unread = seed.Notifications.Where(n => n.Account == model.Account && n.IsRead != "0")
                            .Select(n => new NotificationInfo { UserID = n.Account, SystemID = n.SystemID, isRead = n.IsRead, UpdateDateTime = n.UpdateDateTime })
                            .ToList();
                        note = $"{model.Account} unread {unread.Count}";
                        return new Response<List<NotificationInfo>> { IsSuccess = true, Data = unread };
                    }
                case "auth/getpowerbyaccount":
                    {
                        var model = Read<NotificationReadModel>(body);
                        var user = seed.Users.FirstOrDefault(u => u.Account == model.Account);
                        bool power = user != null && user.Powers.Contains(model.Service);
                        note = $"{model.Account} {model.Service} {power}";
                        return power;
                    }
                case "auth/setnotificationreadbyaccount":
                    {
                        var model = Read<NotificationReadModel>(body);
                        var system = seed.Systems.FirstOrDefault(s => s.Value == model.Service).Key;
                        foreach (var n in seed.Notifications.Where(n => n.Account == model.Account && n.SystemID == system))
                        {
                            n.IsRead = model.isRead;
                            n.UpdateDateTime = DateTime.Now;
                        }
                        note = $"{model.Account} {model.Service} ({system}) isRead={model.isRead}";
                        return system != null;
                    }
                case "token/getotp":
                    {
                        var model = Read<NotificationReadModel>(body);
                        bool known = seed.Users.Any(u => u.Account == model.Account);
                        string otp = known ? random.Next(100000, 1000000).ToString() : null;
                        note = $"{model.Account} otp {otp}";
                        return new AuthModel { IsSuccess = known ? "true" : "false", Account = model.Account, Auth_Token = otp };
                    }
                case "flow/getflowdatalistbyaccount":
                    {
                        var model = Read<FlowModel>(body);
                        note = $"{model.Account} list";
                        return Checked(model.Account, model.AuthToken, () => FormsOf(model.Account).Select(f => new FlowInfo
                        {
                            Uuid = f.Uuid, Proxy = f.Proxy, SendDatetime = f.SendDatetime, MessageName = f.MessageName,
                            Priority = f.Priority, SenderName = f.SenderName, IsApprove = f.IsApprove,
                            Opration = f.Opration, Command = f.Command
                        }).ToList());
                    }
                case "flow/getbadgecountbyaccount":
                    {
                        var model = Read<FlowModel>(body);
                        if (!TokenOk(model.Account, model.AuthToken))
                            throw new UnauthorizedAccessException();
                        int count = FormsOf(model.Account).Count(f => f.IsApprove == "1");
                        note = $"{model.Account} badge {count}";
                        return count;
                    }
                case "flow/parsingcontent":
                    {
                        var model = Read<FlowContentModel>(body);
                        note = $"{model.Account} form {model.Uuid}";
                        return Checked(model.Account, model.AuthToken, () => Parse(FormOf(model)));
                    }
                case "flow/signprogress":
                    {
                        var model = Read<FlowContentModel>(body);
                        note = $"{model.Account} progress {model.Uuid}";
                        return Checked(model.Account, model.AuthToken, () =>
                        {
                            var form = FormOf(model);
                            return (Parse(form).SignoffItems ?? new List<SignoffItem>()).Concat(form.Decided).ToList();
                        });
                    }
                case "flow/formsubmittal":
                    {
                        var model = Read<FormSubmitModel>(body);
                        note = $"{model.Account} {model.Operation} {model.Uuid} \"{model.Command}\" url={model.Url} receipt={model.ReceiptNo}";
                        return Checked(model.Account, model.AuthToken, () =>
                        {
                            var form = FormsOf(model.Account).FirstOrDefault(f => f.Uuid == model.Uuid && f.IsApprove == "1");
                            if (form == null)
                                throw new InvalidOperationException("4");
                            var user = seed.Users.First(u => u.Account == model.Account);
                            form.IsApprove = "0";
                            form.Opration = model.Operation == "rejected" ? "1" : "0";
                            form.Command = model.Command;
                            form.Decided.Add(new SignoffItem
                            {
                                Id = (Parse(form).SignoffItems.Count + form.Decided.Count + 1).ToString(),
                                Title = user.Department,
                                SignoffDetails = new List<DetailItem>
                                {
                                    new DetailItem { Name = "簽核人員", Value = user.Name },
                                    new DetailItem { Name = "簽核意見", Value = model.Command },
                                    new DetailItem { Name = "簽核日期", Value = DateTime.Now.ToString("yyyy/MM/dd HH:mm") }
                                }
                            });
                            return model.Operation;
                        });
                    }
            }
            throw new KeyNotFoundException(route);
        }

        /// <summary>
        /// A request whose token is not the account's current one is refused with code 3.
        /// </summary>
        Response<T> Checked<T>(string account, string token, Func<T> work)
        {
            if (!TokenOk(account, token))
                return new Response<T> { MessageCode = "3" };
            try
            {
                return new Response<T> { IsSuccess = true, MessageCode = "0", AuthToken = token, Data = work() };
            }
            catch (InvalidOperationException ex)
            {
                return new Response<T> { MessageCode = ex.Message };
            }
        }

        bool TokenOk(string account, string token)
        {
            return account != null && tokens.TryGetValue(account, out var current) && current == token;
        }

        bool IsNewest(string version)
        {
            return Version.TryParse(version, out var v) && v >= Version.Parse(seed.AppVersion);
        }

        IEnumerable<Form> FormsOf(string account)
        {
            return seed.Forms.Where(f => f.Approver == account);
        }

        Form FormOf(FlowContentModel model)
        {
            var form = FormsOf(model.Account).FirstOrDefault(f => f.Uuid == model.Uuid);
            if (form == null)
                throw new InvalidOperationException("4");
            return form;
        }

        static FlowContentInfo Parse(Form form)
        {
            return (FlowContentInfo)new XmlSerializer(typeof(FlowContentInfo)).Deserialize(new StringReader(form.Xml));
        }

        static T Read<T>(string body)
        {
            return JsonConvert.DeserializeObject<T>(body);
        }

        static readonly XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/";
        static readonly XNamespace xsi = "http://www.w3.org/2001/XMLSchema-instance";
        static readonly XNamespace tempuri = "http://tempuri.org/";

        /// <summary>
        /// SOAP 1.1: each operation answers a flat string[] of rows (3 fields a version or
        /// language row, 4 a reference row); GetVersionLast answers nil while the given version is
        /// the newest.
        /// </summary>
        public string Soap(string body, out string note)
        {
            // The operation is picked by the name of the first element in the Body, and the
            // SOAPAction header is not read, though an ASP.NET .asmx service routes on it by
            // default.
            var call = XDocument.Parse(body).Root.Element(soap + "Body").Elements().First();
            string name = call.Name.LocalName;
            IEnumerable<string[]> rows;
            switch (name)
            {
                case "GetVersion": rows = new[] { seed.LanguageVersion }; break;
                case "GetLanguage": rows = seed.Languages; break;
                case "GetLangLogin": rows = seed.LangLogin; break;
                case "GetLangMenu": rows = seed.LangMenu; break;
                case "GetVersionLast":
                    string verNo = (string)call.Element(tempuri + "verNo");
                    rows = decimal.Parse(verNo) < decimal.Parse(seed.LanguageVersion[1]) ? new[] { seed.LanguageVersion } : null;
                    break;
                default: throw new KeyNotFoundException(name);
            }
            var result = new XElement(tempuri + (name + "Result"));
            if (rows == null)
                result.Add(new XAttribute(xsi + "nil", "true"));
            else
                result.Add(rows.SelectMany(r => r).Select(v => new XElement(tempuri + "string", v)));
            note = $"{name} {(rows == null ? "nil" : rows.Count() + " rows")}";
            return new XDocument(new XElement(soap + "Envelope",
                new XAttribute(XNamespace.Xmlns + "soap", soap), new XAttribute(XNamespace.Xmlns + "xsi", xsi),
                new XElement(soap + "Body", new XElement(tempuri + (name + "Response"), result)))).ToString();
        }
    }
}
