// Stands in for the Zeroconf package (not served): browses one mDNS service type and reports its
// instances, handing the multicast DNS work on to Makaretu.Dns.Multicast.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Makaretu.Dns;

namespace Zeroconf
{
    public interface IService
    {
        string Name { get; }
        int Port { get; }
        IReadOnlyList<IReadOnlyDictionary<string, string>> Properties { get; }
    }

    public interface IZeroconfHost
    {
        string DisplayName { get; }
        string Id { get; }
        string IPAddress { get; }
        IReadOnlyDictionary<string, IService> Services { get; }
    }

    internal sealed class Service : IService
    {
        public string Name { get; set; }
        public int Port { get; set; }
        public IReadOnlyList<IReadOnlyDictionary<string, string>> Properties { get; set; }
    }

    internal sealed class ZeroconfHost : IZeroconfHost
    {
        public string DisplayName { get; set; }
        public string Id { get; set; }
        public string IPAddress { get; set; }
        public IReadOnlyDictionary<string, IService> Services { get; set; }
    }

    public static class ZeroconfResolver
    {
        /// <summary>
        /// Asks the network for the instances of one service type (e.g. "_x._tcp.local.") and
        /// reports each instance once its port and text record are known; completes when scanTime has passed.
        /// </summary>
        public static IObservable<IZeroconfHost> Resolve(string protocol, TimeSpan scanTime)
        {
            return Observable.Create<IZeroconfHost>(observer =>
            {
                var serviceName = new DomainName(protocol.TrimEnd('.'));
                var records = new List<ResourceRecord>();
                var reported = new HashSet<DomainName>();
                var gate = new object();
                void OnAnswer(Message message, IPAddress sender)
                {
                    lock (gate)
                    {
                        records.AddRange(message.Answers);
                        records.AddRange(message.AdditionalRecords);
                        foreach (var instance in records.OfType<PTRRecord>()
                                     .Where(p => p.Name == serviceName).Select(p => p.DomainName).Distinct().ToList())
                        {
                            if (reported.Contains(instance)) continue;
                            var host = Build(instance, protocol, records, sender);
                            if (host == null) continue;
                            reported.Add(instance);
                            observer.OnNext(host);
                        }
                    }
                }

                var timer = Observable.Timer(scanTime).Subscribe(_ => observer.OnCompleted());
                // The responders ZEROCONF_RESPONDER names (host:port on this machine, comma-separated)
                // are asked by unicast instead: multicast does not reach 127.0.0.1.
                var responders = (Environment.GetEnvironmentVariable("ZEROCONF_RESPONDER") ?? string.Empty)
                    .Split(',', StringSplitOptions.RemoveEmptyEntries).Select(IPEndPoint.Parse).ToList();
                if (responders.Count > 0)
                {
                    var udp = new System.Net.Sockets.UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
                    var query = new Message();
                    query.Questions.Add(new Question { Name = serviceName, Type = DnsType.PTR });
                    var bytes = query.ToByteArray();
                    responders.ForEach(responder => udp.Send(bytes, bytes.Length, responder));
                    Task.Run(async () =>
                    {
                        try
                        {
                            while (true)
                            {
                                var received = await udp.ReceiveAsync();
                                var answer = new Message();
                                answer.Read(received.Buffer, 0, received.Buffer.Length);
                                OnAnswer(answer, received.RemoteEndPoint.Address);
                            }
                        }
                        catch (Exception) { }
                    });
                    return () =>
                    {
                        timer.Dispose();
                        udp.Dispose();
                    };
                }

                var mdns = new MulticastService();
                mdns.AnswerReceived += (sender, e) => OnAnswer(e.Message, e.RemoteEndPoint?.Address);
                mdns.Start();
                mdns.SendQuery(serviceName, type: DnsType.PTR);

                return () =>
                {
                    timer.Dispose();
                    mdns.Stop();
                    mdns.Dispose();
                };
            });
        }

        public static async Task<IReadOnlyList<IZeroconfHost>> ResolveAsync(string protocol, TimeSpan scanTime)
        {
            var hosts = await Resolve(protocol, scanTime).ToList();
            return hosts.ToList();
        }

        private static IZeroconfHost Build(DomainName instance, string protocol, List<ResourceRecord> records, IPAddress sender)
        {
            var srv = records.OfType<SRVRecord>().FirstOrDefault(r => r.Name == instance);
            if (srv == null) return null;

            var address = records.OfType<AddressRecord>().FirstOrDefault(r => r.Name == srv.Target)?.Address ?? sender;
            var properties = records.OfType<TXTRecord>().Where(r => r.Name == instance)
                .Select(r => (IReadOnlyDictionary<string, string>)r.Strings
                    .Select(s => s.Split(new[] { '=' }, 2))
                    .GroupBy(kv => kv[0]).Select(g => g.First())
                    .ToDictionary(kv => kv[0], kv => kv.Length > 1 ? kv[1] : string.Empty))
                .ToList();
            if (properties.Count == 0) return null;

            var name = instance.Labels.FirstOrDefault() ?? instance.ToString();
            return new ZeroconfHost
            {
                DisplayName = name,
                Id = address?.ToString() ?? srv.Target.ToString(),
                IPAddress = address?.ToString(),
                Services = new Dictionary<string, IService>
                {
                    [protocol] = new Service { Name = name, Port = srv.Port, Properties = properties }
                }
            };
        }
    }
}
