using UnityEngine;

/// <summary>
/// The race camera. It follows one of its camera points, eased at that point's rate; the saved
/// camera setting names the point to start on.
/// </summary>
public class MnMainCam : Singleton<MnMainCam>
{
    // Camera points, numbered by order; a point's name is its camera setting value.
    public Transform[] cams;
    public float followRate = 10f;

    Transform target;
    float rate;

    void Start()
    {
        ChangeCam(CamNo(MnPlayer.ins.playerSave.cam));
    }

    void LateUpdate()
    {
        if (target)
            transform.LerpTransform(target, Mathf.Clamp01(rate * MnTime.deltaTime));
    }

    /// <summary>
    /// The number of the camera point named value; 0 for an unknown name.
    /// </summary>
    public int CamNo(string value)
    {
        return Mathf.Max(0, cams.FindIndex(cam => cam.name == value));
    }

    public void ChangeCam(int no)
    {
        target = cams[no];
        rate = followRate;
    }

    /// <summary>
    /// Eases toward lookPoint at rate per second until the next change.
    /// </summary>
    public void ChangeCam(Transform lookPoint, float rate)
    {
        target = lookPoint;
        this.rate = rate;
    }
}
