// Stand-in for the Unity engine (UnityEngine.Camera): a plain orthographic projection from the camera's
// transform (orthographicSize is half the view's height); Render draws nothing, as no renderer is rebuilt.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 1f;
        public RenderTexture targetTexture;

        public static Camera main
        {
            get
            {
                foreach (Camera camera in allCameras)
                {
                    if (camera.tag == "MainCamera")
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        public static Camera[] allCameras
        {
            get
            {
                List<Camera> cameras = new List<Camera>();
                foreach (GameObject root in EngineHost.s_roots)
                {
                    cameras.AddRange(root.GetComponentsInChildren<Camera>());
                }
                // Only enabled is checked, so cameras on inactive objects are listed too. Unity
                // lists only enabled cameras on active objects.
                return cameras.FindAll(camera => camera.enabled).ToArray();
            }
        }

        public int pixelWidth
        {
            get { return targetTexture != null ? targetTexture.width : Screen.width; }
        }

        public int pixelHeight
        {
            get { return targetTexture != null ? targetTexture.height : Screen.height; }
        }

        public float aspect
        {
            get { return (float)pixelWidth / pixelHeight; }
        }

        public void Render()
        {
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3(0.5f + local.x / (2f * orthographicSize * aspect), 0.5f + local.y / (2f * orthographicSize), local.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector3 local = new Vector3((position.x - 0.5f) * 2f * orthographicSize * aspect, (position.y - 0.5f) * 2f * orthographicSize, position.z);
            return transform.position + transform.rotation * local;
        }

        public Ray ViewportPointToRay(Vector3 position)
        {
            // The ray starts in the camera's own plane, while Unity starts it on the near clip
            // plane.
            return new Ray(ViewportToWorldPoint(new Vector3(position.x, position.y, 0f)), transform.forward);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return ViewportPointToRay(new Vector3(position.x / pixelWidth, position.y / pixelHeight, 0f));
        }
    }
}
