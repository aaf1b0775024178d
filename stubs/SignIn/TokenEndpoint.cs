// Plain stand-in for Google's sign-in service, of which the game calls only the OAuth token endpoint
// (POST https://accounts.google.com/o/oauth2/token). The host registers it for that address through .NET's own
// WebRequest.RegisterPrefix, so a request there is answered on this machine and nothing leaves it. It shows a
// certificate of its own to the certificate validation callback, as a TLS connection would, and refuses the
// request when the callback refuses. It reads the posted form and answers as the real endpoint does; no one signs
// in here, so it has issued no authorization codes and every code posted is unknown (400 invalid_grant).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace SignInStandIn
{
	public class TokenEndpoint : IWebRequestCreate
	{
		public const string Address = "https://accounts.google.com/o/oauth2/token";
		static X509Certificate2 certificate;

		public static void Register()
		{
			WebRequest.RegisterPrefix(Address, new TokenEndpoint());
		}

		public WebRequest Create(Uri uri) { return new Request(); }

		static X509Certificate2 Certificate
		{
			get
			{
				if (certificate == null)
					using (ECDsa key = ECDsa.Create(ECCurve.NamedCurves.nistP256))
						certificate = new CertificateRequest("CN=accounts.google.com", key, HashAlgorithmName.SHA256)
							.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(1));
				return certificate;
			}
		}

		static string Answer(Dictionary<string, string> form)
		{
			string grant;
			if (!form.TryGetValue("grant_type", out grant) || grant != "authorization_code")
				return "{\n  \"error\": \"unsupported_grant_type\",\n  \"error_description\": \"Invalid grant_type: " + grant + "\"\n}";
			return "{\n  \"error\": \"invalid_grant\",\n  \"error_description\": \"Bad Request\"\n}";
		}

		class Request : WebRequest
		{
			readonly MemoryStream body = new MemoryStream();
			bool connected;

			public override string Method { get; set; } = "GET";
			public override string ContentType { get; set; }
			public override long ContentLength { get; set; }

			// The TLS handshake: the certificate validation callback sees the stand-in's certificate and the
			// errors of its chain on this machine.
			void Connect()
			{
				if (connected) return;
				X509Chain chain = new X509Chain();
				chain.ChainPolicy.TrustMode = X509ChainTrustMode.CustomRootTrust;
				chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
				chain.ChainPolicy.CustomTrustStore.Add(Certificate);
				SslPolicyErrors errors = chain.Build(Certificate) ? SslPolicyErrors.None : SslPolicyErrors.RemoteCertificateChainErrors;
				RemoteCertificateValidationCallback check = ServicePointManager.ServerCertificateValidationCallback;
				if (check != null ? !check(this, Certificate, chain, errors) : errors != SslPolicyErrors.None)
					throw new WebException("The underlying connection was closed: Could not establish trust relationship for the SSL/TLS secure channel.", WebExceptionStatus.TrustFailure);
				connected = true;
			}

			public override Stream GetRequestStream()
			{
				Connect();
				return body;
			}

			public override WebResponse GetResponse()
			{
				Connect();
				Dictionary<string, string> form = new Dictionary<string, string>();
				foreach (string pair in Encoding.UTF8.GetString(body.ToArray()).Split('&'))
				{
					string[] p = pair.Split(new[] { '=' }, 2);
					form[Uri.UnescapeDataString(p[0].Replace('+', ' '))] = p.Length > 1 ? Uri.UnescapeDataString(p[1].Replace('+', ' ')) : string.Empty;
				}
				throw new WebException("The remote server returned an error: (400) Bad Request.", null, WebExceptionStatus.ProtocolError, new Response(Answer(form)));
			}
		}

		class Response : WebResponse
		{
			readonly byte[] body;

			public Response(string json) { body = Encoding.UTF8.GetBytes(json); }
			public override Stream GetResponseStream() { return new MemoryStream(body); }
		}
	}
}
