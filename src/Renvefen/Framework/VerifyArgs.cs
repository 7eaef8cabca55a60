/*
 * Argument object for IVerify.Verify; it holds no fields.
 */
namespace Renvefen.Framework
{
	public class VerifyArgs
	{
	}
}
