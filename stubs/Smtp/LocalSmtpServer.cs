// Stands in for the feedback mail's SMTP server: a local server (SmtpServer package) with STARTTLS, any login accepted.
using System;
using System.Buffers;
using System.Collections.Generic;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using SmtpServer;
using SmtpServer.Authentication;
using SmtpServer.ComponentModel;
using SmtpServer.Protocol;
using SmtpServer.Storage;

namespace SmtpStandIn
{
    public sealed class LocalSmtpServer : IDisposable
    {
        readonly List<string> messages = new List<string>();
        readonly CancellationTokenSource cancel = new CancellationTokenSource();
        SmtpServer.SmtpServer server;
        Task running;

        public X509Certificate2 Certificate { get; }

        /// <summary>The raw text of each received message, in arrival order.</summary>
        public IReadOnlyList<string> Messages
        {
            get { lock (messages) return messages.ToArray(); }
        }

        LocalSmtpServer()
        {
            Certificate = CreateCertificate();
        }

        /// <summary>Listens on 127.0.0.1:port; STARTTLS is offered, AUTH only after it.</summary>
        public static LocalSmtpServer Start(int port)
        {
            var local = new LocalSmtpServer();
            var options = new SmtpServerOptionsBuilder()
                .ServerName("localhost")
                .Endpoint(e => e.Endpoint(new IPEndPoint(IPAddress.Loopback, port)).Certificate(local.Certificate))
                .Build();
            var services = new ServiceProvider();
            services.Add(new Store(local));
            services.Add(new DelegatingUserAuthenticator((user, password) => true));
            local.server = new SmtpServer.SmtpServer(options, services);
            local.running = local.server.StartAsync(local.cancel.Token);
            return local;
        }

        static X509Certificate2 CreateCertificate()
        {
            using var rsa = RSA.Create(2048);
            var request = new CertificateRequest("CN=localhost", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            var names = new SubjectAlternativeNameBuilder();
            names.AddDnsName("localhost");
            names.AddIpAddress(IPAddress.Loopback);
            request.CertificateExtensions.Add(names.Build());
            request.CertificateExtensions.Add(new X509EnhancedKeyUsageExtension(new OidCollection { new Oid("1.3.6.1.5.5.7.3.1") }, false));
            using var created = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(1));
            // A PFX round trip gives a key that SslStream can use on every platform.
            return X509CertificateLoader.LoadPkcs12(created.Export(X509ContentType.Pfx), null);
        }

        public void Stop()
        {
            if (cancel.IsCancellationRequested)
                return;
            cancel.Cancel();
            try
            {
                running.Wait(TimeSpan.FromSeconds(5));
            }
            catch (AggregateException)
            {
                // Cancelling ends the listening task with OperationCanceledException.
            }
        }

        public void Dispose()
        {
            Stop();
        }

        class Store : MessageStore
        {
            readonly LocalSmtpServer owner;

            public Store(LocalSmtpServer owner)
            {
                this.owner = owner;
            }

            public override Task<SmtpResponse> SaveAsync(ISessionContext context, IMessageTransaction transaction,
                ReadOnlySequence<byte> buffer, CancellationToken cancellationToken)
            {
                var text = Encoding.UTF8.GetString(buffer.ToArray());
                lock (owner.messages)
                    owner.messages.Add(text);
                return Task.FromResult(SmtpResponse.Ok);
            }
        }
    }
}
