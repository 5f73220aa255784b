/*
 * Shakes the camera each time the object is enabled, by default only along z. Camera control stays
 * stopped until the tween completes.
 */
using DG.Tweening;
using UnityEngine;

public class SetCameraHorizontal : MonoBehaviour
{
    public float duration = 1f;
    public Vector3 strength = new Vector3(0, 0, 1);
    public int vibrato = 10;
    public float randomness = 90;

    void OnEnable()
    {
        CameraMgr.self.setCameraStop(true);
        CameraMgr.self.thisCamera.DOShakePosition(duration, strength, vibrato, randomness).OnComplete(() => {

            CameraMgr.self.setCameraStop(false);
        });
    }

}
