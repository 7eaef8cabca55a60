// Stand-in for the Unity engine: Camera (an orthographic camera looking along +z; nothing renders)
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public bool useOcclusionCulling = true;

		/// <summary>The first enabled Camera on an active scene object, in creation order.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Host.SceneObjects())
				{
					if (!go.activeInHierarchy) continue;
					Camera cam = go.GetComponent<Camera>();
					if (cam != null && cam.enabled) return cam;
				}
				return null;
			}
		}

		static float aspect { get { return Screen.width / (float)Screen.height; } }

		public Ray ScreenPointToRay(Vector3 pos)
		{
			float x = (pos.x / Screen.width - 0.5f) * 2f * orthographicSize * aspect;
			float y = (pos.y / Screen.height - 0.5f) * 2f * orthographicSize;
			return new Ray(transform.position + new Vector3(x, y, 0f), Vector3.forward);
		}

		/// <summary>Inverse of ScreenPointToRay; z is the distance along the view.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 d = position - transform.position;
			float x = (d.x / (2f * orthographicSize * aspect) + 0.5f) * Screen.width;
			float y = (d.y / (2f * orthographicSize) + 0.5f) * Screen.height;
			return new Vector3(x, y, d.z);
		}
	}
}
