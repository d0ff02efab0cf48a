// Stand-in for the game's servers: their https side. The app reaches https hosts through https_proxy, which asks
// for a CONNECT tunnel; the server answers it and speaks TLS on the tunnel with a certificate it makes for its hosts.
using System;
using System.Buffers;
using System.IO;
using System.IO.Pipelines;
using System.Net.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Connections;
using Microsoft.AspNetCore.Http.Features;

namespace Server
{
    /// <summary>
    /// The proxy's CONNECT: the tunnel's requests go to the same endpoints, by host, as https requests.
    /// </summary>
    internal static class Tunnel
    {
        private static readonly byte[] Connect = Encoding.ASCII.GetBytes("CONNECT ");

        private static readonly byte[] EndOfHead = Encoding.ASCII.GetBytes("\r\n\r\n");

        /// <summary>A self-signed certificate for the production hosts (the app trusts it through SSL_CERT_FILE).</summary>
        public static X509Certificate2 CreateCertificate(params string[] hosts)
        {
            using var key = RSA.Create(2048);
            var request = new CertificateRequest("CN=" + hosts[0], key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            var names = new SubjectAlternativeNameBuilder();
            foreach (var host in hosts)
            {
                names.AddDnsName(host);
            }
            request.CertificateExtensions.Add(names.Build());
            request.CertificateExtensions.Add(new X509BasicConstraintsExtension(false, false, 0, false));
            using var certificate = request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddYears(1));
            return X509CertificateLoader.LoadPkcs12(certificate.Export(X509ContentType.Pkcs12), null);
        }

        /// <summary>Connection middleware: a CONNECT is answered, then TLS; any other request passes as it came.</summary>
        public static Func<ConnectionDelegate, ConnectionDelegate> Over(X509Certificate2 certificate) => next => async connection =>
        {
            var input = connection.Transport.Input;
            var result = await input.ReadAsync();
            while (result.Buffer.Length < Connect.Length && !result.IsCompleted)
            {
                input.AdvanceTo(result.Buffer.Start, result.Buffer.End);
                result = await input.ReadAsync();
            }
            if (!new SequenceReader<byte>(result.Buffer).IsNext(Connect))
            {
                input.AdvanceTo(result.Buffer.Start);
                await next(connection);
                return;
            }
            SequencePosition? end;
            while ((end = EndOf(result.Buffer)) == null)
            {
                if (result.IsCompleted)
                {
                    return;
                }
                input.AdvanceTo(result.Buffer.Start, result.Buffer.End);
                result = await input.ReadAsync();
            }
            input.AdvanceTo(end.Value);
            await connection.Transport.Output.WriteAsync(Encoding.ASCII.GetBytes("HTTP/1.1 200 Connection established\r\n\r\n"));

            var tls = new SslStream(new DuplexStream(input.AsStream(), connection.Transport.Output.AsStream()));
            await tls.AuthenticateAsServerAsync(certificate);
            connection.Transport = new DuplexPipe(PipeReader.Create(tls), PipeWriter.Create(tls));
            connection.Features.Set<ITlsConnectionFeature>(new TlsConnection());
            await next(connection);
        };

        /// <summary>The position after the request head's blank line, or null while it has not all come.</summary>
        private static SequencePosition? EndOf(ReadOnlySequence<byte> buffer)
        {
            var reader = new SequenceReader<byte>(buffer);
            return reader.TryReadTo(out ReadOnlySequence<byte> _, EndOfHead) ? reader.Position : null;
        }

        private sealed class DuplexPipe : IDuplexPipe
        {
            public DuplexPipe(PipeReader input, PipeWriter output)
            {
                Input = input;
                Output = output;
            }

            public PipeReader Input { get; }

            public PipeWriter Output { get; }
        }

        /// <summary>Marks the connection as TLS, so its requests are https.</summary>
        private sealed class TlsConnection : ITlsConnectionFeature
        {
            public X509Certificate2 ClientCertificate { get; set; }

            public Task<X509Certificate2> GetClientCertificateAsync(CancellationToken cancellationToken)
            {
                return Task.FromResult(ClientCertificate);
            }
        }

        /// <summary>The tunnel's two directions as one stream, for SslStream.</summary>
        private sealed class DuplexStream : Stream
        {
            private readonly Stream input;

            private readonly Stream output;

            public DuplexStream(Stream input, Stream output)
            {
                this.input = input;
                this.output = output;
            }

            public override bool CanRead => true;

            public override bool CanWrite => true;

            public override bool CanSeek => false;

            public override long Length => throw new NotSupportedException();

            public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }

            public override int Read(byte[] buffer, int offset, int count) => input.Read(buffer, offset, count);

            public override ValueTask<int> ReadAsync(Memory<byte> buffer, CancellationToken cancellationToken = default) => input.ReadAsync(buffer, cancellationToken);

            public override Task<int> ReadAsync(byte[] buffer, int offset, int count, CancellationToken cancellationToken) => input.ReadAsync(buffer, offset, count, cancellationToken);

            public override void Write(byte[] buffer, int offset, int count) => output.Write(buffer, offset, count);

            public override ValueTask WriteAsync(ReadOnlyMemory<byte> buffer, CancellationToken cancellationToken = default) => output.WriteAsync(buffer, cancellationToken);

            public override Task WriteAsync(byte[] buffer, int offset, int count, CancellationToken cancellationToken) => output.WriteAsync(buffer, offset, count, cancellationToken);

            public override void Flush() => output.Flush();

            public override Task FlushAsync(CancellationToken cancellationToken) => output.FlushAsync(cancellationToken);

            public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();

            public override void SetLength(long value) => throw new NotSupportedException();
        }
    }
}
