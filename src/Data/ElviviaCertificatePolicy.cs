/*
 * A certificate policy for web requests that accepts a certificate only when the reported problem
 * code is zero.
 */
using System.Net;
using System.Security;
using System.Security.Cryptography.X509Certificates;
namespace SovietChallengeJavelin1980.Data
{
	class ElviviaCertificatePolicy : ICertificatePolicy
	{    
		public bool CheckValidationResult(
			ServicePoint srvPoint, X509Certificate certificate, 
			WebRequest request, int certificateProblem) 
		{
			return certificateProblem == 0;
		}
	}
}
