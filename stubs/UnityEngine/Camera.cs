// Stand-in for the engine's Camera: an orthographic view centred on the camera's position, showing
// 2 * orthographicSize world units over Screen.height pixels (and Screen.width / Screen.height times as
// many across). Nothing is drawn; it converts screen points to world points and back.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>The first enabled camera tagged "MainCamera" on an active object of the loaded scenes.</summary>
        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType<Camera>())
                    if (c.enabled && c.tag == "MainCamera")
                        return c;
                return null;
            }
        }

        float UnitsPerPixel { get { return 2f * orthographicSize / Screen.height; } }

        /// <summary>The world point under a screen point; z is the camera's z plus the point's z.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (position.x - Screen.width * 0.5f) * UnitsPerPixel,
                c.y + (position.y - Screen.height * 0.5f) * UnitsPerPixel, c.z + position.z);
        }

        /// <summary>The screen point of a world point; z is its distance in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3(Screen.width * 0.5f + (position.x - c.x) / UnitsPerPixel,
                Screen.height * 0.5f + (position.y - c.y) / UnitsPerPixel, position.z - c.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
        }
    }
}
