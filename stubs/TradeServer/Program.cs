// Stand-in for the trading platform's server: a console program that listens on 127.0.0.1 (port
// 4520, or --port N), keeps accounts, prices and trades in memory (Book, Market) and pushes a tick
// of every instrument to each logged-in client four times a second.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using com.solralio.tradeplatform.commons.protobufs;

namespace DradaRex.TradeServer
{
    static class Program
    {
        static readonly List<Session> Sessions = new List<Session>();

        static int Main(string[] args)
        {
            int port = 4520;
            int at = Array.IndexOf(args, "--port");
            if (at >= 0 && (at + 1 >= args.Length || !int.TryParse(args[at + 1], out port)))
            {
                Console.Error.WriteLine("usage: TradeServer.exe [--port N]");
                return 2;
            }

            var book = new Book(new Market(Book.Now()));
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("TradeServer listening on 127.0.0.1:{0}", ((IPEndPoint)listener.LocalEndpoint).Port);

            new Thread(() => TickLoop(book)) { IsBackground = true }.Start();
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                client.NoDelay = true;
                var session = new Session(client, book);
                lock (Sessions) Sessions.Add(session);
                new Thread(() => { session.Run(); lock (Sessions) Sessions.Remove(session); }) { IsBackground = true }.Start();
            }
        }

        static void TickLoop(Book book)
        {
            while (true)
            {
                Thread.Sleep(250);
                var tick = new Response { response_type = RequestResponseType.TICK, response_tick = new ResponseTick() };
                List<Session> receivers;
                lock (book)
                {
                    long now = Book.Now();
                    book.Market.Step(now);
                    book.OnTick(now);
                    foreach (Instrument i in book.Market.Instruments)
                        tick.response_tick.quotation_tick.Add(new QuotationTick { symbol = i.Code, timestamp = now, bid = Market.L(i.Bid), ask = Market.L(i.Ask), volume = 1 });
                    lock (Sessions) receivers = Sessions.Where(s => s.Account != null).ToList();
                }
                foreach (Session s in receivers) s.Send(tick);
            }
        }
    }
}
