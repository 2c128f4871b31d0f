// Stand-in for Unity: UnityEngine.Camera, an orthographic camera that maps screen points to the world.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		// The first enabled camera on an active object.
		public static Camera main
		{
			get
			{
				Camera[] cameras = FindObjectsOfType<Camera>();
				for (int i = 0; i < cameras.Length; i++)
				{
					if (cameras[i].enabled && cameras[i].gameObject.activeInHierarchy)
						{ return cameras[i]; }
				}
				return null;
			}
		}

		public float aspect
		{
			get { return (float)Screen.width / Screen.height; }
		}

		/// <summary>
		/// The screen's centre is the camera's position; its edges are orthographicSize above and
		/// below, and that times the aspect left and right. z is the distance in front of the camera.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 camPos = transform.position;
			float x = (position.x / Screen.width * 2f - 1f) * orthographicSize * aspect;
			float y = (position.y / Screen.height * 2f - 1f) * orthographicSize;
			return new Vector3(camPos.x + x, camPos.y + y, camPos.z + position.z);
		}
	}
}
