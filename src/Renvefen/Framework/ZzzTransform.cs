using UnityEngine;

namespace Renvefen.Framework
{
	public static class ZzzTransform
	{
		/// <summary>
		/// Puts the transform at its parent's origin, unrotated and unscaled.
		/// </summary>
		public static void MakeLocalIdentity(Transform transform)
		{
			transform.localPosition = Vector3.zero;
			transform.localRotation = Quaternion.identity;
			transform.localScale = Vector3.one;
		}
	}
}
