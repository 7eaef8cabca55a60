/*
 * Implementers provide Verify, called with a VerifyArgs that carries no data.
 */
namespace Renvefen.Framework
{
	public interface IVerify
	{
		void Verify(VerifyArgs args);
	}
}
