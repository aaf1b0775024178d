// Stand-in for the .NET Framework certificate-policy API that net10 lacks (System.Net.ICertificatePolicy,
// ServicePointManager.CertificatePolicy), compiled into the game assembly. The policy set here is handed on to
// the framework's real certificate validation, with the certificate problem 0 when the chain is sound.
using System.Net.Security;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;

namespace System.Net
{
	public interface ICertificatePolicy
	{
		bool CheckValidationResult(ServicePoint srvPoint, X509Certificate certificate, WebRequest request, int certificateProblem);
	}

	public static class ServicePointManager
	{
		static readonly PropertyInfo validation = typeof(HttpWebRequest).Assembly.GetType("System.Net.ServicePointManager")
			.GetProperty("ServerCertificateValidationCallback");
		static ICertificatePolicy policy;

		public static ICertificatePolicy CertificatePolicy
		{
			get { return policy; }
			set
			{
				policy = value;
				RemoteCertificateValidationCallback check = null;
				if (value != null)
					check = (sender, certificate, chain, errors) =>
					{
						WebRequest request = sender as WebRequest;
						ServicePoint point = request is HttpWebRequest ? ((HttpWebRequest)request).ServicePoint : null;
						return value.CheckValidationResult(point, certificate, request, (int)errors);
					};
				validation.SetValue(null, check);
			}
		}
	}
}
