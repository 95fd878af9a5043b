// Stand-in for NGUI (UICamera): input axes, event messages, and the camera and touch that the host sets.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public class Touch
    {
        public Vector2 pos;
    }

    public static Camera currentCamera;
    public static Touch currentTouch = new Touch();

    public static float GetAxis(string name)
    {
        return Input.GetAxis(name);
    }

    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go != null) go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
    }
}
