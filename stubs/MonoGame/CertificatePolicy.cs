// Stand-in for System.Net.ICertificatePolicy, which Mono's class library (and so Xamarin.Android)
// had and .NET has not. See ../README.md.
using System.Security.Cryptography.X509Certificates;

namespace System.Net
{
	public interface ICertificatePolicy
	{
		bool CheckValidationResult(ServicePoint srvPoint, X509Certificate certificate, WebRequest request, int certificateProblem);
	}
}
