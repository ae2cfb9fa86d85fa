// Stand-in for Unity's Camera (engine not available here): orthographic only, rotation ignored.
// Mapping: the screen (Screen.width x Screen.height pixels, origin bottom-left) shows the world
// rectangle centred on the camera's position, 2*orthographicSize units high. With
// k = 2*orthographicSize/Screen.height:
//   world.xy = camera.xy + (screen.xy - (Screen.width, Screen.height)/2) * k,  world.z = camera.z + screen.z
//   screen.xy = (world.xy - camera.xy) / k + (Screen.width, Screen.height)/2,  screen.z = world.z - camera.z
// Defaults: orthographicSize 5, so with a camera at (0,0,-10) the pixel (960,540) is world (0,0)
// and one world unit is 108 pixels.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>The first live enabled camera tagged "MainCamera", else the first live enabled camera.</summary>
        public static Camera main
        {
            get
            {
                var cams = FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray();
                return cams.FirstOrDefault(c => c.CompareTag("MainCamera")) ?? cams.FirstOrDefault();
            }
        }

        float UnitsPerPixel => 2 * orthographicSize / Screen.height;

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var c = transform.position;
            return new Vector3(c.x + (position.x - Screen.width / 2f) * UnitsPerPixel,
                c.y + (position.y - Screen.height / 2f) * UnitsPerPixel, c.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var c = transform.position;
            return new Vector3((position.x - c.x) / UnitsPerPixel + Screen.width / 2f,
                (position.y - c.y) / UnitsPerPixel + Screen.height / 2f, position.z - c.z);
        }
    }
}
